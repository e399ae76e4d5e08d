using iRobi.MODBUS;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
#if UNITY_ADS
using UnityEngine.Advertisements;
#endif
using System;


namespace Yandere
{
	public partial class Main : MonoBehaviour
	{
		int getItemNo(string name)
		{
			for (int a = 0; a < foods.Length;a++ ) {
				if (foods [a] == name) {
						return a;
				}
			}
			for (int a = 0; a < weapons.Length;a++ ) {
				if (weapons [a] == name) {
						return 100 + a;
				}
			}
			for (int a = 0; a < items.Length;a++ ) {
				if (items [a] == name) {
						return 200 + a;
				}
			}
			return -1;
		}
		public IEnumerator doFireWorks(int type,Vector3 pos)
		{
			float vol3 = 20;
			if (Main.chcc [0].isPoli || Main.chcc [0].isTargeted) {
				vol3 = 4;
			}
			if(type==20){
				doFireWorks("Effect1_Cracker19",pos);
			}else{
				GameObject obj= (GameObject)Instantiate(Resources.Load("Audio/Explode"),pos,Quaternion.identity);
				obj.name=obj.name.Replace("(Clone)","")+"-"+type;
				for (int i = 0; i < 12; i++) {
						doFireWorks("Effect1_"+(i+(type-1)*12+1), pos);
						if(i==0||i==6){
							GameObject.Find(obj.name).GetComponent<AudioSource>().volume=Common.mixvol(vol3);
						}
						yield return new WaitForSeconds(0.3f);
				}
			}
		}
		private void doFireWorks(string name,Vector3 pos)
		{
			GameObject t=(GameObject)Instantiate(Resources.Load("FireWorks/"+name),pos,Quaternion.identity);
			t.name=t.name.Replace("(Clone)","");
			Destroy(t,15);
		}

