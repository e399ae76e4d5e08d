/*
 * Switches a character between an animated body and a physics ragdoll. `flag` true makes bodies
 * kinematic and animation-driven, and `flag2` turns the colliders into triggers. Characters with a
 * `mecanim` model have that model replaced by a paired rag or noRag prefab, and the character's
 * `FixedJoint` is re-pointed to the new model. Characters without one keep their skeleton, and
 * only its bone `Rigidbody` and collider settings are changed, through `restoreRagDoll2`,
 * `restoreRagDoll3` or the `ResetSpring` helpers. `setCollider` builds the hip, spine and limb
 * colliders that those helpers later adjust.
 */
using UnityEngine;
using System;

namespace Yandere {
public partial class Character : MonoBehaviour {

    /// <summary>
    /// Works on the character at slot `no2`, read from both `Main.ch` and `Main.chcc`. `flag` false
    /// switches to ragdoll and `flag` true switches to animation. A swap only happens when the
    /// current model name matches the expected prefab for that direction, so calling twice with the
    /// same `flag` does nothing the second time. When it does happen, the result also sets
    /// `isNoRagDoll` to `flag` and starts `DelaySetup` or `DelaySetup2`.
    /// </summary>
    public void restoreRagDoll(int no2, bool flag, bool flag2)
	{
		GameObject pobj = Main.ch[no2];
		Character cc = Main.chcc[no2];

		// The root body's kinematic state follows `flag` in every branch, even when no model swap
		// happens afterwards.
		cc.rb.isKinematic = flag;

		GameObject child = null;
		// These icons are hidden on this component, not on `cc`, and this is done before any
		// branching.
		if (SmileImage)
			SmileImage.enabled = false;
		if (NamidaImage)
			NamidaImage.enabled = false;
		if (WarnImage)
			WarnImage.enabled = false;
		// Type 50 with a model has its own prefab pair. A headless character gets the no-head
		// ragdoll variant.
		if (cc.type == 50 && cc.mecanim != null)
		{
			//	ゾンビ親父 0.1.5 exist head 頭あり不具合修正 かってきてるのかはわからないけど 
			if (flag == false && (cc.mecanim.name == "ZomOyaji_noRag" || cc.mecanim.name == "zomOyaji"))
			{
				if (cc.existHead == false)
					child = GameObject.Instantiate(Resources.Load("Yandere/ZomOyaji_nohead")
						, Vector3.zero
						, Quaternion.identity, transform) as GameObject;
				else
					child = GameObject.Instantiate(Resources.Load("Yandere/ZomOyaji_rag")
						, Vector3.zero
						, Quaternion.identity, transform) as GameObject;
				// `Instantiate` appends "(Clone)". Stripping it keeps the name comparisons above
				// working on the next call.
				child.name = child.name.Replace("(Clone)", string.Empty);
				child.transform.localPosition = Vector3.zero;
				child.transform.localRotation = Quaternion.identity;
				// The whole old hierarchy's pose is copied onto the ragdoll before the old model
				// is destroyed, so the ragdoll starts in the pose the animation had reached.
				Transform t_old = cc.mecanim.transform;
				Transform t_new = child.transform;
				main.CopyTransformRecursively(t_old, t_new);
				main.AllDestroy(cc.mecanim);
				cc.mecanim = child;
				// `setupNPC` gets false here for ragdoll mode, and true in the reverse swap.
				cc.setupNPC(no2, false);
				cc.isNoRagDoll = false;
				StartCoroutine (DelaySetup2(cc, child, no2));
			}
			else if (flag == true
				&& (cc.mecanim.name == "ZomOyaji_rag" || cc.mecanim.name == "ZomOyaji_nohead"))
			{
				GameObject.Destroy(cc.mecanim);
				child = GameObject.Instantiate(Resources.Load("Yandere/zomOyaji")
					, Vector3.zero
					, Quaternion.identity, transform) as GameObject;
				child.name = child.name.Replace("(Clone)", string.Empty);
				child.transform.localPosition = Vector3.zero;
				child.transform.localRotation = Quaternion.identity;
				cc.anim = child.GetComponent<Animator>();
				cc.anim.enabled = true;
				cc.mecanim = child;
				cc.setupNPC(no2, true);
				StartCoroutine (DelaySetup(cc, child,no2));

				// Keeps only the yaw, so the character stands upright. For example, Euler angles
				// (30, 90, 10) become (0, 90, 0).
				cc.transform.rotation = Quaternion.Euler(0, cc.transform.rotation.eulerAngles.y, 0);
				cc.isNoRagDoll = true;
			}
			else
            {
                // The model name does not fit either direction, so nothing is swapped and the
                // joint is left untouched.
                return;
            }

            if (flag == true)
            {
				//	Grab で開放時　つなげる
				cc.GetComponent<FixedJoint>().connectedBody = null;
			}
			else
			{
				// In ragdoll mode the character's `FixedJoint` is tied to the new model's
				// `Rigidbody`. In animated mode it is detached.
				cc.GetComponent<FixedJoint>().connectedBody = child.GetComponent<Rigidbody>();
			}

			return;
		}

		//	吉子
		if (cc.type == 54 && cc.mecanim != null)
		{
			// Same swap pattern as type 50, but the pose copy starts from each model's "Root_M"
			// bone rather than the model root.
			if (flag == false && cc.mecanim.name == "zgirl_noRag")
			{
				child = GameObject.Instantiate(Resources.Load("Yandere/zgirl_rag")
					, Vector3.zero
					, Quaternion.identity, transform) as GameObject;
				child.name = child.name.Replace("(Clone)", string.Empty);
				child.transform.localPosition = Vector3.zero;
				child.transform.localRotation = Quaternion.identity;
				Transform t_old = cc.mecanim.transform.Find("Root_M");
				Transform t_new = child.transform.Find("Root_M");
				main.CopyTransformRecursively(t_old, t_new);
				main.AllDestroy(cc.mecanim);
				cc.mecanim = child;
				cc.setupNPC(no2, false);
				cc.isNoRagDoll = false;
				StartCoroutine (DelaySetup2(cc, child, no2));
			}
			else if (flag == true && cc.mecanim.name == "zgirl_rag")
			{
				main.AllDestroy(cc.mecanim);
				child = GameObject.Instantiate(Resources.Load("Yandere/zgirl_noRag")
					, Vector3.zero
					, Quaternion.identity, transform) as GameObject;
				child.name = child.name.Replace("(Clone)", string.Empty);
				child.transform.localPosition = Vector3.zero;
				child.transform.localRotation = Quaternion.identity;
				cc.anim = child.GetComponent<Animator>();
				cc.anim.enabled = true;
				cc.mecanim = child;
				cc.setupNPC(no2, true);
				StartCoroutine (DelaySetup(cc, child,no2));

				cc.transform.rotation = Quaternion.Euler(0f, cc.transform.rotation.eulerAngles.y, 0f);
				cc.isNoRagDoll = true;
			}
			else
			{
				// Also returns without touching the joint when the name matches neither prefab.
				return;
			}

			if (flag == true)
			{
				//	Grab で開放時　つなげる
				cc.GetComponent<FixedJoint>().connectedBody = null;
			}
			else
			{
				cc.GetComponent<FixedJoint>().connectedBody = child.GetComponent<Rigidbody>();
			}

			return;
		}

		//	それ以外
		if (cc.mecanim != null)
		{
			//	noRagDoll -> ragDoll	
			if (flag == false &&
			  
				( cc.mecanim.name == "f02_h_noRag" || cc.mecanim.name == "f05_h_noRag"
				  || cc.mecanim.name == "m01_h_noRag" || cc.mecanim.name == "furyo_norag")
			)
	        {
				// Hair objects are destroyed before the swap, in both directions.
				if (cc.myHair) GameObject.Destroy(cc.myHair.gameObject);
				if (cc.myHair2) GameObject.Destroy(cc.myHair2.gameObject);
				if (cc.myHairObj) GameObject.Destroy(cc.myHairObj.gameObject);
				// The ragdoll prefab is chosen by the current name first, then by `sex` and
				// `model`. For example, `sex` 0 with `model` 1 loads "f05_h_rag".
				if (cc.mecanim.name == "furyo_norag")
					child = GameObject.Instantiate(Resources.Load("Yandere/furyo_rag")
						, Vector3.zero
						, Quaternion.identity, transform) as GameObject;
				else if (cc.sex == 1)
					child = GameObject.Instantiate(Resources.Load("Yandere/m01_h_rag")
						, Vector3.zero
						, Quaternion.identity, transform) as GameObject;
				else if(cc.sex == 0 && cc.model == 0)
					child = GameObject.Instantiate(Resources.Load("Yandere/f02_h_rag")
						, Vector3.zero
						, Quaternion.identity, transform) as GameObject;
				else if (cc.sex == 0 && cc.model == 1)
					child = GameObject.Instantiate(Resources.Load("Yandere/f05_h_rag")
						, Vector3.zero
						, Quaternion.identity, transform) as GameObject;

				child.name = child.name.Replace("(Clone)", string.Empty);
				child.transform.localPosition = Vector3.zero;
				child.transform.localRotation = Quaternion.identity;
				// Pose is copied only from the "PelvisRoot" subtree of each model.
				Transform t_old = cc.mecanim.transform.Find("PelvisRoot");
                Transform t_new = child.transform.Find("PelvisRoot");
				main.CopyTransformRecursively(t_old, t_new);
				main.AllDestroy(cc.mecanim);
				cc.mecanim = child;
				cc.setupNPC(no2, false);
				cc.isNoRagDoll = false;
				StartCoroutine (DelaySetup2(cc, child,no2));
			}
			else if (flag == true
					 &&
					 ( cc.mecanim.name == "f02_h_rag" || cc.mecanim.name == "f05_h_rag"
						 || cc.mecanim.name == "m01_h_rag" || cc.mecanim.name == "furyo_rag")
			)
			{
	            //	0.1.6
				if (cc.myHair) GameObject.Destroy(cc.myHair.gameObject);
				if (cc.myHair2) GameObject.Destroy(cc.myHair2.gameObject);
				if (cc.myHairObj) GameObject.Destroy(cc.myHairObj.gameObject);
				// The old model's name is still read below to pick the replacement prefab.
				main.AllDestroy(cc.mecanim);
				if (cc.mecanim.name == "furyo_rag")
					child = GameObject.Instantiate(Resources.Load("Yandere/furyo_norag")
						, Vector3.zero
						, Quaternion.identity, transform) as GameObject;
				else if(cc.sex == 1)
					child = GameObject.Instantiate(Resources.Load("Yandere/m01_h_noRag")
						, Vector3.zero
						, Quaternion.identity, transform) as GameObject;
				else if (cc.sex == 0 && cc.model == 0)
					child = GameObject.Instantiate(Resources.Load("Yandere/f02_h_noRag")
						, Vector3.zero
						, Quaternion.identity, transform) as GameObject;
				else if (cc.sex == 0 && cc.model == 1)
					child = GameObject.Instantiate(Resources.Load("Yandere/f05_h_noRag")
						, Vector3.zero
						, Quaternion.identity, transform) as GameObject;
				child.name = child.name.Replace("(Clone)", string.Empty);
				child.transform.localPosition = Vector3.zero;
				child.transform.localRotation = Quaternion.identity;
				cc.anim = child.GetComponent<Animator>();
				cc.anim.enabled = true;
				cc.mecanim = child;
				cc.setupNPC(no2, true);
				StartCoroutine (DelaySetup(cc, child,no2));

				cc.transform.rotation = Quaternion.Euler(0, cc.transform.rotation.eulerAngles.y, 0);
				cc.isNoRagDoll = true;
			}
			else if (flag == false &&
					 cc.mecanim.name == "Reimu_norag"	// 霊夢 0.1.5 完全なる破損を首スプリングつけて復活
			)
			{
				// This ragdoll swap copies no pose and destroys no hair, unlike the branch above.
				// The new model starts at its prefab pose.
				main.AllDestroy(cc.mecanim);
				child = GameObject.Instantiate(Resources.Load("Yandere/Reimu_rag")
					, Vector3.zero
					, Quaternion.identity, transform) as GameObject;
				child.name = child.name.Replace("(Clone)", string.Empty);
				child.transform.localPosition = Vector3.zero;
				child.transform.localRotation = Quaternion.identity;
				cc.mecanim = child;
				cc.setupNPC(no2, false);
				StartCoroutine (DelaySetup2(cc, child, no2));
				cc.isNoRagDoll = false;
			}
			else if (flag == true 
		             && cc.mecanim.name == "Reimu_rag")			// 0.1.6
		    {
		        //	切断時
				main.AllDestroy(cc.mecanim);
				child = GameObject.Instantiate(Resources.Load("Yandere/Reimu_norag")
				                               , Vector3.zero
				                               , Quaternion.identity, transform) as GameObject;
				child.name = child.name.Replace("(Clone)", string.Empty);
				child.transform.localPosition = Vector3.zero;
				child.transform.localRotation = Quaternion.identity;
				cc.anim = child.GetComponent<Animator>();
				cc.anim.enabled = true;
				cc.mecanim = child;
				cc.setupNPC(no2, true);
				StartCoroutine (DelaySetup(cc, child,no2));

				cc.transform.rotation = Quaternion.Euler(0, cc.transform.rotation.eulerAngles.y, 0);
				cc.isNoRagDoll = true;
			}
			else
            {
                // This return is reached when no listed name matches.
                return;
            }

			//	開放時 つなげる
			if (flag == true) {
				cc.GetComponent<FixedJoint>().connectedBody = null;
			} else {
				cc.GetComponent<FixedJoint>().connectedBody = child.GetComponent<Rigidbody>();
			}

			return;
			
		}


		//	S1 Charcter?
		if (cc.mecanim == null) {
			// This covers characters without a separate model. The existing `Animator` is simply
			// enabled in animated mode and disabled for ragdoll.
			if (cc.anim) cc.anim.enabled = flag;

			//	ゾンビ親父
			if (cc.type == 50)
            {
				// A type 50 skeleton is recognised by its "joint_HipMaster" bone and handed to
				// `restoreRagDoll2`. If the bone is absent, the code falls through to the checks
				// below.
				GameObject J = FindDeep(pobj, "joint_HipMaster");
				if (J != null)
                {
					cc.isNoRagDoll = false;
					// This and the previous line set `isNoRagDoll` to `flag`. The same pattern is
					// repeated below.
					if (flag == true) cc.isNoRagDoll = true;
					restoreRagDoll2(no2, flag, flag2);
					return;
				}
			}

			//	0.1.5 吉子
			if (cc.model == 2 || cc.model == 3 || cc.type == 45 || cc.type == 47
			     || cc.type == 52 || cc.type == 53)
			{
				// Models 2 and 3 and types 45, 47, 52 and 53 use the "Root_M" skeleton. Those
				// found with that bone go to `restoreRagDoll3` and are then levelled to yaw only
				// when animated.
				GameObject Root_M = FindDeep2(pobj, "Root_M");
				if (Root_M != null)
                {
					cc.isNoRagDoll = false;
					if (flag == true) cc.isNoRagDoll = true;
					restoreRagDoll3(no2, flag, flag2);
					if (flag == true) {
						cc.transform.rotation = Quaternion.Euler (0, cc.transform.rotation.eulerAngles.y, 0);
					}
					return;
				}
			}

			// The remaining characters use a "Hips" skeleton. Without that bone, only a log line
			// is written and nothing else changes.
			GameObject Hips = FindDeep2(pobj, "Hips");
			if (Hips == null) {
				Debug.Log( "not found Hips" );
				return;
			}

			cc.isNoRagDoll = false;
			if (flag == true) cc.isNoRagDoll = true;
			// Hips and Spine carry `BoxCollider`s, as `setCollider` creates them, so they are
			// handled directly rather than by `ResetSpring`, which only touches capsule and sphere
			// colliders.
			Hips.GetComponent<Rigidbody>().isKinematic = flag;
            // 0.1.6 volume and depth
            Hips.GetComponent<Rigidbody>().drag = ragDrag;
			Hips.GetComponent<BoxCollider>().isTrigger = flag2;

			GameObject Spine = FindDeep2(pobj, "Spine");
			Spine.GetComponent<Rigidbody>().isKinematic = flag;
            // 0.1.6 volume and depth
            Spine.GetComponent<Rigidbody>().drag = ragDrag;
			Spine.GetComponent<BoxCollider>().isTrigger = flag2;
			// Limb bones are searched for under this component's `gameObject`. Each name that is
			// not found is skipped.
			this.ResetSpring("Head", flag,flag2);

			this.ResetSpring("LeftUpLeg", flag,flag2);
			this.ResetSpring("LeftLeg", flag,flag2);
			this.ResetSpring("LeftFoot", flag,flag2);
			this.ResetSpring("RightUpLeg", flag,flag2);
			this.ResetSpring("RightLeg", flag,flag2);
			this.ResetSpring("RightFoot", flag,flag2);

			this.ResetSpring("LeftArm", flag,flag2);
			this.ResetSpring("LeftForeArm", flag,flag2);

			// The right arm uses the `FindDeep2` lookup, while the other limbs use `FindDeep`.
			this.ResetSpring2("RightArm", flag,flag2);
			this.ResetSpring2("RightForeArm", flag,flag2);

		}

	}

