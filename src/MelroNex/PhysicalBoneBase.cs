/*
 * Simulates one dangling bone as a tip point held at a fixed distance from the bone's pivot, and
 * turns the bone's Transform to point at that tip. DoUpdate runs the physics in sub-steps:
 * Verlet-style integration of stiffness, drag, gravity and external force, then the length,
 * friction, angle, collider and self-collision constraints, then aims the bone. preSmoothUpdate
 * and smoothUpdate work as a pair: preSmoothUpdate stores prevBPos2 from the tip saved when
 * DoUpdate began, and smoothUpdate aims the bone at a blend from there toward the current tip.
 * simpleUpdate aims the bone at the stored tip without simulating. Positions live in a scaled
 * space where globalPosition's movement counts only by globalVelocityScale, and they are converted
 * back to world space for each collider test.
 */
namespace MelroNex {
	using UnityEngine;
	using System.Collections.Generic;

	/// <summary>
	/// Default RigidBone
	/// </summary>
	public class PhysicalBoneBase {
		public GameObject gameObject ;
		public Transform transform ;

		/// <summary>
		/// Fixed pivot-to-tip distance measured at construction; the constraint steps re-project
		/// the tip onto a sphere of this radius around the pivot.
		/// </summary>
		protected float bLength ;
		/// <summary>
		/// Pivot position in scaled space at the end of the last DoUpdate; the sub-steps
		/// interpolate the pivot from here to the current one.
		/// </summary>
		public Vector3 prevPosition ;
		protected Quaternion prevRotation ;

		protected Quaternion tRot;

		/// <summary>
		/// Tip position before the latest sub-step; bonePos minus this is the per-sub-step
		/// displacement used as velocity.
		/// </summary>
		protected Vector3 tmpBPos ;
		/// <summary>
		/// Tip as it was when DoUpdate began, read by preSmoothUpdate to build prevBPos2.
		/// </summary>
		public Vector3 prevBPos ;
		/// <summary>
		/// Start point of the blend in smoothUpdate, set in the constructor and by preSmoothUpdate.
		/// </summary>
		public Vector3 prevBPos2 ;
		/// <summary>
		/// Current simulated tip in scaled space; the bone is turned to point at it.
		/// </summary>
		public Vector3 bonePos ;
		/// <summary>
		/// Scratch candidate tip that each constraint step rewrites before it is committed to
		/// bonePos.
		/// </summary>
		protected Vector3 pBPos = Vector3.zero ;
		/// <summary>
		/// Tip at construction; self-collision compares these rest tips to skip pairs that already
		/// overlap at rest.
		/// </summary>
		public readonly Vector3 oriPos ;
		/// <summary>
		/// Pivot-to-tip direction at construction, used as the reference axis for the maxAngle cone
		/// in DoUpdate.
		/// </summary>
		public readonly Vector3 oriVec ;

		/// <summary>
		/// Velocity retention factor, energeDecay raised to deep; for example 0.9 with depth 3
		/// gives 0.729. It is cached and recomputed only when energeDecay differs from
		/// prevEnergeDecay.
		/// </summary>
		protected float energeValue ;
		protected float prevEnergeDecay ;
		
		public readonly int deep ;
		/// <summary>
		/// Identifier; self-collision only tests against bones whose id is lower than this one's.
		/// </summary>
		public readonly int id ;
		
		
		/// <summary>
		/// Rest local rotation; smoothUpdate, simpleUpdate and DoUpdate reset the bone to it before
		/// aiming, so the aiming rotation is built from the rest pose instead of stacking on the
		/// last result.
		/// </summary>
		protected Quaternion oriRotation ;
		/// <summary>
		/// Rest local position, restored by preSmoothUpdate.
		/// </summary>
		protected Vector3 oriPosition ;

		/// <summary>
		/// Collider last touched by the tip; friction applies only while this is set, and DoUpdate
		/// clears it once a slightly enlarged retest no longer moves the tip.
		/// </summary>
		private PhysicalBoneCollider contactCollider ;

		/// <summary>
		/// Setting bone attribute
		/// </summary>
		public BoneAttribute attribute;
		/// <summary>
		/// Number of collider contacts in the current sub-step, reset before each sub-step's
		/// collider pass and raised by each contact routine.
		/// </summary>
		public int contactColliderCount ;

