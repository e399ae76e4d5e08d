/*
 * Turns every UI button press into a game action, keyed by a column code a and a row code b.
 * onButtonClick ignores presses until loadComplete is set. It then tests groups in a fixed order:
 * rating prompts, the talk window, the chat and ghost panels, the four-digit picker, the
 * confirmation dialog and item unlocks. After that it sets cc to the player's character and
 * handles the phone, the top and start menus, appearance editing, the setup menu, and the move,
 * time and weather panel. Many branches share the pause flag, close panels through allWindowFalse
 * and persist env1 with envSave. Early returns stop later groups from running, while a few
 * branches rewrite a and b and fall through on purpose.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

namespace Yandere
{
	public partial class Main : MonoBehaviour
	{
		/// <summary>
		/// Each group is a separate if without else, so groups whose codes overlap can all run for
		/// one press, and a group further down runs only if nothing above it returned.
		/// </summary>
		private void onButtonClick(int a,int b) { // a=column b=row
			// Presses made before loading finishes are dropped, so no branch below can touch scene
			// objects or arrays that are still being built.
			if(!loadComplete)return;

			// These rating prompts run before any other handling, so they still fire when a later
			// branch for the same codes returns early. Press (3,1) also adds a banner. The 4 or 5
			// is passed to showRateCenter unchanged.
			if(a==0 && b==1)AMenu.mInstance.showRateCenter(4);
			if(a==0 && b==10)AMenu.mInstance.showRateCenter(4);
			if(a==3 && b==1)AMenu.mInstance.showRateCenter(5);
			if(a==3 && b==1)AMenu.mInstance.addBanner();
			if(a==1 && b==16)AMenu.mInstance.showRateCenter(5);
			if(a==1 && b==2)AMenu.mInstance.showRateCenter(5);
			if(a==0 && b==4)AMenu.mInstance.showRateCenter(5);
			if(a==0 && b==7)AMenu.mInstance.showRateCenter(5);

			// Column 14 is handed entirely to talkWindowButtonClick with b as its argument, and
			// nothing else in this method runs for it.
			if (a == 14) { // talkWindow Button
				talkWindowButtonClick (b);
				return;
			}

			// chat
			if (a == 10 && b == 1) { // chat
				// A post is skipped when the text equals the last text sent, so pressing send
				// again with unchanged text posts nothing. preChatText is updated only after a
				// send, and each send is followed by webPosSendNow with the same name.
				if (preChatText != ChatTextField.text) {
					webChat (ChatNameField.text, ChatTextField.text);
					preChatText = ChatTextField.text;
					webPosSendNow (ChatNameField.text);
				}
			}
			// The typed name is stored in env1 and saved before the panel closes. It is copied
			// back into ChatNameField the next time chat opens from the top menu.
			if (a == 10 && b == 2) { // chatOK
				env1.chatUserName = ChatNameField.text;
				envSave ();
				chatOff ();
				SetActive (canvas, "Chat", false);
				return;
			}
			// The room number cycles 0,1,2,3,4 and then wraps to 0. In English mode room 1 is
			// skipped, so the cycle becomes 0,2,3,4,0. Example: from 4 the increment gives 5, and
			// the second check resets it to 0.
			if (a == 10 && b == 3) {
				env1.chatRoomNo++;
				if (English && env1.chatRoomNo == 1)
					env1.chatRoomNo = 2;
				if (env1.chatRoomNo >= 5)
					env1.chatRoomNo = 0;
				setButton ();
				// ChatUpdateNow is started right away so the new room's messages are fetched
				// without waiting for the regular chat coroutine.
				StartCoroutine(ChatUpdateNow());
				return;
			}

			// ghost
			if (a == 11 && b == 1) { 
				// Sends the ghost panel's typed name with webPosSendNow without storing it in
				// env1.
				webPosSendNow (GhostNameField.text);
				return;
			}
			if (a == 11 && b == 2) { 
				// Uses the same room cycle as the chat panel, but without an immediate chat
				// refresh.
				env1.chatRoomNo++;
				if (English && env1.chatRoomNo == 1)
					env1.chatRoomNo = 2;
				if (env1.chatRoomNo >= 5)
					env1.chatRoomNo = 0;
				setButton ();
				return;
			}
			// Same save-then-close sequence as the chat OK button, except the name comes from the
			// ghost panel's field.
			if (a == 11 && b == 3) { // chatOK
				env1.chatUserName = GhostNameField.text;
				envSave ();
				chatOff ();
				SetActive (canvas, "Ghost", false);
				return;
			}

			// kuji
			if (a == 13) {
				// Buttons 1 to 4 raise digits one to four, and buttons 5 to 8 lower them. Each
				// digit is then clamped to 0..9 rather than wrapped, so pressing up at 9 leaves 9
				// and pressing down at 0 leaves 0.
				if (b == 1)
					kujiNumber1++;
				if (b == 2)
					kujiNumber2++;
				if (b == 3)
					kujiNumber3++;
				if (b == 4)
					kujiNumber4++;
				if (b == 5)
					kujiNumber1--;
				if (b == 6)
					kujiNumber2--;
				if (b == 7)
					kujiNumber3--;
				if (b == 8)
					kujiNumber4--;

				if (kujiNumber1 > 9)
					kujiNumber1 = 9;
				if (kujiNumber1 < 0)
					kujiNumber1 = 0;
				if (kujiNumber2 > 9)
					kujiNumber2 = 9;
				if (kujiNumber2 < 0)
					kujiNumber2 = 0;
				if (kujiNumber3 > 9)
					kujiNumber3 = 9;
				if (kujiNumber3 < 0)
					kujiNumber3 = 0;
				if (kujiNumber4 > 9)
					kujiNumber4 = 9;
				if (kujiNumber4 < 0)
					kujiNumber4 = 0;

				// The digits combine as thousands, hundreds, tens and ones. Digits 1,0,4,7 give
				// 1047, and digits 0,0,4,7 give 47, which the label then shows padded as 0047.
				kujiNumber = kujiNumber1 * 1000 + kujiNumber2 * 100 + kujiNumber3 * 10 + kujiNumber4;

				// The label is refreshed only for the eight digit buttons, and only when the label
				// object can be found.
				if (b >= 1 && b <= 8)
					if (GameObject.Find ("/Canvas/Kuji/Text (1)") != null)
						GameObject.Find ("/Canvas/Kuji/Text (1)").GetComponent<Text> ().text = kujiNumber.ToString ("0000");

				// Button 9 sends the number as unpadded text (47, not 0047) and closes the panel.
				if (b == 9) {
					webBuyKuji (kujiNumber.ToString ());
					SetActive (canvas, "Kuji", false);
				}
				// Button 10 releases character 2 and the reimuNo character from waiting and from
				// the isKuji state. It then sets kujiTimer2 ten seconds after the current time and
				// saves.
				if (b == 10) {
					chcc[2].wait = false;
					chcc[2].isKuji = false;
					chcc[reimuNo].wait = false;
					chcc[reimuNo].isKuji = false;
					var dt = new DateTime (1970, 1, 1, 0, 0, 0, 0); // Unixタイムに変換するための起準時間orz
					// DateTime.Now is local time, so this seconds count includes the device's
					// offset from UTC. Any code that compares against kujiTimer2 needs to compute
					// "now" the same way.
					var uxts = (long)(DateTime.Now - dt).TotalSeconds; // UnixTime秒に変換
					env1.kujiTimer2 = uxts + (10 * (long)1);//10sec
					envSave ();
					SetActive (canvas, "Kuji", false);
				}
				return;
			}

			// kakunin
			if (a == 3) {
				// Only button 1 acts on KakuninMode. Any other button in this column, or button 1
				// while the mode is 0, falls through to the lines that close the dialog, reset the
				// mode and unpause.
				if (b == 1) {
					// Mode 1 is set by the return-to-top prompt. Settings are saved before the
					// reload so they survive it, an ad may be shown, and reloading the active
					// scene restarts the game.
					if (KakuninMode == 1) {
						envSave ();
						if (AdFlag && ads != null)
							ads.ShowAd ();
						SceneManager.LoadScene (SceneManager.GetActiveScene ().name);
						return;
					}
					// Mode 2 is set by the unlock prompt. KakuninVAR holds the unlock button's
					// code and is passed to ShowRewardedAd.
					if (KakuninMode == 2) {
						ads.ShowRewardedAd(KakuninVAR);
						KakuninMode = 0;
						SetActive (canvas, "Kakunin", false);
						return;
					}
					// Mode 3 is set when a game start found no video ad ready. Confirming starts
					// the game through afterLookingAd and reactivates Button2, which the start
					// path had hidden.
					if (KakuninMode == 3) {
						if (!AdFlag && ads != null)
							ads.ShowAd ();
						afterLookingAd ();
						GameObject.Find ("/Canvas/Kakunin/Button2").SetActive (true);
						SetActive (canvas, "Kakunin", false);
						KakuninMode = 0;
						pause = false;
						return;
					}
				}
				KakuninMode = 0;
				SetActive (canvas, "Kakunin", false);
				pause = false;
				return;
			}

			// Column 8 maps button b to lockItem index b-2, so b=2 is item 0. The length check
			// keeps b from reading past the array. A value of 1 applies the item at once, a value
			// of 0 asks for confirmation, and any other value only returns.
			if (a == 8 && b >= 2 && (b - 2) < env1.lockItem.Length && loadComplete) { // Unlock
				Debug.Log("unlock:b="+b+" lockItem="+env1.lockItem[b-2]);
				if (env1.lockItem [b - 2] == 1) { // with over
					playSound (se22);
					setLockItems (b);
					return;
				}
				if (env1.lockItem [b - 2] == 0) {
					playSound (se22);
					SetActive (canvas, "Kakunin", true);
					if (English)
						GameObject.Find ("/Canvas/Kakunin/Text").GetComponent<Text> ().text = "点击“是”即可解锁";
					else
						GameObject.Find ("/Canvas/Kakunin/Text").GetComponent<Text> ().text = "動画を見るとアイテムがもらえます\n見ますか？";
					// Mode 2 with the stored button code tells the confirm branch which item to
					// pass to the rewarded ad.
					KakuninMode = 2;
					KakuninVAR = b;
				}
				return;
			}

			// The click sound plays for every remaining press except StartMenu buttons 13 and 14,
			// the rotate buttons, which can be pressed repeatedly.
			if (a != 1 || (b != 13 && b != 14))
				playSound (se22);

			// From here on cc is the player's character. If that slot is null, every group below
			// is skipped.
			cc = chcc [playerNo];

			if (cc == null)
				return;

			// Column 6 asks student b to come to the player. Only a character that is not dead,
			// exited, rocked or iced, and whose type is below 50, responds. Any other target just
			// returns with no message.
			if (a == 6 && b >= 0) { // missgune
				if (!chcc [b].isDead && !chcc[b].isExit && !chcc [b].isRocked && !chcc [b].isIced && chcc [b].type < 50) {
					if (English)
						addTimeline (playerNo, b, "来这里");
					else
						addTimeline (playerNo, b, "来て");
					
					if (English)
						addTimeline (b, 2, "我来啦");
					else
						addTimeline (b, 2, "今から行く");
					
					// State 21 plus a cleared goal, goalNo -1 and goalPos set to the player's
					// position make newGoal head for that point. The position is taken once, so
					// the student walks to where the player was at the time of the press.
					chcc [b].reportNo = playerNo;
					chcc [b].state = 21;
					chcc [b].goal = null;
					chcc [b].goalPos = ch [playerNo].transform.position;
					chcc [b].goalNo = -1;
					chcc [b].newGoal ();

					allWindowFalse ();
					pause = false;

					// reimu
					if (English)
						chcc [playerNo].showMessage (getName (b) + "\"我来啦\"");
					else
						chcc [playerNo].showMessage (getName (b) + "「今から行きます」");
					return;
				}
				return;
			}
			// Column 7 shows student b's timeline and falls through, but no later group matches
			// column 7.
			if (a == 7 && b >= 0) { // sendwindow
				showTimeline(b);
			}

			// email
			if (a == 9 && b >= 0) {
				env1.email [b] = 0;
				envSave ();
				a = 5;
				b = 2;//refresh
			}

			if (a == 5) { // SmartPhoneMenu
				if (b == 1) {
					pause = false;
					allWindowFalse ();
				}
				if (b == 2) { // email
					// Old rows are destroyed before new ones are added so the list is rebuilt from
					// scratch. Unity's Destroy takes effect at the end of the frame.
					foreach (Transform child in MobileView.transform) {
						Destroy (child.gameObject);
					}
					// cnt starts at 12 and is decremented before each row is added, so at most 11
					// rows appear. The twelfth matching sender triggers the break.
					var cnt = 12;
					for (int i = 0; i < ch.Count; i++) {
						if (ch [i] == null)
							continue;
						if (i != playerNo && env1.email [i] == 1) {
							cnt--;
							if (cnt <= 0)
								break;
							GameObject node = Instantiate (Resources.Load ("Node2"), MobileView.transform) as GameObject;
							Text text = node.GetComponentInChildren<Text> ();
							Button[] btns = node.GetComponentsInChildren<Button> ();
							// Copying i into num gives each lambda its own value. If the loop
							// variable were captured, every button would act on the same student.
							int num = i;
							// The row's first button calls the sender over through column 6, and
							// its second deletes the email through column 9.
							btns [0].onClick.AddListener (() => {
								onButtonClick (6, num); 
							});
							btns [1].onClick.AddListener (() => {
								onButtonClick (9, num); 
							});
							text.text = getName (i);
							// Indices below 48 are shown as six classes of eight, for example i=13
							// gives " Class2 #14 ". Club numbers 1 to 9 add a club label, and any
							// other club number adds none.
							if (i < (8 * 6)) {
								text.text += " Class" + (i / 8 + 1) + " #" + (i + 1) + " ";
								if (chcc[i].clubNo==1)
									text.text += "Tennis";
								if (chcc[i].clubNo==2)
									text.text += "Swimming";
								if (chcc[i].clubNo==3)
									text.text += "Game";
								if (chcc[i].clubNo==4)
									text.text += "Karate";
								if (chcc[i].clubNo==5)
									text.text += "Basket";
								if (chcc[i].clubNo==6)
									text.text += "Gardening";
								if (chcc[i].clubNo==7)
									text.text += "Music";
								if (chcc[i].clubNo==8)
									text.text += "Cooking";
								if (chcc[i].clubNo==9)
									text.text += "Soccker";
							}
							if (chcc[i].lover==playerNo)
								text.text +=" [Lover]";
						}
					}
				}
				// Button 3 shows the player's own timeline, and button 4 closes everything and
				// turns on the player's message window and the phone frame.
				if (b == 3) {
					showTimeline (playerNo);
				}
				if (b == 4) {
					pause = false;
					allWindowFalse ();
					chcc [playerNo].messageWindow = true;
					SmartPhoneFrame.enabled = true;
				}
			}
			
			// Button (4,1) unpauses and closes all windows. It then falls through, but no later
			// group matches column 4.
			if (a == 4 && b == 1) { // pose
				pause = false;
				allWindowFalse ();
			}

			if (a == 0) { // TopMenu
				// The return-to-top button only opens the confirmation dialog in mode 1. The scene
				// reload happens later, when the player confirms.
				if (b == 2) {
					allWindowFalse ();
					SetActive (canvas, "Kakunin", true);
					pause = true;
					KakuninMode = 1;
					if (English)
						GameObject.Find ("/Canvas/Kakunin/Text").GetComponent<Text> ().text = "你确定?\n要返回主菜单吗?";
					else
						GameObject.Find ("/Canvas/Kakunin/Text").GetComponent<Text> ().text = "本当にTopMenuに戻りますか？";
					return;
				}
				// Button 1 toggles the setup menu. When paused, it saves the names from the input
				// fields, refreshes the player's label and closes. Otherwise it pauses and opens
				// the menu filled with the current speed and names.
				if (b == 1) {
					if (pause) {
						env1.userName = PlayerNameField.GetComponent<InputField> ().text;
						env1.loverName = LoverNameField.GetComponent<InputField> ().text;
						chcc [playerNo].UpdateStatusName ();
						envSave ();
						allWindowFalse ();
						pause = false;
						return;
					}
					pause = true;
					allWindowFalse ();
					SetActive (canvas, "SetupMenu", true);
					GameObject.Find ("/Canvas/SetupMenu/Speed").GetComponent<Text> ().text = "systemSpeed:" + speed4;
					PlayerNameField.GetComponent<InputField> ().text = env1.userName;
					LoverNameField.GetComponent<InputField> ().text = env1.loverName;
					setButton ();
					// When the setup menu opens, unused assets are unloaded and a garbage
					// collection is forced.
					Resources.UnloadUnusedAssets();
					GC.Collect();
				}
				// Button 10 uses the same pause toggle as button 1, but for the Move panel.
				if (b == 10) {
					if (pause) {
						allWindowFalse ();
						pause = false;
						return;
					}
					pause = true;
					allWindowFalse ();
					SetActive (canvas, "Move", true);
					Resources.UnloadUnusedAssets();
					GC.Collect();
				}
				// Buttons 4 and 7 toggle the Mission and SmartPhone panels in the same way.
				// Mission also applies the current language through setMissionLang.
				if (b == 4) { // Mission
					if (pause) {
						pause = false;
						allWindowFalse ();
						return;
					}
					pause = true;
					allWindowFalse ();
					SetActive (canvas, "Mission", true);
					setMissionLang ();
				}
				// Character 2 is placed at the origin with no rotation, with its cc component
				// disabled, before the hug(3) coroutine starts on it.
				if (b == 5) { // hug
					chcc [2].cc.enabled = false;
					ch [2].transform.position = Vector3.zero;
					ch [2].transform.rotation = Quaternion.identity;
					chcc [2].StartCoroutine (chcc [2].hug (3));
				}
				// One help line is picked at random. The integer Random.Range excludes its upper
				// bound, so every index is valid whenever the array is not empty. Spanish is
				// tested first because Spanish mode also sets English.
				if (b == 6) { // help
					allWindowFalse ();
					if (iOS) {
						if(Spanish)
						chcc [playerNo].showMessage (HelpSpa_iOS [UnityEngine.Random.Range (0, HelpSpa_iOS.Length)]);
						else
						if (English)
							chcc [playerNo].showMessage (helpE_iOS [UnityEngine.Random.Range (0, helpE_iOS.Length)]);
						else
							chcc [playerNo].showMessage (help_iOS [UnityEngine.Random.Range (0, help_iOS.Length)]);
					} else {
						if(Spanish)
						chcc [playerNo].showMessage (HelpSpa [UnityEngine.Random.Range (0, HelpSpa.Length)]);
						else
						if (English)
							chcc [playerNo].showMessage (helpE [UnityEngine.Random.Range (0, helpE.Length)]);
						else
							chcc [playerNo].showMessage (help [UnityEngine.Random.Range (0, help.Length)]);
					}
				}
				if (b == 7) { // SmartPhone
					if (pause) {
						pause = false;
						allWindowFalse ();
						return;
					}
					pause = true;
					allWindowFalse ();
					SetActive (canvas, "SmartPhone", true);
				}
				// Opening chat clears pause and closes windows, then fills each empty ghost slot
				// up to ghostMax. It then starts the chat, ghost and command coroutines plus an
				// immediate update, and opens the panel with the saved name.
				if( b==8){//Chat
					if (pause) {
						pause = false;
					}
					allWindowFalse();
					for (int i = 0; i < env1.ghostMax; i++) {
						if (netGhost [i] == null) {
							// "(Clone)" is trimmed so the object's name matches the resource name.
							// Each slot caches its two name text meshes and resets its item flag,
							// and filled slots are reused as they are.
							netGhost [i] = Instantiate (Resources.Load ("Yandere/netGhost"), Vector3.zero, Quaternion.identity) as GameObject;
							netGhost [i].name = netGhost [i].name.Replace ("(Clone)", String.Empty);
							netGhostName [i] = FindDeep2 (netGhost [i], "StatusText").GetComponent<TextMesh> ();
							netGhostName2 [i] = FindDeep2 (netGhost [i], "StatusTextOutline").GetComponent<TextMesh> ();
							netGhostIsItemHave[i]=0;
						}
					}
					StartCoroutine (chatRoutine);
					StartCoroutine (ghostRoutine);
					StartCoroutine (cmdRoutine);
					StartCoroutine(ChatUpdateNow());
					SetActive (canvas, "Chat", true);
					ChatNameField.text = env1.chatUserName;
					setButton ();
				}
				// The Ghost panel uses the same slot setup as chat but starts only the ghost and
				// command coroutines.
				if( b==9){//Ghost
					if (pause) {
						pause = false;
					}
					allWindowFalse();
					for (int i = 0; i < env1.ghostMax; i++) {
						if (netGhost [i] == null) {
							netGhost [i] = Instantiate (Resources.Load ("Yandere/netGhost"), Vector3.zero, Quaternion.identity) as GameObject;
							netGhost [i].name = netGhost [i].name.Replace ("(Clone)", String.Empty);
							netGhostName [i] = FindDeep2 (netGhost [i], "StatusText").GetComponent<TextMesh> ();
							netGhostName2 [i] = FindDeep2 (netGhost [i], "StatusTextOutline").GetComponent<TextMesh> ();
							netGhostIsItemHave[i]=0;
						}
					}
					StartCoroutine (ghostRoutine);
					StartCoroutine (cmdRoutine);
					SetActive (canvas, "Ghost", true);
					GhostNameField.text = env1.chatUserName;
					setButton ();
				}
			}

			// The StartMenu buttons mostly test loadComplete again, although the first line of
			// this method already requires it.
			if (a == 1) { // StartMenu
				
				// Mode 0 reaches afterLookingAd on both AdFlag paths, so this start has no ad
				// gate.
				if (b == 1 && loadComplete) {
					loadGameMode = 0;
					noZombie = false;
					allWindowFalse ();
					if (!AdFlag)
						afterLookingAd ();
					else
						afterLookingAd ();
					return;
				}
				
				// Modes 1, 2 and 3 share one gate. Without AdFlag, a ready video ad is shown and
				// the game starts. If no ad is ready, the dialog opens in mode 3 with Button2
				// hidden, so confirming is the only way on. With AdFlag the game starts at once.
				// Mode 1 also sets noZombie.
				if (b == 12 && loadComplete) {
					loadGameMode = 1;
					noZombie = true;
					allWindowFalse ();
					if (!AdFlag) {
						if (Advertisement.IsReady ("video")) {
							ads.ShowAd ();
							afterLookingAd ();
						} else {
							SetActive (canvas, "Kakunin", true);
							if (English)
								GameObject.Find ("/Canvas/Kakunin/Text").GetComponent<Text> ().text = "示例团队";
							else
								GameObject.Find ("/Canvas/Kakunin/Text").GetComponent<Text> ().text = "広告を表示してからゲーム開始になります";
							GameObject.Find ("/Canvas/Kakunin/Button2").SetActive (false);
							KakuninMode = 3;
						}
					} else {
						afterLookingAd ();
					}
					return;
				}
				
				if (b == 2 && loadComplete) {
					loadGameMode = 2;
					allWindowFalse ();
					if (!AdFlag) {
						if (Advertisement.IsReady ("video")) {
							ads.ShowAd ();
							afterLookingAd ();
						} else {
							SetActive (canvas, "Kakunin", true);
							if (English)
								GameObject.Find ("/Canvas/Kakunin/Text").GetComponent<Text> ().text = "示例团队";
							else
								GameObject.Find ("/Canvas/Kakunin/Text").GetComponent<Text> ().text = "広告を表示してからゲーム開始になります";
							GameObject.Find ("/Canvas/Kakunin/Button2").SetActive (false);
							KakuninMode = 3;
						}
					} else {
						afterLookingAd ();
					}
					return;
				}
				if (b == 16 && loadComplete) {
					loadGameMode = 3;
					allWindowFalse ();
					if (!AdFlag) {
						if (Advertisement.IsReady ("video")) {
							ads.ShowAd ();
							afterLookingAd ();
						} else {
							SetActive (canvas, "Kakunin", true);
							if (English)
								GameObject.Find ("/Canvas/Kakunin/Text").GetComponent<Text> ().text = "示例团队";
							else
								GameObject.Find ("/Canvas/Kakunin/Text").GetComponent<Text> ().text = "広告を表示してからゲーム開始になります";
							GameObject.Find ("/Canvas/Kakunin/Button2").SetActive (false);
							KakuninMode = 3;
						}
					} else {
						afterLookingAd ();
					}
					return;
				}
				
				// Costume down wraps below 0 to the current model's maximum. For sex 0, 29 jumps
				// to 12, matching the up button's jump from 13 to 30, so 13..29 are never visited.
				// Example: 30 becomes 29 and then 12.
				if (b == 4 && loadComplete) {
					cc.cosNo--;
					if(cc.sex == 0 && cc.model == 0 && cc.cosNo<0)
						cc.cosNo = cosNoMax;
					if(cc.sex == 0 && cc.model == 1 && cc.cosNo<0)
						cc.cosNo = cosNoMax1;
					if(cc.sex == 0 && cc.model == 2 && cc.cosNo<0)
						cc.cosNo = naokoMaterials.Length-1;
					if(cc.sex == 0 && cc.cosNo == 29)
						cc.cosNo = 12;
					if(cc.sex == 1 && cc.cosNo<0)
						cc.cosNo = 10;
					StartCoroutine (ChangeElements (0));
					// The integer Range(0,4) yields 0..3, so exactly one of the four greeting
					// triggers fires after each costume change.
					int no=UnityEngine.Random.Range(0,4);
					if(no==0)cc.anim.SetTrigger("Greet");
					if(no==1)cc.anim.SetTrigger("Greet2");
					if(no==2)cc.anim.SetTrigger("Greet4");
					if(no==3)cc.anim.SetTrigger("Joy");
				}
				// Costume up jumps from 13 to 30 for sex 0 and wraps to 0 past the model's
				// maximum. Sex 1 cycles 0..10.
				if (b == 15 && loadComplete) {
					cc.cosNo++;
					if (cc.sex == 0 && cc.cosNo == 13)
						cc.cosNo = 30;
					if(cc.sex == 0 && cc.model == 2 && cc.cosNo>=naokoMaterials.Length)
						cc.cosNo = 0;
					if (cc.sex == 0 && cc.model == 1 && cc.cosNo > (cosNoMax1))
						cc.cosNo = 0;
					if (cc.sex == 0 && cc.model == 0 && cc.cosNo > (cosNoMax))
						cc.cosNo = 0;
					if (cc.sex == 1 && cc.cosNo > 10)
						cc.cosNo = 0;
					StartCoroutine (ChangeElements (0));
					int no=UnityEngine.Random.Range(0,4);
					if(no==0)cc.anim.SetTrigger("Greet");
					if(no==1)cc.anim.SetTrigger("Greet2");
					if(no==2)cc.anim.SetTrigger("Greet4");
					if(no==3)cc.anim.SetTrigger("Joy");
				}
				// Hair color cycles 0..12 for sex 0 and 0..4 for sex 1. ChangeElements(0) then
				// reapplies the look.
				if (b == 5 && loadComplete) {
					cc.hairColor += 1;
					if (cc.sex == 0 && cc.hairColor >= 13)
						cc.hairColor = 0;
					else if (cc.sex == 1 && cc.hairColor > 4)
						cc.hairColor = 0;
					StartCoroutine (ChangeElements (0));
				}
				// Hair down for sex 0 wraps 0 or below to 33 and jumps from 31 to 16, so 17..31
				// and 0 are skipped. Sex 1 wraps below 0 to 3. The ribbon is re-equipped so it
				// stays attached to the new hair.
				if (b == 6 && loadComplete) {
					cc.hairNo--;
					if (cc.sex == 0 && cc.hairNo <= 0)
						cc.hairNo = 33;
					if (cc.sex == 0 && cc.hairNo == 31)
						cc.hairNo = 16;
					if (cc.sex == 1 && cc.hairNo < 0)
						cc.hairNo = 3;
					if(cc.ribbonObj!=null)
						cc.AcceEquip (cc.ribbonObj);
					StartCoroutine (ChangeElements (0));
				}
				// Hair up mirrors the down button: 17 jumps to 32 and 34 wraps to 1, so 16 is
				// followed by 32. Sex 1 cycles 0..4.
				if (b == 7 && loadComplete) {
					cc.hairNo++;
					if (cc.sex == 0 && cc.hairNo == 17)
						cc.hairNo = 32;
					if (cc.sex == 0 && cc.hairNo >= 34)
						cc.hairNo = 1;
					if (cc.sex == 1 && cc.hairNo >= 5)
						cc.hairNo = 0;
					if(cc.ribbonObj!=null)
						cc.AcceEquip (cc.ribbonObj);
					StartCoroutine (ChangeElements (0));
				}
				// Eye color cycles 0..12 for sex 0 and 0..7 for sex 1.
				if (b == 8 && loadComplete) {
					cc.eyeColor += 1;
					if (cc.sex == 0 && cc.eyeColor > 12)
						cc.eyeColor = 0;
					if (cc.sex == 1 && cc.eyeColor > 7)
						cc.eyeColor = 0;
					StartCoroutine (ChangeElements (0));
				}
				// The glasses index cycles 0..5 for either sex.
				if (b == 9 && loadComplete) {
					cc.megane += 1;
					if (cc.megane > 5)
						cc.megane = 0;
					StartCoroutine (ChangeElements (0));
				}
				
				// Buttons 10, 11 and 17 hand a fixed address to Application.OpenURL, which leaves
				// it to the device to open.
				if (b == 10) { // Review
					Application.OpenURL ("market://details?id=com.Almetix.SchoolGirlsSimulator");
				}
				if (b == 11) // Twitter
					Application.OpenURL ("http://twitter.com/almetix");
				
				if(b==17) // Youtube
					Application.OpenURL ("http://www.youtube.com/user/examplechannel/");
				
				// The rotation is 25 degrees about the vertical axis per press. The check tests
				// ch[2], while the object rotated is ch[reimuNo].
				if(b==13 && ch[2]) {//rot+
					ch [reimuNo].transform.Rotate(Vector3.up*25); 
				}
				if(b==14 && ch[2]) {//rot-
					ch [reimuNo].transform.Rotate(-Vector3.up*25); 
				}
				
				// studentMax cycles -1,10,20,30,40 and back to -1. Any other value is left
				// unchanged, and setButton refreshes the label.
				if( b==20){//cosPlay
					if(env1.studentMax==-1)
						env1.studentMax=10;
					else if(env1.studentMax==10)
						env1.studentMax=20;
					else if(env1.studentMax==20)
						env1.studentMax=30;
					else if(env1.studentMax==30)
						env1.studentMax=40;
					else if(env1.studentMax==40)
						env1.studentMax=-1;
					setButton();
				}
				
				// hatNo 0 means no hat, and 1..hats.Length selects hats[hatNo-1]. With four hats,
				// for example, the cycle is 0..4. Every existing hat object, including the helmet,
				// is destroyed first, so at most one new hat is equipped.
				if( b==19 && loadComplete){//hat
					playSound (se22);
					chcc[reimuNo].hatNo++;
					if(chcc[reimuNo].hatNo>=(hats.Length+1))
						chcc[reimuNo].hatNo=0;
					env1.hatNo=chcc[reimuNo].hatNo;
					GameObject gameObject = FindDeep (ch [reimuNo], "Soldier_helmet");
					if(gameObject)Destroy(gameObject);
					for(var i=0;i<hats.Length;i++){
						gameObject = FindDeep (ch [reimuNo], hats[i]);
						if(gameObject)Destroy(gameObject);
					}
					if(chcc[reimuNo].hatNo>=1){
						var obj=Instantiate(Resources.Load("hats/"+hats[chcc[reimuNo].hatNo-1])) as GameObject;
						if(obj!=null){
							obj.name=obj.name.Replace("(Clone)", String.Empty);
							chcc[reimuNo].AcceEquip(obj);
						}
					}
				}
				
				// model and sex cycle (0,0)→(0,1)→(1,0)→(2,0)→(3,0)→(0,0), and any other pair
				// resets to (0,0). The chosen pair and a costume index of 0 are stored in env1.
				if (b == 18 && loadComplete ) { // sex
					if (cc.model == 0 && cc.sex == 0) {
						cc.model = 0;
						cc.sex = 1;
					} else if (cc.model == 0 && cc.sex == 1) {
						cc.model = 1;
						cc.sex = 0;
					} else if (cc.model == 1 && cc.sex == 0) {
						cc.model = 2;
						cc.sex = 0;
					} else if (cc.model == 2 && cc.sex == 0) {
						cc.model = 3;
						cc.sex = 0;
					} else {
						cc.model = 0;
						cc.sex = 0;
					}
					env1.sex = cc.sex;
					env1.model = cc.model;
					env1.cosNo = 0;
					// save position
					Vector3 pos2 = ch [reimuNo].transform.position;
					Quaternion rot2 = ch [reimuNo].transform.rotation;
					// new one
					Destroy (ch [reimuNo].gameObject);
					if (cc.sex == 0 && cc.model == 0)
						ch [reimuNo] = Instantiate (pf2, Vector3.zero, Quaternion.identity) as GameObject;
					else if (cc.sex == 0 && cc.model == 1)
						ch [reimuNo] = Instantiate (pf2s, Vector3.zero, Quaternion.identity) as GameObject;
					else if (cc.sex == 0 && cc.model == 2)
						ch [reimuNo] = Instantiate (Resources.Load ("Yandere/p_Naoko"), Vector3.zero, Quaternion.identity) as GameObject;
					else if (cc.sex == 0 && cc.model == 3)
						ch [reimuNo] = Instantiate (Resources.Load ("Yandere/p_Sakura"), Vector3.zero, Quaternion.identity) as GameObject;
					else
						ch [reimuNo] = Instantiate (pf2m, Vector3.zero, Quaternion.identity) as GameObject;
					ch [reimuNo].name = ch [reimuNo].name.Replace ("(Clone)", String.Empty);
					ch [reimuNo].transform.position = pos2;
					ch [reimuNo].transform.rotation = rot2;
					// setup
					chcc [reimuNo] = ch [reimuNo].GetComponent<Character> ();
					chcc [reimuNo].no = reimuNo;
					chcc [reimuNo].fname = 23;
					chcc [reimuNo].lname = 103;
					chcc [playerNo].type = 0;
					chcc [playerNo].money = cc.money;
					chcc [playerNo].hungry = cc.hungry;
					chcc [reimuNo].hp = UnityEngine.Random.Range (50f, 100f); 
					chcc [reimuNo].hpMax = chcc [reimuNo].hp;
					chcc [playerNo].urine = 0;
					chcc [playerNo].cosNo = 0;
					chcc [playerNo].sex = env1.sex;
					chcc [playerNo].model = env1.model;
					chcc [playerNo].rev = env1.rev;
					chcc [playerNo].hairNo = env1.hairNo;
					chcc [playerNo].eyeColor = env1.eyeColor;
					chcc [playerNo].hairColor = env1.hairColor;
					chcc [playerNo].megane = env1.megane;
					chcc [playerNo].clubNo = env1.clubNo;
					
					chcc [playerNo].height = 1.0f;
					setupHair (reimuNo, chcc [reimuNo].hairNo, chcc [reimuNo].rev, chcc [reimuNo].hairColor, chcc [reimuNo].eyeColor, chcc [reimuNo].megane, chcc [reimuNo].cosNo);
					chcc[playerNo].UpdateStatusName();
					setButton();
				}
			}
				
			// Column 2 is the setup menu. Buttons 1 and 40 save to play slots 1 and 2, then
			// unpause and close the menu.
			if (a == 2) {
				if (b == 1) {
					playSave (1);
					pause = false;
					SetActive (canvas, "SetupMenu", false);
				}
				if (b == 40) {
					playSave (2);
					pause = false;
					SetActive (canvas, "SetupMenu", false);
				}
				
				// polMax cycles 0..5. ghostMax steps up to 10 and then restarts at 3, so it never
				// returns to 0..2.
				if (b == 49) { // pol
					env1.polMax++;
					if (env1.polMax >= 6)
						env1.polMax = 0;
					setButton ();
					envSave ();
				}
				
				if (b == 50) { // ghost
					env1.ghostMax++;
					if (env1.ghostMax > 10)
						env1.ghostMax = 3;
					setButton ();
					envSave ();
				}
				
				// The toggles below each flip one env1 flag, refresh the button labels with
				// setButton and save at once.
				if (b == 42) { // Auto
					if (env1.autoTalk) {
						env1.autoTalk = false;
					} else {
						env1.autoTalk = true;
					}
					setButton ();
					envSave ();
				}
				// Quality cycles 0→1→2→0. Turning on shadows or outlines raises quality from 0 to
				// 1, so neither is left on at quality 0.
				if (b == 43) { // Quality
					if (env1.quality >= 2) {
						env1.quality = 0;
					} else if (env1.quality >= 1) {
						env1.quality = 2;
					} else {
						env1.quality = 1;
					}
					setButton ();
					envSave ();
				}
				if (b == 45) { // autoCam
					env1.autoCam = !env1.autoCam;
					setButton ();
					envSave ();
				}
				if (b == 46) { // shadows
					env1.shadow = !env1.shadow;
					if (env1.shadow && env1.quality == 0)
						env1.quality = 1;
					setButton ();
					envSave ();
				}
				// Every non-null character of type below 50 that is dead or exited is restored.
				// Its ragdoll and hair are rebuilt, o2 and hp are refilled, renderers, animator
				// and agent are re-enabled, and it restarts at state 0 with newGoal. Characters
				// that are still alive keep their rocked and iced flags.
				if (b == 44) { // Revive 
					for (int i = 0; i < ch.Count; i++) {
						if (ch [i] == null)
							continue;
						if (chcc [i].type >= 50)
							continue;
						if (chcc [i].isDead || chcc[i].isExit) {
							chcc [i].restoreRagDoll (i,true,true);
							chcc [i].isRocked = false;
							chcc [i].isIced = false;
							setupHair (i, chcc [i].hairNo, chcc [i].rev, chcc [i].hairColor, chcc [i].eyeColor, chcc [i].megane, chcc [i].cosNo);
							chcc [i].o2 = 100;
							chcc [i].hp = chcc [i].hpMax;
							chcc [i].isDead = false;
							chcc[i].isExit = false;
							if(chcc [i].skinRender)
								chcc [i].skinRender.enabled = true;
							if(chcc [i].myHair)
								chcc [i].myHair.enabled = true;
							if(chcc [i].myHair2)
								chcc [i].myHair2.enabled = true;
							if(chcc [i].myHair3)
								chcc [i].myHair3.enabled = true;
							if(chcc [i].myMegane)
								chcc [i].myMegane.enabled = true;
							if(chcc [i].Baloon)
								chcc [i].Baloon.SetActive(true);
							if(chcc [i].armBand)
								chcc [i].armBand.enabled = true;
							if(chcc [i].anim)
								chcc [i].anim.enabled = true;
							if (chcc [i].agent) {
								chcc [i].agent.enabled = true;
								chcc [i].agent.updatePosition = true;
								chcc [i].agent.updateRotation = true;
							}
							chcc [i].isCrouch = false;
							chcc [i].freeze = false;
							chcc [i].wait = false;
							chcc [i].state = 0;
							chcc [i].newGoal ();
						}
					}
				}
					
				// Camera speed steps by 0.1 from 0.2. Once it reaches 1.6 it resets to 0.2. The >=
				// check still catches the limit if float rounding leaves the sum slightly off 1.6.
				if (b == 36) { // Cameraspeed
					env1.cameraSpeed += 0.1f;
					if (env1.cameraSpeed >= 1.6f)
						env1.cameraSpeed = 0.2f;
					setButton ();
					envSave ();
				}
				if (b == 37) {//BloodOK2
					if (env1.BloodOK2) {
						env1.BloodOK2 = false;
					} else {
						env1.BloodOK2 = true;
					}
					setButton ();
					envSave ();
				}
				if (b == 38) {//hide FPS
					if(env1.Fps){
						env1.Fps = false;
					}else{
						env1.Fps = true;
					}
					setButton ();
					envSave ();
				}
				// The rewarded ad for hiding ads is offered only while greenTimer is 600 or less,
				// and the menu is closed first.
				if (b == 39) {//hide ads
					if (env1.greenTimer <= 600) {//using greentimer
						SetActive (canvas, "SetupMenu", false);
						ads.ShowRewardedAd(1);
					}
				}
				// The setup menu's costume buttons use the same skip over 13..29 as the start
				// menu. Here sex 1 wraps below 0 to 9, and model 2 has no wrap clause.
				if (b == 6) { // cosNo++
					cc.cosNo++;
					if (cc.sex == 0 && cc.cosNo == 13)
						cc.cosNo = 30;
					if (cc.sex == 0 && cc.model == 1 && cc.cosNo > (cosNoMax1))
						cc.cosNo = 0;
					if (cc.sex == 0 && cc.model == 0 && cc.cosNo > (cosNoMax))
						cc.cosNo = 0;
					if (cc.sex == 1 && cc.cosNo > 10)
						cc.cosNo = 0;
					StartCoroutine (ChangeElements (0));
				}
				if (b == 31) { // cosNo--
					cc.cosNo--;
					if (cc.sex == 0 && cc.cosNo == 29)
						cc.cosNo = 12;
					if (cc.sex == 0 && cc.model == 1 && cc.cosNo < 0)
						cc.cosNo = cosNoMax1;
					if (cc.sex == 0 && cc.model == 0 && cc.cosNo < 0)
						cc.cosNo = cosNoMax;
					if (cc.sex == 1 && cc.cosNo < 0)
						cc.cosNo = 9;
					StartCoroutine (ChangeElements (0));
				}
				if (b == 7) { // haircolor
					cc.hairColor += 1;
					if (cc.sex == 0 && cc.hairColor >= 13)
						cc.hairColor = 0;
					else if (cc.sex == 1 && cc.hairColor > 4)
						cc.hairColor = 0;
					StartCoroutine (ChangeElements (0));
				}
				// The setup menu's hair range is narrower than the start menu's. Sex 0 stays
				// within 1..16, and sex 1 wraps to 2 going down and to 0 past 4 going up.
				if (b == 8) { // hair--
					cc.hairNo--;
					if (cc.sex == 0 && cc.hairNo < 1)
						cc.hairNo = 16;
					if (cc.sex == 1 && cc.hairNo < 0)
						cc.hairNo = 2;
					if(cc.ribbonObj!=null)
						cc.AcceEquip (cc.ribbonObj);
					StartCoroutine (ChangeElements (0));
				}
				if (b == 9) { // hair++
					cc.hairNo++;
					if (cc.sex == 0 && cc.hairNo >= 17) 
						cc.hairNo = 1;
					if (cc.sex == 1 && cc.hairNo >= 5)
						cc.hairNo = 0;
					if(cc.ribbonObj!=null)
						cc.AcceEquip (cc.ribbonObj);
					StartCoroutine (ChangeElements (0));
				}
				if (b == 10) { // eyecolor
					cc.eyeColor += 1;
					if (cc.sex == 0 && cc.eyeColor > 12)
						cc.eyeColor = 0;
					if (cc.sex == 1 && cc.eyeColor > 7)
						cc.eyeColor = 0;
					StartCoroutine (ChangeElements (0));
				}
				if (b == 11) { // glass
					cc.megane += 1;
					if (cc.megane > 5)
						cc.megane = 0;
					StartCoroutine (ChangeElements (0));
				}

				// Turning Auto off stops the character's coroutines and agent and re-enables cc.cc
				// so the player can steer. Turning it on swaps back to the agent and restarts
				// behaviour by type: type 0 gets state 0 and newGoal, and type 51 gets state 22
				// with the zombie coroutine.
				if (b == 12) { // Auto
					if (Auto) {
						Auto = false;
						GameObject.Find ("/Canvas/SetupMenu/Button12/Text").GetComponent<Text> ().text = "手动模式";
						cc.StopAllCoroutines ();
						if (cc.agent.enabled) {
							cc.agent.Stop ();
							cc.agent.enabled = false;
						}
						if (!cc.cc.enabled)
							cc.cc.enabled = true;
						cc.freeze = false;
						cc.wait = false;
					} else {
						Auto = true;
						GameObject.Find ("/Canvas/SetupMenu/Button12/Text").GetComponent<Text> ().text = "自动模式";
						if (cc.cc.enabled)
							cc.cc.enabled = false;
						if (!cc.agent.enabled) {
							cc.agent.enabled = true;
							cc.agent.updatePosition = true;
						}
						if (cc.type == 0) {
							cc.state = 0;
							cc.newGoal ();
						} else if (cc.type == 51) {
							cc.state = 22;
							cc.StopAllCoroutines ();
							cc.StartCoroutine (cc.stateZombie ());
						}
					}
				}
					
				if (b == 13) { // blood
					if (BloodOk) {
						BloodOk = false;
					} else {
						BloodOk = true;
					}
					setButton();
					envSave ();
				}
				// speed4 is a float. Going up from 0.5 gives 1.5, which snaps to 1, so the steps
				// are 0.5,1,2,…,7 with 7 as the cap. Going down from 1 gives 0, which is below 1
				// and becomes 0.5.
				if (b == 14) { // timeSpeed+
					speed4++;
					if (speed4 == 1.5f) {
						speed4=1f;
					}
					if (speed4 >= 7)
						speed4 = 7;
					GameObject.Find ("/Canvas/SetupMenu/Speed").GetComponent<Text> ().text = "systemSpeed:" + speed4;
				}
				if (b == 15) { // timeSpeed-
					speed4--;
					if (speed4 < 1)
						speed4 = 0.5f;
					GameObject.Find ("/Canvas/SetupMenu/Speed").GetComponent<Text> ().text = "systemSpeed:" + speed4;
				}
				// Volume cycles 0→1→0.7→0.3→0 using exact float compares. These hold because the
				// same literals are assigned and compared. A stored value outside the four is left
				// unchanged, and its label is not updated.
				if (b == 17) { // Vol1
					if (env1.vol1 == 0)
						env1.vol1 = 1;
					else if (env1.vol1 == 1)
						env1.vol1 = 0.7f;
					else if (env1.vol1 == 0.7f)
						env1.vol1 = 0.3f;
					else if (env1.vol1 == 0.3f)
						env1.vol1 = 0;
					if (env1.vol1 == 0)
						GameObject.Find ("/Canvas/SetupMenu/Button17/Text").GetComponent<Text> ().text = "音效:静音";
					else if (env1.vol1 == 1)
						GameObject.Find ("/Canvas/SetupMenu/Button17/Text").GetComponent<Text> ().text = "音效:100%";
					else if (env1.vol1 == 0.7f)
						GameObject.Find ("/Canvas/SetupMenu/Button17/Text").GetComponent<Text> ().text = "音效:70%";
					else if (env1.vol1 == 0.3f)
						GameObject.Find ("/Canvas/SetupMenu/Button17/Text").GetComponent<Text> ().text = "音效:30%";
					// The effects volume goes to this object's audioSource, while vol2 below goes
					// to character 2's audio source.
					audioSource.volume = env1.vol1;
				}
				if (b == 52) { // Vol2
					if (env1.vol2 == 0)
						env1.vol2 = 1;
					else if (env1.vol2 == 1)
						env1.vol2 = 0.7f;
					else if (env1.vol2 == 0.7f)
						env1.vol2 = 0.3f;
					else if (env1.vol2 == 0.3f)
						env1.vol2 = 0;
					if (env1.vol2 == 0)
						GameObject.Find ("/Canvas/SetupMenu/Button52/Text").GetComponent<Text> ().text = "Sound:Mute";
					else if (env1.vol2 == 1)
						GameObject.Find ("/Canvas/SetupMenu/Button52/Text").GetComponent<Text> ().text = "声音:100%";
					else if (env1.vol2 == 0.7f)
						GameObject.Find ("/Canvas/SetupMenu/Button52/Text").GetComponent<Text> ().text = "声音:70%";
					else if (env1.vol2 == 0.3f)
						GameObject.Find ("/Canvas/SetupMenu/Button52/Text").GetComponent<Text> ().text = "声音:30%";
					chcc [2].audioSource.volume = env1.vol2;
				}
				// Outline is turned on or off and applied at once through setOutline.
				if (b == 53) { // Outline
					env1.outline = !env1.outline;
					if (env1.outline && env1.quality == 0)
						env1.quality = 1;
					setButton ();
					setOutline ();
				}
				// uniform steps 0..10 and any value of 10 or more returns to 0. uniform2 cycles
				// 0..7. Both call setupAllUniform to restyle every character.
				if (b == 54) { // Uniform
					if (env1.uniform == 0)
						env1.uniform = 1;
					else if (env1.uniform == 1)
						env1.uniform = 2;
					else if (env1.uniform == 2)
						env1.uniform = 3;
					else if (env1.uniform == 3)
						env1.uniform = 4;
					else if (env1.uniform == 4)
						env1.uniform = 5;
					else if (env1.uniform == 5)
						env1.uniform = 6;
					else if (env1.uniform == 6)
						env1.uniform = 7;
					else if (env1.uniform == 7)
						env1.uniform = 8;
					else if (env1.uniform == 8)
						env1.uniform = 9;
					else if (env1.uniform == 9)
						env1.uniform = 10;
					else if (env1.uniform >= 10)
						env1.uniform = 0;
					setButton ();
					setupAllUniform ();
					envSave ();
				}
				if (b == 55) { // Uniform2
					if (env1.uniform2 == 0)
						env1.uniform2 = 1;
					else if (env1.uniform2 == 1)
						env1.uniform2 = 2;
					else if (env1.uniform2 == 2)
						env1.uniform2 = 3;
					else if (env1.uniform2 == 3)
						env1.uniform2 = 4;
					else if (env1.uniform2 == 4)
						env1.uniform2 = 5;
					else if (env1.uniform2 == 5)
						env1.uniform2 = 6;
					else if (env1.uniform2 == 6)
						env1.uniform2 = 7;
					else if (env1.uniform2 == 7)
						env1.uniform2 = 0;
					setButton ();
					setupAllUniform ();
					envSave ();
				}
				// Car count cycles 0,3,5,7,10,15 and back to 0. A value outside that list is left
				// unchanged.
				if (b == 56) { // Cars
					if (env1.cars == 0)
						env1.cars = 3;
					else if (env1.cars == 3)
						env1.cars = 5;
					else if (env1.cars == 5)
						env1.cars = 7;
					else if (env1.cars == 7)
						env1.cars = 10;
					else if (env1.cars == 10)
						env1.cars = 15;
					else if (env1.cars == 15)
						env1.cars = 0;
					setButton ();
					envSave ();
				}
				if (b == 57) { // no Zombie
					noZombie=!noZombie;
					setButton ();
					envSave ();
				}
				if (b == 58) { // Hair phisycs
					env1.hairPsysics = !env1.hairPsysics;
					setButton ();
					envSave ();
				}

				// UImode cycles 0..2, while flyMode and fpsMode each toggle between 0 and 1. All
				// three reapply the layout through setUImode.
				if (b == 59) { // UI mode
					UImode++;
					if (UImode >= 3)
						UImode = 0;
					setUImode ();
					setButton ();
					envSave ();
				}
				if (b == 60) { // FlyMode Camera
					env1.flyMode++;
					if (env1.flyMode >= 2)
						env1.flyMode = 0;
					setUImode ();
					setButton ();
					envSave ();
				}
				if (b == 61) { // FPS Camera
					env1.fpsMode++;
					if (env1.fpsMode >= 2)
						env1.fpsMode = 0;
					setUImode ();
					setButton ();
					envSave ();
				}

				// OK closes the setup menu, takes both names from the input fields, saves, and
				// refreshes the player's name label.
				if (b == 18) { // OK
					SetActive (canvas, "SetupMenu", false);
					pause = false;
					env1.userName = PlayerNameField.GetComponent<InputField> ().text;
					env1.loverName = LoverNameField.GetComponent<InputField> ().text;
					envSave ();
					chcc [playerNo].UpdateStatusName ();
				}
				
				// ZombieSpawn cycles 0..4.
				if (b == 21) { // ZombieSpawn
					ZombieSpawn++;
					if (ZombieSpawn > 4)
						ZombieSpawn = 0;
					setButton ();
					envSave ();
				}
					
				// Language cycles Spanish→English→Japanese→Spanish. Spanish mode keeps English
				// true, so every English check elsewhere also covers Spanish. The menu is reopened
				// after the text setup, and each character's name label is refreshed.
				if (b == 23) { // lang setteing
					if (Spanish) {
						English = true;
						Spanish = false;
						GameObject.Find ("/Canvas/SetupMenu/Button23/Text").GetComponent<Text> ().text = "English";
						setupEnglish ();
						SetActive (canvas, "SetupMenu", true);
						setButton ();
					} else if (English) {
						English = false;
						Spanish = false;
						GameObject.Find ("/Canvas/SetupMenu/Button23/Text").GetComponent<Text> ().text = "Japanese";
						setupJapanese ();
						SetActive (canvas, "SetupMenu", true);
						setButton ();
					} else {
						English = true;
						Spanish = true;
						GameObject.Find ("/Canvas/SetupMenu/Button23/Text").GetComponent<Text> ().text = "Spanish";
						setupEnglish ();
						SetActive (canvas, "SetupMenu", true);
						setButton ();
					}
					for (int i = 0; i < ch.Count; i++) {
						if (ch [i] == null)
							continue;
						chcc [i].UpdateStatusName ();
					}
				}
					
				if (b == 25) { // axis
					axis++;
					if (axis >= 2)
						axis = 0;
					setButton ();
					envSave ();
				}
				// The chat flag also shows or hides the game screen's Button8 to match.
				if (b == 51) { // chat
					if (env1.chatOnOff) {
						env1.chatOnOff = false;
						canvas.transform.Find("Game/Button8").gameObject.SetActive(false);
					} else {
						env1.chatOnOff = true;
						canvas.transform.Find("Game/Button8").gameObject.SetActive(true);
					}
					setButton ();
					envSave ();
				}
				// VR mode hides the joypad and three game buttons, and turning it off restores
				// them. setVRmode applies the change in both directions.
				if (b == 26) { // VR mode
					if (vr == 0) {
						vr = 1;
						GameObject.Find ("/Canvas/Game").transform.Find ("Joypad").gameObject.SetActive (false);
						GameObject.Find ("/Canvas/Game").transform.Find ("Button4").gameObject.SetActive (false);
						GameObject.Find ("/Canvas/Game").transform.Find ("Button6").gameObject.SetActive (false);
						GameObject.Find ("/Canvas/Game").transform.Find ("Button2").gameObject.SetActive (false);
						setButton ();
						setVRmode ();
					} else {
						GameObject.Find ("/Canvas/Game").transform.Find ("Joypad").gameObject.SetActive (true);
						GameObject.Find ("/Canvas/Game").transform.Find ("Button4").gameObject.SetActive (true);
						GameObject.Find ("/Canvas/Game").transform.Find ("Button6").gameObject.SetActive (true);
						GameObject.Find ("/Canvas/Game").transform.Find ("Button2").gameObject.SetActive (true);
						vr = 0;
						setButton ();
						setVRmode ();
					}
				}
			}

			// Column 12 is the Move panel. Buttons 16 and 49 shift datetime by 3600 either way,
			// and going back never leaves it below 0.
			if (a == 12) { // move
				if (b == 16)
					datetime += 3600;
				if (b == 49) {
					datetime -= 3600;
					if (datetime < 0)
						datetime = 0f;
				}
				// Each warp first clears SitDown and Sleep so the character does not arrive in a
				// seated or sleeping pose. The classroom target is one unit opposite the desk's
				// forward direction. Every warp then unpauses and closes the panel.
				if (b == 2) { // classRoom
					cc.anim.SetBool ("SitDown", false);
					cc.anim.SetBool ("Sleep", false);
					warp (cc, getMyDesk (cc.no).transform.position - getMyDesk (cc.no).transform.forward);
					pause = false;
					SetActive (canvas, "Move", false);
				}
				if (b == 3) { // school
					cc.anim.SetBool ("SitDown", false);
					cc.anim.SetBool ("Sleep", false);
					warp (cc, GameObject.Find("/WayPoint/way").transform.position);
					pause = false;
					SetActive (canvas, "Move", false);
				}
				if (b == 4) { // rooftop
					cc.anim.SetBool ("SitDown", false);
					cc.anim.SetBool ("Sleep", false);
					warp (cc, GameObject.Find("/WayPoint/way2").transform.position);
					pause = false;
					SetActive (canvas, "Move", false);
				}
				if (b == 5) { // pool
					cc.anim.SetBool ("SitDown", false);
					cc.anim.SetBool ("Sleep", false);
					warp (cc, GameObject.Find("/WayPoint/pool").transform.position);
					pause = false;
					SetActive (canvas, "Move", false);
				}
				if (b == 22) { // Shop
					cc.anim.SetBool ("SitDown", false);
					cc.anim.SetBool ("Sleep", false);
					warp (cc, GameObject.Find("/School/shop2").transform.position);
					pause = false;
					SetActive (canvas, "Move", false);
				}
				if (b == 24) { // Baseball
					cc.anim.SetBool ("SitDown", false);
					cc.anim.SetBool ("Sleep", false);
					warp (cc, GameObject.Find("/WayPoint/SpawnP").transform.position);
					pause = false;
					SetActive (canvas, "Move", false);
				}
				if (b == 27) { // home
					cc.anim.SetBool ("SitDown", false);
					cc.anim.SetBool ("Sleep", false);
					warp (cc, GameObject.Find("/WayPoint/home").transform.position);
					pause = false;
					SetActive (canvas, "Move", false);
				}
				if (b == 32) { // game
					cc.anim.SetBool ("SitDown", false);
					cc.anim.SetBool ("Sleep", false);
					warp (cc, GameObject.Find("/WayPoint/game").transform.position);
					pause = false;
					SetActive (canvas, "Move", false);
				}
				if (b == 33) { // karate
					cc.anim.SetBool ("SitDown", false);
					cc.anim.SetBool ("Sleep", false);
					warp (cc, GameObject.Find("/WayPoint/karate").transform.position);
					pause = false;
					SetActive (canvas, "Move", false);
				}
				if (b == 34) { // dress
					cc.anim.SetBool ("SitDown", false);
					cc.anim.SetBool ("Sleep", false);
					warp (cc, GameObject.Find("/WayPoint/dress").transform.position);
					pause = false;
					SetActive (canvas, "Move", false);
				}
				if (b == 35) { // teachers
					cc.anim.SetBool ("SitDown", false);
					cc.anim.SetBool ("Sleep", false);
					warp (cc, GameObject.Find("/WayPoint/teachers").transform.position);
					pause = false;
					SetActive (canvas, "Move", false);
				}
				if (b == 41) { // gym locker room
					cc.anim.SetBool ("SitDown", false);
					cc.anim.SetBool ("Sleep", false);
					warp (cc, GameObject.Find("/WayPoint/Gym1").transform.position);
					pause = false;
					SetActive (canvas, "Move", false);
				}
				if (b == 47) { // cafe
					cc.anim.SetBool ("SitDown", false);
					cc.anim.SetBool ("Sleep", false);
					warp (cc, GameObject.Find("/WayPoint/Cafe").transform.position);
					pause = false;
					SetActive (canvas, "Move", false);
				}
				if (b == 48) { // nurse
					cc.anim.SetBool ("SitDown", false);
					cc.anim.SetBool ("Sleep", false);
					warp (cc, GameObject.Find("/WayPoint/nurse4").transform.position);
					pause = false;
					SetActive (canvas, "Move", false);
				}
				if (b == 18) {
					SetActive (canvas, "Move", false);
					pause = false;
				}
				// The player's murder record is cleared before NextDay runs.
				if (b == 19) { // next day
					chcc [playerNo].clearMurderNo (playerNo);
					NextDay ();
					pause = false;
					SetActive (canvas, "Move", false);
				}
				if (b == 28) { // lunchTime
					lunchTime ();
					pause = false;
					SetActive (canvas, "Move", false);
				}
				if (b == 29) { // ClubTime
					ClubTime ();
					pause = false;
					SetActive (canvas, "Move", false);
				}
				if (b == 30) { // AfterSchool
					AfterSchool ();
					pause = false;
					SetActive (canvas, "Move", false);
				}
				if (b == 51) { // elev
					cc.anim.SetBool ("SitDown", false);
					cc.anim.SetBool ("Sleep", false);
					warp (cc, GameObject.Find ("liftStart").transform.position);
					pause = false;
					SetActive (canvas, "Move", false);
				}
				if (b == 50) { // Basket
					cc.anim.SetBool ("SitDown", false);
					cc.anim.SetBool ("Sleep", false);
					// The Basket, Tennis, Occult, GameClub and Cooking targets come from
					// main2.wayPoints at fixed indices rather than from scene lookups by name.
					warp (cc, main2.wayPoints[3].transform.position);
					pause = false;
					SetActive (canvas, "Move", false);
				}
				if (b == 56) { // Play
					cc.anim.SetBool ("SitDown", false);
					cc.anim.SetBool ("Sleep", false);
					warp (cc, GameObject.Find("WayPoint/Playground").transform.position);
					pause = false;
					SetActive (canvas, "Move", false);
				}
				if (b == 58) { // Tennis
					cc.anim.SetBool ("SitDown", false);
					cc.anim.SetBool ("Sleep", false);
					warp (cc, main2.wayPoints[0].transform.position);
					pause = false;
					SetActive (canvas, "Move", false);
				}
				if (b == 60) { // OCCult
					cc.anim.SetBool ("SitDown", false);
					cc.anim.SetBool ("Sleep", false);
					warp (cc, main2.wayPoints[4].transform.position);
					pause = false;
					SetActive (canvas, "Move", false);
				}
				if (b == 61) { // GameClub
					cc.anim.SetBool ("SitDown", false);
					cc.anim.SetBool ("Sleep", false);
					warp (cc, main2.wayPoints[13].transform.position);
					pause = false;
					SetActive (canvas, "Move", false);
				}
				if (b == 62) { // Cooking
					cc.anim.SetBool ("SitDown", false);
					cc.anim.SetBool ("Sleep", false);
					warp (cc, main2.wayPoints[14].transform.position);
					pause = false;
					SetActive (canvas, "Move", false);
				}
				// day is set to 5 before holiday() runs.
				if (b == 59) { // Holiday
					day = 5; // holiday
					holiday ();
					pause = false;
					SetActive (canvas, "Move", false);
				}
				if (b == 52) { // Sunny
					Sunny ();
					pause = false;
					SetActive (canvas, "Move", false);
				}
				if (b == 53) { // thunder
					ThunderStorm ();
					pause = false;
					SetActive (canvas, "Move", false);
				}
				if (b == 54) { // rain
					Rainny ();
					pause = false;
					SetActive (canvas, "Move", false);
				}
				// The weather objects are parented to the player so their particles follow them.
				// The previous whether1 and whether2 are destroyed first, so only one effect runs.
				// This button also clears snow through setSnow(0f) and sets whether to 0.
				if (b == 55) { // fine
					setSnow (0f);
					whether = 0;
					if (whether1)
						Destroy (whether1);
					if (whether2)
						Destroy (whether2);
					whether1 = Instantiate (Resources.Load ("Rain Storm Parent Mobile"), ch[playerNo].transform) as GameObject;
					RainInner= FindDeep2 (whether1, "RainInner").GetComponent<ParticleSystem> ();
					RainOuter= FindDeep2 (whether1, "RainOuter").GetComponent<ParticleSystem> ();
					RainInner.Play ();
					RainOuter.Play ();
					pause = false;
					SetActive (canvas, "Move", false);
				}
				// Snow sets whether to 1, reuses the rain particle fields for the snow systems,
				// and starts makeSnow alongside the particles.
				if (b == 57) { // snow
					whether = 1;
					if (whether1)
						Destroy (whether1);
					if (whether2)
						Destroy (whether2);
					whether1 = Instantiate (Resources.Load ("Snow Blizzard Parent Mobile"), ch[playerNo].transform) as GameObject;
					RainInner= FindDeep2 (whether1, "SnowInner").GetComponent<ParticleSystem> ();
					RainOuter= FindDeep2 (whether1, "SnowOuter").GetComponent<ParticleSystem> ();
					RainInner.Play ();
					RainOuter.Play ();
					StartCoroutine (makeSnow ());
					pause = false;
					SetActive (canvas, "Move", false);
				}
			}
		}
	}
}