	/// <summary>
	/// Finds the bone `name` under this `gameObject`. It applies `ragDrag`, sets kinematic to
	/// `flag`, and sets trigger to `flag2` on whichever capsule or sphere collider exists. A
	/// missing bone is ignored.
	/// </summary>
	void ResetSpring(string name,bool flag,bool flag2)
    {
        GameObject pobj = gameObject;	//	ReLoad 2
        GameObject a = FindDeep(pobj, name);
        if (a == null)
        {
            return;
        }
        // 0.1.4
        Rigidbody rb = (Rigidbody)a.GetComponent(typeof(Rigidbody));
        // A missing `Rigidbody` on a found bone is not checked here, unlike the overload that
        // takes a parent object.
        a.GetComponent<Rigidbody>().drag = ragDrag;
        a.GetComponent<Rigidbody>().isKinematic = flag;
        // 0.1.5 危ないんでcheck
        if (a.GetComponent<CapsuleCollider>())
        {
            a.GetComponent<CapsuleCollider>().isTrigger = flag2;
        }
        if (a.GetComponent<SphereCollider>())
        {
            a.GetComponent<SphereCollider>().isTrigger = flag2;
        }
    }

    /// <summary>
    /// Same settings as `ResetSpring`, but the bone is located with `FindDeep2`.
    /// </summary>
    void ResetSpring2(string name, bool flag, bool flag2)
    {
		GameObject pobj = gameObject;	//	ReLoad 2
		GameObject x = FindDeep2(pobj, name);
		if (x == null) {
			return;
		}
		Rigidbody rb = (Rigidbody)x.GetComponent (typeof(Rigidbody));
		x.GetComponent<Rigidbody> ().drag = ragDrag;
		x.GetComponent<Rigidbody> ().isKinematic = flag;
				
		if (x.GetComponent<CapsuleCollider> ()) {
			x.GetComponent<CapsuleCollider> ().isTrigger = flag2;
		}
		if (x.GetComponent<SphereCollider> ()) {
			x.GetComponent<SphereCollider> ().isTrigger = flag2;
		}
	}
	/// <summary>
	/// Searches from `pa` instead of this object. It also returns quietly when the bone exists but
	/// has no `Rigidbody`.
	/// </summary>
	void ResetSpring(string name, GameObject pa ,bool flag, bool flag2)
    {
        GameObject pobj = pa;
        GameObject a = FindDeep(pobj, name);
        if (a == null)
        {
            return;
        }
        // 0.1.4  SC1 grab test nullref
        if (a.GetComponent<Rigidbody>() == null)
        {
            return;
        }

        a.GetComponent<Rigidbody>().drag = ragDrag;
        a.GetComponent<Rigidbody>().isKinematic = flag;
        if (a.GetComponent<CapsuleCollider>())
        {
            a.GetComponent<CapsuleCollider>().isTrigger = flag2;
        }
        if (a.GetComponent<SphereCollider>())
        {
            a.GetComponent<SphereCollider>().isTrigger = flag2;
        }
    }