		/// <summary>
		/// Captures the rest state: all tip history fields start at bonePos, so the first sub-step
		/// has zero velocity, and the pivot-to-tip distance becomes the fixed length.
		/// </summary>
		public PhysicalBoneBase(Transform transform, BoneAttribute attribute, Vector3 bonePos, int boneDeep, int boneID) {
			this.transform = transform;
			this.gameObject = transform.gameObject ; 
			this.attribute = attribute;
			
			this.bonePos = bonePos;
			this.tmpBPos = bonePos ;
			this.prevBPos = bonePos;
			this.prevBPos2 = bonePos;
			this.pBPos = bonePos ;
			this.oriPos = bonePos;
			this.oriVec = bonePos - transform.position ;
			this.prevPosition = transform.position;

			this.bLength = Vector3.Distance(transform.position, bonePos);
			
			this.oriRotation = transform.localRotation;
			this.oriPosition =  transform.localPosition;
			this.deep = boneDeep;
			this.id = boneID;
		}
		/// <summary>
		/// Aims the bone at a point between prevBPos2 and bonePos without changing the simulated
		/// tip; dt is the blend factor, so 0 gives prevBPos2 and 1 gives bonePos, plus the scaled
		/// fixMotion. The point is then re-projected to bone length, flattened onto the rotAxis
		/// plane, and the turn is clamped to maxAngle.
		/// </summary>
		public void smoothUpdate(
			Vector3 rotAxis,
			float maxAngle ,
			Vector3 boneAxis ,
			Vector3 globalPosition ,
			Vector3 globalVelocityScale ,
			Vector3 fixMotion ,
			float dt
		) {
			// Only globalVelocityScale's share of globalPosition is kept: with globalPosition
			// (10,0,0) and scale (0.5,1,1), gPos is (5,0,0) and pos is the world pivot minus
			// (5,0,0).
			Vector3 gPos = globalPosition ;
			gPos.x *= globalVelocityScale.x ;
			gPos.y *= globalVelocityScale.y ;
			gPos.z *= globalVelocityScale.z ;
			
			fixMotion.x *= globalVelocityScale.x ;
			fixMotion.y *= globalVelocityScale.y ;
			fixMotion.z *= globalVelocityScale.z ;
			
			Vector3 pos = transform.position - globalPosition + gPos ;
			
			transform.localRotation = Quaternion.identity * this.oriRotation;
			
			pBPos = Vector3.Lerp( this.prevBPos2 , bonePos , dt ) + fixMotion ;
			pBPos = (pBPos - pos).normalized * bLength + pos;
			
			// A non-zero rotAxis restricts the tip to the plane through the pivot with that
			// normal, so the bone swings only about that axis.
			if(rotAxis != Vector3.zero) {
				Plane plane = new Plane(rotAxis , pos) ;
				pBPos -= plane.normal * plane.GetDistanceToPoint(pBPos) ;
			}

			// Rotation that turns the bone's current boneAxis direction onto the pivot-to-tip
			// direction.
			Quaternion q = Quaternion.FromToRotation(transform.TransformDirection( boneAxis ) , pBPos - pos);

			// Clamps the turn: Lerp with t = maxAngle/angle scales it back, so a 60 degree turn
			// with maxAngle 30 uses t 0.5, about 30 degrees. A maxAngle of 180 or more disables
			// the clamp.
			if(maxAngle < 180) {
				float angle = Quaternion.Angle(Quaternion.identity , q);
				if (angle > maxAngle) {
					q = Quaternion.Lerp(Quaternion.identity , q , maxAngle/angle) ;
				}
			}
			// Pre-multiplying applies q in world space on top of the rest rotation.
			transform.rotation = q * transform.rotation ;
			
					
		}
		/// <summary>
		/// Aims the bone at the stored tip with no integration; the plane projection writes back
		/// into bonePos, so the restriction persists into later updates.
		/// </summary>
		public void simpleUpdate(
			Vector3 rotAxis ,
			float maxAngle ,
			Vector3 boneAxis ,
			Vector3 globalPosition ,
			Vector3 globalVelocityScale
		) {
			Vector3 gPos = globalPosition ;
			gPos.x *= globalVelocityScale.x ;
			gPos.y *= globalVelocityScale.y ;
			gPos.z *= globalVelocityScale.z ;
			
			Vector3 pos = transform.position - globalPosition + gPos ;
			
			transform.localRotation = Quaternion.identity * this.oriRotation;
			
			if(rotAxis != Vector3.zero) {
				Plane plane = new Plane(rotAxis , pos) ;
				bonePos -= plane.normal * plane.GetDistanceToPoint(bonePos) ;
			}
			
			Quaternion q = Quaternion.FromToRotation(transform.TransformDirection( boneAxis ) , bonePos - pos );
			
			if(maxAngle < 180) {
				float angle = Quaternion.Angle(Quaternion.identity , q);
				if (angle > maxAngle) {
					q = Quaternion.Lerp(Quaternion.identity , q , maxAngle/angle) ;
				}
			}
			
			transform.rotation = q * transform.rotation;
		}
		/// <summary>
		/// Advances the tip by loop sub-steps. Each sub-step integrates, then applies the
		/// constraints in a fixed order: length, friction, max angle, colliders, self-collision and
		/// contact clearing. It then aims the bone at the result and records the pivot for the next
		/// call.
		/// </summary>
		public void DoUpdate(
			float gravity, 
			float energeDecay ,
			float mass ,
			float stiffness ,
			float airFriction ,
			float gRadius ,
			float radiusScale ,
			Vector3 rotAxis ,
			float maxAngle ,
			Vector3 boneAxis ,
			Vector3 force ,
			Vector3 globalVelocityScale ,
			bool selfCollision ,
			PhysicalBoneBase[] bone ,
			bool useFriction ,
			List<PhysicalBoneCollider> globalColliders ,
			List<PhysicalBoneCollider> localColliders ,
			float loop ,
			Vector3 globalPosition ,
			Vector3 rootPosition ,
			float dt
		) {
			float radius = gRadius ;
			Vector3 gPos = globalPosition ;
			gPos.x *= globalVelocityScale.x ;
			gPos.y *= globalVelocityScale.y ;
			gPos.z *= globalVelocityScale.z ;
			
			
			
			// Pivot in scaled space; colliders are in world space, so each collider call adds
			// globalPosition - gPos to its inputs and subtracts it from the result.
			Vector3 pos = transform.position - globalPosition + gPos ;
			// Saved before the sub-steps so preSmoothUpdate can blend from the tip of the previous
			// frame.
			prevBPos = bonePos ;
			
			// Per-bone attribute values override the shared parameters.
			if(attribute.useIndividualAttribute) {
				mass = attribute.mass ;
				stiffness = attribute.stiffness ;
				airFriction = attribute.airFriction ;
			}
			
			if(attribute.useIndividualRadius) {
				radius = attribute.radius ;
			}
			
			radius *= radiusScale ;

			// loop is a float; with loop 2 the sub-steps run at i 0 and 1.
			for(int i=0;i<loop;i++) {

				// Reset each sub-step so that tRot below is the rest orientation under the current
				// parent, which stiffness pulls toward.
				transform.localRotation = Quaternion.identity * this.oriRotation;

				// Pivot for this sub-step, moved linearly from last frame's pivot to the current
				// one: with loop 2 it sits halfway, then at pos.
				Vector3 tPos = Vector3.Lerp(this.prevPosition , pos , (i+1) / loop);
				Quaternion tRot = transform.rotation ;

				float h_2 = dt * dt;
				// Displacement over the last sub-step; dividing by dt gives the velocity that air
				// friction opposes.
				Vector3 vel = bonePos - tmpBPos ;
				Vector3 velocity = vel / dt ;

				// Acceleration is stiffness along the bone's rest axis, drag against velocity,
				// gravity along -y and the external force.
				Vector3 acc = tRot * (boneAxis * stiffness) ;
				acc += -velocity * (airFriction);

				if(energeDecay != prevEnergeDecay) {
					energeValue = Mathf.Pow(energeDecay , deep);
					prevEnergeDecay = energeDecay ;
				}
				
				// Carried-over displacement is damped by energeValue, so deeper bones keep less of
				// it when energeDecay is below 1.
				vel *= (energeValue);
				acc += new Vector3(0, -gravity,  0);
				acc += force ;

				// Verlet step: the new tip is the tip plus the damped displacement plus acc·dt²,
				// then pulled back onto the bLength sphere around the sub-step pivot.
				pBPos = bonePos ;
				pBPos += vel + acc * h_2;
				pBPos = (pBPos - tPos).normalized * bLength + tPos;

				//Collider Friction
				if(useFriction && contactCollider != null) {
					// Friction is evaluated in world space against the last contact collider at
					// the pre-step tip.
					Vector3 friction = getColliderFriction(bonePos + globalPosition - gPos , mass , acc, vel.magnitude , contactCollider);
					
					
					//摩擦が効いていたら
					if(friction != Vector3.zero) {
						// Motion toward the new tip is split into its part along the contact
						// normal, kept unchanged, and the tangential rest, scaled by 1 -
						// |friction|/(mass·|nariseisa|). Lerp clamps that factor to 0..1, so
						// friction at least as large as that product removes all sliding.
						Vector3 cn = getColliderNormal(bonePos + globalPosition - gPos , contactCollider);
						
						Vector3 nariseisa = (acc - Vector3.Dot(acc , cn) / cn.magnitude * cn.magnitude * cn);
						
						Vector3 cMotion = pBPos - bonePos ;
						Vector3 cNorm = (Vector3.Dot(cMotion, cn) / (cn.magnitude * cn.magnitude)) * cn;
						
						pBPos = bonePos + Vector3.Lerp(Vector3.zero , cMotion - cNorm , 1-(friction.magnitude/(mass * nariseisa.magnitude))) + cNorm ;
						pBPos = (pBPos - tPos).normalized * bLength + tPos;
					}
				}


				//MaxAngle
				if(maxAngle < 180) {
					Vector3 motion = pBPos - tPos ;
			
					float angle = Quaternion.Angle(Quaternion.identity , Quaternion.FromToRotation(oriVec , motion));
					if (angle > maxAngle) {
						
						// iNorm is the motion's component along oriVec and mDId the part across
						// it. The across part is rescaled to |iNorm|·tan(maxAngle) so the result
						// lies on the cone; with maxAngle 45 and |iNorm| 1, the across length
						// becomes 1.
						Vector3 iMotion = pBPos - tPos ;
						Vector3 iNorm = (Vector3.Dot(iMotion, oriVec) / Vector3.Dot(oriVec, oriVec)) * oriVec ;
						
						Vector3 mDId = pBPos - (iNorm + tPos) ;
						Vector3 tMotion = mDId.normalized * (iNorm.magnitude * Mathf.Tan(Mathf.Deg2Rad * maxAngle)) ; 
						
						pBPos = tMotion + (iNorm + tPos) ;
						// Beyond 90 degrees the along-axis part points away from oriVec: for
						// maxAngle under 90 it is flipped back; otherwise tan is negative and the
						// across part is flipped instead.
						if(angle > 90) {
							if(maxAngle < 90) {
								pBPos += -2 * iNorm ;
							}
							else {
								pBPos +=  -2 * tMotion ;
							}
						}
						else {
							if(maxAngle > 90) {
								pBPos += -2 * tMotion ;
								pBPos += -2 * iNorm ;
							}
						}

						// Restores bone length, which the cone construction does not keep.
						pBPos = (pBPos - tPos).normalized * bLength + tPos;
					}
				}
				
				
				contactColliderCount = 0 ;
				
				// Global colliders are tested first, then local ones; each test receives the tip
				// left by the previous one.
				if(globalColliders != null) {
					for(int k=0;k<globalColliders.Count;k++) {
						pBPos = DoCollision(pBPos + globalPosition - gPos , bonePos + globalPosition - gPos, tPos + globalPosition -gPos , rootPosition , radius ,globalColliders[k])  - globalPosition  + gPos;
					}
				}
				
				for(int k=0;k<localColliders.Count;k++) {
					pBPos = DoCollision(pBPos + globalPosition - gPos , bonePos + globalPosition - gPos, tPos + globalPosition -gPos , rootPosition , radius ,localColliders[k])  - globalPosition  + gPos;
				}
				
				if(selfCollision) {
					for(int j=0;j<bone.Length;j++) {
						// Each pair is handled once, by the bone with the higher id, which moves
						// only its own tip.
						if(bone[j] == null || bone[j].id >= id) {
							continue;
						}
						
						float pRadius = !bone[j].attribute.useIndividualRadius ? gRadius : bone[j].attribute.radius;
						
						// Pairs whose rest tips already overlap are skipped so they are not pushed
						// apart constantly.
						if(Vector3.Distance(oriPos , bone[j].oriPos) < radius + pRadius) {
							continue;
						}

						// Both tips are in scaled space here, so no world conversion is applied.
						pBPos = DoSelfSphereCollision(pBPos , tPos , radius , bone[j].bonePos , pRadius);
					}
				}

				//Clear collider if no dicected
				if(useFriction) {
					// Retests the contact collider with a radius 1.1 times larger; if that leaves
					// the tip unchanged, the tip is no longer near it and friction stops. With no
					// contact collider DoCollision returns its input, so the field stays null.
					if(pBPos == DoCollision(pBPos + globalPosition - gPos  , bonePos + globalPosition -gPos , tPos + globalPosition - gPos , rootPosition , radius * 1.1f , contactCollider) - globalPosition + gPos ) {
						contactCollider = null ;
					}
				}

				// tmpBPos keeps the old tip for the next sub-step's velocity.
				tmpBPos = bonePos ;
				bonePos = pBPos ;
			}


			//Restriction Axis Rotation
			if(rotAxis != Vector3.zero) {
				Plane plane = new Plane(rotAxis , pos) ;
				// Unlike the per-sub-step constraints, the plane restriction is applied once after
				// all sub-steps and written back into bonePos.
				bonePos -= plane.normal * plane.GetDistanceToPoint(bonePos) ;
			}
			
			Quaternion q = Quaternion.FromToRotation(transform.TransformDirection( boneAxis ) , bonePos - pos );
			transform.rotation = q * transform.rotation ;

			// Stored in scaled space, so the next frame's sub-steps interpolate from here.
			prevPosition = pos ;
			prevRotation = transform.rotation ;
		}
		/// <summary>
		/// Builds prevBPos2 from the tip saved at the start of the last DoUpdate, shifted by the
		/// scaled fixMotion and flattened onto the rotAxis plane, then restores the rest local
		/// position and aims the bone at it. Its parameter order differs from smoothUpdate's, with
		/// globalVelocityScale before globalPosition.
		/// </summary>
		public void preSmoothUpdate(
			Vector3 rotAxis ,
			float maxAngle ,
			Vector3 boneAxis ,
			Vector3 globalVelocityScale ,
			Vector3 globalPosition ,
			Vector3 fixMotion
		) {
			Vector3 gPos = globalPosition ;
			gPos.x *= globalVelocityScale.x ;
			gPos.y *= globalVelocityScale.y ;
			gPos.z *= globalVelocityScale.z ;
			
			fixMotion.x *= globalVelocityScale.x ;
			fixMotion.y *= globalVelocityScale.y ;
			fixMotion.z *= globalVelocityScale.z ;

			Vector3 pos = transform.position - globalPosition + gPos ;
			prevBPos2 = prevBPos + fixMotion ;
			
			if(rotAxis != Vector3.zero) {
				Plane plane = new Plane(rotAxis , pos) ;
				prevBPos2 -= plane.normal * plane.GetDistanceToPoint(prevBPos2) ;
			}

			transform.localPosition = this.oriPosition ;

			Quaternion q = Quaternion.FromToRotation(transform.TransformDirection( boneAxis ) , prevBPos2 - pos );
			transform.rotation = q * transform.rotation ;
		}


