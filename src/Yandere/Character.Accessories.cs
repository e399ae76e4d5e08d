/*
 * Attaches an accessory GameObject to this character's head or neck bone and poses it with fixed
 * local offsets chosen by the object's exact name. Any Rigidbody on the item is made kinematic
 * first, so physics does not pull it off the bone after parenting. One pose table serves
 * characters with type 45 or 47 or model 2 and above. Every other character gets a second table,
 * where most entries also depend on sex, hairNo and a height-based vertical offset. Equipping
 * witchCap in either table also sets magicLevel to 1.5.
 */
using UnityEngine;

namespace Yandere{
	public partial class Character : MonoBehaviour {
		/// <summary>
		/// Reads type, model, sex, height and hairNo plus the playerHead and playerNeck references,
		/// and writes only the item's transform, its Rigidbody flag and, for witchCap, magicLevel.
		/// A name that matches no branch leaves the item where it was, changed only by the
		/// kinematic flag. Calling this twice for the same item reparents it and resets its pose
		/// again, except where scale is multiplied.
		/// </summary>
		public void AcceEquip(GameObject ob){
			// Logs this character's no field on every call, whatever item is passed.
			Debug.Log ("no=" + no);
				// isKinematic stops gravity and collisions from moving the item, so it follows the
				// bone it is parented to. Items without a Rigidbody skip this step.
				if (ob.GetComponent<Rigidbody>() != null){
					ob.GetComponent<Rigidbody>().isKinematic = true;
				}
			// This test picks the pose table. Example: type 45 with model 0 takes the first table,
			// and so does model 2 or 3 with any type. Type 10 with model 1 falls to the else
			// table.
			if (type ==45 || type == 47 || model >=2){
				if (ob.name == "SunHat"){
					// SetParent keeps the world pose by default, so every branch overwrites
					// localPosition and localRotation afterwards to place the item in the head's
					// local space.
					ob.transform.SetParent (playerHead.transform);
					ob.transform.localPosition = new Vector3 (-0.057f,-0.016f,0.003f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(5.546f,-92.478f,0.116f));
					ob.transform.localScale = new Vector3 (0.9f,0.9f,0.9f);
				}else if (ob.name == "hairpin"){
					ob.transform.SetParent (playerHead.transform);
					ob.transform.localPosition = new Vector3 (-0.1374f,0.0423f,0.0842f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(3.96f,32.754f,-3.533f));
				}else if (ob.name == "crown"){
					ob.transform.SetParent (playerHead.transform);
					ob.transform.localPosition = new Vector3 (-0.185f,0.01f,-0.033f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(-9.44f,-108.6f,4.78f));
					ob.transform.localScale = new Vector3 (7f,7f,5f);
				}else if (ob.name == "Hat" || ob.name == "Hat2"){
					ob.transform.SetParent (playerHead.transform);
					ob.transform.localPosition = new Vector3 (-0.187f,0.013f,0.026f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(0.005f,15.685f,90.34f));
				}else if (ob.name == "Hat3"){
					ob.transform.SetParent (playerHead.transform);
					ob.transform.localPosition = new Vector3 (-0.161f,-0.003f,0.001f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(-98.3f,-250.7f,341.2f));

				}else if (ob.name == "Tsuyu_hat"){
					ob.transform.SetParent (playerHead.transform);
					ob.transform.localPosition = new Vector3 (-0.02f,0f,0f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(-90f,0f,90f));
				}else if (ob.name == "witchCap"){
					// witchCap is the only item here that changes a character stat, and the else
					// table sets the same value. The stat stays at 1.5 after the call, because
					// nothing in this method sets it back.
					magicLevel = 1.5f;
					ob.transform.SetParent (playerHead.transform);
					ob.transform.localPosition = new Vector3 (-0.132f,-0.051f,-0.015f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(35.32f,-1.957f,97.16f));
					ob.transform.localScale = new Vector3 (0.7f,0.7f,0.7f);
				}else if (ob.name == "FoxEar"){
					ob.transform.SetParent (playerHead.transform);
					ob.transform.localPosition = new Vector3 (1.33f,0.013f,0.002f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(-90f,0f,90f));
				}else if (ob.name == "HairBand2"){
					ob.transform.SetParent (playerHead.transform);
					ob.transform.localPosition = new Vector3 (-0.175f,0.0491f,0f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(-90f,0f,90f));
				}else if (ob.name =="nurseHat"){
					ob.transform.SetParent (playerHead.transform);
					ob.transform.localPosition = new Vector3 (-0.0949f,0.0598f,0f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(-90f,0f,90f));
				}else if (ob.name == "healthMask" || ob.name == "healthMask2" || ob.name == "healthMask3"){
					ob.transform.SetParent (playerHead.transform);
					ob.transform.localPosition = new Vector3 (1.396f,-0.1774f,-0.0016f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(-82.8f,90f,0f));
				}else if (ob.name == "Headphone"){
					ob.transform.SetParent (playerHead.transform);
					ob.transform.localPosition = new Vector3 (-0.21f,-0.0021f,0.0011f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(-90f,90f,0f));
				}else if (ob.name =="Neko01" || ob.name == "Neko02" || ob.name == "Neko03"){
					ob.transform.SetParent (playerHead.transform);
					ob.transform.localPosition = new Vector3 (0.369f,0.243f,-0.07f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(22.01f,-82.2f,180f));
				}else if (ob.name == "scarf") {
					// scarf is the only item in this table parented to the neck bone, so its
					// offsets are relative to playerNeck, not playerHead.
					ob.transform.SetParent (playerNeck.transform);
					ob.transform.localScale = new Vector3 (0.9f, 1f, 1.1f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(-80.56f,90f,0f));
					ob.transform.localPosition = new Vector3 (0.4457f,-0.0641f,0.0081f);
				} else if (ob.name == "Soldier_helmet") {
					ob.transform.SetParent (playerHead.transform);
					ob.transform.localPosition = new Vector3 (1.34f,0.03f,0f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(-90f,90f,0f));
				} else if (ob.name == "bigRibbon") {
					ob.transform.SetParent (playerHead.transform);
					ob.transform.localPosition = new Vector3 (0.789f,-0.329f,0f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(-154f,90f,0f));
					ob.transform.localScale = new Vector3 (1f,1f,1f);
				}else if(ob.name.IndexOf("ribbon") >= 0){
					ob.transform.SetParent (playerHead.transform);
					// This table is entered for model 2 and above or for type 45 and 47. Model
					// exactly 2 gets the first offset. Model 3 and up, and type 45 or 47 with a
					// lower model, get the second.
					if (model == 2){
						ob.transform.localPosition = new Vector3 (0.307f,-0.314f,0f);
					}else{
						ob.transform.localPosition = new Vector3 (0.298f,-0.325f,0f);
					}
					ob.transform.localRotation = Quaternion.Euler(new Vector3(-142f,90f,0f));
					ob.transform.localScale = new Vector3 (0.6f,0.6f,0.6f);
				}else if (ob.name == "Hairband") {
					ob.transform.SetParent (playerHead.transform);
					ob.transform.localPosition = new Vector3 (0f,0f,0f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(-90f,90f,0f));
				} else if (ob.name == "PoliceCap") {
					ob.transform.SetParent (playerHead.transform);
					ob.transform.localPosition = new Vector3 (2.083f,-0.526f,-0.0011f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(283f,90f,0f));
					ob.transform.localScale = new Vector3 (1.11f,1.1f,1.1f);
				}
				// These are separate if statements, not part of the else-if chain. Each name
				// tested here differs from every name above, so at most one branch still runs per
				// item.
				if(ob.name == "ArmyHat") {
					ob.transform.SetParent (playerHead.transform);
					ob.transform.localPosition = new Vector3 (-0.09f, -0.0032f,-0.0003f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(2f,-90f,-180f));
					ob.transform.localScale = new Vector3 (1.45f,1.55f,1.25f);

				}
				if(ob.name == "CapHat"){
					ob.transform.SetParent (playerHead.transform);
					ob.transform.localPosition = new Vector3 (-0.1023f,-0.0027f,-0.0052f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(-177.57f,93.63f,-34.32f));
					ob.transform.localScale = new Vector3 (1.4f,1.3f,0.9f);
				}
				if(ob.name =="XmasHat"){
					ob.transform.SetParent (playerHead.transform);
					ob.transform.localPosition = new Vector3 (-0.131f,0.01f,0.004f);
					ob.transform.localRotation = Quaternion.Euler (new Vector3 (-2.43f, -86.37f, 145.68f));
					ob.transform.localScale = new Vector3 (1f,1f,1.5f);
				}
				if(ob.name =="CowboyHat"){
					ob.transform.SetParent (playerHead.transform);
					ob.transform.localPosition = new Vector3 (-0.12f,0.001f,0.0052f);
					ob.transform.localRotation = Quaternion.Euler (new Vector3 (-3.87f, -90f, 5.7f));
				}
				if(ob.name =="EarFlapsHat"){
					ob.transform.SetParent (playerHead.transform);
					ob.transform.localPosition = new Vector3 (-0.12f,-0.0014f,0f);
					ob.transform.localRotation = Quaternion.Euler (new Vector3 (-8.987f, -92f, 0f));
					ob.transform.localScale = new Vector3 (0.92f,1.13f,1.25f);
				}
				if(ob.name =="WinterHat"){
					ob.transform.SetParent (playerHead.transform);
					ob.transform.localPosition = new Vector3 (-0.1153f,0.0018f,0f);
					ob.transform.localRotation = Quaternion.Euler (new Vector3 (5.779f, -95.1f, -2.117f));
					ob.transform.localScale = new Vector3 (1.07f,1.25f,0.95f);
				}
			}else{
				// In this table the pose depends on sex, and most y positions add h = (height - 1)
				// * 0.8 so the item follows taller or shorter heads.
				if (ob.name == "SunHat"){
					if (sex == 1){
						ob.transform.SetParent (playerHead.transform);
						ob.transform.localPosition = new Vector3 (0.01f,0.011f,0.046f);
						ob.transform.localRotation = Quaternion.Euler(new Vector3(-98.7f,34.799f,-32.299f));
						ob.transform.localScale = new Vector3 (1f,1f,1f);
					}else{
						// Example: height 1.1 gives h = 0.1 * 0.8 = 0.08, so the y position
						// becomes 0.0005 + 0.08 = 0.0805. At height 1, h is 0 and the base offset
						// is used unchanged. Heights below 1 make h negative and lower the item.
						float h = (height-1f)*0.8f;
						ob.transform.SetParent (playerHead.transform);
						ob.transform.localPosition = new Vector3 (0.007f,0.0005f+h,0.0366f);
						ob.transform.localRotation = Quaternion.Euler(new Vector3(-98.7f,34.799f,-32.299f));
						ob.transform.localScale = new Vector3 (0.95f,0.9f,0.9f);
					}
				}else if (ob.name == "hairpin"){
					float h = (height-1f)*0.8f;
					ob.transform.SetParent (playerHead.transform);
					ob.transform.localPosition = new Vector3 (-0.0852f,0.1299f+h,0.0755f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(0f,0f,0f));
				}else if (ob.name == "crown"){
					float h = (height-1f)*0.8f;
					ob.transform.SetParent (playerHead.transform);
					ob.transform.localPosition = new Vector3 (0.001f,0.19f+h,0.043f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(-82.87f,-13.79f,12.857f));
					ob.transform.localScale = new Vector3 (7f,7f,5f);
				}else if (ob.name == "witchCap"){
					// Same magicLevel write as in the first table, so the stat does not depend on
					// which pose table was used.
					magicLevel = 1.5f;
					float h = (height-1f)*0.8f;
					ob.transform.SetParent (playerHead.transform);
					ob.transform.localPosition = new Vector3 (0.018f,0.118f+h,-0.015f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(-1.624f,-126.85f,5.134f));
					ob.transform.localScale = new Vector3 (0.75f,0.75f,0.75f);
				}else if (ob.name == "FoxEar"){
					float h = (height-1f)*0.8f;
					ob.transform.SetParent (playerHead.transform);
					if (sex == 1){
						// FoxEar's large negative y offset, plus h, places the ears relative to
						// the head bone's pivot.
						ob.transform.localPosition = new Vector3 (0f,-1.346f+h,0.004f);
						ob.transform.localRotation = Quaternion.Euler(new Vector3(0f,0f,0f));
					}else{
						ob.transform.localPosition = new Vector3 (0f,-1.346f+h,0.004f);
						ob.transform.localRotation = Quaternion.Euler(new Vector3(0f,0f,0f));
					}
				}else if(ob.name == "bigRibbon") {
					// Scale is assigned before SetParent here. With the default
					// world-position-stays behaviour, Unity then recomputes localScale so the
					// world size set now is kept under the head bone. Moving this line after
					// SetParent would change the final size whenever the head bone is scaled.
					ob.transform.localScale = new Vector3 (0.9f,0.9f,0.9f);
					float h = (height-1f)*0.8f;
					ob.transform.SetParent (playerHead.transform);
					if (sex == 1){
						ob.transform.localPosition = new Vector3(0f,( - 0.641f) +h,- 0.341f);
						ob.transform.localRotation = Quaternion.Euler(new Vector3(- 62,0f,0f));
					}else{
						ob.transform.localPosition = new Vector3 (0f,-0.67f+h,-0.195f);
						ob.transform.localRotation = Quaternion.Euler(new Vector3(-69f,0f,0f));
					}
				}else if(ob.name.IndexOf("ribbon") >= 0){
					ob.transform.localScale = new Vector3 (0.55f,0.65f,0.65f);
					float h = (height-1f)*0.8f;
					ob.transform.SetParent (playerHead.transform);
					if(sex == 1){
						ob.transform.localPosition = new Vector3(0f,( - 0.396f) +h,- 0.25f);
						ob.transform.localRotation = Quaternion.Euler(new Vector3(- 62,0f,0f));
					}else{
						// The order of this chain matters. 20 and 15 are checked before the range
						// test, and 34 is checked before hairNo >= 19 catches 19, 21 to 33 and 35
						// upward. Example: hairNo 25 gets the -0.4055 offset and hairNo 34 gets
						// the -0.42 one.
						if (hairNo == 20 || hairNo == 15){
							ob.transform.localPosition = new Vector3 (0.0018f,-0.4665f+h,0.0213f);
							ob.transform.localRotation = Quaternion.Euler(new Vector3(-90f,0f,0f));
						}else if (hairNo == 34){
							ob.transform.localPosition = new Vector3 (0f,-0.42f+h,-0.2f);
							ob.transform.localRotation = Quaternion.Euler(new Vector3(-62.3f,0f,0f));
						}else if (hairNo >= 19){
							ob.transform.localPosition = new Vector3 (0f,-0.4055f+h,-0.238f);
							ob.transform.localRotation = Quaternion.Euler(new Vector3(-62.3f,0f,0f));
						}else if (hairNo <= 2 || hairNo == 18 || hairNo == 7){
							ob.transform.localPosition = new Vector3 (0f,-0.419f+h,-0.17f);
							ob.transform.localRotation = Quaternion.Euler(new Vector3(-69f,0f,0f));
						}else if (hairNo == 3){
							ob.transform.localPosition = new Vector3 (0.0017f,-0.47f+h,0.178f);
							ob.transform.localRotation = Quaternion.Euler(new Vector3(-105f,0f,0f));
						}else if (hairNo == 4){
							ob.transform.localPosition = new Vector3 (0.0857f,-0.435f+h,-0.115f);
							ob.transform.localRotation = Quaternion.Euler(new Vector3(-72.8f,-44.3f,-22.44f));
						}else if (hairNo == 5 || hairNo == 6){
							ob.transform.localPosition = new Vector3 (-0.0241f,-0.426f+h,-0.167f);
							ob.transform.localRotation = Quaternion.Euler(new Vector3(-72f,18.9f,42.4f));
						}else if (hairNo == 8){
							ob.transform.localPosition = new Vector3 (-0.0014f,-0.477f+h,0.168f);
							ob.transform.localRotation = Quaternion.Euler(new Vector3(-105f,0f,0f));
						}else if (hairNo == 9){
							ob.transform.localPosition = new Vector3 (0f,-0.4506f+h,-0.19f);
							ob.transform.localRotation = Quaternion.Euler(new Vector3(-69f,0f,0f));
						}else if (hairNo == 10){
							ob.transform.localPosition = new Vector3 (0.018f,-0.465f+h,-0.09f);
							ob.transform.localRotation = Quaternion.Euler(new Vector3(-80.8f,3.99f,62.75f));
						}else if (hairNo == 11){
							ob.transform.localPosition = new Vector3 (0.0338f,-0.467f+h,-0.147f);
							ob.transform.localRotation = Quaternion.Euler(new Vector3(-73.8f,-16.4f,-27.5f));
						}else if (hairNo == 12){
							ob.transform.localPosition = new Vector3 (0.0262f,-0.451f+h,-0.1077f);
							ob.transform.localRotation = Quaternion.Euler(new Vector3(-80.8f,3.99f,62.75f));
						} else if (hairNo == 13) {
							ob.transform.localPosition = new Vector3 (0.0262f, -0.451f + h, -0.1077f);
							ob.transform.localRotation = Quaternion.Euler (new Vector3 (- 80.8f, 3.99f, 62.75f));
						} else if (hairNo == 14) {
							ob.transform.localPosition = new Vector3 (0.0354f, -0.453f + h, -0.0965f);
							ob.transform.localRotation = Quaternion.Euler (new Vector3 (- 80.8f, 3.99f, 51));
						} else if (hairNo == 16){
							ob.transform.localPosition = new Vector3 (-0.0049f,-0.435f+h,-0.102f);
							ob.transform.localRotation = Quaternion.Euler(new Vector3(-76.9f,0f,0f));
						}
					}
				}else if (ob.name == "healthMask" || ob.name == "healthMask2" || ob.name == "healthMask3"){
					ob.transform.SetParent (playerHead.transform);
					if (sex == 1){
						// Only the y and z offsets differ between the two sex values. The rotation
						// is reset to identity after either choice.
						ob.transform.localPosition = new Vector3 (0.0025f,-1.427700f,0.0332f);
					}else{
						ob.transform.localPosition = new Vector3 (0.0025f,-1.4208f,0.0258f);
					}
					ob.transform.localRotation = Quaternion.Euler(new Vector3(0f,0f,0f));
				}else if(ob.name == "HairBand2") {
					ob.transform.SetParent (playerHead.transform);
					ob.transform.localPosition = new Vector3 (0f,0.179f,0.045f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(0f,0f,0f));
				}else if (ob.name == "nurseHat"){
					ob.transform.SetParent (playerHead.transform);
					ob.transform.localPosition = new Vector3 (0.0004f,0.1011f,0.0878f);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(0f,0f,0f));
				} else if (ob.name == "PoliceCap") {
					float h = (height - 1f) * 0.8f;
					if (sex == 1) {
						// This multiplies the item's current scale and does not assign a fixed
						// one. Each call on the same object for sex 1 therefore grows it by
						// another 10 percent, and the same holds for every other *= line in this
						// table.
						ob.transform.localScale *= 1.1f;
						ob.transform.SetParent (playerHead.transform);
						ob.transform.localPosition = new Vector3 (0, -2.144f + h, 0f );
						ob.transform.localRotation = Quaternion.Euler (new Vector3 (0f, 0f, 0f));
					} else {
						ob.transform.SetParent (playerHead.transform);
						ob.transform.localPosition = new Vector3 (0, -1.946f + h, 0f);
						ob.transform.localRotation = Quaternion.Euler (new Vector3 (0f, 0f, 0f));
					}
				} else if (ob.name == "Hat" || ob.name == "Hat2") {
					float h = (height - 1f) * 0.8f;
					if (sex == 1) {
						ob.transform.localScale *= 1.1f;
					}
					ob.transform.SetParent (playerHead.transform);
					ob.transform.localPosition = new Vector3 (- 0.0127f, 0.1799f+h, 0.0562f);
					ob.transform.localRotation = Quaternion.Euler (new Vector3 (12.16f, 0.193f, 12.617f));
				}else if (ob.name == "Hat3") {
					float h = (height - 1f) * 0.8f;
					if (sex == 1) {
						ob.transform.localScale *= 1.1f;
					}
					ob.transform.SetParent (playerHead.transform);
					ob.transform.localPosition = new Vector3 (0.004f,0.146f + h,0.014f);
					ob.transform.localRotation = Quaternion.Euler (new Vector3 (-17,-8.7f,2.3f));
				}else if(ob.name == "Tsuyu_hat"){
					float h = (height - 1f) * 0.8f;
					if (sex == 1) {
						ob.transform.localScale *= 1.1f;
					}
					ob.transform.SetParent (playerHead.transform);
					ob.transform.localPosition = new Vector3 (0,0.01f+h,0.0204f);
					ob.transform.localRotation = Quaternion.Euler (new Vector3 (0f, 0f,0f));
				}else if (ob.name =="scarf") {
					ob.transform.SetParent (playerNeck.transform);
					ob.transform.localScale = new Vector3 (0.9f, 1f, 1.1f);

					ob.transform.localRotation = Quaternion.Euler (new Vector3 (6.61f,0,0));
					float h = (height - 1f) * 0.8f;
					if (sex == 1) {
						// sex 1 raises the scarf by an extra 0.004 on top of the height offset.
						// Example: height 1 gives h = 0.004 and a y of -0.472.
						h += 0.004f;
					}
					ob.transform.localPosition = new Vector3 (0f, -0.476f + h, -0.0128f);
				} else if (ob.name == "ArmyHat") {
					float h = (height - 1f) * 0.8f;
					if (sex == 1) {
						// For sex 1, ArmyHat gets both a small extra lift and the 10 percent scale
						// step. The CapHat, CowboyHat, EarFlapsHat and WinterHat branches follow
						// the same pattern with their own lift amounts.
						h += 0.004f;
						ob.transform.localScale *= 1.1f;
					}
					ob.transform.SetParent (playerHead.transform);
					ob.transform.localPosition = new Vector3 (0.001f, 0.0708f + h, 0.013f);
					ob.transform.localRotation = Quaternion.Euler (new Vector3 (-92.6f, 5.824f, -5.92f));

				}else if(ob.name == "CapHat"){
					float h = (height - 1f) * 0.8f;
					if (sex == 1) {
						h += 0.005f;
						ob.transform.localScale *= 1.1f;
					}
					ob.transform.SetParent (playerHead.transform);
					ob.transform.localPosition = new Vector3 (0.0051f,0.0961f+h,0.0152f);
					ob.transform.localRotation = Quaternion.Euler (new Vector3 (-92.9f, 3.45f, -3.42f));
				}else if(ob.name =="XmasHat"){
					ob.transform.SetParent (playerHead.transform);
					// In this branch h is added to the z component, not to y. Under the roughly
					// -90 degree x rotation, the item's local axes differ from those of the
					// unrotated items.
					float h = (height - 1f) * 0.8f;
					if (sex == 1){
						h += 0.005f;
						// sex 1 gets an absolute scale here and not a multiplied one. Repeated
						// calls do not grow XmasHat, unlike the other hats.
						ob.transform.localScale = new Vector3 (1f,1.2f,1.8f);
						ob.transform.localPosition = new Vector3 (0.0026f,0.1101f,0.0168f+h);
						ob.transform.localRotation = Quaternion.Euler (new Vector3 (- 92.9f, 3.45f, -3.42f));
					}else{
						ob.transform.localPosition = new Vector3 (0.0051f,0.0961f,0.0152f+h);
						ob.transform.localRotation = Quaternion.Euler (new Vector3 (- 92.9f, 3.45f, -3.42f));
					}
				}else if(ob.name =="CowboyHat"){
					float h = (height - 1f) * 0.8f;
					if (sex == 1) {
						// CowboyHat gets the largest extra lift for sex 1, 0.017. Example: height
						// 1.2 gives h = 0.16 + 0.017 = 0.177, so the y position is 0.269.
						h += 0.017f;
						ob.transform.localScale *= 1.1f;
					}
					ob.transform.SetParent (playerHead.transform);
					ob.transform.localPosition = new Vector3 (0f,0.092f+h,0.0161f);
					ob.transform.localRotation = Quaternion.Euler (new Vector3 (-90f,0f, 0f));
				}else if(ob.name =="EarFlapsHat"){
					float h = (height - 1f) * 0.8f;
					if (sex == 1) {
						h += 0.005f;
						ob.transform.localScale *= 1.1f;
					}
					ob.transform.SetParent (playerHead.transform);
					ob.transform.localPosition = new Vector3 (0,0.0984f+h,0.0136f);
					ob.transform.localRotation = Quaternion.Euler (new Vector3 (-90, 0,0));
				}else if(ob.name == "WinterHat"){
					float h = (height - 1f) * 0.8f;
					if (sex == 1) {
						h += 0.005f;
						ob.transform.localScale *= 1.1f;
					}
					ob.transform.SetParent (playerHead.transform);
					ob.transform.localPosition = new Vector3 (0,0.1056f+h,0.0157f);
					ob.transform.localRotation = Quaternion.Euler (new Vector3 (-104f,0,0));
				}else if (ob.name =="Neko01" || ob.name == "Neko02" || ob.name == "Neko03"){
					float h = (height - 1f) * 0.8f;
					if (sex == 1) {
						h += 0.005f;
					}

					ob.transform.SetParent (playerHead.transform);
					ob.transform.localPosition = new Vector3 (0f,-0.407f+h,0.014f);
					ob.transform.localRotation = Quaternion.Euler (new Vector3 (270f,0,0));
				}else if (ob.name == "Headphone"){
					float h = (height - 1f) * 0.8f;
					if (sex == 1) {
						h += 0.015f;
					}
					ob.transform.SetParent (playerHead.transform);
					ob.transform.localPosition = new Vector3 (0,0.215f+h,0);
					ob.transform.localRotation = Quaternion.Euler(new Vector3(0,0,0));
				}
				// Hairband and Soldier_helmet are tested with separate if statements after the
				// chain. Their names appear in no earlier branch of this table, so no item is
				// posed twice.
				if (ob.name == "Hairband") {
					float h = (height - 1f) * 0.8f;
					if (sex == 1) {
						h += 0.015f;
					}
					ob.transform.SetParent (playerHead.transform);
					ob.transform.localPosition = new Vector3 (0,-0.017f+h,0);
					ob.transform.localRotation = Quaternion.Euler (new Vector3 (0,0,0));
				} 
				if (ob.name == "Soldier_helmet") {
					float h = (height - 1f) * 0.8f;
					if (sex == 1) {
						h += 0.006f;
						// Soldier_helmet grows by 5 percent instead of 10 for sex 1. It compounds
						// on each call, like the other multiplied scales.
						ob.transform.localScale *= 1.05f;
					}
					ob.transform.SetParent (playerHead.transform);
					ob.transform.localPosition = new Vector3 (0,-1.365f+h,0.0468f);
					ob.transform.localRotation = Quaternion.Euler (new Vector3 (0f,0f,0f));
				}
			}
		}
	}
}