    //	0.1.6
    void restoreRagDoll2(int no2,bool flag,bool flag2)
	{
		// Handles the type 50 "joint_" skeleton. The character root, hip and torso bodies are set
		// first, then each limb joint from the torso outward.
		GameObject pobj = Main.ch[no2];

		// 0.1.4
		pobj.GetComponent<Rigidbody>().isKinematic = flag;

		// The hip and torso bones are expected to exist, with a `Rigidbody` and a `BoxCollider`.
		// Only the limb calls below tolerate missing bones.
		GameObject x = FindDeep(pobj, "joint_HipMaster");
		x.GetComponent<Rigidbody>().isKinematic = flag;
        // 0.1.6 volume and depth
        x.GetComponent<Rigidbody>().drag = ragDrag;
        x.GetComponent<BoxCollider>().isTrigger = flag2;
		GameObject y = FindDeep(pobj, "joint_Torso");
        y.GetComponent<Rigidbody>().isKinematic = flag;
        // 0.1.6 volume and depth
		y.GetComponent<Rigidbody>().drag = ragDrag;
        y.GetComponent<BoxCollider>().isTrigger = flag2;

        //	先に 顔からしちゃうと切断が起きる sc1-4 h
        this.ResetSpring2("joint_Head", FindDeep(pobj, "joint_Torso").GetComponent<Rigidbody>(), flag,flag2);

		// Each limb call passes the `Rigidbody` of the bone above it in the chain, for example
		// "joint_LeftKnee" gets "joint_LeftHip".
		this.ResetSpring2("joint_LeftHip", FindDeep(pobj, "joint_HipMaster").GetComponent<Rigidbody>(), flag,flag2);
		this.ResetSpring2("joint_LeftKnee", FindDeep(pobj, "joint_LeftHip").GetComponent<Rigidbody>(), flag,flag2);
		this.ResetSpring2("joint_LeftFoot", FindDeep(pobj, "joint_LeftKnee").GetComponent<Rigidbody>(), flag,flag2);
		this.ResetSpring2("joint_RightHip", FindDeep(pobj, "joint_HipMaster").GetComponent<Rigidbody>(), flag,flag2);
		this.ResetSpring2("joint_RightKnee", FindDeep(pobj, "joint_RightHip").GetComponent<Rigidbody>(), flag,flag2);
		this.ResetSpring2("joint_RightFoot", FindDeep(pobj, "joint_RightKnee").GetComponent<Rigidbody>(), flag,flag2);

		this.ResetSpring2("joint_LeftArm", FindDeep(pobj, "joint_Torso").GetComponent<Rigidbody>(), flag,flag2);
		this.ResetSpring2("joint_LeftElbow", FindDeep(pobj, "joint_LeftArm").GetComponent<Rigidbody>(), flag,flag2);

		this.ResetSpring2("joint_RightArm", FindDeep(pobj, "joint_Torso").GetComponent<Rigidbody>(), flag,flag2);
		this.ResetSpring2("joint_RightElbow", FindDeep(pobj, "joint_RightArm").GetComponent<Rigidbody>(), flag,flag2);
	}

