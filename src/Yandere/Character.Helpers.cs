using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

namespace Yandere
{
	// Helpers that the routines of the other parts call: text, paths, looking, lookups, items and talk.
	public partial class Character : MonoBehaviour
	{
		// Items sent by the server (Main.CmdUpdate) are moved to the drop point and shown.
		public static List<GameObject> itemObj = new List<GameObject>();
		public string userName;
		public string id;
		public string webTargetId;
		public string webCallState;
		public bool webCalled;
		public int webCallkun;
		public bool isCalled;
		public bool isDaihyo;
		public bool isDemon;
		public bool isTargeted;
		public bool isPoli;
		public bool seen;
		public int enemyID;
		public List<OriginalTask2> originalTask = new List<OriginalTask2>();
		public OriginalTask2 originalTask2 = new OriginalTask2();
		int no2;

		public GameObject rightHand { get { return playerRightHand; } }
		public int fNameNo { get { return fname; } }
		public int lNameNo { get { return lname; } }

		// The balloon text stays 3 s; Update clears it when ballonTalkTimer runs out.
		public void showTalkText(string s)
		{
			preTalkText = s;
			if (fukidasi == null) return;
			fukidasi.text = s;
			if (s != string.Empty) ballonTalkTimer = 3f;
		}

		public void showTalkTextFromServer(string s, bool toMessage)
		{
			showTalkText(s);
			if (toMessage) Main.chcc[playerNo].showMessage(s);
		}

		// The HUD message line (player only) stays 3 s; Update clears it through mesTimer.
		public void showMessage(string s)
		{
			if (gameMessage == null) return;
			gameMessage.text = s;
			if (s != string.Empty) mesTimer = 3f;
		}

		// The HUD lines are written only when their text changes (pre* keep the last text).
		public void showActionText(string s) { if (ActionText == null || preAction == s) return; preAction = s; ActionText.text = s; }
		public void showActionText1(string s) { if (ActionText1 == null || preAction1 == s) return; preAction1 = s; ActionText1.text = s; }
		public void showActionText2(string s) { if (ActionText2 == null || preAction2 == s) return; preAction2 = s; ActionText2.text = s; }
		public void showActionStatic(string s) { if (ActionStatic == null || preActionStatic == s) return; preActionStatic = s; ActionStatic.text = s; }

		// Same search as Main.FindDeep/FindDeep2/SetActive: substring match, exact match, direct child.
		public GameObject FindDeep(GameObject self, string name)
		{
			foreach (Transform tx in self.GetComponentsInChildren<Transform>()) {
				if (tx.name.IndexOf(name) >= 0) return tx.gameObject;
			}
			Debug.LogWarning("finddeep:Notfound name=" + name);
			return null;
		}

		public GameObject FindDeep2(GameObject self, string name)
		{
			foreach (Transform tx in self.GetComponentsInChildren<Transform>()) {
				if (tx.name == name) return tx.gameObject;
			}
			Debug.LogWarning("finddeep:Notfound name=" + name);
			return null;
		}

		void SetActive(GameObject parent, string name, bool b)
		{
			foreach (Transform tr in parent.transform) {
				if (tr.name == name) { tr.gameObject.SetActive(b); return; }
			}
			Debug.LogWarning("setActive:Notfound name=" + name);
		}

		public bool isAnime(string name)
		{
			_stateInfo = anim.GetCurrentAnimatorStateInfo(0);
			return _stateInfo.IsName(name);
		}

		public bool isAnimeTransit(string name)
		{
			_transitionInfo = anim.GetAnimatorTransitionInfo(0);
			return _transitionInfo.IsName(name);
		}

		public void playSound(AudioClip au) { audioSource.PlayOneShot(au); }
		public void playSoundLoop(AudioClip au) { audioSource.loop = true; audioSource.clip = au; audioSource.Play(); }
		public void stopSound() { audioSource.Stop(); }

		// As Mob.calcPath: the goal is snapped to the NavMesh and the path starts at corner 1.
		// A followed goal keeps its goalBias offset, as the repath tests in Update do.
		public void calcPath()
		{
			if (agent && !agent.enabled) {
				agent.enabled = true;
				agent.updatePosition = true;
				agent.updateRotation = true;
			}
			if (goalNo >= 0 && goal == null) goal = Main.ch[goalNo];
			if (goal != null) goalPos = goal.transform.position + goalBias;
			NavMeshHit _hit;
			for (float dis2 = 0.1f; dis2 < 2.0f; dis2 += 0.3f) {
				if (NavMesh.SamplePosition(goalPos, out _hit, dis2, NavMesh.AllAreas)) { goalPos = _hit.position; break; }
			}
			NavMesh.CalculatePath(transform.position, goalPos, NavMesh.AllAreas, path);
			index = 1;
			length = path.corners.Length;
			NextPos = Vector3.zero;
			if (length >= 2) NextPos = path.corners[1];
			if (agent && agent.enabled) agent.enabled = false;
		}

