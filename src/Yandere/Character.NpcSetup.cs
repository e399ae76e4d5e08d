/*
 * Binds one NPC's scene objects into its Main.chcc entry and switches its Animator and
 * NavMeshAgent on or off. setupNPC finds bones, renderers, an animator body and speech or status
 * UI children by name with FindDeep or FindDeep2, and stores each one on Main.chcc[no2]. The
 * entry's type picks the branch. Types 50 and 54 bind their bones and return early. Every other
 * type falls through to the shared balloon and status UI setup, then to a type-specific block for
 * bones, hair and animation state. Most lookups run only while the stored field is still null, so
 * a repeat call fills in only what is missing.
 */
using UnityEngine;
using UnityEngine.AI;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

namespace Yandere
{
public partial class Character : MonoBehaviour
{
	/// <summary>
	/// no2 indexes Main.chcc and Main.ch in step. flag true tries the noRag-style bodies first and
	/// turns the Animator and agent on. flag false tries the rag-style names, adds the extra joint
	/// lookups for type 50, and turns both off.
	/// </summary>
	public void setupNPC(int no2, bool flag)
        //this function finds the parts and references and puts them in place

   {
	// Index 2 gets no setup at all: the method returns before it resolves main or reads any entry.
	if (no2 == 2)
	{
		return;
	}
	// main is resolved from the root object /Main on the first call and kept. Later branches use
	// it for setupHair.
	if (main == null)
	{
        main = GameObject.Find("/Main").GetComponent<Main>();
	}
if (Main.chcc[no2].type == 50)
{

    // Bone binding runs only while playerHead is empty and joint_Head exists. On a second call for
    // an entry that is already bound, type 50 goes straight to the Animator toggle.
    if (Main.chcc[no2].playerHead == null)
	{
		if (FindDeep(Main.ch[no2], "joint_Head"))
		{
            if (Main.chcc[no2].mecanim == null)
		{

                // With flag true, ZomOyaji_noRag is tried first and zomOyaji is the later
                // fallback.
                if (flag)
			{
                    Main.chcc[no2].mecanim = FindDeep(Main.ch[no2], "ZomOyaji_noRag");
			}
		}
            // With flag false, ZomOyaji_rag is tried and then ZomOyaji_nohead. Each step checks
            // that mecanim is still null, so the first match is kept. For example, with no
            // ZomOyaji_rag present, mecanim becomes the _nohead object.
            if (Main.chcc[no2].mecanim == null && flag==false)
		{
                Main.chcc[no2].mecanim = FindDeep(Main.ch[no2], "ZomOyaji_rag");
		}
            if (Main.chcc[no2].mecanim == null && flag==false)
            {
                Main.chcc[no2].mecanim = FindDeep(Main.ch[no2], "ZomOyaji_nohead");
            }
            if (Main.chcc[no2].mecanim == null)
		{

                if (flag)
			{
                    Main.chcc[no2].mecanim = FindDeep(Main.ch[no2], "zomOyaji");
			}
		}
            Main.chcc[no2].playerHead = FindDeep(Main.ch[no2], "joint_Head");
            Main.chcc[no2].playerHipmaster = FindDeep(Main.ch[no2], "joint_HipMaster");

                // U_Char must exist under the character, because GetComponent is called on the
                // search result directly.
                Main.chcc[no2].skinRender = FindDeep(Main.ch[no2], "U_Char").GetComponent<SkinnedMeshRenderer>();
            // Torso, hands, neck and the FixedJoint link are bound here only when flag is false.
            if (!flag)
		{
                Main.chcc[no2].playerTorso = FindDeep(Main.ch[no2], "joint_Torso");
                Main.chcc[no2].playerRightHand = FindDeep(Main.ch[no2], "RightHand");
                Main.chcc[no2].playerLeftHand = FindDeep(Main.ch[no2], "LeftHand");
                Main.chcc[no2].playerNeck = FindDeep(Main.ch[no2], "joint_Neck");
                // The FixedJoint on Main.ch[no2] is connected to the HipMaster body, so
                // joint_HipMaster needs a Rigidbody.
                Main.ch[no2].GetComponent<FixedJoint>().connectedBody = Main.chcc[no2].playerHipmaster.GetComponent<Rigidbody>();
		}
        // With flag true, no torso is looked up in this pass, so HipMaster is stored in its place
        // and later torso reads get an object.
        if (Main.chcc[no2].playerTorso == null && Main.chcc[no2].playerHipmaster != null)
        {
                Main.chcc[no2].playerTorso = Main.chcc[no2].playerHipmaster;
        }
		
	}
	}

        // The Animator is taken from mecanim only once. The Animator and agent are enabled
        // together only when both exist, and timer5 is then reset to -1.
        if (flag)
	{
		if (Main.chcc[no2].anim == null && Main.chcc[no2].mecanim) {
                Main.chcc[no2].anim = Main.chcc[no2].mecanim.GetComponent<Animator>();
		}
            if (Main.chcc[no2].anim && Main.chcc[no2].agent != null)
		{
			Main.chcc[no2].anim.enabled = true;
                Main.chcc[no2].agent.enabled = true;
                Main.chcc[no2].agent.updatePosition = true;
                Main.chcc[no2].agent.updateRotation = true;
                Main.chcc[no2].timer5 = -1f;
		}
	}
	else
	{
            // With flag false, anim and agent are each switched off on their own when present.
            if (Main.chcc[no2].anim)
		{
                Main.chcc[no2].anim.enabled = false;
		}
            if (Main.chcc[no2].agent)
		{
                Main.chcc[no2].agent.enabled = false;
		}
	}
	return;
}//ends for 50 zombie oyaji
else if (Main.chcc[no2].type == 54)
{
	// Type 54 takes the Animator from this component's own object when flag is true. It rebinds
	// the Root_M-style bones with FindDeep2 on every call, with Neck found by FindDeep, links the
	// FixedJoint and returns before the shared UI setup.
	if (flag)
	{
        Main.chcc[no2].anim = base.GetComponent<Animator>();
	}
        Main.chcc[no2].playerHead = FindDeep2(Main.ch[no2], "Head_M");
        Main.chcc[no2].playerTorso = FindDeep2(Main.ch[no2], "Spine1_M");
        Main.chcc[no2].playerHipmaster = FindDeep2(Main.ch[no2], "Root_M");
        Main.chcc[no2].playerRightHand = FindDeep2(Main.ch[no2], "Wrist_R");
        Main.chcc[no2].playerLeftHand = FindDeep2(Main.ch[no2], "Wrist_L");
        Main.chcc[no2].playerNeck = FindDeep(Main.ch[no2], "Neck");
        Main.ch[no2].GetComponent<FixedJoint>().connectedBody = Main.chcc[no2].playerHipmaster.GetComponent<Rigidbody>();
	return;
}//end for type 54
else if (Main.chcc[no2].type <= 5 || Main.chcc[no2].type == 40 || Main.chcc[no2].type == 41)
{
	// Types 5 and below, 40 and 41 look up the pen and chalk props once and hide them when they
	// are active.
	if (Main.chcc[no2].ob1 == null)
	{
            Main.chcc[no2].ob1 = FindDeep(Main.ch[no2], "writing_implements01_pen");
            if (Main.chcc[no2].ob1 != null && Main.chcc[no2].ob1.active)
		{
                ob1.SetActive(false);
		}
	}
        if (Main.chcc[no2].ob2 == null)
        {
            Main.chcc[no2].ob2 = FindDeep(Main.ch[no2], "chalk01_white");
            if (Main.chcc[no2].ob2 != null && Main.chcc[no2].ob2.active)
            {
                ob2.SetActive(false);
            }
        }
}
// Shared UI setup for all remaining types. Each child is searched only while its field is empty,
// and each lookup that chains GetComponent needs the named child to exist.
if (Main.chcc[no2].Baloon == null)
{
    Main.chcc[no2].Baloon = FindDeep(Main.ch[no2], "characterUI");
}
        if (Main.chcc[no2].Fukidasi == null)
{
    Main.chcc[no2].Fukidasi = FindDeep(Baloon, "FukidasiImage");
}
        // SmileImage, NamidaImage and WarnImage are each searched twice: once for the
        // SpriteRenderer and once for the Transform.
        if (Main.chcc[no2].FukidasiImage == null)
        {
            Main.chcc[no2].FukidasiImage = FindDeep(Main.ch[no2], "FukidasiImage").GetComponent<SpriteRenderer>();
        }
        if (Main.chcc[no2].SmileImage == null)
        {
            Main.chcc[no2].SmileImage = FindDeep(Main.ch[no2], "SmileImage").GetComponent<SpriteRenderer>();
        }
        if (Main.chcc[no2].SmileTransform == null)
        {
            Main.chcc[no2].SmileTransform = FindDeep(Main.ch[no2], "SmileImage").transform;
        }
        if (Main.chcc[no2].NamidaImage == null)
        {
            Main.chcc[no2].NamidaImage = FindDeep(Main.ch[no2], "NamidaImage").GetComponent<SpriteRenderer>();
        }
        if (Main.chcc[no2].NamidaTransform == null)
        {
            Main.chcc[no2].NamidaTransform = FindDeep(Main.ch[no2], "NamidaImage").transform;
        }
        if (Main.chcc[no2].WarnImage == null)
        {
            Main.chcc[no2].WarnImage = FindDeep(Main.ch[no2], "WarnImage").GetComponent<SpriteRenderer>();
        }
        if (Main.chcc[no2].WarnTransform == null)
        {
            Main.chcc[no2].WarnTransform = FindDeep(Main.ch[no2], "WarnImage").transform;
        }
        if (Main.chcc[no2].fukidasi == null)
{
    Main.chcc[no2].fukidasi = FindDeep(Main.ch[no2], "FukidasiText").GetComponent<TextMesh>();
}
        if (Main.chcc[no2].StatusText == null)
    {
        Main.chcc[no2].StatusText = FindDeep(Main.ch[no2], "StatusText").GetComponent<TextMesh>();
    }
    if (Main.chcc[no2].StatusTextOutline == null)
    {
        Main.chcc[no2].StatusTextOutline = FindDeep(Main.ch[no2], "StatusTextOutline").GetComponent<TextMesh>();
    }
	// Type 45 skips the HeartParticle lookup. Every other type reaching here needs that child.
	if (Main.chcc[no2].type != 45 && Main.chcc[no2].heart == null)
	{
        Main.chcc[no2].heart = FindDeep(Main.ch[no2], "HeartParticle").GetComponent<ParticleSystem>();
	}
    // UpdateStatusName runs after StatusText and StatusTextOutline have been bound.
    Main.chcc[no2].UpdateStatusName();
    // Every sprite indicator starts hidden.
    if (Main.chcc[no2].FukidasiImage != null)
    {
        Main.chcc[no2].FukidasiImage.enabled = false;
    }
    if (Main.chcc[no2].NamidaImage != null)
    {
        Main.chcc[no2].NamidaImage.enabled = false;
    }
    if (Main.chcc[no2].SmileImage != null)
    {
        Main.chcc[no2].SmileImage.enabled = false;
    }
    if (Main.chcc[no2].WarnImage != null)
    {
        Main.chcc[no2].WarnImage.enabled = false;
    }
// The Fukidasi object is deactivated while Baloon stays active, and the text mesh starts out
// showing preTalkText.
if (Main.chcc[no2].Fukidasi) {
    Main.chcc[no2].Fukidasi.SetActive(false);
}
if (Main.chcc[no2].Baloon) {
    Main.chcc[no2].Baloon.SetActive(true);
}
if (Main.chcc[no2].fukidasi) {
    Main.chcc[no2].fukidasi.text = Main.chcc[no2].preTalkText;
}
	// Type 45 binds the Root_M-style bones plus a gunFire transform. Unlike type 54, it leaves the
	// FixedJoint untouched.
	if (Main.chcc[no2].type == 45)
	{
		if (flag)
		{
            Main.chcc[no2].anim = base.GetComponent<Animator>();
		}
            Main.chcc[no2].playerHead = FindDeep2(Main.ch[no2], "Head_M");
            Main.chcc[no2].playerTorso = FindDeep2(Main.ch[no2], "Spine1_M");
            Main.chcc[no2].playerHipmaster = FindDeep2(Main.ch[no2], "Root_M");
            Main.chcc[no2].playerRightHand = FindDeep2(Main.ch[no2], "Wrist_R");
            Main.chcc[no2].playerLeftHand = FindDeep2(Main.ch[no2], "Wrist_L");
            Main.chcc[no2].playerNeck = FindDeep(Main.ch[no2], "Neck");
            Main.chcc[no2].gunfire = FindDeep2(Main.ch[no2], "gunFire").transform;
	}//end for 45
	else if (Main.chcc[no2].type == 47 || Main.chcc[no2].type == 52 || Main.chcc[no2].type == 53)
	{
		//47, 52,53
		if (flag)
		{
            // Types 47, 52 and 53 bind the same bone set as type 45, without gunFire or a
            // FixedJoint link.
            Main.chcc[no2].anim = base.GetComponent<Animator>();
		}
            Main.chcc[no2].playerHead = FindDeep2(Main.ch[no2], "Head_M");
            Main.chcc[no2].playerTorso = FindDeep2(Main.ch[no2], "Spine1_M");
            Main.chcc[no2].playerHipmaster = FindDeep2(Main.ch[no2], "Root_M");
            Main.chcc[no2].playerRightHand = FindDeep2(Main.ch[no2], "Wrist_R");
            Main.chcc[no2].playerLeftHand = FindDeep2(Main.ch[no2], "Wrist_L");
            Main.chcc[no2].playerNeck = FindDeep(Main.ch[no2], "Neck");
	}//end for 47, 52, 53
	else if (Main.chcc[no2].type == 49 || Main.chcc[no2].type == 56)
	{
        // Types 49 and 56 try Reimu_norag before Reimu_rag whatever flag is, and the first one
        // found is kept.
        if (Main.chcc[no2].mecanim == null)
        {
            Main.chcc[no2].mecanim = FindDeep(Main.ch[no2], "Reimu_norag");
        }
        if (Main.chcc[no2].mecanim == null)
        {
            Main.chcc[no2].mecanim = FindDeep(Main.ch[no2], "Reimu_rag");
        }
		// Joints bind once, while playerTorso is empty and joint_Torso exists.
		if (Main.chcc[no2].playerTorso == null)
		{
            if (FindDeep(Main.ch[no2], "joint_Torso"))
			{
                // skinRender is set from U_Char_0 and then overwritten from U_Char further down,
                // so U_Char decides the final value, yet both children must exist.
                Main.chcc[no2].skinRender = FindDeep(Main.ch[no2], "U_Char_0").GetComponent<SkinnedMeshRenderer>();
                Main.chcc[no2].playerHead = FindDeep(Main.ch[no2], "joint_Head");
                Main.chcc[no2].playerTorso = FindDeep(Main.ch[no2], "joint_Torso");
                Main.chcc[no2].playerHipmaster = FindDeep(Main.ch[no2], "joint_HipMaster");
                Main.chcc[no2].playerRightHand = FindDeep(Main.ch[no2], "RightHand");
                Main.chcc[no2].playerLeftHand = FindDeep(Main.ch[no2], "LeftHand");
                Main.chcc[no2].skinRender = FindDeep(Main.ch[no2], "U_Char").GetComponent<SkinnedMeshRenderer>();
                Main.chcc[no2].playerNeck = FindDeep(Main.ch[no2], "joint_Neck");
                Main.ch[no2].GetComponent<FixedJoint>().connectedBody = Main.chcc[no2].playerHipmaster.GetComponent<Rigidbody>();
			}
		}
		//set the agent params
		//set the animator params
		if (flag)
		{
            // Same toggle as type 50: the Animator and agent are enabled only when both exist.
            if (Main.chcc[no2].anim == null && Main.chcc[no2].mecanim) {
                Main.chcc[no2].anim = Main.chcc[no2].mecanim.GetComponent<Animator>();
            }
            if (Main.chcc[no2].anim && Main.chcc[no2].agent != null)
			{
                Main.chcc[no2].anim.enabled = true;
                Main.chcc[no2].agent.enabled = true;
                Main.chcc[no2].agent.updatePosition = true;
                Main.chcc[no2].agent.updateRotation = true;
                Main.chcc[no2].timer5 = -1f;
			}
		}
		else
		{
            if (Main.chcc[no2].anim)
			{
                Main.chcc[no2].anim.enabled = false;
			}
            if (Main.chcc[no2].agent)
			{
                Main.chcc[no2].agent.enabled = false;
			}
		}
	}//ends for 49 and 56
	else
	{
		// The remaining types pick a body by type, sex and model, trying the noRag name before the
		// rag name. Each test requires mecanim to be null, so the first match ends the chain. For
		// example, type 48 that finds furyo_norag skips everything after it, while sex 0, model 1
		// with no f05_h_noRag lands on f05_h_rag.
		if (Main.chcc[no2].mecanim == null && Main.chcc[no2].type == 48) {
            Main.chcc[no2].mecanim = FindDeep(Main.ch[no2], "furyo_norag");
		}
		if (Main.chcc[no2].mecanim == null && Main.chcc[no2].type == 48) {
            Main.chcc[no2].mecanim = FindDeep(Main.ch[no2], "furyo_rag");
		}
		if (Main.chcc[no2].mecanim == null && Main.chcc[no2].sex == 0 && Main.chcc[no2].model == 0) {
            Main.chcc[no2].mecanim = FindDeep(Main.ch[no2], "f02_h_noRag");
		}
		if (Main.chcc[no2].mecanim == null && Main.chcc[no2].sex == 0 && Main.chcc[no2].model == 0) {
            Main.chcc[no2].mecanim = FindDeep(Main.ch[no2], "f02_h_rag");
		}
		if (Main.chcc[no2].mecanim == null && Main.chcc[no2].sex == 0 && Main.chcc[no2].model == 1) {
            Main.chcc[no2].mecanim = FindDeep(Main.ch[no2], "f05_h_noRag");
		}
		if (Main.chcc[no2].mecanim == null && Main.chcc[no2].sex == 0 && Main.chcc[no2].model == 1) {
			Main.chcc[no2].mecanim = FindDeep(Main.ch[no2], "f05_h_rag");
		}
		if (Main.chcc[no2].mecanim == null && Main.chcc[no2].sex == 1) {
			Main.chcc[no2].mecanim = FindDeep(Main.ch[no2], "m01_h_noRag");
		}
		if (Main.chcc[no2].mecanim == null && Main.chcc[no2].sex == 1) {
			Main.chcc[no2].mecanim = FindDeep(Main.ch[no2], "m01_h_rag");
		}
		if (Main.chcc[no2].anim == null && Main.chcc[no2].mecanim != null) {
            Main.chcc[no2].anim = mecanim.GetComponent<Animator>();
		}
            // Rigs with a Spine1_M bone use the FindDeep2 names and get their hair and megane set
            // up through main. This path sets no FixedJoint.
            if (Main.chcc[no2].playerTorso == null && FindDeep(Main.ch[no2], "Spine1_M"))
		{
                Main.chcc[no2].playerHead = FindDeep2(Main.ch[no2], "Head_M");
                Main.chcc[no2].playerTorso = FindDeep2(Main.ch[no2], "Spine1_M");
                Main.chcc[no2].playerHipmaster = FindDeep2(Main.ch[no2], "Root_M");
                Main.chcc[no2].playerRightHand = FindDeep2(Main.ch[no2], "Wrist_R");
                Main.chcc[no2].playerLeftHand = FindDeep2(Main.ch[no2], "Wrist_L");
                Main.chcc[no2].playerNeck = FindDeep(Main.ch[no2], "Neck");
                main.setupHair(no2, Main.chcc[no2].hairNo, Main.chcc[no2].rev, Main.chcc[no2].hairColor, Main.chcc[no2].eyeColor, Main.chcc[no2].megane, Main.chcc[no2].cosNo);
                Main.chcc[no2].myHairMeganeSetup();
		}
            else if (Main.chcc[no2].playerTorso == null && FindDeep(Main.ch[no2], "Spine"))
		{
                // Rigs with a plain Spine bone use the Head, Spine, Hips and hand names instead,
                // and link the FixedJoint to Hips.
                Main.chcc[no2].playerHead = FindDeep(Main.ch[no2], "Head");
			if (type == 4)
			{
				// Instantiate appends (Clone) to the name. It is stripped before AcceEquip so the
				// equipped object carries the resource's own name.
				GameObject nurseHat = (GameObject)Instantiate(Resources.Load("nurseHat"), Vector3.zero, Quaternion.identity);
				nurseHat.name = nurseHat.name.Replace("(Clone)", string.Empty);
				AcceEquip(nurseHat);
			}
            //healthmask mechanic (type 46 and 57)
			if (type == 46 || type == 57)
			{
                GameObject mask;
                //make mask here based on model
                if(model==0){
                     mask = (GameObject)Instantiate(Resources.Load("healthMask"), Vector3.zero, Quaternion.identity);

                }else {
                    // setupHair further down reads hairNo, so this value of 34 is the one it
                    // receives.
                    Main.chcc[no2].hairNo = 34;
                    Main.chcc[no2].height = 1f;
                     mask = (GameObject)Instantiate(Resources.Load("healthMask2"), Vector3.zero, Quaternion.identity);
                    GameObject ribbon = (GameObject)Instantiate(Resources.Load("ribbon 5"), Vector3.zero, Quaternion.identity);
                    ribbon.name = ribbon.name.Replace("(Clone)", string.Empty);
                    Main.chcc[no2].AcceEquip(ribbon);
                }
				mask.name = mask.name.Replace("(Clone)", string.Empty);
                holdItem2 = mask;
                Main.chcc[no2].AcceEquip(mask);
			}
                Main.chcc[no2].playerTorso = FindDeep(Main.ch[no2], "Spine");
                Main.chcc[no2].playerHipmaster = FindDeep(Main.ch[no2], "Hips");
                Main.chcc[no2].playerRightHand = FindDeep(Main.ch[no2], "RightHand");
                Main.chcc[no2].playerLeftHand = FindDeep(Main.ch[no2], "LeftHand");
                Main.chcc[no2].playerNeck = FindDeep(Main.ch[no2], "Neck");
                Main.ch[no2].GetComponent<FixedJoint>().connectedBody = Main.chcc[no2].playerHipmaster.GetComponent<Rigidbody>();
                      // Female skin for models 0 and 1 comes from f02_h_Merged. When that object
                      // is missing, the entry index is logged and skinRender stays null.
                      if (Main.chcc[no2].sex == 0 && Main.chcc[no2].skinRender == null && Main.chcc[no2].model<=1)
			{
                GameObject skinObj = FindDeep(Main.ch[no2], "f02_h_Merged");
				if (skinObj!=null)
				{
                    Main.chcc[no2].skinRender = skinObj.GetComponent<SkinnedMeshRenderer>();
				}
				else
				{
					Debug.Log("Error #" + (no2).ToString());
				}
			}
                // Male skin needs m01_schoolwear_000_h to exist, since GetComponent is chained on
                // the search result.
                if (Main.chcc[no2].sex == 1 && Main.chcc[no2].skinRender == null)
			{
                    Main.chcc[no2].skinRender = FindDeep(Main.ch[no2], "m01_schoolwear_000_h").GetComponent<SkinnedMeshRenderer>();
			}
                if ((Main.chcc[no2] != null))
			{
                    // setupHair receives hairNo after any change from the mask branch, then
                    // myHairMeganeSetup runs on the entry.
                    main.setupHair(no2, Main.chcc[no2].hairNo, Main.chcc[no2].rev, Main.chcc[no2].hairColor, Main.chcc[no2].eyeColor, Main.chcc[no2].megane, Main.chcc[no2].cosNo);
                    Main.chcc[no2].myHairMeganeSetup();
			}
		}
		// With flag true, the Animator and agent are enabled independently, unlike types 50, 49
		// and 56, which need both present. The Animator is reset to a standing state: the aim,
		// sit, crouch and APPREHENDED bools are cleared and speed is set to 0. The agent resumes
		// position and rotation updates with timer5 set to -1, and isCrouch is cleared.
		if (flag) {
            if (Main.chcc[no2].anim)
			{
                Main.chcc[no2].anim.enabled = true;
                Main.chcc[no2].anim.SetBool("Aim", false);
                Main.chcc[no2].anim.SetBool("AimP", false);
                Main.chcc[no2].anim.SetBool("SitDown", false);
                Main.chcc[no2].anim.SetBool("SitDown2", false);
                Main.chcc[no2].anim.SetBool("Crouch", false);
                Main.chcc[no2].anim.SetBool("APPREHENDED", false);
                Main.chcc[no2].anim.SetFloat("speed", 0f);
			}
            if (Main.chcc[no2].agent!=null)
			{
                Main.chcc[no2].timer5 = -1f;
                Main.chcc[no2].agent.enabled = true;
                Main.chcc[no2].agent.updatePosition = true;
                Main.chcc[no2].agent.updateRotation = true;
			}
            Main.chcc[no2].isCrouch = false;
		} else {
            // With flag false, whichever of anim and agent exists is disabled.
            if (Main.chcc[no2].anim)
			{
                Main.chcc[no2].anim.enabled = false;
			}
            if (Main.chcc[no2].agent)
			{
                Main.chcc[no2].agent.enabled = false;
			}
		}
	}
	//ends else
}//ends setupNPC
}
}