		/// <summary>
		/// Outward contact normal at position for each collider type, or zero for a null or
		/// unmatched collider. Sphere normals point away from the center, capsule normals from the
		/// nearest point of the segment, terrain normals come from the interpolated height-map
		/// normal, and box normals point away from the closest box point.
		/// </summary>
		private Vector3 getColliderNormal(Vector3 position , PhysicalBoneCollider collider) {
			Vector3 normal = Vector3.zero ;

			//Sphere
			if(collider == null) return normal ;
			if(collider.colliderType == PhysicalBoneCollider.ColliderTypes.Sphere) {
				Vector3 norm = position - collider.position;
				normal = norm.normalized ;

			}
			//Capsule
			else if(collider.colliderType == PhysicalBoneCollider.ColliderTypes.Capsule) {
				// The capsule's core segment runs from position - capsuleCenter/2 to position +
				// capsuleCenter/2. p1 and p2 are offsets from each end; a negative dot means the
				// point lies past that end, so that end acts like a sphere.
				Vector3 axis = collider.GetCylinderAxisRotation() * Vector3.forward;
				Vector3 capsuleCenter = axis.normalized * collider.length ;

				Vector3 p1 = position - (collider.position - (capsuleCenter/2)) ;
				Vector3 p2 = position - (collider.position + (capsuleCenter/2)) ;

				if(Vector3.Dot(p1 , capsuleCenter) < 0) {
					Vector3 norm = position - collider.position + (capsuleCenter/2);
					normal = norm.normalized ;
				}
				else if(Vector3.Dot(p2 , -capsuleCenter) < 0) {
					Vector3 norm = position - collider.position - (capsuleCenter/2);
					normal = norm.normalized ;
				}
				else {
					// The double cross product gives the part of p1 perpendicular to the axis,
					// scaled by the squared axis length; normalizing removes the scale.
					Vector3 norm = Vector3.Cross(Vector3.Cross(capsuleCenter , p1) , capsuleCenter);
			
					normal = norm.normalized ;
				}
			}
			//Terrain
			else if(collider.colliderType == PhysicalBoneCollider.ColliderTypes.Terrain) {
				// Terrain normal lookups take coordinates normalized to 0..1 across the terrain:
				// the offset from the terrain origin divided by its size on x and z.
				normal = collider.terCollider.terrainData.GetInterpolatedNormal(
					(position.x - collider.terCollider.transform.position.x) / collider.terCollider.terrainData.size.x , 
					(position.z - collider.terCollider.transform.position.z) / collider.terCollider.terrainData.size.z
				);
			}
			//Box
			else if(collider.colliderType == PhysicalBoneCollider.ColliderTypes.Box) {
				// Clamping each local coordinate to halfSize gives the closest point on or in the
				// box; for a point inside, the two coincide and the normal is zero.
				Vector3 cPos = collider.transformInverse(position);;
				Vector3 tCenter = Vector3.zero ;
				float dist = cPos.x ;
				if(dist > collider.halfSize.x) dist = collider.halfSize.x ;
				if(dist < -collider.halfSize.x) dist = -collider.halfSize.x ;
				tCenter.x = dist ;
				dist = cPos.y ;
				if(dist > collider.halfSize.y) dist = collider.halfSize.y ;
				if(dist < -collider.halfSize.y) dist = -collider.halfSize.y ;
				tCenter.y = dist ;
				dist = cPos.z ;
				if(dist > collider.halfSize.z) dist = collider.halfSize.z ;
				if(dist < -collider.halfSize.z) dist = -collider.halfSize.z ;
				tCenter.z = dist;
				normal = (collider.transform(cPos) - collider.transform(tCenter)).normalized;
			}
			return normal ;
		}
		/// <summary>
		/// Coulomb-style friction for the tip pressed against a collider. The normal is found as in
		/// getColliderNormal, defaulting to up, and force = mass·accel is split into the part
		/// pressing into the surface and the tangential rest. The result opposes the tangential
		/// part.
		/// </summary>
		private Vector3 getColliderFriction(Vector3 position , float mass , Vector3 accel , float velocity , PhysicalBoneCollider collider) {
			Vector3 friction = Vector3.zero ;

			Vector3 normal = Vector3.up ;

			//Material
			PhysicMaterial material = collider.material ;

			if(collider == null) return friction ;
			Vector3 force = mass * accel ;
			if(material == null) return friction ;
			//Sphere
			if(collider.colliderType == PhysicalBoneCollider.ColliderTypes.Sphere) {
				Vector3 norm = position - collider.position;
				normal = norm.normalized ;

			}
			//Capsule
			else if(collider.colliderType == PhysicalBoneCollider.ColliderTypes.Capsule) {
				Vector3 axis = collider.GetCylinderAxisRotation() * Vector3.forward;
				Vector3 capsuleCenter = axis.normalized * collider.length ;

				Vector3 p1 = position - (collider.position - (capsuleCenter/2)) ;
				Vector3 p2 = position - (collider.position + (capsuleCenter/2)) ;

				if(Vector3.Dot(p1 , capsuleCenter) < 0) {
					Vector3 norm = position - collider.position + (capsuleCenter/2);
					normal = norm.normalized ;
				}
				else if(Vector3.Dot(p2 , -capsuleCenter) < 0) {
					Vector3 norm = position - collider.position - (capsuleCenter/2);
					normal = norm.normalized ;
				}
				else {
					Vector3 norm = Vector3.Cross(Vector3.Cross(capsuleCenter , p1) , capsuleCenter);
			
					normal = norm.normalized ;
				}
			}
			//Terrain
			else if(collider.colliderType == PhysicalBoneCollider.ColliderTypes.Terrain) {
				normal = collider.terCollider.terrainData.GetInterpolatedNormal(
					(position.x - collider.terCollider.transform.position.x) / collider.terCollider.terrainData.size.x , 
					(position.z - collider.terCollider.transform.position.z) / collider.terCollider.terrainData.size.z
				);
			}
			//Box
			else if(collider.colliderType == PhysicalBoneCollider.ColliderTypes.Box) {
				Vector3 cPos = collider.transformInverse(position);;
				Vector3 tCenter = Vector3.zero ;
				float dist = cPos.x ;
				if(dist > collider.halfSize.x) dist = collider.halfSize.x ;
				if(dist < -collider.halfSize.x) dist = -collider.halfSize.x ;
				tCenter.x = dist ;
				dist = cPos.y ;
				if(dist > collider.halfSize.y) dist = collider.halfSize.y ;
				if(dist < -collider.halfSize.y) dist = -collider.halfSize.y ;
				tCenter.y = dist ;
				dist = cPos.z ;
				if(dist > collider.halfSize.z) dist = collider.halfSize.z ;
				if(dist < -collider.halfSize.z) dist = -collider.halfSize.z ;
				tCenter.z = dist;
				normal = (collider.transform(cPos) - collider.transform(tCenter)).normalized;
			}
			

			//Cut Normal , force
			if(Vector3.Dot(-normal , force) <= 0) {
				return friction;
			}


			Vector3 norF = (Vector3.Dot(force , -normal) / (normal.magnitude * normal.magnitude)) * -normal ;
			Vector3 tanF = force - norF;


			// Below a speed of 0.001 static friction applies, capped at exactly cancelling the
			// tangential force: coefficient 0.6, normal force 10 and tangential force 4 give 6,
			// capped to 4. Otherwise dynamic friction applies without a cap.
			if(velocity < 0.001f) {
				Vector3 tF = material.staticFriction * (norF.magnitude) * -tanF.normalized ;

				friction = tF.magnitude > tanF.magnitude ? -tanF : tF ;
			}
			else {
				friction = material.dynamicFriction * (norF.magnitude) * -tanF.normalized ;
			}
			return friction ;
			
		}