		// As cat.getEscapePos: a NavMesh point between dis/2 and about 1.4 dis from pos0.
		public Vector3 getEscapePos(Vector3 pos0, float dis)
		{
			NavMeshHit hit;
			for (int i = 0; i < 20; i++) {
				Vector3 pos = pos0 + Vector3.forward * Random.Range(-dis, dis) + Vector3.right * Random.Range(-dis, dis) + Vector3.up * Random.Range(-0.3f, 0.3f);
				if (Vector3.Distance(pos0, pos) < dis * 0.5f) continue;
				if (NavMesh.SamplePosition(pos, out hit, 3f, NavMesh.AllAreas)) return hit.position;
			}
			return pos0;
		}

		public Vector3 getEscapePos(float dis) { return getEscapePos(transform.position, dis); }

		// Type 0 flees farther: to a point 20 away, set as the goal.
		public void getEscapeGoalPos()
		{
			goal = null;
			goalNo = -1;
			goalPos = getEscapePos(20f);
		}

		// As Mob.getNextPos: the next wander point of a zombie around itself.
		public Vector3 getZombieNextPos(float dis)
		{
			NavMeshHit _hit;
			for (int i = 0; i < 20; i++) {
				Vector3 ret = transform.position + transform.forward * Random.Range(-dis, dis) + transform.right * Random.Range(-dis, dis) + Vector3.up * Random.Range(-dis, dis);
				if (Vector3.Distance(transform.position, ret) < dis * 0.5f) continue;
				if (NavMesh.SamplePosition(ret, out _hit, 3.0f, NavMesh.AllAreas)) return _hit.position;
			}
			return transform.position;
		}

		// A free-time goal: the own desk, Toilet03 or a point up to 10 away.
		public void getFreeTimeGoal()
		{
			goalNo = -1;
			int r = Random.Range(0, 3);
			goal = r == 0 ? getMyDesk(no) : r == 1 ? toilet03 : null;
			if (goal == null) goalPos = getEscapePos(10f);
		}

		// gotoPos is endWait; move also turns to rot at the end.
		public IEnumerator gotoPos(Vector3 pos) { return endWait(pos); }

		public IEnumerator move(Vector3 pos, Quaternion rot)
		{
			yield return endWait(pos);
			transform.rotation = rot;
		}

		public IEnumerator move(Transform t) { return move(t.position, t.rotation); }

		// A seat to eat at: the own desk, else a café chair.
		public void getSeat()
		{
			goalNo = -1;
			goal = getMyDesk(no);
			if (goal == null) goal = main.CafeChair[Random.Range(0, main.CafeChair.Length)];
		}

		// Takes the chair sat on when it is free (as stateStudy does).
		public void updateSeat()
		{
			lastSittingChair = goal.transform.root.GetComponent<chair>();
			if (lastSittingChair != null && lastSittingChair.reserveNo == -1) lastSittingChair.reserveNo = no;
		}

		// Steps aside from anyone standing closer than 0.4.
		public void personalSpace()
		{
			for (int i = 0; i < Main.ch.Count; i++) {
				if (i == no || Main.ch[i] == null || Main.chcc[i].isDead) continue;
				Vector3 d = transform.position - Main.ch[i].transform.position;
				d.y = 0f;
				if (d.magnitude < 0.4f) transform.position += (d.magnitude > 0.01f ? d.normalized : transform.right) * (0.4f - d.magnitude);
			}
		}

		// As Mob.LookAtNow: turns about y only.
		public void LookAtNow(Vector3 pos)
		{
			Quaternion rotation = Quaternion.LookRotation(pos - transform.position);
			transform.rotation = Quaternion.Euler(0, rotation.eulerAngles.y, 0);
		}

		public void LookAtNow(GameObject ob) { if (ob != null) LookAtNow(ob.transform.position); }
		public void LookAtNow(int no2) { if (no2 >= 0 && Main.ch[no2] != null) LookAtNow(Main.ch[no2].transform.position); }
		public void LookAtMe(int no2) { if (no2 >= 0) Main.chcc[no2].LookAtNow(no); }

