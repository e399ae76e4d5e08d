/*
 * Runs a coroutine in which this character asks character no2 to swap social network IDs while
 * both are frozen. The answer depends on a stored email flag, this character's reputation entry
 * for no2, no2's type, and a random roll based on no2's reputation entry for this character.
 * Success sets the flag, plays greetings and saves. Refusal costs the asker 30 emotion.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


namespace Yandere{
public partial class Character : MonoBehaviour {
/// <summary>
/// no2 indexes Main.chcc. The mission-complete call runs on every attempt, before the outcome is
/// known.
/// </summary>
IEnumerator exchangeEmail( int no2 ){
	this.stopTaklingEachOther();
	this.freeze = true;
	Main.chcc[no2].freeze = true;
	Main.chcc[no2].showTalkText(string.Empty);
	Main.chcc[no2].LookAtNow(this.no);

	this.main.SetMissionComplete(18);
	LookAtNow(no2);
	if( Main.English ){
		showTalkText("我可以\n获得你的社交网络账号吗?");
	}else{
		showTalkText("SNSのID交換しよう");
	}
	Main.chcc[no2].LookAtNow(no);

	// A flag of 1 means the IDs were already swapped, so no2 only gives a reminder and nothing is
	// saved.
	if( this.main.env1.email[no2]==1 ){
		yield return new WaitForSeconds(2.0f);
		Main.chcc[no2].LookAtNow(no);
		if( Main.English ){
			Main.chcc[no2].showTalkText("我已经给你说过了呀\n你忘了?");
		}else{
			Main.chcc[no2].showTalkText("もう教えたよ\n忘れたの？");
		}
	}else if( reputation[no2]>=20.0f
		&& ((Main.chcc[no2].type>=0 && Main.chcc[no2].type<=5) || Main.chcc[no2].type==46 || Main.chcc[no2].type==48)
		&& Random.Range(0,10000) < Main.chcc[no2].reputation[this.no]*200 ){
		// Accepting needs this character's reputation of no2 to be at least 20, no2's type to be 0
		// to 5, 46 or 48, and Random.Range(0,10000) to be below no2's reputation of this character
		// times 200. For example, 20 gives 4000 out of 10000, a 40% chance, and 50 or more always
		// passes.
		yield return new WaitForSeconds(2.0f);
		Main.chcc[no2].LookAtNow(no);
		this.main.env1.email[no2] = 1;
		if( Main.English ){
			Main.chcc[no2].showTalkText("当然可以!");
		}else{
			Main.chcc[no2].showTalkText("いいよ");
		}
		Main.chcc[no2].anim.SetTrigger("Greet2");
		yield return new WaitForSeconds(2.0f);
		GetEmotionTogether(no2, 15);

		if( Main.English ){
			showMessage(getName(this.no) + " 和	" + getName(no2) + " 交换他们的社交网络账户.");
		}else{
			showMessage(getName(this.no) + "と" + getName(no2) + "はSNSアカウント交換した");
		}
		this.main.envSave();
	}else{
		yield return new WaitForSeconds(4.0f);
		Main.chcc[no2].LookAtNow(no);
		if( Main.English ){
			Main.chcc[no2].showTalkText("很抱歉");
		}else{
			Main.chcc[no2].showTalkText("うーん\nどうしようかな");
		}
		Main.chcc[no2].anim.SetTrigger("Greet");
		LookAtNow(no2);

		showTalkText(".....");
		anim.SetTrigger("Sad");
		this.emotion = this.emotion-30.0f;
		pointText("-30情绪值", Color.blue);
		yield return new WaitForSeconds(5.0f);
	}
	// Every branch reaches this point, so both characters are unfrozen whatever the answer was.
	freeze = false;
	Main.chcc[no2].freeze = false;
}
}
}