		/// <summary>
		/// Resolves the world-space tip against one collider. It returns position untouched when
		/// either collider reference is null or the tip is farther than PERadius + radius from the
		/// collider; otherwise it dispatches by type, passing position - prevPosition as the tip
		/// motion for terrain.
		/// </summary>
		private Vector3 DoCollision(Vector3 position, Vector3 prevPosition , Vector3 tPosition , Vector3 rootPosition, float radius , PhysicalBoneCollider collider) { 

			if(collider == null || collider.collider == null) return position ;
			if(Vector3.Distance(position , collider.position) > collider.PERadius + radius) {
				return position ;
			}
			
			if(collider.colliderType == PhysicalBoneCollider.ColliderTypes.Sphere) {
				return DoSphereCollision(position , tPosition , radius , collider) ;
			}
			else if(collider.colliderType == PhysicalBoneCollider.ColliderTypes.Capsule) {
				return DoCapsuleCollision(position , tPosition , radius , collider) ;
			}
			else if(collider.colliderType == PhysicalBoneCollider.ColliderTypes.Box) {
				return DoBoxCollision(position , radius , collider) ;
			}
			else if(collider.colliderType == PhysicalBoneCollider.ColliderTypes.Terrain) {
				return DoTerrainCollision(position , tPosition , radius , position - prevPosition , collider) ;
			}
			return position;
		}