		public void webPosSendNow(string name)
		{
			string pValue=ch[2].transform.position.x.ToString("N1")+","+ch[2].transform.position.y.ToString("N1")+","+ch[2].transform.position.z.ToString("N1")+","+ch[2].transform.eulerAngles.y.ToString("N1")+
				","+chcc[2].sex+","+chcc[2].hairNo+","+chcc[2].cosNo+","+chcc[2].megane+","+chcc[2].isItemHave+","+chcc[2].speed.ToString("N1");
			webPosSend(name,pValue);
		}
        public void webChat(string name, string text)
		{
			StartCoroutine(
				HttpGet2("http://share-server.example/share.cgi?act=add&no=" + env1.chatRoomNo + 
					"&val=" + UnityEngine.WWW.EscapeURL(name) + "<>" + UnityEngine.WWW.EscapeURL(env1.uniqueStr+":"+text))
			);
        }
        public void webPosSend(string name, string pos)
		{
			StartCoroutine(
				HttpGet("http://share-server.example/share.cgi?act=pos&no=" + env1.chatRoomNo + 
					"&val=" + UnityEngine.WWW.EscapeURL(name+":"+env1.uniqueStr)  + "<>" + UnityEngine.WWW.EscapeURL(pos))
			);
        }
        public void webCmdSend(string myName, string targetName, string text)
		{
			StartCoroutine(
				HttpGet("http://share-server.example/share.cgi?act=set&val=" + UnityEngine.WWW.EscapeURL(myName+":"+env1.uniqueStr) + "<>" + UnityEngine.WWW.EscapeURL(targetName) + "<>" + UnityEngine.WWW.EscapeURL(text))
			);
        }
		public void webBuyKuji(string value)
		{
			StartCoroutine(
				HttpGetKuji("http://share-server.example/kuji.cgi?act=kuji&val=" + value)
			);
		}
		private void webGetKujiNumber()
		{
			StartCoroutine(
				HttpGetKuji2("http://share-server.example/kuji.cgi?act=kuji3")
			);
		}
		private void disable_weapon()
		{
			if(AMenu.is_review())
			{
				AMenu.mInstance.set_obj_disable("Items");
			}
		}
		[System.Serializable]
		public class envData
		{
			[SerializeField]
			public string uuid;
			public int axis;
			public bool BloodOK;
			public int ZombieSpawn;
			public int playCount;
			public float rotateSpeed;
			public float cameraSpeed;
			public float autoCameraSpeed;
			public int sex;
			public int hairNo;
			public bool rev;
			public int hairColor;
			public int megane;
			public int eyeColor;
			public int cosNo;
			public int clubNo;
			public bool Fps;
			public int zombieKillerCount;
			public int[] email;
			public int[] lockItem;
			public string userName;
			public float greenTimer;
			public bool BloodOK2;
			public bool autoTalk;
			public int quality;
			public bool autoCam;
			public bool shadow;
			public int polMax;
			public string chatUserName;
			public int chatRoomNo;
			public string uniqueStr;
			public int ghostMax;
			public string loverName;
			public bool chatOnOff;
			public int model;
			public float vol1;
			public float vol2;
			public bool outline;
			public int uniform;
			public int uniform2;
			public int cars;
			public float kujiTimer;
			public long kujiTimer2;
			public int hatNo;
			public int nekoMimi;
			public bool hairPsysics;
			public int studentMax;
			public int flyMode;
			public int fpsMode;
			public envData()
			{
				Guid guid = System.Guid.NewGuid();
				uuid = guid.ToString();
				ZombieSpawn=1;
				BloodOK=false;
				axis=0;
				playCount=0;
				rotateSpeed=1f;
				cameraSpeed=1f;
				autoCameraSpeed=0;
				BloodOK2=false;
				autoTalk=false;
				quality=0;
				autoCam=false;
				shadow=false;
				polMax=2;
				sex=0;
				hairNo=1;
				rev=false;
				hairColor=0;
				megane=0;
				eyeColor=0;
				cosNo=1;
				clubNo=0;
				Fps=false;
				zombieKillerCount=0;
				email =new int[maxPlayer];
				for (int a = 0; a < maxPlayer; a++) {
					email [a] = 0;
				}
				userName=string.Empty;
				greenTimer=0;
				lockItem=new int[100];
				for(int i=0;i<lockItem.Length;i++){
					lockItem [i] = 0;
				}
				chatUserName=string.Empty;
				chatRoomNo=0;
				ghostMax=5;
				uniqueStr=string.Empty;
				loverName=string.Empty;
				chatOnOff=false;
				model=0;
				vol1=1;
				vol2=1;
				outline=false;
				uniform=0;
				uniform2=0;
				cars=5;
				kujiTimer=0;
				kujiTimer2=0;
				hatNo=0;
				nekoMimi=0;
				hairPsysics=true;
				studentMax=-1;
				flyMode=0;
				fpsMode=0;
			}
		}
		[System.Serializable]
		public class missionData
		{
			[SerializeField]
			public int GP;
			public int[] locked;
			public missionData()
			{
				GP=50;
				locked=new int[50];
				for (int a = 0; a < 50; a++) {
					locked [a] = 0;
				}
			}
		}
		
		[System.Serializable]
		public class user
		{
			[SerializeField]
			public int day;
			public int ZombieSpawn;
			public bool noZombie;
			public int[] type;
			public int[] fname;
			public int[] lname;
			public float[] reputation;
			public bool[] isDead;
			public bool[] isExit;
			public int[] money;
			public float[] inteli;
			public int[] lover;
			public int sex;
			public int hairNo;
			public bool rev;
			public int hairColor;
			public int megane;
			public int eyeColor;
			public int cosNo;
			public int clubNo;
			public int model;
			public user()
			{
				day=0;
				ZombieSpawn=1;
				noZombie=false;
				type=new int[maxPlayer];
				fname=new int[maxPlayer];
				lname=new int[maxPlayer];
				reputation=new float[4900];
				isDead=new bool[maxPlayer];
				isExit=new bool[maxPlayer];
				money=new int[maxPlayer];
				inteli=new float[maxPlayer];
				lover=new int[maxPlayer];
				for (int a = 0; a < maxPlayer; a++) {
					lover [a] = -1;
				}
				sex=0;
				hairNo=1;
				rev=false;
				hairColor=0;
				megane=0;
				eyeColor=0;
				cosNo=1;
				clubNo=0;
				model=0;
			}
		}
		[System.Serializable]
		public class user2
		{
			[SerializeField]
			public int[] hatNo;
			public int[] nekoMimi;
			public user2()
			{
				hatNo=new int[maxPlayer];
				for (int a = 0; a < maxPlayer; a++) {
					hatNo[a]=0;
				}
				nekoMimi=new int[maxPlayer];
				for (int a = 0; a < maxPlayer; a++) {
					nekoMimi[a]=0;
				}
			}
		}

