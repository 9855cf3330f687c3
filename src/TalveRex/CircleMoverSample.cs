using UnityEngine;


namespace TalveRex{
	public class CircleMoverSample : MonoBehaviour {
		//CONTROLS : [A] & [D] to Rotate

		private float moveSpeed = 150;
		private float torque;
		private Rigidbody2D rb;

		// Use this for initialization
		void Start () {
			rb = GetComponent<Rigidbody2D>();
		}

		
		// Update is called once per frame
		void Update () 
		{
			// Input is read in Update and stored, then applied in FixedUpdate where physics forces
			// belong.
			torque = Input.GetAxis("Horizontal") * moveSpeed;
		}

		void FixedUpdate() 
		{
			// Negative so that positive Horizontal (D) turns clockwise in 2D.
			rb.AddTorque(-torque * Time.deltaTime);		
		}
	}
}
