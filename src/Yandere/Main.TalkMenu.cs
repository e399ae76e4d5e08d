/*
 * Handles one button press in the talk window while the player's character talks to another
 * character. The button number picks a branch that plays a sound or animation, shows a speech
 * line, and changes state on both characters in chcc: the player at playerNo and the partner at
 * the player's talkingNo. Buttons 9 to 11 play rock-paper-scissors through jankenPose and the
 * jankenResult coroutine. The other buttons end the talk, praise or insult, ask for contact, join
 * or leave a club, kiss, hug, confess, or sell or give the held item. Scores reach the partner
 * through sendEval or sendEval0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace Yandere{
public partial class Main : MonoBehaviour {
	//communicate*****************************************************************
	void talkWindowButtonClick(int b){
		talkWindow.SetActive(false);
		// The partner is whoever the player is currently talking to; item is read once here, so
		// later branches test the object the player held when the button was pressed.
		int friendNo=chcc[playerNo].talkingNo;
		GameObject item=chcc[playerNo].holdItem;
		int jn=0;
		// The partner's hand is chosen before the player's hand is shown, and the result is passed
		// to jankenResult as jn. The player's hand is passed as 0 for button 9, 1 for button 11
		// and 2 for button 10.
		if (b>=9 && b<=11){
			jn=jankenPose(friendNo);
		}
		if (b==9){
			chcc[playerNo].anim.CrossFade("JankenGu",0f);
			if (English)chcc[playerNo].showTalkText("石头");
			else chcc[playerNo].showTalkText("グー");
			StartCoroutine(jankenResult(playerNo,0,friendNo,jn));
		}else if (b==11){
			chcc[playerNo].anim.CrossFade("JankenChoki",0f);
			if (English)chcc[playerNo].showTalkText("剪刀");
			else chcc[playerNo].showTalkText("チョキ");
			StartCoroutine(jankenResult(playerNo,1,friendNo,jn));
		}else if (b==10){
			chcc[playerNo].anim.CrossFade("JankenPa",0f);
			if (English)chcc[playerNo].showTalkText("布");
			else chcc[playerNo].showTalkText("パー");
			StartCoroutine(jankenResult(playerNo,2,friendNo,jn));
		}

		// Ends the conversation: both characters' lastCommunicateNo is cleared to -1, and the
		// partner gets timer2 of 5 seconds while the player's is zeroed.
		if (b==8){
			chcc[playerNo].playSound(se22);
			PanelImage.enabled=false;
			chcc[friendNo].lastCommunicateNo=-1;
			chcc[friendNo].timer2=5.0f;
			chcc[playerNo].lastCommunicateNo=-1;
			chcc[playerNo].timer2=0;
			chcc[playerNo].stopTaklingEachOther();
			talkWindow.SetActive(false);
			chcc[friendNo].talkTimer=1.0f;
//会話終了
		}else if (b==1){//あなたは優しい
			chcc[playerNo].playSound(se22);
			if (chcc[playerNo].sex==0){
				if (English)chcc[playerNo].showTalkText(chcc[playerNo].good2E[UnityEngine.Random.Range(0,chcc[playerNo].good2E.Length)]);
				else chcc[playerNo].showTalkText(chcc[playerNo].good2[UnityEngine.Random.Range(0,chcc[playerNo].good2.Length)]);
			}else{
				if (English)chcc[playerNo].showTalkText(chcc[playerNo].good2E[UnityEngine.Random.Range(0,chcc[playerNo].good2E.Length)]);
				else chcc[playerNo].showTalkText(chcc[playerNo].b_good2[UnityEngine.Random.Range(0,chcc[playerNo].b_good2.Length)]);
			}
			SetMissionComplete(2);
			// The int overload of Random.Range excludes its upper bound, so praise gives an
			// evaluation from 15 to 34. The insult below gives 5 to 14, sent as a negative value.
			float eval=UnityEngine.Random.Range(15,35);
			chcc[friendNo].sendEval(playerNo,eval);
			PanelImage.enabled=false;
			chcc[playerNo].isCommunicate=false;
		}else if (b==2){//あなたは冷たいんだよ
			chcc[playerNo].playSound(se22);
			if (chcc[playerNo].sex==0){
				if (English)chcc[playerNo].showTalkText(chcc[playerNo].bad2E[UnityEngine.Random.Range(0,chcc[playerNo].bad2E.Length)]);
				else chcc[playerNo].showTalkText(chcc[playerNo].bad2[UnityEngine.Random.Range(0,chcc[playerNo].bad2.Length)]);
			}else{
				if (English)chcc[playerNo].showTalkText(chcc[playerNo].bad2E[UnityEngine.Random.Range(0,chcc[playerNo].bad2E.Length)]);
				else chcc[playerNo].showTalkText(chcc[playerNo].b_bad2[UnityEngine.Random.Range(0,chcc[playerNo].b_bad2.Length)]);
			}
			float eval=UnityEngine.Random.Range(5,15);
			chcc[friendNo].sendEval(playerNo,-eval);
			PanelImage.enabled=false;
			chcc[playerNo].isCommunicate=false;
//評価
		}else if (b==6){//馴染みたい
			chcc[playerNo].playSound(se22);
			PanelImage.enabled=false;
			// The request runs as a coroutine on the player's own component, so its progress is
			// tied to that character object, not to Main.
			chcc[playerNo].StartCoroutine(chcc[playerNo].GetEmail(friendNo));
		}else if (b==5){//この部に入る
			chcc[playerNo].playSound(se22);
			// clubNo stays 0 when the partner leads no club. A player whose clubNo is already 0
			// then takes the leave branch, which sets it to 0 again. A partner whose clubNo is 100
			// maps to club 102. Otherwise leaders[1..9] is searched, and if several entries match,
			// the last one wins.
			int clubNo= 0;
			if (chcc[friendNo].clubNo==100){
				clubNo=102;
			}else{
				if (leaders[1]==friendNo) clubNo= 1;
				if (leaders[2]==friendNo) clubNo= 2;
				if (leaders[3]==friendNo) clubNo= 3;
				if (leaders[4]==friendNo) clubNo= 4;
				if (leaders[5]==friendNo) clubNo= 5;
				if (leaders[6]==friendNo) clubNo= 6;
				if (leaders[7]==friendNo) clubNo= 7;
				if (leaders[8]==friendNo) clubNo= 8;
				if (leaders[9]==friendNo) clubNo= 9;
			}
			PanelImage.enabled=false;
			if (clubNo==102){
				// Pressing the button toggles membership: if the player is already in that club
				// they leave, otherwise they join and mission 16 is completed.
				if (chcc[playerNo].clubNo==clubNo){
					if (English)chcc[friendNo].showTalkText("再见");
					else chcc[friendNo].showTalkText("じゃあね");
					if (English)chcc[playerNo].showMessage(getName(playerNo)+ " 退出理事会");
					else chcc[playerNo].showMessage(getName(playerNo)+ "は生徒会を退会した");
					chcc[playerNo].clubNo=0;
					chcc[playerNo].isArmBand=false;
					// Leaving only hides the armband renderer; the instantiated object stays on
					// the arm.
					chcc[playerNo].armBand.enabled=false;
				}else{
					SetMissionComplete(16);
					chcc[playerNo].clubNo=clubNo;
					if (English)chcc[friendNo].showTalkText("欢迎!");
					else chcc[friendNo].showTalkText("歓迎する");

					if (English)chcc[playerNo].showMessage(getName(playerNo)+ " 加入理事会");
					else chcc[playerNo].showMessage(getName(playerNo)+ "は生徒会に入会した");
					chcc[playerNo].isArmBand=true;
					// The armband prefab is loaded from Resources and parented under the LeftArm
					// bone of ch[2], with a fixed local offset and rotation. The "(Clone)" suffix
					// is stripped so the object keeps the prefab's name.
					Transform LeftArm=FindDeep(ch[2],"LeftArm").transform;
					GameObject instantArmBand = (GameObject)Instantiate(Resources.Load("Yandere/ArmBand"),Vector3.zero,Quaternion.identity,LeftArm);
					instantArmBand.name = instantArmBand.name.Replace("(Clone)", string.Empty);
					instantArmBand.transform.localPosition=new Vector3(-0.08f,-0.008f,0.003f);
					instantArmBand.transform.localRotation=Quaternion.Euler(-85.36f,194.9f,73.9f);
					chcc[playerNo].armBand=instantArmBand.GetComponent<MeshRenderer>();
					chcc[playerNo].armBand.enabled=true;
					chcc[playerNo].armBand.sharedMaterial=armBands[3];
				}
			}else{
				if (chcc[playerNo].clubNo==clubNo){
					if (English)chcc[friendNo].showTalkText("再见");
					else chcc[friendNo].showTalkText("じゃあね");
					if (English)chcc[playerNo].showMessage(getName(playerNo)+" 退出 "+chcc[playerNo].clubNameE[chcc[playerNo].clubNo]+" 俱乐部");
					else chcc[playerNo].showMessage(getName(playerNo)+"は"+chcc[playerNo].clubNameJ[chcc[playerNo].clubNo]+"部を退部した");
					chcc[playerNo].clubNo=0;
				}else{
					SetMissionComplete(16);
					chcc[playerNo].clubNo=clubNo;
					if (English)chcc[friendNo].showTalkText("欢迎!");
					else chcc[friendNo].showTalkText("歓迎する");

					if (English)chcc[playerNo].showMessage(getName(playerNo)+ " 已加入 "+chcc[playerNo].clubNameE[chcc[playerNo].clubNo]+" 俱乐部");
					else chcc[playerNo].showMessage(getName(playerNo)+"は"+chcc[playerNo].clubNameJ[chcc[playerNo].clubNo]+"部に入部した");
				}
			}
			chcc[friendNo].anim.SetTrigger("Greet2");
			chcc[playerNo].anim.SetTrigger("Greet");
			// Club membership changes are saved right away, after both characters play greeting
			// animations.
			envSave();
			chcc[playerNo].isCommunicate=false;
		}else if (b==4){//キス
			chcc[playerNo].playSound(se22);
			// Random.Range(0,10000)<1000 gives a 10% chance of refusal. A refusal sets a short
			// 15-second kissTimer and ends the talk; otherwise kissTimer is set to 240 and the
			// kiss coroutine starts on the player.
			if (UnityEngine.Random.Range(0,10000)<1000){
				if (chcc[friendNo].sex==1) {if (English)chcc[friendNo].showTalkText("吻\n就一会");else chcc[friendNo].showTalkText("ちょっと待ってろ");}
				else {if (English)chcc[friendNo].showTalkText("吻\n就一会");else chcc[friendNo].showTalkText("えー\nちょっと待ってよ");}
				chcc[friendNo].kissTimer=15f;
				PanelImage.enabled=false;
				chcc[friendNo].lastCommunicateNo=-1;
				chcc[friendNo].timer2=0f;
				chcc[playerNo].stopTaklingEachOther();
			}else{
				chcc[friendNo].kissTimer=240;
				PanelImage.enabled=false;
				chcc[playerNo].StartCoroutine(chcc[playerNo].kiss(friendNo));
			}
		}else if (b==12){//ハグ
			chcc[playerNo].playSound(se22);
			// Same 10% refusal and timers as the kiss branch, but a success starts the hug
			// coroutine.
			if (UnityEngine.Random.Range(0,10000)<1000){
				if (chcc[friendNo].sex==1) {if (English)chcc[friendNo].showTalkText("吻\n就一会");else chcc[friendNo].showTalkText("ちょっと待ってろ");}
				else {if (English)chcc[friendNo].showTalkText("吻\n就一会");else chcc[friendNo].showTalkText("えー\nちょっと待ってよ");}
				chcc[friendNo].kissTimer=15f;
				PanelImage.enabled=false;
				chcc[friendNo].lastCommunicateNo=-1;
				chcc[friendNo].timer2=0f;
				chcc[playerNo].stopTaklingEachOther();
			}else{
				chcc[friendNo].kissTimer=240;
				PanelImage.enabled=false;
				chcc[playerNo].StartCoroutine(chcc[playerNo].hug(friendNo));
			}
		}else if (b==7){//告白
			chcc[playerNo].playSound(se22);
			chcc[friendNo].kissTimer=240;
			PanelImage.enabled=false;
			chcc[playerNo].StartCoroutine(chcc[playerNo].LoveYou(friendNo));
//アイテム***
		}else if (b==3 && chcc[friendNo].type==2 && item!=null){//売る
			chcc[playerNo].playSound(se11);
			// The price defaults to 50; only Tuna and Cauldron raise it to 100. Other names keep
			// 50.
			int itemPrice=50;
			if (item.name=="Shark") itemPrice=50;
			if (item.name=="Tuna") itemPrice=100;
			if (item.name=="Orca") itemPrice=50;
			if (item.name=="Dolphin") itemPrice=50;
			if (item.name=="Turtle") itemPrice=50;
			if (item.name=="Cauldron") itemPrice=100;
			if (item.name=="Pumpkin") itemPrice=50;

			// Money moves from the partner to the player, and the held item is destroyed, not
			// handed over.
			if (chcc[friendNo].money>=itemPrice){
				chcc[playerNo].money+=itemPrice;
				if (English)chcc[playerNo].pointText("+$"+ (itemPrice / 100) +"",Color.yellow);
				else chcc[playerNo].pointText("+"+itemPrice+"円",Color.yellow);
				Destroy(chcc[playerNo].holdItem);
				chcc[playerNo].holdItem=null;
				chcc[playerNo].isItemHave=-1;
				chcc[friendNo].anim.SetTrigger("Greet");
				chcc[friendNo].money-=itemPrice;

				chcc[friendNo].LookAtNow(playerNo);
				if (English)chcc[friendNo].showTalkText("谢谢你！\n我买下了它");
				else chcc[friendNo].showTalkText("ありがとう\n買い取った");
				PanelImage.enabled=false;
				chcc[playerNo].isCommunicate=false;
				return ;
			}
		}else if (b==3 && item!=null && chcc[friendNo].holdItem==null){//あげる
			chcc[playerNo].playSound(se22);
			// A partner with negative reputation toward the player refuses the gift and the method
			// returns at once, skipping the shared cleanup at the end.
			if (chcc[friendNo].reputation[playerNo]<0){
				if (English)chcc[friendNo].showTalkText("不是给我的");
				else chcc[friendNo].showTalkText("いらない");
				return ;
			}
			// Bombs and mines are armed by setting trigger before the handover.
			if (item.name=="TimeBomb" || item.name=="BigTimeBomb"){
				item.GetComponent<TimeBomb>().trigger = true;
			}
			if (item.name=="Mine" || item.name=="BigMine"){
				item.GetComponent<Mime>().trigger = true;
			}
			
			// Each accessory check hands the item over only if the partner's matching slot is 0.
			// If the slot is taken, the item falls through and is held in the right hand like any
			// other gift.
			if (item && isNekoMimi(item.name) && chcc[friendNo].nekoMimi==0){
				chcc[friendNo].AcceEquip(item);
				chcc[friendNo].nekoMimi=nekoMimiNo(item.name);
				chcc[playerNo].holdItem=null;
				chcc[playerNo].isItemHave=-1;
				float eval=UnityEngine.Random.Range(15,35);
				chcc[friendNo].sendEval0(playerNo,eval);
				PanelImage.enabled=false;
				chcc[playerNo].isCommunicate=false;
				return;
			}
			if (item && isHat(item.name) && chcc[friendNo].hatNo==0){
				chcc[friendNo].AcceEquip(item);
				chcc[friendNo].hatNo=hatNo(item.name);
				chcc[playerNo].holdItem=null;
				chcc[playerNo].isItemHave=-1;
				float eval=UnityEngine.Random.Range(15,35);
				chcc[friendNo].sendEval0(playerNo,eval);
				PanelImage.enabled=false;
				chcc[playerNo].isCommunicate=false;
				return;
			}
			if (item && item.name=="scarf"){
				chcc[friendNo].AcceEquip(item);
				chcc[playerNo].holdItem=null;
				chcc[playerNo].isItemHave=-1;
				float eval=UnityEngine.Random.Range(15,35);
				chcc[friendNo].sendEval0(playerNo,eval);
				PanelImage.enabled=false;
				chcc[playerNo].isCommunicate=false;
				return;
			}
			if (item){
				// Cat, Bunny and Bear are equipped on the torso, not held in the hand.
				if (item.name=="Cat" || item.name=="Bunny" || item.name=="Bear" ){
					chcc[friendNo].itemEquipTorso(item);
					chcc[playerNo].holdItem=null;
					chcc[playerNo].isItemHave=-1;
					float eval=UnityEngine.Random.Range(15,35);
					chcc[friendNo].sendEval0(playerNo,eval);
					PanelImage.enabled=false;
					chcc[playerNo].isCommunicate=false;
					return;
				}
			}


			// isItemHave is copied from the player before the player's copy is reset to -1 in
			// later branches; swapping that order would give the partner -1.
			chcc[friendNo].holdItem=item;
			chcc[friendNo].itemEquipRightHand(chcc[friendNo].holdItem);
			chcc[friendNo].isItemHave=chcc[playerNo].isItemHave;

			// A requested food, where foods[wantAny] equals the item name, gives an even
			// evaluation from 40 to 98 (Random.Range(20,50) times 2) and clears the request. choco
			// gives the same range below.
			if (chcc[friendNo].wantAny!=-1 && foods[chcc[friendNo].wantAny]==item.name){
				if (English)chcc[friendNo].showTalkText("谢谢你！\n我相信你");
				else chcc[friendNo].showTalkText("ありがとう\n信じてたよ");
				float eval=UnityEngine.Random.Range(20,50)*2;
				chcc[friendNo].sendEval0(playerNo,eval);
				chcc[friendNo].wantAny=-1;
				chcc[playerNo].holdItem=null;
				chcc[playerNo].isItemHave=-1;
				PanelImage.enabled=false;
				chcc[playerNo].isCommunicate=false;
				return ;
			}
			if (item.name=="choco"){
				chcc[playerNo].holdItem=null;
				chcc[playerNo].isItemHave=-1;
				chcc[friendNo].LookAtNow(playerNo);
				if (English)chcc[friendNo].showTalkText(getLname(playerNo)+"\n乔科！\n谢谢!");
				else chcc[friendNo].showTalkText(getLname(playerNo)+"\nチョコ\nありがとう！");
				float eval=UnityEngine.Random.Range(20,50)*2;
				chcc[friendNo].sendEval0(playerNo,eval);
				chcc[playerNo].wow(true);

				PanelImage.enabled=false;
				chcc[playerNo].isCommunicate=false;
				return ;
			}
			// If the player was aiming, aiming is switched off and the partner takes the muzzle
			// transform, bullets and magazine from the item's weapon component. This reads the
			// component straight from the item.
			if (chcc[playerNo].isAimWeapon()){
				chcc[playerNo].AimWeaponOff();
				chcc[friendNo].gunfire=chcc[friendNo].holdItem.transform.Find("gunFire");
				chcc[friendNo].reload=chcc[friendNo].holdItem.GetComponent<weapon>().bullets;
				chcc[friendNo].magazine=chcc[friendNo].holdItem.GetComponent<weapon>().magazine;
			}
			chcc[friendNo].LookAtNow(playerNo);

			if (item.name=="cart"){
				if (English)chcc[friendNo].showTalkText("这很重");
				else chcc[friendNo].showTalkText("重いよ");
			}else if (item.name=="bag" && chcc[friendNo].type >= 1 && chcc[friendNo].type <= 5){
				if (English)chcc[friendNo].showTalkText("你不需要\n一本\n教科书吗?");
				else chcc[friendNo].showTalkText("教科書\n無くても\nいいのか？");
			}else if (chcc[friendNo].wantAny!=-1){
				if (English)chcc[friendNo].showTalkText(Text.replace_str(foods[chcc[friendNo].wantAny])+"\n完全不同");
				else chcc[friendNo].showTalkText(foods[chcc[friendNo].wantAny]+"と違う");
			}else{
				if (English)chcc[friendNo].showTalkText("谢谢你!");
				else chcc[friendNo].showTalkText("ありがとう");

				// Food always starts the partner's eatFood coroutine, but only adds 20 to 49 to
				// the evaluation when the partner's hungry value is above 50.
				if (chcc[playerNo].isFoods(item)){
					if (chcc[friendNo].hungry>50){
						float eval=UnityEngine.Random.Range(20,50);
						chcc[friendNo].sendEval0(playerNo,eval);
					}
					chcc[friendNo].StartCoroutine(chcc[friendNo].eatFood());
				}
			}
			chcc[friendNo].talkTimer=1f;
			chcc[playerNo].holdItem=null;
			chcc[playerNo].isItemHave=-1;
		}
		// Shared cleanup for every branch that does not return early, including janken, failed
		// sales and button values no branch handles.
		PanelImage.enabled=false;
		chcc[playerNo].isCommunicate=false;
	}
	}
}