		public static IEnumerator jankenJudge(int jc1,int jc2,int no1,int no2)
		{
			int point = 0;
			yield return new WaitForSeconds (3f);
			bool win1 = (jc1 == 0 && jc2 == 1) || (jc1 == 1 && jc2 == 2) || (jc1 == 2 && jc2 == 0);
			bool win2 = (jc1 == 0 && jc2 == 2) || (jc1 == 1 && jc2 == 0) || (jc1 == 2 && jc2 == 1);
			if (win1) {
				Main.chcc [no1].jankenCombo++;
				point = 300 * Main.chcc [no1].jankenCombo;
			} else if (win2) {
				point = -Main.chcc [no1].jankenCombo * 100 - 100;
				Main.chcc [no1].jankenCombo = 0;
			}
			Character first = Main.chcc [no1];
			Character second = Main.chcc [no2];
			if (point > 0) {
				if (English) {
					if (first.jankenCombo >= 2) {
						first.showTalkText (first.jankenCombo + " Win!");
					} else {
						first.showTalkText ("Win!");
					}
					second.showTalkText ("Lost");
				} else {
					if (first.jankenCombo >= 2) {
						first.showTalkText (first.jankenCombo + "連勝!");
					} else {
						first.showTalkText ("勝ち!");
					}
					second.showTalkText ("負け");
				}
				first.anim.CrossFade ("idle", 0f);
				first.anim.SetTrigger ("Joy");
				second.anim.CrossFade ("idle", 0f);
				second.anim.SetTrigger ("Sad");
			} else if (point < 0) {
				if (English) {
					second.showTalkText ("Win!");
					first.showTalkText ("Lost");
				} else {
					second.showTalkText ("勝ち!");
					first.showTalkText ("負け");
				}
				second.anim.CrossFade ("idle", 0f);
				second.anim.SetTrigger ("Joy");
				first.anim.CrossFade ("idle", 0f);
				first.anim.SetTrigger ("Sad");
			} else {
				string draw = English ? "Draw" : "あいこ";
				second.showTalkText (draw);
				first.showTalkText (draw);
			}
			if (point != 0) {
				first.pointText (point.ToString (), point < 0 ? Color.red : Color.yellow);
				first.money += point;
				second.pointText (point.ToString (), point > 0 ? Color.red : Color.yellow);
				second.money -= point;
			}
		}

		private IEnumerator ChatUpdateNow()
		{
			WWW data;
			string str;
			DateTime baseTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
			long timer = (long)(DateTime.Now - baseTime).TotalSeconds;
			str="";
			data = new WWW("http://share-server.example/yandere2.php?act=chatOut&userName="+UnityEngine.WWW.EscapeURL(env1.chatUserName)+"&timer="+(timer-60)+"&roomNo="+env1.chatRoomNo+"&uuid="+env1.uuid);
			float requestTime = Time.time;
			while (false == data.isDone) {
				if(Time.time - requestTime < 3){
					yield return null;
				}else{
					Debug.LogWarning("TimeOut");
					break;
				}
			}
			if (data.error != null) {
				str="";
			} else {
				str=data.text.Replace("~","-");
				string[] ret=data.text.Split('\t');
				for(int i=0;i<ret.Length;i++){
					if (ret [i] != "") {
						qq.Add (ret [i].Split ('^'));
					}
				}
				yield return new WaitForSeconds (3f);
				if (qq.Count > 0) {
					for(int i=0;i<qq.Count;i++){
						if (qq[i].Length > 4) {
							chatToChat(qq[i][3],qq[i][4],qq[i][1]);
						}
					}
					qq.Clear ();
				}
			}
		}
		IEnumerator CmdUnsetUpdateNow(string text)
		{
			WWW data;
			string str;
			float timeout=3;
			DateTime baseTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
			long timer = (long)(DateTime.Now - baseTime).TotalSeconds;
			str="";
			data = new WWW("http://share-server.example/share.cgi?val="+UnityEngine.WWW.EscapeURL(env1.userName+":"+env1.uuid)+"&act=unset&text="+text);
			float requestTime = Time.time;
			while (false == data.isDone) {
				if(Time.time - requestTime < timeout){
					yield return null;
				}else{
					Debug.LogWarning("TimeOut");
					break;
				}
			}
			if (data.error != null) {
				yield return null;
			} else {
				yield return null;
			}
		}

