/*
 * Puts a character onto one of its vehicles and handles grabbing, dragging, buying, dropping and
 * hitting for it. mobileRide picks the vehicle from the mobiles array by index and finds named
 * child points on it. It moves those points to per-vehicle local offsets, seats any lover returned
 * by main.getLover on the same vehicle, and finally parents this character at the vehicle's
 * origin. Dragging needs playerRightHandSetJoint to add the joints to playerRightHand before
 * dragConnect attaches another character's body part to it; dragDisConnect releases it by the
 * dragPart name kept on Main.chcc[this.no]. Held items in holdItem and holdItem2 are destroyed or
 * dropped with physics restored, and the punch and kick methods push ball objects with random
 * impulses.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Yandere
{
	public partial class Character : MonoBehaviour
	{
		/// <summary>
		/// Each vehicle index from 0 to 7 has its own block, with 5 and 7 sharing one; any other
		/// index skips straight to the shared parenting at the end. The grip, gravity, look-at and
		/// foot objects are searched for by name under the chosen vehicle and repositioned on every
		/// call, so these fields refer to the current vehicle's points. Each branch repeats a lover
		/// block that freezes that character and makes it a child of the vehicle at a per-vehicle
		/// seat offset.
		/// </summary>
		private void mobileRide(int no)
		{
			// Mobile, MobileCC and MobileRb are cached for the ride. The controller is switched on
			// if it had been left disabled; the rigidbody is only fetched here, not changed.
			this.Mobile = this.mobiles[no];
			this.MobileCC = this.Mobile.GetComponent<CharacterController>();
			this.MobileRb = this.Mobile.GetComponent<Rigidbody>();
			if (!this.MobileCC.enabled)
			{
				this.MobileCC.enabled = true;
			}
			this.isMobile = true;
			this.mobileNo = no;
			// getLover is asked with this character's no. A negative result means nobody rides
			// along, which every branch tests with lover >= 0.
			int lover = this.main.getLover(this.no);
			// Index 2 plays the se25 loop. It is the only branch that also disables the lover's
			// agent before parenting.
			if (no == 2)
			{
				this.playSoundLoop(this.main.se25);
				this.BikeRightGrip = this.FindDeep(this.mobiles[2], "RightGrip");
				this.BikeRightGrip.transform.localPosition = new Vector3(0.582f, 0.929f, -0.658f);
				this.BikeRightGrip.transform.localRotation = Quaternion.Euler(new Vector3(4.996f, 0f, 0f));
				this.BikeLeftGrip = this.FindDeep(this.mobiles[2], "LeftGrip");
				this.BikeLeftGrip.transform.localPosition = new Vector3(0.359f, 0.903f, -0.633f);
				this.BikeLeftGrip.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
				this.gravity = this.FindDeep(this.mobiles[2], "gravity");
				this.gravity.transform.localPosition = new Vector3(0.469f, 0.783f, -1.049f);
				this.BikeLookAt = this.FindDeep(this.mobiles[2], "BikeLookAt");
				this.BikeLookAt.transform.localPosition = new Vector3(0.652f, 1.175f, 0.856f);
				this.BikeRightFoot = this.FindDeep(this.mobiles[2], "RightFoot");
				this.BikeRightFoot.transform.localPosition = new Vector3(0.533f, 0.263f, -0.529f);
				this.BikeLeftFoot = this.FindDeep(this.mobiles[2], "LeftFoot");
				this.BikeLeftFoot.transform.localPosition = new Vector3(0.282f, 0.294f, -0.546f);
				if (lover >= 0)
				{
					this.ridingLover = lover;
					Main.chcc[lover].wait = true;
					Main.chcc[lover].freeze = true;
					Main.chcc[lover].agent.enabled = false;
					// Parenting to the vehicle transform makes the lover move with it. The local
					// position and rotation that follow are the seat offset in the vehicle's
					// space.
					Main.ch[lover].transform.SetParent(this.mobiles[no].transform);
					Main.ch[lover].transform.localPosition = new Vector3(-0.1f, 0.5f, -1f);
					Main.ch[lover].transform.localRotation = Quaternion.Euler(new Vector3(2f, 0f, 0f));
					// Halts any coroutines running on the lover's component, while wait and freeze
					// hold it in place.
					Main.chcc[lover].StopAllCoroutines();
				}
			}
			// Index 0 plays no loop sound. Besides the grip and foot points, it also caches
			// PedalPivot and HandleSet and two named cylinder parts.
			if (no == 0)
			{
				this.BikePedal = this.FindDeep(this.mobiles[0], "PedalPivot");
				this.BikeHandle = this.FindDeep(this.mobiles[0], "HandleSet");
				this.BikeZenrin = this.FindDeep(this.mobiles[0], "Cylinder098");
				this.BikeKourin = this.FindDeep(this.mobiles[0], "Cylinder105");
				this.BikeRightGrip = this.FindDeep(this.mobiles[0], "RightGrip");
				this.BikeRightGrip.transform.localPosition = new Vector3(0.43f, 1.07f, 1.409f);
				this.BikeRightGrip.transform.localRotation = Quaternion.Euler(new Vector3(4.996f, 0f, 0f));
				this.BikeLeftGrip = this.FindDeep(this.mobiles[0], "LeftGrip");
				this.BikeLeftGrip.transform.localPosition = new Vector3(-0.56f, 1.032f, 1.444f);
				this.BikeLeftGrip.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
				this.gravity = this.FindDeep(this.mobiles[0], "gravity");
				this.gravity.transform.localPosition = new Vector3(-0.85f, 3.39f, -0.25f);
				this.BikeLookAt = this.FindDeep(this.mobiles[0], "BikeLookAt");
				this.BikeLookAt.transform.localPosition = new Vector3(-0.042f, 1.021f, 3.409f);
				this.BikeRightFoot = this.FindDeep(this.mobiles[0], "RightFoot");
				this.BikeRightFoot.transform.localPosition = new Vector3(0.217f, -0.236f, 0.117f);
				this.BikeLeftFoot = this.FindDeep(this.mobiles[0], "LeftFoot");
				this.BikeLeftFoot.transform.localPosition = new Vector3(0.773f, -0.204f, -0.547f);
				if (lover >= 0)
				{
					this.ridingLover = lover;
					Main.chcc[lover].wait = true;
					Main.chcc[lover].freeze = true;
					Main.ch[lover].transform.SetParent(this.mobiles[no].transform);
					Main.ch[lover].transform.localPosition = new Vector3(0f, -0.05f, -0.48f);
					Main.ch[lover].transform.localRotation = Quaternion.Euler(new Vector3(2f, 0f, 0f));
					Main.chcc[lover].StopAllCoroutines();
				}
			}
			// Index 1 sets the lover's SitDown animator flag as well as isSitdown, unlike indexes
			// 0 and 2.
			if (no == 1)
			{
				this.playSoundLoop(this.main.se25);
				this.BikeZenrin = this.FindDeep(this.mobiles[1], "TireFront");
				this.BikeKourin = this.FindDeep(this.mobiles[1], "TireBack");
				this.BikeRightGrip = this.FindDeep(this.mobiles[1], "RightGrip");
				this.BikeRightGrip.transform.localPosition = new Vector3(1.065f, 2.55f, 1.37f);
				this.BikeRightGrip.transform.localRotation = Quaternion.Euler(new Vector3(4.7f, 26.18f, 0f));
				this.BikeLeftGrip = this.FindDeep(this.mobiles[1], "LeftGrip");
				this.BikeLeftGrip.transform.localPosition = new Vector3(-1.25f, 2.62f, 1.42f);
				this.BikeLeftGrip.transform.localRotation = Quaternion.Euler(new Vector3(22.8f, -1.6f, 0f));
				this.gravity = this.FindDeep(this.mobiles[1], "gravity");
				this.gravity.transform.localPosition = new Vector3(0.02f, 2.235f, -1.45f);
				this.BikeLookAt = this.FindDeep(this.mobiles[1], "BikeLookAt");
				this.BikeLookAt.transform.localPosition = new Vector3(-0.04f, 2.9f, 3.67f);
				this.BikeRightFoot = this.FindDeep(this.mobiles[1], "RightFoot");
				this.BikeRightFoot.transform.localPosition = new Vector3(0.52f, -0.35f, 0.12f);
				this.BikeLeftFoot = this.FindDeep(this.mobiles[1], "LeftFoot");
				this.BikeLeftFoot.transform.localPosition = new Vector3(-0.55f, -0.29f, 0.12f);
				if (lover >= 0)
				{
					this.ridingLover = lover;
					Main.chcc[lover].wait = true;
					Main.chcc[lover].freeze = true;
					Main.chcc[lover].anim.SetBool("SitDown", true);
					Main.chcc[lover].isSitdown = true;
					Main.ch[lover].transform.SetParent(this.mobiles[no].transform);
					Main.ch[lover].transform.localPosition = new Vector3(0f, -1.06f, -1.82f);
					Main.ch[lover].transform.localRotation = Quaternion.Euler(new Vector3(14f, 0f, 0f));
					Main.chcc[lover].StopAllCoroutines();
				}
			}
			// Index 6 follows index 1's layout, including the same grip rotations, but with
			// smaller offsets and differently named wheel objects.
			if (no == 6)
			{
				this.playSoundLoop(this.main.se25);
				this.BikeZenrin = this.FindDeep(this.mobiles[6], "FrontWheel");
				this.BikeKourin = this.FindDeep(this.mobiles[6], "BackWheel");
				this.BikeRightGrip = this.FindDeep(this.mobiles[6], "RightGrip");
				this.BikeRightGrip.transform.localPosition = new Vector3(0.303f, 0.787f, 0.161f);
				this.BikeRightGrip.transform.localRotation = Quaternion.Euler(new Vector3(4.7f, 26.18f, 0f));
				this.BikeLeftGrip = this.FindDeep(this.mobiles[6], "LeftGrip");
				this.BikeLeftGrip.transform.localPosition = new Vector3(-0.339f, 0.807f, 0.172f);
				this.BikeLeftGrip.transform.localRotation = Quaternion.Euler(new Vector3(22.8f, -1.6f, 0f));
				this.gravity = this.FindDeep(this.mobiles[6], "gravity");
				this.gravity.transform.localPosition = new Vector3(0.02f, 0.644f, -0.335f);
				this.BikeLookAt = this.FindDeep(this.mobiles[6], "BikeLookAt");
				this.BikeLookAt.transform.localPosition = new Vector3(-0.04f, 0.704f, 0.644f);
				this.BikeRightFoot = this.FindDeep(this.mobiles[6], "RightFoot");
				this.BikeRightFoot.transform.localPosition = new Vector3(0.163f, 0.242f, 0.208f);
				this.BikeLeftFoot = this.FindDeep(this.mobiles[6], "LeftFoot");
				this.BikeLeftFoot.transform.localPosition = new Vector3(-0.161f, 0.219f, 0.143f);
				if (lover >= 0)
				{
					this.ridingLover = lover;
					Main.chcc[lover].wait = true;
					Main.chcc[lover].freeze = true;
					Main.chcc[lover].anim.SetBool("SitDown", true);
					Main.chcc[lover].isSitdown = true;
					Main.ch[lover].transform.SetParent(this.mobiles[no].transform);
					Main.ch[lover].transform.localPosition = new Vector3(0f, 0.0391f, -0.452f);
					Main.ch[lover].transform.localRotation = Quaternion.Euler(new Vector3(17.16f, -1.624f, -1.659f));
					Main.chcc[lover].StopAllCoroutines();
				}
			}
			// Index 3 looks up four wheel objects into the Car fields instead of the two Bike
			// ones. It is the first branch in this method that also seats this character through
			// SitDown and isSitdown.
			if (no == 3)
			{
				this.playSoundLoop(this.main.se25);
				this.CarZenrinL = this.FindDeep(this.mobiles[3], "wheel_F_L_LOD2");
				this.CarZenrinR = this.FindDeep(this.mobiles[3], "wheel_F_R_LOD2");
				this.CarKourinL = this.FindDeep(this.mobiles[3], "wheel_B_L_LOD2");
				this.CarKourinR = this.FindDeep(this.mobiles[3], "wheel_B_R_LOD2");
				this.BikeRightGrip = this.FindDeep(this.mobiles[3], "RightGrip");
				this.BikeRightGrip.transform.localPosition = new Vector3(-0.176f, 0.414f, -0.128f);
				this.BikeRightGrip.transform.localRotation = Quaternion.Euler(new Vector3(-21f, 24.81f, -38.98f));
				this.BikeLeftGrip = this.FindDeep(this.mobiles[3], "LeftGrip");
				this.BikeLeftGrip.transform.localPosition = new Vector3(-0.49f, 0.448f, -0.0559f);
				this.BikeLeftGrip.transform.localRotation = Quaternion.Euler(new Vector3(-9.897f, 34.65f, 41.9f));
				this.gravity = this.FindDeep(this.mobiles[3], "gravity");
				this.gravity.transform.localPosition = new Vector3(-0.33f, 0.219f, -0.365f);
				this.BikeLookAt = this.FindDeep(this.mobiles[3], "BikeLookAt");
				this.BikeLookAt.transform.localPosition = new Vector3(-0.357f, 0.85f, 1.083f);
				this.BikeRightFoot = this.FindDeep(this.mobiles[3], "RightFoot");
				this.BikeRightFoot.transform.localPosition = new Vector3(-0.279f, -0.303f, 0.218f);
				this.BikeLeftFoot = this.FindDeep(this.mobiles[3], "LeftFoot");
				this.BikeLeftFoot.transform.localPosition = new Vector3(-0.405f, -0.301f, 0.22f);
				this.anim.SetBool("SitDown", true);
				this.isSitdown = true;
				if (lover >= 0)
				{
					this.ridingLover = lover;
					Main.chcc[lover].wait = true;
					Main.chcc[lover].freeze = true;
					Main.chcc[lover].isSitdown = true;
					Main.chcc[lover].anim.SetBool("SitDown", true);
					Main.ch[lover].transform.SetParent(this.mobiles[no].transform);
					Main.ch[lover].transform.localPosition = new Vector3(0.306f, -0.491f, -0.071f);
					Main.ch[lover].transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
					Main.chcc[lover].StopAllCoroutines();
				}
			}
			// Indexes 5 and 7 share one block, so both vehicles must contain children with these
			// same names. The lookups use mobiles[no] rather than a fixed index.
			if (no == 5 || no == 7)
			{
				this.playSoundLoop(this.main.se25);
				this.CarZenrinL = this.FindDeep(this.mobiles[no], "Wheel_L");
				this.CarZenrinR = this.FindDeep(this.mobiles[no], "Wheel_R");
				this.CarKourinL = this.FindDeep(this.mobiles[no], "Wheel_Back_L");
				this.CarKourinR = this.FindDeep(this.mobiles[no], "Wheel_Back_R");
				this.BikeRightGrip = this.FindDeep(this.mobiles[no], "RightGrip");
				this.BikeRightGrip.transform.localPosition = new Vector3(-0.275f, 0.544f, -0.472f);
				this.BikeRightGrip.transform.localRotation = Quaternion.Euler(new Vector3(-18.4f, 4.97f, -52f));
				this.BikeLeftGrip = this.FindDeep(this.mobiles[no], "LeftGrip");
				this.BikeLeftGrip.transform.localPosition = new Vector3(-0.508f, 0.607f, -0.426f);
				this.BikeLeftGrip.transform.localRotation = Quaternion.Euler(new Vector3(-30.59f, 31.5f, 8.67f));
				this.gravity = this.FindDeep(this.mobiles[no], "gravity");
				this.gravity.transform.localPosition = new Vector3(-0.33f, 0.464f, -0.737f);
				this.BikeLookAt = this.FindDeep(this.mobiles[no], "BikeLookAt");
				this.BikeLookAt.transform.localPosition = new Vector3(-0.357f, 1.02f, 0.064f);
				this.BikeRightFoot = this.FindDeep(this.mobiles[no], "RightFoot");
				this.BikeRightFoot.transform.localPosition = new Vector3(-0.222f, 0.111f, -0.012f);
				this.BikeLeftFoot = this.FindDeep(this.mobiles[no], "LeftFoot");
				this.BikeLeftFoot.transform.localPosition = new Vector3(-0.375f, 0.119f, -0.075f);
				this.anim.SetBool("SitDown", true);
				this.isSitdown = true;
				if (lover >= 0)
				{
					this.ridingLover = lover;
					Main.chcc[lover].wait = true;
					Main.chcc[lover].freeze = true;
					Main.ch[lover].transform.SetParent(this.mobiles[no].transform);
					Main.ch[lover].transform.localPosition = new Vector3(0.306f, -0.215f, -0.59f);
					Main.ch[lover].transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
					Main.chcc[lover].anim.SetBool("SitDown", true);
					Main.chcc[lover].isSitdown = true;
					Main.chcc[lover].StopAllCoroutines();
				}
			}
			// Index 4 uses the se35 loop instead of se25 and stores two rotor objects in
			// BikeZenrin and BikeKourin. It also turns on aim weapon mode and resets weaponNo to
			// 0.
			if (no == 4)
			{
				this.playSoundLoop(this.main.se35);
				this.BikeRightGrip = this.FindDeep(this.mobiles[no], "RightGrip");
				this.BikeRightGrip.transform.localPosition = new Vector3(0.25f, 1.52f, -0.92f);
				this.BikeRightGrip.transform.localRotation = Quaternion.Euler(new Vector3(-79f, 111f, -5.6f));
				this.BikeLeftGrip = this.FindDeep(this.mobiles[no], "LeftGrip");
				this.BikeLeftGrip.transform.localPosition = new Vector3(0.305f, 1.49f, -0.95f);
				this.BikeLeftGrip.transform.localRotation = Quaternion.Euler(new Vector3(-104f, -103.9f, -7.12f));
				this.gravity = this.FindDeep(this.mobiles[no], "gravity");
				this.gravity.transform.localPosition = new Vector3(0.26f, 1.139f, -1.041f);
				this.BikeLookAt = this.FindDeep(this.mobiles[no], "BikeLookAt");
				this.BikeLookAt.transform.localPosition = new Vector3(0.39f, 2.95f, -0.73f);
				this.BikeRightFoot = this.FindDeep(this.mobiles[no], "RightFoot");
				this.BikeRightFoot.transform.localPosition = new Vector3(0.127f, 1.77f, -1.21f);
				this.BikeLeftFoot = this.FindDeep(this.mobiles[no], "LeftFoot");
				this.BikeLeftFoot.transform.localPosition = new Vector3(0.3f, 1.82f, -1.21f);
				this.anim.SetBool("SitDown", true);
				this.isSitdown = true;
				this.BikeZenrin = this.FindDeep(this.mobiles[no], "Special_Forces_Helicopter_mainrotor8");
				this.BikeKourin = this.FindDeep(this.mobiles[no], "Special_Forces_Helicopter_backrotor8");
				this.AimWeaponOn();
				this.weaponNo = 0;
				if (lover >= 0)
				{
					this.ridingLover = lover;
					Main.chcc[lover].wait = true;
					Main.chcc[lover].freeze = true;
					Main.chcc[lover].isSitdown = true;
					Main.chcc[lover].anim.SetBool("SitDown", true);
					Main.ch[lover].transform.SetParent(this.mobiles[no].transform);
					Main.ch[lover].transform.localPosition = new Vector3(0.161f, 0.869f, 1.512f);
					Main.ch[lover].transform.localRotation = Quaternion.Euler(new Vector3(-16.6f, -6.1f, 1.765f));
					Main.chcc[lover].StopAllCoroutines();
				}
			}
			// Parenting comes last, after the lover and sitting state are set. This character's
			// local position and rotation are zeroed, so it sits at the vehicle's origin and all
			// offsets above are expressed in that vehicle's space.
			base.gameObject.transform.SetParent(this.mobiles[no].transform);
			base.gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
			base.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
		}

		/// <summary>
		/// Must run before dragConnect, which reads the CharacterJoint added here. The hand gets a
		/// kinematic Rigidbody so it follows its transform rather than physics, plus a FixedJoint
		/// and a CharacterJoint. Twist is limited to -30..30 degrees around the x axis, and both
		/// swing limits are set to 0.
		/// </summary>
		private void playerRightHandSetJoint()
		{
			this.playerRightHand.AddComponent(typeof(Rigidbody));
			this.playerRightHand.GetComponent<Rigidbody>().isKinematic = true;
			this.playerRightHand.AddComponent(typeof(FixedJoint));
			this.playerRightHand.AddComponent(typeof(CharacterJoint));
			this.playerRightHand.GetComponent<CharacterJoint>().axis = new Vector3(1f, 0f, 0f);
			this.playerRightHand.GetComponent<CharacterJoint>().swingAxis = new Vector3(0f, 0f, 1f);
			this.playerRightHand.GetComponent<CharacterJoint>().enablePreprocessing = false;
			this.playerRightHand.GetComponent<CharacterJoint>().enableCollision = false;
			this.playerRightHand.GetComponent<CharacterJoint>().enableProjection = true;
			// SoftJointLimit is a struct, so each limit is read as a copy, changed through
			// setJointLimit and assigned back. Changing the copy alone would leave the joint
			// untouched.
			SoftJointLimit lowTwistLimit = this.playerRightHand.GetComponent<CharacterJoint>().lowTwistLimit;
			lowTwistLimit = this.setJointLimit(lowTwistLimit, -30);
			this.playerRightHand.GetComponent<CharacterJoint>().lowTwistLimit = lowTwistLimit;
			SoftJointLimit highTwistLimit = this.playerRightHand.GetComponent<CharacterJoint>().highTwistLimit;
			highTwistLimit = this.setJointLimit(highTwistLimit, 30);
			this.playerRightHand.GetComponent<CharacterJoint>().highTwistLimit = highTwistLimit;
			SoftJointLimit swing1Limit = this.playerRightHand.GetComponent<CharacterJoint>().swing1Limit;
			swing1Limit = this.setJointLimit(swing1Limit, 0);
			this.playerRightHand.GetComponent<CharacterJoint>().swing1Limit = swing1Limit;
			SoftJointLimit swing2Limit = this.playerRightHand.GetComponent<CharacterJoint>().swing2Limit;
			swing2Limit = this.setJointLimit(swing2Limit, 0);
			this.playerRightHand.GetComponent<CharacterJoint>().swing2Limit = swing2Limit;
		}

		/// <summary>
		/// Sets only the limit value on the copy passed in and returns it. The other fields keep
		/// whatever the joint had.
		/// </summary>
		private SoftJointLimit setJointLimit(SoftJointLimit n, int va)
		{
			n.limit = (float)va;
			return n;
		}

		/// <summary>
		/// no indexes Main.ch and Main.chcc for the character to drag, and name is the child part
		/// to grab.
		/// </summary>
		private void dragConnect(int no, string name)
		{
			Debug.Log("drag=" + name);
			this.dragPart = name;
			GameObject gameObject;
			// When the character has a mecanim object, the part is searched for under it;
			// otherwise it is searched for under the character root. FindDeep2 is tried first, and
			// FindDeep only if that returns null.
			if (Main.chcc[no].mecanim == null)
			{
				gameObject = this.FindDeep2(Main.ch[no], this.dragPart);
				if (gameObject == null)
				{
					gameObject = this.FindDeep(Main.ch[no], this.dragPart);
				}
			}
			else
			{
				gameObject = this.FindDeep2(Main.chcc[no].mecanim, this.dragPart);
				if (gameObject == null)
				{
					gameObject = this.FindDeep(Main.chcc[no].mecanim, this.dragPart);
				}
			}
			// A missing Rigidbody is only logged. The joint is still assigned below, with a null
			// body.
			Rigidbody component = gameObject.GetComponent<Rigidbody>();
			if (component == null)
			{
				Debug.Log("dragConnect : rb=null error");
			}
			// Only one collider is turned into a trigger, a CapsuleCollider before a BoxCollider,
			// so the grabbed part stops colliding physically while held.
			if (gameObject.GetComponent<CapsuleCollider>())
			{
				gameObject.GetComponent<CapsuleCollider>().isTrigger = true;
			}
			else if (gameObject.GetComponent<BoxCollider>())
			{
				gameObject.GetComponent<BoxCollider>().isTrigger = true;
			}
			// The dragged character first takes this character's rotation and is then turned 180
			// degrees about its own z axis. The position shift comes after, so it uses the part's
			// position after rotating.
			Main.ch[no].transform.rotation = base.transform.rotation;
			Main.ch[no].transform.Rotate(new Vector3(0f, 0f, 180f));
			// The whole character is moved by the gap between hand and part, which lands the part
			// on the hand. With the hand at (1, 1, 0) and the part at (1.2, 0.5, 0), the character
			// moves by (-0.2, 0.5, 0).
			Main.ch[no].transform.position += this.playerRightHand.transform.position - gameObject.transform.position;
			// Only the CharacterJoint is connected here; the FixedJoint added with it is left
			// unconnected.
			this.playerRightHand.GetComponent<CharacterJoint>().connectedBody = component;
		}

		private void dragDisConnect(int no)
		{
			// A negative index means nothing is being dragged, so the method returns at once.
			if (no < 0)
			{
				return;
			}
			// Each joint is cleared only if present, so this still works when just one of them
			// exists.
			if (this.playerRightHand.GetComponent<FixedJoint>())
			{
				this.playerRightHand.GetComponent<FixedJoint>().connectedBody = null;
			}
			if (this.playerRightHand.GetComponent<CharacterJoint>())
			{
				this.playerRightHand.GetComponent<CharacterJoint>().connectedBody = null;
			}
			// The part name is the dragPart kept on Main.chcc[this.no]. It is looked up with
			// FindDeep2 under the dragged character's root only, not under its mecanim; if nothing
			// is found, the constraints stay as they were.
			GameObject gameObject = this.FindDeep2(Main.ch[no], Main.chcc[this.no].dragPart);
			if (gameObject)
			{
				Rigidbody component = gameObject.GetComponent<Rigidbody>();
				// Clearing the constraints frees every position and rotation axis of the part's
				// Rigidbody.
				component.constraints = RigidbodyConstraints.None;
			}
		}

		private void delayedChange()
		{
			// Hands the current no, hairNo, rev, hairColor, eyeColor, megane and cosNo values to
			// main.setupHair, using whatever they hold when this runs.
			this.main.setupHair(this.no, this.hairNo, this.rev, this.hairColor, this.eyeColor, this.megane, this.cosNo);
		}

		/// <summary>
		/// Returns true whenever this character is within 1 unit of ob, whether or not anything is
		/// bought, and false otherwise. In range, it shows a shortage message or a buy prompt, and
		/// a purchase needs money of at least 120 and a true buttonA in the same call. Example:
		/// money 150 with the button pressed leaves 30 and spawns one item, while money 119 only
		/// shows the shortage text.
		/// </summary>
		private bool autoBender(GameObject ob, string name)
		{
			if (Vector3.Distance(base.transform.position, ob.transform.position) < 1f)
			{
				if (this.money < 120)
				{
					// Main.English selects which of two fixed texts is shown. name is passed
					// through Text.replace_str before being shown.
					if (Main.English)
					{
						this.showActionText1(Text.replace_str(name) + ":金钱不足($1.2)");
					}
					else
					{
						this.showActionText1(Text.replace_str(name) + ":所持金が足りない(120円)");
					}
				}
				else
				{
					if (Main.English)
					{
						this.showActionText1("(A)购买 " + Text.replace_str(name));
					}
					else
					{
						this.showActionText1("(A)" + Text.replace_str(name) + "を買う");
					}
					if (this.main.buttonA())
					{
						this.playSound(this.main.se11);
						this.money -= 120;
						if (Main.English)
						{
							this.pointText("-$1.2", Color.red);
						}
						else
						{
							this.pointText("-120円", Color.red);
						}
						// The prefab is loaded from Resources at "foods/" plus name and spawned
						// 0.5 units above ob. Removing "(Clone)" makes the new object's name equal
						// the prefab name, so exact name comparisons such as those in ItemDrop see
						// the plain name.
						Object @object = Object.Instantiate(Resources.Load("foods/" + name), ob.transform.position + Vector3.up * 0.5f, Quaternion.identity);
						@object.name = @object.name.Replace("(Clone)", string.Empty);
					}
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Unlike ItemDrop, this destroys the held object instead of releasing it and arms nothing.
		/// Setting isItemHave to -1 marks the slot as empty, and Unity's null test also catches an
		/// object that was already destroyed.
		/// </summary>
		private void itemDelete()
		{
			if (this.holdItem == null)
			{
				return;
			}
			Object.Destroy(this.holdItem);
			this.holdItem = null;
			this.isItemHave = -1;
		}

		/// <summary>
		/// Releases holdItem into the world. Names are compared exactly: TimeBomb and BigTimeBomb
		/// get their TimeBomb trigger set, Mine and BigMine get the trigger on their Mime
		/// component, and FireWorks gets a 5 second timer. Any other name is dropped without
		/// arming.
		/// </summary>
		public void ItemDrop()
		{
			if (this.holdItem == null)
			{
				return;
			}
			if (this.holdItem.name == "TimeBomb" || this.holdItem.name == "BigTimeBomb")
			{
				this.holdItem.GetComponent<TimeBomb>().trigger = true;
			}
			if (this.holdItem.name == "Mine" || this.holdItem.name == "BigMine")
			{
				this.holdItem.GetComponent<Mime>().trigger = true;
			}
			if (this.holdItem.name == "FireWorks")
			{
				this.holdItem.GetComponent<FireWorks>().timer = 5f;
			}
			// Detaching the item and making its Rigidbody non-kinematic with gravity lets it fall.
			// The item must carry a Rigidbody for these lines.
			this.holdItem.transform.parent = null;
			this.holdItem.GetComponent<Rigidbody>().useGravity = true;
			this.holdItem.GetComponent<Rigidbody>().isKinematic = false;
			// Only the first collider type found is made solid again, checked in the order Box,
			// Capsule, then Sphere.
			if (this.holdItem.GetComponent<BoxCollider>())
			{
				this.holdItem.GetComponent<BoxCollider>().isTrigger = false;
			}
			else if (this.holdItem.GetComponent<CapsuleCollider>())
			{
				this.holdItem.GetComponent<CapsuleCollider>().isTrigger = false;
			}
			else if (this.holdItem.GetComponent<SphereCollider>())
			{
				this.holdItem.GetComponent<SphereCollider>().isTrigger = false;
			}
			// Aim mode is turned off only for the player-controlled character, where no equals
			// playerNo.
			if (this.isAimWeapon() && this.no == this.playerNo)
			{
				this.AimWeaponOff();
			}
			this.holdItem = null;
			this.isItemHave = -1;
		}

		/// <summary>
		/// Runs the same release steps for the second slot, holdItem2, but without the aim check.
		/// It ends with UpdateStatusName after the slot is cleared, so that call sees isItemHave2
		/// as -1.
		/// </summary>
		private void ItemDrop2()
		{
			if (this.holdItem2 == null)
			{
				return;
			}
			if (this.holdItem2.name == "TimeBomb" || this.holdItem2.name == "BigTimeBomb")
			{
				this.holdItem2.GetComponent<TimeBomb>().trigger = true;
			}
			if (this.holdItem2.name == "Mine" || this.holdItem2.name == "BigMine")
			{
				this.holdItem2.GetComponent<Mime>().trigger = true;
			}
			if (this.holdItem2.name == "FireWorks")
			{
				this.holdItem2.GetComponent<FireWorks>().timer = 5f;
			}
			this.holdItem2.transform.parent = null;
			this.holdItem2.GetComponent<Rigidbody>().useGravity = true;
			this.holdItem2.GetComponent<Rigidbody>().isKinematic = false;
			if (this.holdItem2.GetComponent<BoxCollider>())
			{
				this.holdItem2.GetComponent<BoxCollider>().isTrigger = false;
			}
			else if (this.holdItem2.GetComponent<CapsuleCollider>())
			{
				this.holdItem2.GetComponent<CapsuleCollider>().isTrigger = false;
			}
			else if (this.holdItem2.GetComponent<SphereCollider>())
			{
				this.holdItem2.GetComponent<SphereCollider>().isTrigger = false;
			}
			this.holdItem2 = null;
			this.isItemHave2 = -1;
			this.UpdateStatusName();
		}

		private void punch()
		{
			this.playSound(this.main.se27);
			// The int overload of Random.Range excludes its maximum, so the forward impulse on
			// ball2 is a whole number from 13 to 17. Clearing isCrouch ends crouching after the
			// hit.
			float num = (float)UnityEngine.Random.Range(13, 18);
			this.ball2.GetComponent<Rigidbody>().AddForce(base.transform.forward * num, ForceMode.Impulse);
			this.isCrouch = false;
		}

		private void kick()
		{
			this.playSound(this.main.se27);
			// Pushes ball forward by 5 to 7 and upward by 1 to 3, both whole numbers from the
			// exclusive int Random.Range. For example, 6 and 2 give an impulse of 6 along forward
			// plus 2 up.
			float num = (float)UnityEngine.Random.Range(5, 8);
			float num2 = (float)UnityEngine.Random.Range(1, 4);
			this.ball.GetComponent<Rigidbody>().AddForce(base.transform.forward * num + Vector3.up * num2, ForceMode.Impulse);
			this.isCrouch = false;
		}

		private void kick2()
		{
			this.playSound(this.main.se27);
			// Random.Range(3, 4) on ints always returns 3, so only the upward part, 2 to 5, varies
			// for ball3.
			float num = (float)UnityEngine.Random.Range(3, 4);
			float num2 = (float)UnityEngine.Random.Range(2, 6);
			this.ball3.GetComponent<Rigidbody>().AddForce(base.transform.forward * num + Vector3.up * num2, ForceMode.Impulse);
			this.isCrouch = false;
		}

		/// <summary>
		/// Plays the same se27 sound as punch and kick, without applying any force.
		/// </summary>
		private void punchSound()
		{
			this.playSound(this.main.se27);
		}
	}
}