		// The head look (IK) restarts its fade toward no2; lookTarget2 overrides it.
		public void LookAtTarget(int no2) { lookTarget = no2; lookWeight = 0; lookCount = 0; }
		public void LookAtTarget2(int no2) { lookTarget2 = no2; lookWeight = 0; }

		void LookNearestCharacter()
		{
			if (lookableNearestNo != -1 && lookTarget != lookableNearestNo) LookAtTarget(lookableNearestNo);
		}

		public void SetIk2(AvatarIKGoal goal, Vector3 pos, Quaternion rot)
		{
			anim.SetIKPosition(goal, anim.GetIKPosition(goal) + pos);
			anim.SetIKPositionWeight(goal, 1);
			anim.SetIKRotation(goal, rot);
			anim.SetIKRotationWeight(goal, 1);
		}

		// As Mob.lookable/getDistance/getDot.
		public bool lookable(int no2, float maxDis)
		{
			if (no2 < 0 || Main.ch[no2] == null) return false;
			RaycastHit hit2;
			return getDistance(no2) < maxDis && getDot(no2) > -0.15f && !Physics.Linecast(transform.position, Main.chcc[no2].playerHead.transform.position, out hit2, 1);
		}

		public float getDistance(int no2) { return Vector3.Distance(transform.position, Main.ch[no2].transform.position); }
		public float getDot(int no2) { return Vector3.Dot(transform.forward, Main.ch[no2].transform.position - transform.position); }

		// Nearest other present character passing test (dead ones only when dead is set); -1 for none.
		int nearest(bool dead, System.Func<Character, int, bool> test)
		{
			int ret = -1;
			float min = 999f;
			for (int i = 0; i < Main.ch.Count; i++) {
				if (i == no || Main.ch[i] == null) continue;
				Character c = Main.chcc[i];
				if (c.isExit || c.isDead != dead || !test(c, i)) continue;
				float d = getDistance(i);
				if (d < min) { min = d; ret = i; }
			}
			return ret;
		}

		public int GetNearest() { return nearest(false, (c, i) => c.type < 50 && lookable(i, 10f)); }
		public int GetNearestAll() { return nearest(false, (c, i) => lookable(i, 10f)); }
		public int GetNearestHuman() { return nearest(false, (c, i) => c.type < 50); }
		public int GetNearestHumanDead() { return nearest(true, (c, i) => c.type < 50); }
		public int GetNearestZombie() { return nearest(false, (c, i) => c.type >= 50); }
		public int GetNearestTeacher() { return nearest(false, (c, i) => isTeacher(c.type)); }

		// Zombie mode ends when no zombie is left standing.
		void ZombieModeCheck()
		{
			if (main.isZombie && GetNearestZombie() == -1) main.isZombie = false;
		}

		public bool isTeacher(int type0) { return type0 >= 1 && type0 <= 5; }

		// Out of uniform are the outfits the routines put on (per sex): swimsuits (3, 32, and 33-35 but
		// for model 1; 1 for men), towel 4, gym suit (5; 2 for men) and karate suit 11.
		public bool isUniform(int no2)
		{
			Character c = Main.chcc[no2];
			if (c.sex != 0) return c.cosNo != 1 && c.cosNo != 2;
			return c.cosNo != 3 && c.cosNo != 4 && c.cosNo != 5 && c.cosNo != 11 && c.cosNo != 32 && (c.model == 1 || c.cosNo < 33 || c.cosNo > 35);
		}

		public string getFname(int no2) { return no2 < 0 ? string.Empty : (Main.English ? main.fnamesE : Main.fnames)[Main.chcc[no2].fname]; }
		public string getLname(int no2) { return no2 < 0 ? string.Empty : (Main.English ? main.lnamesE : Main.lnames)[Main.chcc[no2].lname]; }
		public string getName(int no2) { return Main.English ? getFname(no2) + " " + getLname(no2) : getLname(no2) + getFname(no2); }

		// Main's own tables; a character swapped in before its Start has no main yet.
		public int getMyClassNo(int no2) { return (main ? main : FindObjectOfType<Main>()).getMyClassNo(no2); }
		public GameObject getMyDesk(int no2) { return (main ? main : FindObjectOfType<Main>()).getMyDesk(no2); }

		public bool isFoods(GameObject ob) { return ob != null && System.Array.IndexOf(foods, ob.name) >= 0; }
		public bool isDrink(GameObject ob) { return ob != null && (ob.name == "Cola" || ob.name == "water_bottle" || ob.name == "Milk" || ob.name == "Beer"); }