	/// <summary>
	/// Applies the same drag, kinematic and trigger settings as the other helpers to the bone
	/// `name` found under this object.
	/// </summary>
	void ResetSpring2(string name, Rigidbody parent,bool flag,bool flag2 )
	{
		GameObject pobj = gameObject;
		GameObject a = FindDeep(pobj, name);
		if (a == null) {
			return;
		}
		a.GetComponent<Rigidbody>().drag = ragDrag;
		a.GetComponent<Rigidbody>().isKinematic = flag;
		if (a.GetComponent<CapsuleCollider>()) {
			a.GetComponent<CapsuleCollider>().isTrigger = flag2;
		}
		if (a.GetComponent<SphereCollider>()) {
			a.GetComponent<SphereCollider>().isTrigger = flag2;
		}
	}
	//	0.1.5
	void restoreRagDoll3(int no2,bool flag,bool flag2)
	{
		// Same sequence as `restoreRagDoll2` for the "Root_M" skeleton. Here each limb call passes
		// the "Root_M" body instead of its chain parent.
		GameObject pobj = Main.ch[no2];

		pobj.GetComponent<Rigidbody>().isKinematic = flag;

		GameObject x = FindDeep2(pobj, "Root_M");
		x.GetComponent<Rigidbody>().isKinematic = flag;
        // 0.1.6 volume and depth
        x.GetComponent<Rigidbody>().drag = ragDrag;
        // The root and spine bones may carry either a box or a capsule collider, so both kinds are
        // checked.
        if (x.GetComponent<BoxCollider>()) {
			x.GetComponent<BoxCollider>().isTrigger = flag2;
		}
		if (x.GetComponent<CapsuleCollider>()) {
			x.GetComponent<CapsuleCollider>().isTrigger = flag2;
		}
		GameObject y = FindDeep2(pobj, "Spine1_M");
		y.GetComponent<Rigidbody>().isKinematic = flag;
        // 0.1.6 volume and depth
        y.GetComponent<Rigidbody>().drag = ragDrag;
        if (y.GetComponent<BoxCollider>()) {
			y.GetComponent<BoxCollider>().isTrigger = flag2;
		}
		if (y.GetComponent<CapsuleCollider>()) {
			y.GetComponent<CapsuleCollider>().isTrigger = flag2;
		}

		//	先に 顔からしちゃうと切断が起きる sc1-4 h
		this.ResetSpring2("Head_M", FindDeep2(pobj, "Root_M").GetComponent<Rigidbody>(), flag,flag2);

		this.ResetSpring2("Hip_L", FindDeep2(pobj, "Root_M").GetComponent<Rigidbody>(), flag,flag2);
		this.ResetSpring2("Knee_L", FindDeep2(pobj, "Root_M").GetComponent<Rigidbody>(), flag,flag2);
		this.ResetSpring2("Hip_R", FindDeep2(pobj, "Root_M").GetComponent<Rigidbody>(), flag,flag2);
		this.ResetSpring2("Knee_R", FindDeep2(pobj, "Root_M").GetComponent<Rigidbody>(), flag,flag2);

		this.ResetSpring2("Shoulder_L", FindDeep2(pobj, "Root_M").GetComponent<Rigidbody>(), flag,flag2);
		this.ResetSpring2("Elbow_L", FindDeep2(pobj, "Root_M").GetComponent<Rigidbody>(), flag,flag2);

		this.ResetSpring2("Shoulder_R", FindDeep2(pobj, "Root_M").GetComponent<Rigidbody>(), flag,flag2);
		this.ResetSpring2("Elbow_R", FindDeep2(pobj, "Root_M").GetComponent<Rigidbody>(), flag,flag2);
	}

