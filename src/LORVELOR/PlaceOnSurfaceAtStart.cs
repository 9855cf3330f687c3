using UnityEngine;

namespace LORVELOR{
	public class PlaceOnSurfaceAtStart : MonoBehaviour {
		public float PivotOffset = 0;
		public LayerMask GroundLayer;
		public float RayOffset = 100;
		// Use this for initialization
		void Start () {
			if ((1 << gameObject.layer & GroundLayer.value) != 0){
				Debug.LogWarning("GameObject is in the same layer as raycasting layer, raycast might hit gameobject instead of ground");
			}
			RaycastHit hit;
			//ray origin is up to prevent clipping in maps 
			//ray direction is down since we are goind down
			//infinity since ray is 1 way
			if (Physics.Raycast(transform.position + Vector3.up * RayOffset, -Vector3.up, out hit, float.PositiveInfinity, GroundLayer)){
				//Pivot offset is to make game object rest on floor instead of pivot
				//RayOffset is subracted since we are going down and distance is calculated with raytrohg distance
				float delta = hit.distance - PivotOffset - RayOffset;
				transform.Translate(-Vector3.up * delta, Space.World);
			}
		}
	}
}