		// The shop sells food only: no medicine, pot, catch of the sea, deadly pumpkin, zombie head or beer.
		public bool isBuyFood(int i)
		{
			switch (foods[i]) {
			case "medicine": case "Cauldron": case "Pumpkin": case "fish": case "Tuna": case "Shark": case "Orca":
			case "Dolphin": case "Turtle": case "ZomOyaji_head": case "conserv": case "Beer": return false;
			}
			return true;
		}

		// Held items ride the bone without physics; ItemDrop undoes this.
		void itemEquip(GameObject ob, GameObject bone)
		{
			ob.transform.parent = bone.transform;
			ob.transform.localPosition = Vector3.zero;
			ob.transform.localRotation = Quaternion.identity;
			Rigidbody r = ob.GetComponent<Rigidbody>();
			if (r) { r.useGravity = false; r.isKinematic = true; }
			if (ob.GetComponent<BoxCollider>()) ob.GetComponent<BoxCollider>().isTrigger = true;
			else if (ob.GetComponent<CapsuleCollider>()) ob.GetComponent<CapsuleCollider>().isTrigger = true;
			else if (ob.GetComponent<SphereCollider>()) ob.GetComponent<SphereCollider>().isTrigger = true;
		}

		public void itemEquipRightHand(GameObject ob) { itemEquip(ob, playerRightHand); }
		public void itemEquipTorso(GameObject ob) { itemEquip(ob, playerTorso); }

		// Reputation of from toward to; setReputation also passes ReputationTransRate of it to
		// everyone who likes from (50 and up).
		public void setReputation2(int from, int to, float d)
		{
			if (from < 0 || to < 0) return;
			Main.chcc[from].reputation[to] += d;
		}

		public void setReputation(int from, int to, float d)
		{
			setReputation2(from, to, d);
			if (from < 0 || to < 0) return;
			for (int i = 0; i < Main.ch.Count; i++) {
				if (i == from || i == to || Main.ch[i] == null || Main.chcc[i].type >= 40) continue;
				if (Main.chcc[i].reputation[from] >= 50f) Main.chcc[i].reputation[to] += d * ReputationTransRate;
			}
		}

		// emotionFace: 0 normal, 1 joy, 2 sad, 3 angry.
		public void NormalFace() { emotionFace = 0; }
		public void AngryFace() { emotionFace = 3; }
		public void JoyFace(int no2) { Main.chcc[no2].emotionFace = 1; }
		public void SadFace(int no2) { Main.chcc[no2].emotionFace = 2; }

		// Rain (main.whether 1) gives an umbrella above the left hand (IK holds it); it goes when the rain stops.
		void updateKasa()
		{
			bool rain = main.whether == 1 && type < 50 && !inWater && !isMobile;
			if (rain && kasa == null) {
				kasa = (GameObject)Instantiate(Resources.Load("kasa"), transform);
				kasa.transform.localPosition = new Vector3(0f, 1.7f, 0.4f);
			} else if (!rain && kasa != null) {
				Destroy(kasa);
				kasa = null;
			}
		}

		// A character stuck on one spot on its way to a goal gets a new path.
		void stateCheckUpdate()
		{
			if (!isGoal && !wait && !freeze && speed > 0 && path != null && Vector3.Distance(prePos, transform.position) < 0.01f) calcPath();
			prePos = transform.position;
		}

		// Animals (types 40, 41) and zombies walk their path here, as Mob.MoveUpdate.
		void Mob()
		{
			anim.SetFloat("speed", 0);
			if (isGoal || wait || freeze || speed == 0 || path == null) return;
			Vector3 p1 = transform.position;
			if (Mathf.Abs(p1.y - goalPos.y) < 1.5f) p1.y = goalPos.y;
			if (Vector3.Distance(p1, goalPos) < 0.4f) { transform.position = goalPos; isGoal = true; return; }
			if (path.corners.Length == 0) { isGoal2 = true; return; }
			if (index > path.corners.Length - 1) index = path.corners.Length - 1;
			if (index < 0) index = 0;
			Vector3 c = path.corners[index];
			p1 = transform.position;
			if (Mathf.Abs(p1.y - c.y) < 1.5f) p1.y = c.y;
			if (Vector3.Distance(p1, c) < 0.2f) {
				transform.position = c;
				if (index < path.corners.Length - 1) NextPos = path.corners[++index];
				else isGoal2 = true;
				return;
			}
			transform.rotation = Quaternion.Euler(0, Quaternion.LookRotation(c - transform.position).eulerAngles.y, 0);
			Vector3 fw = transform.forward;
			fw.y = (c - transform.position).normalized.y;
			transform.position += fw.normalized * Time.deltaTime * speed * Main.speed2 * Main.speed4;
			anim.SetFloat("speed", speed);
		}