		/// <summary>
		/// Pushes the tip sphere out of a box in the box's local space. Outside the box, the tip
		/// moves away from the closest point by radius minus its current distance; inside, the
		/// nearest face is found and the tip moves past it by its depth plus radius.
		/// </summary>
		protected Vector3 DoBoxCollision(Vector3 pos , float radius , PhysicalBoneCollider collider) {
			Vector3 cPos = collider.transformInverse(pos);
			Vector3 tCenter = Vector3.zero ;
			
			float dist = cPos.x ;
			float distF ;
			if(dist > collider.halfSize.x) dist = collider.halfSize.x ;
			if(dist < -collider.halfSize.x) dist = -collider.halfSize.x ;
			
			tCenter.x = dist ;
			distF = dist ;
			dist = cPos.y ;
			if(dist > collider.halfSize.y) dist = collider.halfSize.y ;
			if(dist < -collider.halfSize.y) dist = -collider.halfSize.y ;
			
			tCenter.y = dist ;
			
			dist = cPos.z ;
			if(dist > collider.halfSize.z) dist = collider.halfSize.z ;
			if(dist < -collider.halfSize.z) dist = -collider.halfSize.z ;

			tCenter.z = dist;
			Vector3 cDist = tCenter - cPos ;
			distF = cDist.sqrMagnitude ;
			if(distF > radius * radius) return pos;
			
			Vector3 norm = (cPos - tCenter).normalized;
			
			if(tCenter == cPos) {
				// Distances to the six faces in order +x, -x, +y, -y, +z, -z; the smallest picks
				// the face the tip leaves through. With halfSize.x 1 and cPos.x 0.8, the +x
				// distance is 0.2.
				float[] dists = new float[6] {
					collider.halfSize.x - cPos.x ,
					collider.halfSize.x + cPos.x , 
					collider.halfSize.y - cPos.y ,
					collider.halfSize.y + cPos.y , 
					collider.halfSize.z - cPos.z ,
					collider.halfSize.z + cPos.z , 
				} ;//0, -0 , 1 , -1 , 2 , -2

				distF = dists[0] ;
				int min = 0 ;
				for(int i=1;i<6;i++) {
					if(dists[i] < distF) {
						distF = dists[i] ;
						min = i ;
					}
				}
				switch(min) {
					case 0 : 
					tCenter.x = collider.halfSize.x ;
					break ;
					case 1 : 
					tCenter.x = -collider.halfSize.x ;
					break ;
					case 2 : 
					tCenter.y = collider.halfSize.y ;
					break ;
					case 3 : 
					tCenter.y = -collider.halfSize.y ;
					break ;
					case 4 : 
					tCenter.z = collider.halfSize.z ;
					break ;
					case 5 : 
					tCenter.z = -collider.halfSize.z ;
					break ;
				}
				// Points from the tip toward the chosen face point, so moving by depth plus radius
				// puts the tip radius beyond that face.
				norm = -(cPos - tCenter).normalized;
				
				cPos += norm * (distF + radius);
			}
			else {
				cPos += norm * (radius - Mathf.Sqrt(distF));
			}
			
			// Reached only on contact; remembered for friction.
			contactCollider = collider ; 
			contactColliderCount ++;
			return collider.transform(cPos);
		}
		/// <summary>
		/// Casts rays along the terrain normal: upward up to 1 + radius to catch a tip below the
		/// surface, or else downward, accepting a hit within radius. Either way the tip lands
		/// radius above the hit point, and a contacted tip pushed toward the terrain is then placed
		/// so its pivot distance stays bLength.
		/// </summary>
		protected Vector3 DoTerrainCollision(Vector3 pos , Vector3 tPos , float radius , Vector3 motion , PhysicalBoneCollider collider) {
			TerrainCollider tCol = collider.terCollider;
			bool contacted = false;
						
			RaycastHit hit;
			Vector3 normal = collider.terCollider.terrainData.GetInterpolatedNormal(
				(pos.x - collider.terCollider.transform.position.x) / collider.terCollider.terrainData.size.x , 
				(pos.z - collider.terCollider.transform.position.z) / collider.terCollider.terrainData.size.z
			);
			if(tCol.Raycast(new Ray(pos , normal) , out hit , 1 + radius)) {
				pos = hit.point + normal * radius;
				contactCollider = collider ; 
				contactColliderCount ++;
				contacted = true ;
			}else if(tCol.Raycast(new Ray(pos , -normal) , out hit , 1 + radius)) {
				if(Vector3.Distance(hit.point , pos) < radius){
					pos = hit.point + normal * radius;
					contactCollider = collider ; 
					contactColliderCount ++;
					contacted = true ;
				}
			}
			
			if(contacted) {
				// Splits the pivot-to-tip vector into its part into the terrain and the tangential
				// rest, then sets the tangent length to sqrt(bLength² - |cNorm|²); bLength 1 and
				// |cNorm| 0.6 give 0.8.
				Vector3 cMotion = pos - tPos ;
				
				if(Vector3.Dot(-normal , cMotion ) <= 0)
					return pos;
				
				
				Vector3 cNorm = (Vector3.Dot(cMotion, -normal) / (normal.magnitude * normal.magnitude)) * -normal ;
				if(cNorm.magnitude > bLength) return pos ;
				
				Vector3 cTan =cMotion - cNorm;
				if(cTan.magnitude != 0) {
					float tLength = Mathf.Sqrt(bLength*bLength - cNorm.magnitude*cNorm.magnitude) ;
					cTan = cTan.normalized * tLength ;
					pos = tPos + cNorm + cTan;
				}
				else {
					// With no tangential part, the direction comes from the tip's motion, or else
					// from a random vector with components in 0.1..1 with its normal part removed.
					float tLength = Mathf.Sqrt(bLength*bLength - cNorm.magnitude*cNorm.magnitude) ;
					Vector3 vNorm = (Vector3.Dot(motion, -normal) / (normal.magnitude * normal.magnitude)) * -normal ;
					cTan = motion - vNorm ;
					if(cTan.magnitude != 0) { // 摩擦力にて移動方向が打ち消されているとき
						cTan = cTan.normalized * tLength ;
						pos = tPos + cNorm + cTan;
					}
					else {
						cTan = Vector3.zero ;
						cTan.x = Random.Range(0.1f , 1) ;
						cTan.y = Random.Range(0.1f , 1) ;
						cTan.z = Random.Range(0.1f , 1) ;
						
						vNorm = (Vector3.Dot(cTan, -normal) / (normal.magnitude * normal.magnitude)) * -normal ;
						cTan -= vNorm ;
						cTan = cTan.normalized * tLength ;
						pos = tPos + cNorm + cTan;
						
					}
				}
				
			} 
			
			return pos ;
		}
		/// <summary>
		/// Separates this tip from another bone's tip to the sum of their radii and restores bone
		/// length; only this tip moves, and no contact is recorded.
		/// </summary>
		protected Vector3 DoSelfSphereCollision(Vector3 pos , Vector3 tPos , float radius , Vector3 pos2 , float radius2) {
			if(Vector3.Distance(pos , pos2) <= radius + radius2) {
				Vector3 cPos = pos - pos2;
				Vector3 norm = cPos.normalized ;
				pos = pos2 + norm * (radius + radius2);
				pos = (pos - tPos).normalized * bLength + tPos;
			}
			return pos ;
		}
		protected Vector3 DoSphereCollision(Vector3 pos , Vector3 tPos  , float radius , PhysicalBoneCollider collider) {
			return DoSphereCollision(pos , tPos , collider.position , radius , collider);
		}
		/// <summary>
		/// Pushes the tip onto the sphere of radius plus collider.radius around center, restores
		/// bone length and records the contact; the capsule test uses this with its segment ends as
		/// center.
		/// </summary>
		protected Vector3 DoSphereCollision(Vector3 pos , Vector3 tPos , Vector3 center , float radius , PhysicalBoneCollider collider) {
			if(Vector3.Distance(pos , center) <= radius + collider.radius) {
				Vector3 cPos = pos - center;
				Vector3 norm = cPos.normalized ;
				pos = center + norm * (radius + collider.radius);
				pos = (pos - tPos).normalized * bLength + tPos;
				contactCollider = collider ; 
				contactColliderCount ++;
			}
			return pos ;
		}
		/// <summary>
		/// Beyond either end of the segment it defers to the sphere test at that end. Along the
		/// segment it pushes the tip perpendicular to the axis until its distance from the axis is
		/// collider.radius + radius, then restores bone length.
		/// </summary>
		protected Vector3 DoCapsuleCollision(Vector3 pos , Vector3 tPos , float radius , PhysicalBoneCollider collider) {

			Vector3 axis = collider.GetCylinderAxisRotation() * Vector3.forward;
			Vector3 capsuleCenter = axis.normalized * collider.length ;

			Vector3 p1 = pos - (collider.position - (capsuleCenter/2)) ;
			Vector3 p2 = pos - (collider.position + (capsuleCenter/2)) ;
			if(Vector3.Dot(p1 , capsuleCenter) < 0) { //カプセルの中心点の外側にいる
				return DoSphereCollision(pos  , tPos , collider.position - (capsuleCenter/2) , radius , collider);
			}
			else if(Vector3.Dot(p2 , -capsuleCenter) < 0) { //カプセルの中心点の外側にいる
				return DoSphereCollision(pos , tPos , collider.position + (capsuleCenter/2) , radius , collider);
			}
			
			Vector3 o = Vector3.Cross(Vector3.Cross(capsuleCenter , p1) , capsuleCenter);
			
			Vector3 o2 = o.normalized ;
			// Perpendicular distance from the tip to the capsule axis.
			float dist = Mathf.Abs(Vector3.Dot(o2, p1)) ;
			
			if(dist <= collider.radius + radius) {
				pos += o2 * (collider.radius + radius - dist);
				pos = (pos - tPos).normalized * bLength + tPos;
				
				contactCollider = collider ; 
				contactColliderCount ++;
			}
			return pos ;
		}
	}
}
