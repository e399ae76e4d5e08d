/*
 * Simulates a chain of bones with PhysicalBoneBase. Start walks from root, or this transform when
 * root is unset, down through each first child, and makes one bone per transform that has a child.
 * LateUpdate rebuilds the world-space collider shapes every frame, then updates each bone in array
 * order with the component's shared settings. LateUpdate uses the bones array, so it depends on
 * Start having run first.
 */
namespace MelroNex {
	using UnityEngine;
	using System.Collections.Generic;

	/// <summary>
	/// Drives a chain of PhysicalBoneBase (nothing in src did): from root down each first child, every
	/// transform with a child is a bone whose tip is that child. Each frame the listed scene colliders
	/// are taken into PhysicalBoneCollider shapes and the bones are updated root first.
	/// </summary>
	public class PhysicalBone : MonoBehaviour {
		public Transform root ;
		public AxisEnum boneAxis = AxisEnum.y ;
		public float gravity = 9.8f , energeDecay = 0.95f , mass = 1 , stiffness , airFriction = 0.5f , radius = 0.05f , maxAngle = 180 , loop = 1 ;
		public Vector3 rotAxis , force , globalVelocityScale = Vector3.one ;
		public bool selfCollision , useFriction ;
		public BoneAttribute attribute = new BoneAttribute() ;
		public List<Collider> colliders = new List<Collider>() ;
		public PhysicalBoneBase[] bones ;
		List<PhysicalBoneCollider> shapes = new List<PhysicalBoneCollider>() ;

		void Start() {
			List<PhysicalBoneBase> l = new List<PhysicalBoneBase>() ;
			// The walk stops at the first transform with no children, which becomes the last tip.
			// For Ribbon/b1/b2/b3 this gives three bones (Ribbon, b1, b2).
			for(Transform t = root ?? transform ; t.childCount > 0 ; t = t.GetChild(0))
				l.Add(new PhysicalBoneBase(t , attribute , t.GetChild(0).position , l.Count , l.Count)) ;
			bones = l.ToArray() ;
		}

		void LateUpdate() {
			shapes.Clear() ;
			foreach(Collider c in colliders) {
				Vector3 s = c.transform.lossyScale ;
				// k is the largest absolute lossy-scale axis, and sphere and capsule radii scale
				// by it. For a scale of (1,2,0.5), k is 2, so a sphere radius of 0.5 becomes 1.
				float k = Mathf.Max(Mathf.Abs(s.x) , Mathf.Max(Mathf.Abs(s.y) , Mathf.Abs(s.z))) ;
				PhysicalBoneCollider p = new PhysicalBoneCollider { collider = c , material = c.sharedMaterial ?? c.material , position = c.transform.position , rotation = c.transform.rotation } ;
				if(c is SphereCollider sc) { p.colliderType = PhysicalBoneCollider.ColliderTypes.Sphere ; p.position = c.transform.TransformPoint(sc.center) ; p.PERadius = p.radius = sc.radius * k ; }
				else if(c is CapsuleCollider cc) { p.colliderType = PhysicalBoneCollider.ColliderTypes.Capsule ; p.position = c.transform.TransformPoint(cc.center) ; p.direction = cc.direction ; p.radius = cc.radius * k ; p.length = Mathf.Max(0 , cc.height * k - 2 * p.radius) ; p.PERadius = p.length / 2 + p.radius ; }
				else if(c is BoxCollider bc) { p.colliderType = PhysicalBoneCollider.ColliderTypes.Box ; p.position = c.transform.TransformPoint(bc.center) ; p.halfSize = Vector3.Scale(bc.size , s) / 2 ; p.PERadius = p.halfSize.magnitude ; }
				else if(c is TerrainCollider tc) { p.colliderType = PhysicalBoneCollider.ColliderTypes.Terrain ; p.terCollider = tc ; p.PERadius = tc.terrainData.size.magnitude ; }
				else continue ;
				shapes.Add(p) ;
			}
			int a = (int)boneAxis ;
			// a/2 picks the x, y or z axis and an odd value flips its sign. For example, 3 gives 1
			// and odd, so the axis is -up.
			Vector3 axis = (a / 2 == 0 ? Vector3.right : a / 2 == 1 ? Vector3.up : Vector3.forward) * (a % 2 == 0 ? 1 : -1) ;
			foreach(PhysicalBoneBase b in bones)
				b.DoUpdate(gravity , energeDecay , mass , stiffness , airFriction , radius , 1 , rotAxis , maxAngle , axis , force , globalVelocityScale , selfCollision , bones , useFriction , null , shapes , loop , Vector3.zero , bones[0].transform.position , Time.deltaTime) ;
		}
	}
}