		private IEnumerator ChatUpdate()
		{
			WWW data;
			string str;
			float timeout=3;
			DateTime baseTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
			long timer = (long)(DateTime.Now - baseTime).TotalSeconds;
			str="";
			if(env1.chatRoomNo!=0){
				data = new WWW("http://share-server.example/yandere2.php?act=chatOut&userName="+UnityEngine.WWW.EscapeURL(env1.chatUserName)+
					"&timer="+(timer-60)+"&roomNo="+env1.chatRoomNo+"&uuid="+env1.uuid);
				float requestTime = Time.time;
				while (false == data.isDone) {
					if(Time.time - requestTime < timeout){
						yield return null;
					}else{
						Debug.LogWarning("TimeOut");
						break;
					}
				}
				if (data.error != null) {
					str="";
				} else {
					str=data.text.Replace("~","-");
					if(data.text==""){
					}else{
						string [] ret=data.text.Split('\t');
						for(int i=0;i<ret.Length;i++){
							if (ret [i] != "") {
								qq.Add (ret [i].Split ('^'));
							}
						}
					}
				}
			}
		}
		private IEnumerator UserUpdate()
		{
			while(true){
				yield return new WaitForSeconds (15f);
				CommentOutUserDataUpdate ();
				yield return new WaitForSeconds (15f);
				CommentOutUserDataExit ();
			}
		}
		IEnumerator CmdUpdate()
		{
			WWW data;
			string str;
			float timeout=3;
			DateTime baseTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
			long timer = (long)(DateTime.Now - baseTime).TotalSeconds;
			str="";
			if(env1.chatRoomNo!=0){
				data = new WWW("http://share-server.example/share.cgi?val="+UnityEngine.WWW.EscapeURL(env1.userName+":"+env1.uuid)+"&act=chk");
				float requestTime = Time.time;
				while (false == data.isDone) {
					if(Time.time - requestTime < timeout){
						yield return null;
					}else{
						Debug.LogWarning("TimeOut");
						break;
					}
				}
				if (data.error != null) {
					str="";
				} else {
					str=data.text.Replace("~","-");
					if(data.text==""){
					}else{
						string [] ret=data.text.Split('\t');
						for(int i=0;i<ret.Length;i++){
							if (ret [i] != "") {
								string[] rets=ret[i].Split ('^');
								if (rets.Length > 5) {
									int itemNo;
									float posX, posY, posZ;
									if (rets.Length < 7 || !int.TryParse(rets[3], out itemNo) || !float.TryParse(rets[4], out posX) || !float.TryParse(rets[5], out posY) || !float.TryParse(rets[6], out posZ)) {
										continue;
									}
									Vector3 pos=Vector3.zero;
									pos.x=posX;
									pos.y=posY+10;
									pos.z=posZ;
									bool check2=false;
									for(int chi=0;chi<Character.itemObj.Count;chi++){
												if(chi!=itemNo)continue;
												Character.itemObj [chi].transform.position = pos;
												Character.itemObj [chi].SetActive (true);
												check2 = true;
												GameObject.Find ("マトリックス").GetComponent<Matrix> ().addMatrix (0, 1);
											}
									if (check2) {
										Vector3 pos2=Vector3.zero;
										pos2.x=pos.x;
										pos2.z=pos.z+1;
										pos2.y=0f;
										Main.chcc[0].enemyCheckKun(9,pos2,Vector3.zero);
									}
									if (rets.Length < 8) {
										continue;
									}
									string[] sendSplit=rets[7].Split (',');
									int chNo=chcc.FindIndex (p => p.userName == sendSplit[0]);
									if (chNo != -1 && sendSplit.Length > 2) {
										if(itemNo>=0&&itemNo<Matrix.menu.Length){
											if (chcc [0].money >= Matrix.menu [itemNo]._price * (Matrix.mulMoneyNo + 1)) {
												chcc[chNo].showTalkTextFromServer(sendSplit[2],false);
											} else {
												chcc[chNo].showTalkTextFromServer("注文が尚早なようだ…\n（所持金が足りません。出直しましょう）",false);
											}
										}
									}
								} else if (rets.Length > 2) {
									switch(rets[2]){
									case "-7":
										if(Application.loadedLevelName=="IntroScene"){
											FindObjectOfType<IntroScene>().webCmdSend("-7",FindObjectOfType<IntroScene>().myId,FindObjectOfType<IntroScene>().sendId);
											FindObjectOfType<IntroScene>().webCmdSend("-8",FindObjectOfType<IntroScene>().myId,FindObjectOfType<IntroScene>().wId);
										}
										break;
									case "-8":
										if(Application.loadedLevelName=="IntroScene"){
											FindObjectOfType<IntroScene>().webUnset();
											FindObjectOfType<IntroScene>().webUnsetCmd=true;
										}
										break;
									case "999B":
										if(Application.loadedLevelName=="IntroScene"){
											FindObjectOfType<IntroScene>().webUnset();
											StartCoroutine (FindObjectOfType<IntroScene>().killChs());
										}
										break;
									case "-2":
										if (Application.loadedLevelName == "IntroScene") {
											GameObject.Find ("Type1/Chs/0/0/Rethink").SetActive (true);
										} else {
											Application.LoadLevel ("IntroScene");
										}
											break;
									case "0011":
										if (rets.Length > 8) {
											shareAttack (rets [4] + "," + rets [7] + "," + rets [8]);
										}
										break;
									case "0013":
										int timer2;
										int timer3;
										if (rets.Length < 11 || !int.TryParse (rets [9], out timer2) || !int.TryParse (rets [10], out timer3)) {
											break;
										}
										Character cha = getCh (rets [6]);
										if (cha != null) {
											cha.webCalled = true;
											if (timer3 > 0) {
												cha.webCallkun = timer3;
											} else {
												cha.webCallkun = 0;
											}
											if (rets [5] == "0") {
												cha.webCallState = "0";
												cha.webTargetId = cha.id;
												chcc [2].showTalkText ("……");
												cha.anim.SetTrigger ("Shopping");
											} else if (rets [5] == "1") {
												if (cha.isDemon) {
													cha.webCallState = "1";
													cha.webTargetId=cha.id;

													chcc [2].showTalkText ("助けてくれ");
													cha.anim.SetTrigger ("Shopping");
												} else {
													cha.webCallState = "2";
													cha.webTargetId = cha.id;
													chcc [2].showTalkText ("自分で片付けろ");
													cha.anim.SetTrigger ("Shopping");
												}
											} else if (rets [5] == "3") {
												Character target = getCh (rets [7]);
												if (target != null) {
													if (target.webCallkun == 0) {
														if (target.isTargeted || target.enemyID == 31) {
															cha.webCallState = "4";
															cha.webTargetId = target.id;

															chcc [2].showTalkText ("手伝ってやろう");
															cha.anim.SetTrigger ("Shopping");
														} else if (target.isDemon) {
															cha.webCallState = "1";
															cha.webTargetId=cha.id;

															chcc [2].showTalkText ("助けてくれ");
															cha.anim.SetTrigger ("Shopping");
														}
													} else {
														cha.webCallState = "3";
														cha.webTargetId = cha.id;

														chcc [2].showTalkText ("待ってろ");
														cha.anim.SetTrigger ("Shopping");
													}
												}
											}
										}
										break;
									case "0012":
										Character cha2 = rets.Length > 6 ? getCh (rets [6]) : null;
										
										if (cha2 != null) {
											if (rets [5] == "0") {
												cha2.webCallState = "0";
												if (!cha2.isCalled) {
													cha2.isCalled = true;
													cha2.doOriginalTask ();
													Main.chcc [2].originalTask.Remove (cha2.originalTask2);
													cha2.originalTask2 = new OriginalTask2 ();
												}

												chcc [2].showTalkText (Main.fnames [cha2.fname] + Main.lnames [cha2.lname] + "を要請\nただし二回は呼び出せませんでした");
												cha2.anim.SetTrigger ("Shopping");
											} else if (rets [5] == "1") {
												cha2.webCallState = "1";
												if (!cha2.isCalled) {
													cha2.isCalled = true;
													cha2.doOriginalTask ();
													Main.chcc [2].originalTask.Remove (cha2.originalTask2);
													cha2.originalTask2 = new OriginalTask2 ();
												}
												cha2.speed *= 2;
												cha2.isDaihyo = true;

												chcc [2].showTalkText (Main.fnames [cha2.fname] + Main.lnames [cha2.lname] + "を要請\n確かに代表なら！");
												cha2.anim.SetTrigger ("Shopping");
											} else if (rets [5] == "2") {
												Character cha3 = rets.Length > 7 ? getCh (rets [7]) : null;
												if (cha3 != null) {
													cha2.webCallState = "2";
													if (!cha2.isCalled) {
														cha2.isCalled = true;
														cha2.doOriginalTask ();
														Main.chcc [2].originalTask.Remove (cha2.originalTask2);
														cha2.originalTask2 = new OriginalTask2 ();
													}

													chcc [2].showTalkText (Main.fnames [cha2.fname] + Main.lnames [cha2.lname] + "を要請\n" + Main.fnames [cha3.fname] + Main.lnames [cha3.lname] + "を追跡する");
													cha2.anim.SetTrigger ("Shopping");

												} else {
													cha2.webCallState = "2";
													chcc [2].showTalkText (Main.fnames [cha2.fname] + Main.lnames [cha2.lname] + "を要請\n誤りながら存在しない人物を追跡する");
													cha2.anim.SetTrigger ("Shopping");
												}
											} else if (rets [5] == "19") {
												cha2.webCallState = "1";
												if (!cha2.isCalled) {
													cha2.isCalled = true;
													cha2.doOriginalTask ();
													Main.chcc [2].originalTask.Remove (cha2.originalTask2);
													cha2.originalTask2 = new OriginalTask2 ();
												}
												cha2.speed *= 0.75f;
												cha2.isDaihyo = true;

												chcc [2].showTalkText (Main.fnames [cha2.fname] + Main.lnames [cha2.lname] + "を要請\nマイペースだが助けに来てくれるだろう");
												cha2.anim.SetTrigger ("Shopping");
											} else {
												cha2.webCallState = "0";
												if (!cha2.isCalled) {
													cha2.isCalled = true;
													cha2.doOriginalTask ();
													Main.chcc [2].originalTask.Remove (cha2.originalTask2);
													cha2.originalTask2 = new OriginalTask2 ();
												}

												chcc [2].showTalkText (Main.fnames [cha2.fname] + Main.lnames [cha2.lname] + "を要請\n殺意がなければ正しく任務に取り組んでくれるだろう");
												cha2.anim.SetTrigger ("Shopping");
											}
										}
										break;
									}
									GameObject.Find ("マトリックス").GetComponent<Matrix> ().addMatrix (0, 1);
								}
							}
						}
					}
				}
			}
		}

