namespace MelroNex {
	using UnityEngine;

	/// <summary>
	/// World-space shape of one collider that bones are pushed out of. A box is centred on position
	/// and turned by rotation, with halfSize in its own axes; a capsule's segment of length runs
	/// along its axis (direction 0 x, 1 y, 2 z of rotation) with radius around it. PERadius bounds
	/// the whole shape for the cheap reject.
	/// </summary>
	public class PhysicalBoneCollider {
		public enum ColliderTypes { Sphere, Capsule, Box, Terrain }

		public ColliderTypes colliderType ;
		public Collider collider ;
		public TerrainCollider terCollider ;
		public PhysicMaterial material ;
		public Vector3 position ;
		public Quaternion rotation = Quaternion.identity ;
		public int direction = 2 ;
		public float radius ;
		public float length ;
		public float PERadius ;
		public Vector3 halfSize ;

		/// <summary>
		/// Turns local forward onto the capsule axis.
		/// </summary>
		public Quaternion GetCylinderAxisRotation() {
			if(direction == 0) return rotation * Quaternion.Euler(0 , 90 , 0) ;
			if(direction == 1) return rotation * Quaternion.Euler(-90 , 0 , 0) ;
			return rotation ;
		}

		/// <summary>
		/// From the collider's own space to world space.
		/// </summary>
		public Vector3 transform(Vector3 localPosition) {
			return position + rotation * localPosition ;
		}

		public Vector3 transformInverse(Vector3 worldPosition) {
			return Quaternion.Inverse(rotation) * (worldPosition - position) ;
		}
	}
}
