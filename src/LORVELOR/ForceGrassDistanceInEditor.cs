using UnityEngine;


namespace LORVELOR{
	//Use this in order to show grass in edit mode
	//Note that execute in edit mode attribute is required, otherwise nothing happens
	[ExecuteInEditMode]
	public class ForceGrassDistanceInEditor : MonoBehaviour {
	
		public float distance = 250;
		private Terrain terrain;
	
		void Start () {
			terrain = GetComponent<Terrain>();
			if (terrain == null){
				Debug.LogError("This gameobject is not terrain, disabling forced details distance", gameObject);
				enabled = false;
				return;
			}
		}

		// Update is called once per frame
		void Update () {
			// Set every frame, also in edit mode, so the terrain's own setting cannot bring back
			// the shorter grass distance.
			terrain.detailObjectDistance = distance;
		}
	}
}
