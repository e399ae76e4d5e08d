/*
 * Handles what a character does with held weapons: entering and leaving aim mode, sorting the held
 * item by its exact name into aimed guns, pistol-pose guns and swung weapons, and spawning
 * bullets, rockets, flames, casings and muzzle effects. AimWeaponOn caches the muzzle transform
 * gunfire and the counters reload and magazine, which fire and heliFire later read and decrement.
 * NPCfire(int) stores its target in NPCfireTarget and schedules the parameterless NPCfire half a
 * second later. The same part also builds ask-out and kiss status text, shares emotion points,
 * makes onlookers react, and looks up glasses and hair renderers; all index other characters
 * through the shared Main.chcc array by character number.
 */
using System;
using iRobi;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace Yandere
{
	public partial class Character : MonoBehaviour
	{
		/// <summary>
		/// Must run before fire, which reads gunfire. When isMobile is set and mobileNo is 4, the
		/// muzzle comes from the mobile's "gunFire" child and the counters are fixed at 300 and 10,
		/// with no animator change. Otherwise the held item needs a weapon component and a
		/// "gunFire" child, and reload starts equal to that weapon's bullets.
		/// </summary>
		private void AimWeaponOn()
		{
			Main.isGunUse = true;
			if (isMobile && mobileNo == 4)
			{
				gunfire = FindDeep(Mobile, "gunFire").transform;
				reload = 300;
				magazine = 10;
				crosshair.enabled = true;
				crosshair2.enabled = true;
				return;
			}
			// Pistol-pose guns set the AimP animator bool and the rest set Aim; exactly one of the
			// two ends up true.
			if (isPistol())
			{
				anim.SetBool("Aim", false);
				anim.SetBool("AimP", true);
			}
			else
			{
				anim.SetBool("Aim", true);
				anim.SetBool("AimP", false);
			}
			gunfire = holdItem.transform.Find("gunFire");
			reload = holdItem.GetComponent<weapon>().bullets;
			magazine = holdItem.GetComponent<weapon>().magazine;
			crosshair.enabled = true;
			crosshair2.enabled = true;
		}

		/// <summary>
		/// gunLine gets two zero vectors here, so the aim line starts and ends at the origin.
		/// </summary>
		public void AimWeaponOff()
		{
			Main.isGunUse = false;
			anim.SetBool("Aim", false);
			anim.SetBool("AimP", false);
			gunLine(Vector3.zero, Vector3.zero);
			crosshair.enabled = false;
			crosshair2.enabled = false;
		}

		/// <summary>
		/// Returns a status suffix about character no2, or an empty string in zombie mode, or when
		/// the index is negative, the slot is empty, the type is not 0, or no2 is dead, frozen or
		/// exited.
		/// </summary>
		private string KissAskOutInterval(int no2)
		{
			if (main.isZombie)
			{
				return string.Empty;
			}
			if (no2 < 0)
			{
				return string.Empty;
			}
			if (Main.chcc[no2] == null)
			{
				return string.Empty;
			}
			if (Main.chcc[no2].type != 0)
			{
				return string.Empty;
			}
			if (Main.chcc[no2].isDead)
			{
				return string.Empty;
			}
			if (Main.chcc[no2].freeze)
			{
				return string.Empty;
			}
			if (Main.chcc[no2].isExit)
			{
				return string.Empty;
			}
			string text = string.Empty;
			string text2 = string.Empty;
			// The two reputation reads point opposite ways. The gate is this character's
			// reputation of no2 (at least 50), but the shown chance is no2's reputation of this
			// character divided by 4 and truncated: 90 gives 22%, 30 gives 7%.
			if (Main.chcc[no2].lover != no && reputation[no2] >= 50f)
			{
				if (Main.chcc[no2].kissTimer <= 0f)
				{
					text = " 告白可能 (確率" + (int)(Main.chcc[no2].reputation[no] / 4f) + "%)";
					text2 = " AskOut possible (success" + (int)(Main.chcc[no2].reputation[no] / 4f) + "%)";
				}
				else
				{
					// The "0" format rounds the timer to whole seconds, so 2.6 shows as 3.
					text = " 告白可能まで" + Main.chcc[no2].kissTimer.ToString("0") + "秒";
					text2 = " AskOut interval " + Main.chcc[no2].kissTimer.ToString("0") + "sec";
				}
			}
			else if (Main.chcc[no2].lover == no)
			{
				if (Main.chcc[no2].kissTimer <= 0f)
				{
					text = " キス可能";
					text2 = " kiss possible";
				}
				else
				{
					text = " キス可能まで" + Main.chcc[no2].kissTimer.ToString("0") + "秒";
					text2 = " kiss interval " + Main.chcc[no2].kissTimer.ToString("0") + "sec";
				}
			}
			// Both language versions are always built; only the return depends on Main.English.
			if (Main.English)
			{
				return text2;
			}
			return text;
		}

		/// <summary>
		/// Adds the same pts to this character's and to no2's emotion, and shows the same pink
		/// floating text over each of them.
		/// </summary>
		private void GetEmotionTogether(int no2, int pts)
		{
			emotion += pts;
			pointText("+" + pts + "情绪值", new Color(1f, 0.5f, 0.5f));
			Main.chcc[no2].emotion += pts;
			Main.chcc[no2].pointText("+" + pts + "情绪值", new Color(1f, 0.5f, 0.5f));
		}

		/// <summary>
		/// Loops over Main.ch.Count slots but reads Main.chcc. A slot reacts only if it is another
		/// character that is non-null, has type under 50, is not dead, exited, rocked, sleeping or
		/// iced, is not a teacher, and passes lookable toward this character with 13.
		/// </summary>
		public void wow(bool flag)
		{
			for (int i = 0; i < Main.ch.Count; i++)
			{
				if (i != no)
				{
					if (!(Main.chcc[i] == null))
					{
						if (Main.chcc[i].type < 50)
						{
							if (!Main.chcc[i].isDead)
							{
								if (!Main.chcc[i].isExit)
								{
									if (!Main.chcc[i].isRocked)
									{
										if (!Main.chcc[i].isSleep)
										{
											if (!Main.chcc[i].sleep)
											{
												if (!Main.chcc[i].isIced)
												{
													if (!isTeacher(Main.chcc[i].type))
													{
														if (Main.chcc[i].lookable(no, 13f))
														{
															Main.chcc[i].LookAtNow(no);
															// When flag is set, this character's own lover says
															// a different line from everyone else.
															if (flag && Main.chcc[i].lover == no)
															{
																if (Main.English)
																{
																	Main.chcc[i].showTalkText("去死吧!");
																}
																else
																{
																	Main.chcc[i].showTalkText("ふざけんな");
																}
															}
															else if (Main.English)
															{
																Main.chcc[i].showTalkText("哇");
															}
															else
															{
																Main.chcc[i].showTalkText("わお");
															}
															// The character whose index equals the player's
															// isDakko only speaks. Every other onlooker switches
															// to state 21, records this character as reportNo,
															// and clears goal and goalNo, so newGoal works from
															// goalPos, this character's current position.
															if (Main.chcc[playerNo].isDakko != i)
															{
																Main.chcc[i].state = 21;
																Main.chcc[i].goal = null;
																Main.chcc[i].reportNo = no;
																Main.chcc[i].goalPos = transform.position;
																Main.chcc[i].goalNo = -1;
																Main.chcc[i].newGoal();
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns early with no head or with model 2 or 3. myMegane is reset to null first, so any
		/// megane value outside 1–4 leaves no glasses renderer.
		/// </summary>
		public void myHairMeganeSetup()
		{
			if (playerHead == null)
			{
				return;
			}
			if (model == 2 || model == 3)
			{
				return;
			}
			myMegane = null;
			if (megane == 1)
			{
				myMegane = FindDeep(playerHead, "megane").GetComponent<MeshRenderer>();
			}
			if (megane == 2)
			{
				myMegane = FindDeep(playerHead, "megane2").GetComponent<MeshRenderer>();
			}
			if (megane == 3)
			{
				myMegane = FindDeep(playerHead, "megane3").GetComponent<MeshRenderer>();
			}
			if (megane == 4)
			{
				myMegane = FindDeep(playerHead, "megane4").GetComponent<MeshRenderer>();
			}
			if (sex == 0)
			{
				// hairNo is appended as is, so 3 gives "Hair003" and 12 gives "Hair0012". If no
				// such child exists, myHair keeps its earlier value.
				string name = "Hair00" + hairNo.ToString();
				if (FindDeep(playerHead, name) == null)
				{
					return;
				}
				myHair = FindDeep(playerHead, name).GetComponent<MeshRenderer>();
			}
		}

		/// <summary>
		/// Names must match exactly, which is why spawned objects elsewhere have "(Clone)"
		/// stripped. Mobile 4 counts as aiming even with nothing held. fire and gunDrop both depend
		/// on this test.
		/// </summary>
		public bool isAimWeapon()
		{
			if (mobileNo == 4 && isMobile)
			{
				return true;
			}
			if (holdItem == null)
			{
				return false;
			}
			if (holdItem.name == "Mk98")
			{
				return true;
			}
			if (holdItem.name == "flamegun")
			{
				return true;
			}
			if (holdItem.name == "Pistol")
			{
				return true;
			}
			if (holdItem.name == "Revolver")
			{
				return true;
			}
			if (holdItem.name == "UZI")
			{
				return true;
			}
			if (holdItem.name == "Ak-47")
			{
				return true;
			}
			if (holdItem.name == "Shotgun")
			{
				return true;
			}
			if (holdItem.name == "M4_Rifle")
			{
				return true;
			}
			if (holdItem.name == "Pistol")
			{
				return true;
			}
			if (holdItem.name == "RocketLauncher")
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Pose test only; it does not check the mobile case, so mobile 4 falls to the Aim bool in
		/// AimWeaponOn and never reaches this path.
		/// </summary>
		private bool isPistol()
		{
			if (holdItem == null)
			{
				return false;
			}
			if (holdItem.name == "flamegun")
			{
				return true;
			}
			if (holdItem.name == "Pistol")
			{
				return true;
			}
			if (holdItem.name == "Revolver")
			{
				return true;
			}
			if (holdItem.name == "UZI")
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns true only for these melee item names and false when nothing is held.
		/// </summary>
		private bool isSwingWeapon()
		{
			if (holdItem == null)
			{
				return false;
			}
			if (holdItem.name == "Flail")
			{
				return true;
			}
			if (holdItem.name == "Halberd")
			{
				return true;
			}
			if (holdItem.name == "Bat")
			{
				return true;
			}
			if (holdItem.name == "Bat2")
			{
				return true;
			}
			if (holdItem.name == "TeddyBear")
			{
				return true;
			}
			if (holdItem.name == "Shovel")
			{
				return true;
			}
			if (holdItem.name == "Knife")
			{
				return true;
			}
			if (holdItem.name == "tacticKnife")
			{
				return true;
			}
			if (holdItem.name == "Sword")
			{
				return true;
			}
			if (holdItem.name == "chair")
			{
				return true;
			}
			if (holdItem.name == "Axe")
			{
				return true;
			}
			if (holdItem.name == "katana")
			{
				return true;
			}
			if (holdItem.name == "Claymore")
			{
				return true;
			}
			if (holdItem.name == "trashbox")
			{
				return true;
			}
			if (holdItem.name == "notepc")
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Drops the item only when it is an aimed gun, then clears both aim bools. With mobile 4
		/// and nothing held, the null check returns first.
		/// </summary>
		private void gunDrop()
		{
			if (holdItem == null)
			{
				return;
			}
			if (isAimWeapon())
			{
				playSound(main.se22);
				ItemDrop();
				anim.SetBool("Aim", false);
				anim.SetBool("AimP", false);
			}
		}

		private void resetMurderSwingFlag()
		{
			nowMurder = false;
			nowSwing = false;
		}

		/// <summary>
		/// Revolvers eject nothing. Pistol and UZI casings spawn 0.15 behind the muzzle and other
		/// guns 0.5 behind, each 0.05 to the right. The casing gets an up-right impulse with slight
		/// forward jitter, scaled 0.3–0.5, and is destroyed after 6 seconds.
		/// </summary>
		private void cartridge(Transform gun)
		{
			if ((bool)holdItem && holdItem.name == "Revolver")
			{
				return;
			}
			Vector3 position = Vector3.zero;
			if ((bool)holdItem && (holdItem.name == "Pistol" || holdItem.name == "UZI"))
			{
				position = gun.position - gun.forward * 0.15f + gun.right * 0.05f;
			}
			else
			{
				position = gun.position - gun.forward * 0.5f + gun.right * 0.05f;
			}
			GameObject gameObject = UnityEngine.Object.Instantiate((GameObject)Resources.Load("cartridge"), position, gun.rotation);
			gameObject.name = gameObject.name.Replace("(Clone)", string.Empty);
			Vector3 force = (gun.up + gun.right + gun.forward * Random.Range(-0.1f, 0.1f)) * Random.Range(0.3f, 0.5f);
			gameObject.GetComponent<Rigidbody>().AddForce(force, ForceMode.Impulse);
			UnityEngine.Object.Destroy(gameObject, 6f);
		}

		/// <summary>
		/// A shot needs both the aim counter reload and the held weapon's bullets above zero.
		/// Mobile 4 with nothing held skips the bullets check.
		/// </summary>
		private void fire()
		{
			if (isAimWeapon())
			{
				if (reload <= 0)
				{
					return;
				}
				if ((bool)holdItem && holdItem.GetComponent<weapon>().bullets <= 0)
				{
					return;
				}
				Vector3 vector = new Vector3(Random.Range(-0.1f, 0.1f), Random.Range(-0.1f, 0.1f), Random.Range(-0.1f, 0.1f));
				// Both vectors are unit length, so the dot product is the cosine between body and
				// camera. If the body is turned more than 90° from the camera, the shot goes
				// straight out of the muzzle; otherwise it heads toward gunTarget.
				float num = Vector3.Dot(base.transform.forward, cameraTransform.forward);
				Vector3 vector2;
				if (num < 0f)
				{
					vector2 = gunfire.forward;
				}
				else
				{
					vector2 = (gunTarget.position - gunfire.position).normalized;
				}
				if ((bool)holdItem && holdItem.name == "RocketLauncher")
				{
					GameObject gameObject = UnityEngine.Object.Instantiate((GameObject)Resources.Load("Rocket"), gunfire.position, gunfire.rotation);
					gameObject.name = gameObject.name.Replace("(Clone)", string.Empty);
					gameObject.GetComponent<Rocket>().fw = vector2;
					gameObject.GetComponent<Rocket>().owner = no;
				}
				else if ((bool)holdItem && holdItem.name == "Shotgun")
				{
					// Four pellets share one direction and differ only in spawn offset (wider
					// sideways, ±0.35). Each does 20 damage and ejects its own casing, yet the
					// whole blast costs one bullet and one reload.
					for (int i = 0; i < 4; i++)
					{
						vector = new Vector3(Random.Range(-0.35f, 0.35f), Random.Range(-0.2f, 0.2f), Random.Range(-0.2f, 0.2f));
						GameObject gameObject2 = UnityEngine.Object.Instantiate((GameObject)Resources.Load("Bullet"), gunfire.position + vector, gunfire.rotation);
						gameObject2.name = gameObject2.name.Replace("(Clone)", string.Empty);
						bullet component = gameObject2.GetComponent<bullet>();
						component.fw = vector2;
						component.owner = no;
						component.damage = 20f;
						component.speed = 25f;
						cartridge(gunfire);
					}
				}
				else if ((bool)holdItem && holdItem.name == "UZI")
				{
					// UZI shots keep the ±0.1 spawn jitter; the single-shot guns below spawn
					// exactly at the muzzle.
					GameObject gameObject3 = UnityEngine.Object.Instantiate((GameObject)Resources.Load("Bullet"), gunfire.position + vector, gunfire.rotation);
					gameObject3.name = gameObject3.name.Replace("(Clone)", string.Empty);
					bullet component2 = gameObject3.GetComponent<bullet>();
					component2.fw = vector2;
					component2.owner = no;
					component2.damage = 16f;
					component2.speed = 30f;
					cartridge(gunfire);
				}
				else if ((bool)holdItem && holdItem.name == "Pistol")
				{
					GameObject gameObject4 = UnityEngine.Object.Instantiate((GameObject)Resources.Load("Bullet"), gunfire.position, gunfire.rotation);
					gameObject4.name = gameObject4.name.Replace("(Clone)", string.Empty);
					bullet component3 = gameObject4.GetComponent<bullet>();
					component3.fw = vector2;
					component3.owner = no;
					component3.damage = 20f;
					component3.speed = 25f;
					cartridge(gunfire);
				}
				else if ((bool)holdItem && holdItem.name == "Revolver")
				{
					GameObject gameObject5 = UnityEngine.Object.Instantiate((GameObject)Resources.Load("Bullet"), gunfire.position, gunfire.rotation);
					gameObject5.name = gameObject5.name.Replace("(Clone)", string.Empty);
					bullet component4 = gameObject5.GetComponent<bullet>();
					component4.fw = vector2;
					component4.owner = no;
					// 45 damage with no cartridge call, matching cartridge's own early return for
					// Revolver.
					component4.damage = 45f;
					component4.speed = 30f;
				}
				else if ((bool)holdItem && holdItem.name == "flamegun")
				{
					GameObject gameObject6 = UnityEngine.Object.Instantiate((GameObject)Resources.Load("FireBullet"), gunfire.position, gunfire.rotation);
					gameObject6.name = gameObject6.name.Replace("(Clone)", string.Empty);
					gameObject6.GetComponent<FireBullet>().fw = vector2;
					gameObject6.GetComponent<FireBullet>().owner = no;
				}
				else if ((bool)holdItem && holdItem.name == "Mk98")
				{
					GameObject gameObject7 = UnityEngine.Object.Instantiate((GameObject)Resources.Load("Bullet"), gunfire.position, gunfire.rotation);
					gameObject7.name = gameObject7.name.Replace("(Clone)", string.Empty);
					bullet component5 = gameObject7.GetComponent<bullet>();
					component5.fw = vector2;
					component5.owner = no;
					component5.damage = 50f;
					component5.speed = 45f;
					cartridge(gunfire);
				}
				else
				{
					// Reached by M4_Rifle, Ak-47 and, with nothing held, mobile 4: 50 damage at
					// speed 40.
					GameObject gameObject8 = UnityEngine.Object.Instantiate((GameObject)Resources.Load("Bullet"), gunfire.position, gunfire.rotation);
					gameObject8.name = gameObject8.name.Replace("(Clone)", string.Empty);
					bullet component6 = gameObject8.GetComponent<bullet>();
					component6.fw = vector2;
					component6.owner = no;
					component6.damage = 50f;
					component6.speed = 40f;
					cartridge(gunfire);
				}
				// Both counters drop. Because reload was copied from bullets on aim, they stay
				// equal unless something else changes one of them.
				if ((bool)holdItem)
				{
					holdItem.GetComponent<weapon>().bullets--;
				}
				reload--;
				// The ps3 flash appears one unit ahead along the shot direction and is destroyed
				// after 0.6 seconds.
				GameObject gameObject9 = UnityEngine.Object.Instantiate(ps3, gunfire.position + vector2 * 1f, Quaternion.identity);
				UnityEngine.Object.Destroy(gameObject9, 0.6f);
			}
		}

		/// <summary>
		/// No ammo is checked here, so the caller must gate it. weaponNo 2 drops an armed TimeBomb
		/// and weaponNo 1 fires a Rocket along the muzzle; both spend magazine. Any other value
		/// fires a 50-damage, speed-60 bullet with ±0.5 jitter (0.1 × 5) and spends reload.
		/// </summary>
		private void heliFire()
		{
			Vector3 vector = new Vector3(Random.Range(-0.1f, 0.1f), Random.Range(-0.1f, 0.1f), Random.Range(-0.1f, 0.1f)) * 5f;
			if (weaponNo == 2)
			{
				GameObject gameObject = UnityEngine.Object.Instantiate((GameObject)Resources.Load("TimeBomb"), gunfire.position, gunfire.rotation);
				gameObject.name = gameObject.name.Replace("(Clone)", string.Empty);
				gameObject.GetComponent<TimeBomb>().trigger = true;
				magazine--;
				return;
			}
			if (weaponNo == 1)
			{
				GameObject gameObject2 = UnityEngine.Object.Instantiate((GameObject)Resources.Load("Rocket"), gunfire.position, gunfire.rotation);
				gameObject2.name = gameObject2.name.Replace("(Clone)", string.Empty);
				gameObject2.GetComponent<Rocket>().fw = gunfire.forward;
				gameObject2.GetComponent<Rocket>().owner = no;
				magazine--;
			}
			else
			{
				GameObject gameObject3 = UnityEngine.Object.Instantiate((GameObject)Resources.Load("Bullet"), gunfire.position + vector, gunfire.rotation);
				gameObject3.name = gameObject3.name.Replace("(Clone)", string.Empty);
				bullet component = gameObject3.GetComponent<bullet>();
				component.fw = gunfire.forward;
				component.owner = no;
				component.damage = 50f;
				component.speed = 60f;
				reload--;
			}
		}

		/// <summary>
		/// Fires at murderNo while alive and the index is not negative. No ammo is spent.
		/// </summary>
		private void SakuraFire()
		{
			if (!isDead)
			{
				int num = murderNo;
				if (num >= 0)
				{
					playSound(main.se2);
					Vector3 vector = new Vector3(Random.Range(-0.1f, 0.1f), Random.Range(-0.1f, 0.1f), Random.Range(-0.1f, 0.1f));
					vector = Vector3.zero;
					// The spawn rotation leads the target by its forward vector times its speed,
					// while fw points straight at its playerHipmaster. The offset is zero, so the
					// bullet starts exactly at the muzzle.
					Quaternion rotation = Quaternion.LookRotation(Main.ch[num].transform.position + Main.ch[num].transform.forward * Main.chcc[num].speed - gunfire.position);
					GameObject gameObject = UnityEngine.Object.Instantiate((GameObject)Resources.Load("PoliceBullet"), gunfire.position + vector * 0.1f, rotation);
					gameObject.name = gameObject.name.Replace("(Clone)", string.Empty);
					gameObject.transform.position = gunfire.position + vector * 0.1f;
					gameObject.GetComponent<PoliceBullet>().fw = (Main.chcc[num].playerHipmaster.transform.position - gunfire.position).normalized;
					gameObject.GetComponent<PoliceBullet>().owner = no;
					GameObject gameObject2 = UnityEngine.Object.Instantiate(ps3, gunfire.position, Quaternion.identity);
					UnityEngine.Object.Destroy(gameObject2, 0.5f);
				}
			}
		}

		/// <summary>
		/// Only starts the shot: it stores the target, fires the Fire animator trigger, and invokes
		/// the parameterless overload by name after 0.5 seconds. Type 45 fires regardless of
		/// reload. A second call within the delay overwrites NPCfireTarget, so both pending shots
		/// hit the latest target.
		/// </summary>
		private void NPCfire(int no2)
		{
			if (!isDead)
			{
				if (no2 >= 0)
				{
					if (type == 45 || reload > 0)
					{
						NPCfireTarget = no2;
						anim.SetTrigger("Fire");
						Invoke("NPCfire", 0.5f);
					}
				}
			}
		}

		private void NPCfire()
		{
			// Checked again because the character can die during the 0.5-second delay.
			if (isDead)
			{
				return;
			}
			int num = NPCfireTarget;
			playSound(main.se2);
			Vector3 vector = new Vector3(Random.Range(-0.1f, 0.1f), Random.Range(-0.1f, 0.1f), Random.Range(-0.1f, 0.1f));
			vector = Vector3.zero;
			Quaternion rotation = Quaternion.LookRotation(Main.ch[num].transform.position - gunfire.position);
			GameObject gameObject = UnityEngine.Object.Instantiate((GameObject)Resources.Load("NPCBullet"), gunfire.position + vector * 0.1f, rotation);
			gameObject.name = gameObject.name.Replace("(Clone)", string.Empty);
			// Aims at the target's playerTorso; the Main.ch position only sets the spawn rotation.
			gameObject.GetComponent<NPCbullet>().fw = (Main.chcc[num].playerTorso.transform.position - gunfire.position).normalized;
			gameObject.GetComponent<NPCbullet>().owner = no;
			// Type 45 spends nothing; any other type decrements the held weapon's bullets and
			// reload.
			if (type != 45)
			{
				holdItem.GetComponent<weapon>().bullets--;
				reload--;
			}
			GameObject gameObject2 = UnityEngine.Object.Instantiate(ps3, gunfire.position, Quaternion.identity);
			UnityEngine.Object.Destroy(gameObject2, 0.5f);
		}

		/// <summary>
		/// Hands the item already held to itemEquipRightHand.
		/// </summary>
		private void itemPickup()
		{
			itemEquipRightHand(holdItem);
		}
	}
}
