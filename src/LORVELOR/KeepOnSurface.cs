using UnityEngine;

namespace LORVELOR{
	public class KeepOnSurface : MonoBehaviour {
		//when you have a pivot that is not in the bottom of your gameObject, this number will be used for raycast
		public float PivotOffset = 0;
		public LayerMask GroundLayer;
		public float RayOffset = 100;
	
		RaycastHit hit;
		void Start () {
			// A warning only: if the object's layer is in GroundLayer the downward ray may hit the
			// object itself.
			if ((1 << gameObject.layer & GroundLayer.value) != 0){
				Debug.LogWarning("GameObject is in the same layer as raycasting layer, raycast might hit gameobject instead of ground");
			}
		}
	
		// Update is called once per frame
		void Update () 
		{
			//ray origin is up to prevent clipping in maps 
			//ray direction is down since we are goind down
			//infinity since ray is 1 way
			if (Physics.Raycast(transform.position + Vector3.up * RayOffset, -Vector3.up, out hit, float.PositiveInfinity, GroundLayer)){
				//Pivot offset is to make game object rest on floor instead of pivot
				//RayOffset is subracted since we are going down and distance is calculated with raytrohg distance
				float delta = hit.distance - PivotOffset - RayOffset;
				// A negative delta moves the object up; with no ground hit it stays put.
				transform.Translate(-Vector3.up * delta, Space.World);
			}
		}
	}
}