		void Zombie()
		{
			anim.SetBool("Zombie", true);
			Mob();
		}

		// Manual play: the input handling is PlayerControl.
		void Player2() { PlayerControl(); }

		// Urine at 100: the accident on the spot.
		IEnumerator statePee() { return peeing(); }

		// A beheaded type-50 zombie: headless model and a head (deathFly).
		IEnumerator makeHeadAndNoHead() { return deathFly(); }

		// The model swapped by restoreRagDoll is set up again one frame later, once it stands.
		IEnumerator DelaySetup(Character cc, GameObject child, int no2)
		{
			yield return null;
			if (cc.mecanim == child) cc.setupNPC(no2, true);
		}

		IEnumerator DelaySetup2(Character cc, GameObject child, int no2)
		{
			yield return null;
			if (cc.mecanim == child) cc.setupNPC(no2, false);
		}

		// A ragdoll part: collider, body and a joint to its parent part (as playerRightHandSetJoint).
		void setPartsCollider(string name, Rigidbody parent, bool flag)
		{
			GameObject x = FindDeep(gameObject, name);
			if (x == null) return;
			x.AddComponent(typeof(CapsuleCollider));
			x.GetComponent<CapsuleCollider>().isTrigger = flag;
			if (!x.GetComponent<Rigidbody>()) x.AddComponent(typeof(Rigidbody));
			x.GetComponent<Rigidbody>().drag = ragDrag;
			x.AddComponent(typeof(CharacterJoint));
			x.GetComponent<CharacterJoint>().connectedBody = parent;
		}

		void Unpose()
		{
			freeze = false;
			if (anim) anim.CrossFade("idle", 0.2f);
		}

		// Talk window: hug, kiss, confession and e-mail (Invite) with no2.
		public IEnumerator hug(int no2)
		{
			stopTaklingEachOther();
			freeze = Main.chcc[no2].freeze = true;
			LookAtNow(no2);
			Main.chcc[no2].LookAtNow(no);
			anim.CrossFade("Hug", 0.2f);
			Main.chcc[no2].anim.CrossFade("Hug", 0.2f);
			GetEmotionTogether(no2, 10);
			yield return new WaitForSeconds(3f);
			freeze = Main.chcc[no2].freeze = false;
		}

		public IEnumerator kiss(int no2)
		{
			stopTaklingEachOther();
			freeze = Main.chcc[no2].freeze = true;
			LookAtNow(no2);
			Main.chcc[no2].LookAtNow(no);
			kissTimer = Main.chcc[no2].kissTimer = 240f;
			if (heart) { heart.Play(); isHeartMoving = true; }
			StartCoroutine(EmotionMarkMoving("Smile", no2));
			GetEmotionTogether(no2, 20);
			yield return new WaitForSeconds(3f);
			freeze = Main.chcc[no2].freeze = false;
		}

		// Succeeds with no2's reputation of this one / 4 percent (the chance KissAskOutInterval shows).
		public IEnumerator LoveYou(int no2)
		{
			stopTaklingEachOther();
			freeze = Main.chcc[no2].freeze = true;
			LookAtNow(no2);
			Main.chcc[no2].LookAtNow(no);
			showTalkText(Main.English ? "我爱你" : "好きです");
			yield return new WaitForSeconds(2f);
			if (Random.Range(0f, 100f) < Main.chcc[no2].reputation[no] / 4f) {
				Main.chcc[no2].showTalkText(Main.English ? "当然!" : "ありがとう");
				Main.chcc[no2].anim.SetTrigger("Greet2");
				lover = no2;
				Main.chcc[no2].lover = no;
			} else {
				Main.chcc[no2].showTalkText(Main.English ? "我很抱歉" : "ごめんなさい");
				Main.chcc[no2].anim.SetTrigger("Greet");
				Main.chcc[no2].sendEval0(no, Random.Range(5, 15));
			}
			yield return new WaitForSeconds(3f);
			freeze = Main.chcc[no2].freeze = false;
		}

		public IEnumerator GetEmail(int no2) { return Invite(no2); }

		// Called by the server: comes to the player, as sendCall does (state 21).
		public void doOriginalTask()
		{
			reportNo = playerNo;
			newGoal0(21, null);
		}

		// Goes to check pos + dir for enemy kind enemyID.
		public void enemyCheckKun(int kind, Vector3 pos, Vector3 dir)
		{
			enemyID = kind;
			goal = null;
			goalNo = -1;
			goalPos = pos + dir;
			calcPath();
			isGoal = isGoal2 = false;
		}
	}
}