		private IEnumerator HttpGetKuji(string url)
		{
			Debug.Log (url);
			var www = new UnityEngine.WWW(url);
			yield return StartCoroutine(CheckTimeOut(www, 5.0f));
			if (www.error == null) {
				kujiRet = www.text;
				if (English) {
					if (kujiRet == "upper") {
						kujiRet = "这个答案\n优于\n" + kujiNumber;
						chcc [2].money -= 500;
					} else if (kujiRet == "lower") {
						kujiRet = "这个答案 \n 不如 \n" + kujiNumber;
						chcc [2].money -= 500;
					} else if (kujiRet == "好\0\0\0") {
						kujiRet = "正确!\n奖励是 $" + (20 + kujiPrize);
						chcc [2].money += 2000 + kujiPrize * 100;
						chcc [reimuNo].anim.SetTrigger ("Joy");
					} else {
						kujiRet = "失败了";
					}
				} else {
					if (kujiRet == "upper") {
						kujiRet = "正解は\n" + kujiNumber + "より\nもっと上よ";
						chcc [2].money -= 500;
					} else if (kujiRet == "lower") {
						kujiRet = "正解は\n" + kujiNumber + "より\nもっと下よ";
						chcc [2].money -= 500;
					} else if (kujiRet == "好\0\0\0") {
						kujiRet = "正解！\n賞金" + (2000 + kujiPrize * 100) + "円\nおめでとう";
						chcc [2].money += 2000 + kujiPrize * 100;
						chcc [reimuNo].anim.SetTrigger ("Joy");
					} else {
						kujiRet = "失敗";
					}
				}
				chcc [reimuNo].showTalkText(kujiRet);
				DateTime baseTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
				long timer = (long)(DateTime.Now - baseTime).TotalSeconds;
				env1.kujiTimer2 = timer+3600;
				envSave ();
				yield return new WaitForSeconds (3);
				chcc [2].wait = false;
				chcc [2].isKuji = false;
				yield return new WaitForSeconds (5);
				chcc [reimuNo].wait = false;
				chcc [reimuNo].isKuji = false;
				Debug.Log("webApi success:"+www.text);
			} else {
				Debug.Log("webApi error:"+www.error);
			}
		}
		private IEnumerator HttpGetKuji2(string url)
		{
			var www = new UnityEngine.WWW(url);
			yield return StartCoroutine(CheckTimeOut(www, 5.0f));
			if (www.error == null) {
				int ret;
				if (int.TryParse(www.text,out ret)) {
					kujiNumber = ret;
					Debug.Log("webGetKujiNumber:"+kujiNumber);
				} else {
					Debug.LogError("webGetKujiNumber error:" + www.error);
				}
			} else {
				Debug.LogError("webGetKujiNumber error:" + www.error);
			}
		}
		private IEnumerator HttpGet(string url)
		{
			var www = new UnityEngine.WWW(url);
			yield return StartCoroutine(CheckTimeOut(www, 5.0f));
			if (www.error == null) {
				string[]strs = www.text.Replace("\r\n","\n").Split('\n');
				// act=pos answers the room's other players, one "name:uniqueStr<>x,y,z,rotY,sex,hairNo,cosNo,megane,isItemHave,speed" a line: each is shown by a ghost.
				for (int i = 0; i < strs.Length && i < netGhost.Length; i++) {
					string[] v = strs[i].Split(new[] { "<>" }, StringSplitOptions.None);
					if (v.Length < 2 || netGhost[i] == null) continue;
					string[] p = v[1].Split(',');
					netGhost[i].transform.position = new Vector3(float.Parse(p[0]), float.Parse(p[1]), float.Parse(p[2]));
					netGhost[i].transform.rotation = Quaternion.Euler(0f, float.Parse(p[3]), 0f);
					netGhostName[i].text = netGhostName2[i].text = v[0].Split(':')[0];
					netGhostIsItemHave[i] = int.Parse(p[8]);
				}
			} else {
				Debug.Log("webApi error:"+www.error);
			}
		}
		private IEnumerator HttpGet2(string url)
		{
			var www = new UnityEngine.WWW(url);
			yield return StartCoroutine(CheckTimeOut(www, 5.0f));
			if (www.error == null) {
			} else {
				Debug.Log("webApi error:"+www.error);
			}
		}
		
		public void webApi(string act, string key, string value) {
		}
		public void webApiSet(string key,string value) {
		}

		public void webApiInc(string key, int value) {
		}

		public void webApiGet(string key) {
		}
		private IEnumerator CheckTimeOut(WWW www, float timeout) {
			float requestTime = Time.time;
			while (false == www.isDone) {
				if(Time.time - requestTime < timeout){
					yield return null;
				}else{
					Debug.LogWarning("TimeOut");
					while(!www.isDone){
						yield return null;
					}
					break;
				}
			}
		}
	}
}
