/*
 * Moves a navmesh-walking animal between goals that a coroutine picks, and steps it along the
 * computed path each frame. stateCat picks the goal. It follows the character at Main.ch[2] when
 * that character is 4 to 25 units away and home is within 40; otherwise it heads home or to a
 * random nearby point. stateCat then calls calcPath and waits until Update sets isGoal or a
 * 10-second budget runs out. Update moves the transform directly toward path.corners[index], so
 * the NavMeshAgent is switched on only while paths and escape points are computed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;

namespace Yandere
{
	public class cat : MonoBehaviour
	{
		public AudioSource audioSource;
		Main main;

		Animator anim;

		public GameObject goal;
		public Vector3 goalPos;
		/// <summary>
		/// Corners come from calcPath, and index is the corner currently being walked toward.
		/// </summary>
		NavMeshPath path;

		NavMeshAgent agent;
		public int index;

		public int Length;

		Vector3 homePos;

		public int state;

		bool flag;

		public bool isGoal;
		/// <summary>
		/// Offset added to a followed object's position so the goal sits beside it rather than on
		/// it. It is zero for home and random goals.
		/// </summary>
		Vector3 goalBias;

		public float distHome;
		public float distOwn;


		Camera _camera;

		int TexIndex;

		public SkinnedMeshRenderer mesh;
		public Texture[] tex;
		float timer2;

		private void Start ()
		{
			if (GameObject.Find("/Main"))
				main = GameObject.Find("/Main").GetComponent<Main>();

			if (main == null)return;

			audioSource = GetComponent<AudioSource>();

			TexIndex = 0;

			mesh = GameObject.Find ("/cat/cu_cat_mesh").GetComponent<SkinnedMeshRenderer> ();

			path = new NavMeshPath ();

			agent = GetComponent<NavMeshAgent> ();

			index = 0;

			anim = GetComponent<Animator> ();

			goal = null;

			homePos = GameObject.Find ("/WayPoint/home").transform.position;

			state = 0;

			flag = false;

			_camera = Camera.main;

			isGoal = true;

			StartCoroutine (stateCat ());

			timer2 = 3f;
		}

		private void Update ()
		{
			if (main == null) return;
			if (Main.ch == null) return;
			if (Main.ch [2] == null) return;
			if (Main.pause) return;
			if (Main.isTopMenu) return;

			if (!mesh.enabled) {
				mesh.enabled = true;
			}

			anim.SetBool ("Walk", false);
			anim.SetBool ("Run", false);

			distOwn = Vector3.Distance (transform.position, Main.ch [2].transform.position);
			distHome = Vector3.Distance (transform.position, homePos);

			if (isGoal) {
				return;
			}


			Vector3 v;
			Vector3 e;
			Quaternion r;
			float d;

			v = transform.position;
			// When the vertical gap is under 1.5, only horizontal distance counts, so height
			// differences on slopes still allow arrival.
			if (Mathf.Abs (v.y - goalPos.y) < 1.5f) {
				v.y = goalPos.y;
			}

			float d2;

			d2 = Vector3.Distance (v, goalPos);

			// Arrival snaps the animal into place and sets isGoal, which ends stateCat's wait
			// loop.
			if(d2 < 0.25f){
				transform.position = goalPos;

				isGoal = true;

				return;
			}

			// Every 3 seconds, if a followed object has moved more than 1 unit from the goal (bias
			// included), the goal and path are recomputed and this frame's step is skipped.
			if (timer2 > 0f) {
				timer2 -= Time.deltaTime;
			} else {
				if (goal != null) {
					timer2 = 3f;
					d = Vector3.Distance (goalPos, goal.transform.position + goalBias);

					if (d > 1f) {
						goalPos = goal.transform.position + goalBias;

						calcPath ();

						return;
					}
				}
			}

			if (path.corners.Length == 0) {
				return;
			}

			v = transform.position;
			if (Mathf.Abs (v.y - path.corners [index].y) < 1.5f) {
				v.y = path.corners [index].y;
			}

			d = Vector3.Distance (v, path.corners [index]);

			// The last corner is never passed: movement keeps heading toward it until the goal
			// check above fires.
			if (d < 0.25f) {
				transform.position = path.corners [index];

				if (index < path.corners.Length - 1) {
					index++;
				}

				return;
			}


			// Speed is the remaining distance clamped to 1..3. For example, 5 units left gives 3
			// and Run, 2 gives 2 and Walk, and 0.5 gives 1.
			float speed = d2;

			if (speed > 3f) {
				speed = 3f;
			}

			if (speed < 1f) {
				speed = 1f;
			}

			{
				r = Quaternion.LookRotation (path.corners [index] - transform.position);
				e = r.eulerAngles;
				if (e.y != 0) {
					e = r.eulerAngles;

					r = Quaternion.Euler (e.x, r.eulerAngles.y, 0f);

					transform.rotation = r;				
				}
			}

			{
				transform.position += ((path.corners [index] - transform.position).normalized * Time.deltaTime * Main.speed4 * speed);

				if (speed >= 2.5f) {
					anim.SetBool ("Run", true);
				} else {
					anim.SetBool ("Walk", true);
				}
			}
		}

		/// <summary>
		/// Pulls goalPos onto the navmesh by sampling radii 0.1, 0.4 and so on up to 1.9 until one
		/// hits. It then computes a path over all areas, resets index and disables the agent again.
		/// If no radius hits, goalPos keeps its value and the path may come back empty.
		/// </summary>
		void calcPath(){

			if (!agent.enabled) {
				agent.enabled = true;
				agent.updatePosition = true;
				agent.updateRotation = true;
			}

			NavMeshHit meshHit;

			for (float f=0.1f; f < 2f; f += 0.3f) {
				if (NavMesh.SamplePosition (goalPos, out meshHit, f, -1)) {
					goalPos = meshHit.position;

					break;
				}
			}


			NavMesh.CalculatePath (transform.position, goalPos, -1, path);


			index = 0;
			Length = path.corners.Length;

			agent.enabled = false;
		}

		/// <summary>
		/// Tries 20 random points in a square of half-width dis around pos0, skipping those nearer
		/// than dis/2. It returns the first that snaps to the navmesh within 3 units on area mask
		/// 1; if none does, it disables the agent and returns pos0.
		/// </summary>
		Vector3 getEscapePos(Vector3 pos0, float dis) {

			if (!agent.enabled) {
				agent.enabled = true;
				agent.updatePosition = true;
				agent.updateRotation = true;
			}


			NavMeshHit hit;
			for (int dCount = 0; dCount < 20; dCount++) {
				Vector3 pos;

				pos = pos0;
				pos += (Vector3.forward * UnityEngine.Random.Range (-dis, dis));
				pos += (Vector3.right * UnityEngine.Random.Range (-dis, dis));
				pos += (Vector3.up * UnityEngine.Random.Range (-0.3f, 0.3f));

				if (Vector3.Distance (pos0, pos) < dis * 0.5f) {
					continue;
				}


				if (NavMesh.SamplePosition (pos, out hit, 3f, 1)) {
					pos = hit.position;


					return pos;
				}
			}


			agent.enabled = false;


			return pos0;
		}

		public void playSound(AudioClip au){
			audioSource.PlayOneShot (au);
		}

		void LookAtNow(){
			if (Main.ch [2] == null) return;

			Quaternion r = Quaternion.LookRotation (Main.ch [2].transform.position - transform.position);

			transform.rotation = Quaternion.Euler(0f, r.eulerAngles.y, 0f);
		}

		IEnumerator stateCat () {
			float timer0;

			// Shared by both wait loops and reset only on timeout, so time left over from one goal
			// carries over to the next.
			timer0 = 10f;

			while (true) {
				yield return null;

				if (Main.ch [2] == null) {
					continue;
				}

				//追いかける
				distOwn = Vector3.Distance (transform.position, Main.ch [2].transform.position);
				distHome = Vector3.Distance (transform.position, homePos);

				// Follows only at middle range: nearer than 4, farther than 25, or more than 40
				// from home, the animal wanders instead.
				if (distOwn > 4f && distOwn < 25f && distHome < 40) {
					goal = Main.ch [2];

					goalPos = goal.transform.position;
					goalBias = getEscapePos(goal.transform.position, 2f) - goal.transform.position;

					isGoal = false;

					calcPath();

					// With no route it pauses 3 to 10 seconds divided by Main.speed4, then falls
					// into the wandering branch because the path is still empty.
					if (path.corners.Length == 0) {
						yield return new WaitForSeconds(UnityEngine.Random.Range(3f, 10f) / Main.speed4);
					}

					if (path.corners.Length > 0) {
						while (true) {
							if (isGoal) {
								break;
							}

							timer0 -= Time.deltaTime;

							if (timer0 <= 0f) {
								timer0 = 10f;

								break;
							}

							yield return null;
						}


						// 10% chance to play the cry animation and face the character, with the
						// sound played only within 5 units.
						if (UnityEngine.Random.Range (0, 1000) < 100) {
							anim.SetTrigger ("Cry");

							if (distOwn < 5f) {
								playSound (main.se26);//Meow1
							}

							LookAtNow ();
						}

						yield return new WaitForSeconds(UnityEngine.Random.Range(1f, 3f) / Main.speed4);

						continue;
					}
				}




				//ランダム移動
				{
					int rNo;

					rNo = UnityEngine.Random.Range (0, 1000);

					// 30% of wandering goals are home, and the rest are a random navmesh point
					// near the animal.
					if (rNo < 300) {
						goal = null;
						goalPos = homePos;
						goalBias = Vector3.zero;
					} else {
						goal = null;
						goalPos = getEscapePos(transform.position, 2f);
						goalBias = Vector3.zero;
					}


					isGoal = false;

					calcPath();

					if (path.corners.Length == 0) {
						yield return new WaitForSeconds(UnityEngine.Random.Range(3f, 10f) / Main.speed4);
						continue;
					}
				}

				while (true) {
					if (isGoal) {
						break;
					}

					timer0 -= Time.deltaTime;

					if (timer0 <= 0f) {
						timer0 = 10f;

						break;
					}

					yield return null;
				}


				if (UnityEngine.Random.Range (0, 1000) < 100) {
					anim.SetTrigger ("Cry");

					if (distOwn < 5f) {
						playSound (main.se26);//Meow1
					}

					LookAtNow ();
				}

				yield return new WaitForSeconds(UnityEngine.Random.Range(3f, 10f) / Main.speed4);
			}
		}

	}
}