	/// <summary>
	/// Builds the "Hips" skeleton colliders. Hips and Spine get hard-coded boxes, and each limb
	/// goes through `setPartsCollider` together with its parent bone's `Rigidbody`. `flag` decides
	/// whether all of them start as triggers.
	/// </summary>
	void setCollider(bool flag)
    {
        GameObject pobj = gameObject;

        GameObject Hips = FindDeep(pobj, "Hips");
		// Each call adds a new `BoxCollider`.
		Hips.AddComponent(typeof(BoxCollider));
		Hips.GetComponent<BoxCollider>().isTrigger  = flag;
		// Centred 0.096 below the bone, this 0.20-tall box spans y from -0.196 to 0.004 in the
		// bone's local space.
		Hips.GetComponent<BoxCollider>().size = new Vector3(0.18f,0.20f,0.20f);
		Hips.GetComponent<BoxCollider>().center = new Vector3(0f,-0.096f,-0.016f);

		GameObject Spine = FindDeep(pobj, "Spine");
		Spine.AddComponent(typeof(BoxCollider));
        Spine.GetComponent<BoxCollider>().isTrigger = flag;
        Spine.GetComponent<BoxCollider>().size = new Vector3(0.18f, 0.20f, 0.20f);
        // Centred 0.1 above the Spine bone, this box spans y from 0 to 0.2 in the Spine's local
        // space, so it sits on top of the hip box instead of overlapping it.
        Spine.GetComponent<BoxCollider>().center = new Vector3(0f, 0.1f, -0.016f);

        // The head hangs from the Spine body, and each leg starts from Hips. The arms below also
        // hang from Spine.
        setPartsCollider("Head", FindDeep( pobj , "Spine" ).GetComponent<Rigidbody>(),flag);

		setPartsCollider("LeftUpLeg", FindDeep( pobj , "Hips" ).GetComponent<Rigidbody>(),flag);
		setPartsCollider("LeftLeg", FindDeep(pobj, "LeftUpLeg").GetComponent<Rigidbody>(),flag);
		setPartsCollider("LeftFoot", FindDeep(pobj, "LeftLeg").GetComponent<Rigidbody>(),flag);

		setPartsCollider("RightUpLeg", FindDeep(pobj, "Hips").GetComponent<Rigidbody>(),flag);
		setPartsCollider("RightLeg", FindDeep(pobj, "RightUpLeg").GetComponent<Rigidbody>(),flag);
		setPartsCollider("RightFoot", FindDeep(pobj, "RightLeg").GetComponent<Rigidbody>(),flag);

		setPartsCollider("LeftArm", FindDeep(pobj, "Spine").GetComponent<Rigidbody>(),flag);
		setPartsCollider("LeftForeArm", FindDeep(pobj, "LeftArm").GetComponent<Rigidbody>(),flag);

		setPartsCollider("RightArm", FindDeep(pobj, "Spine").GetComponent<Rigidbody>(),flag);
		setPartsCollider("RightForeArm", FindDeep(pobj, "RightArm").GetComponent<Rigidbody>(),flag);

	}
}
}
