/*
 * Builds the name label shown over a character, shows and places its speech balloon, handles its
 * death, runs a short camera shake, and works out reputation figures from the shared Main arrays.
 * The two UpdateStatusName methods turn a role type code (and, for one slot, a held mask) into
 * label text, write it to StatusText and its outline copy, then blank both during inPrecra or
 * review. kill and noBloodkill first release every link other characters or Main hold to this
 * character: seats, toilets, carrying, phones and lovers. Only then do they mark it dead and start
 * the death coroutine. informationUpdate scans Main.chcc and stores the extreme and average
 * reputation values on this character.
 */
using UnityEngine;
using System.Collections;

namespace Yandere
{

	public partial class Character : MonoBehaviour
	{
		
		/// <summary>
		/// Builds the label for this character from its own no and type, checking branches top to
		/// bottom so the first match wins.
		/// </summary>
		public void UpdateStatusName()
		{
			string text = string.Empty;
			// 英語表記？
			if (Main.English)
			{
				// アンブ仮面？
				if (no == 2 && Main.chcc[no].holdItem2 && Main.chcc[no].holdItem2.name == "Anbumask")
				{
					text = "未知";
				}
				else if (no == 2 && Main.chcc[no].holdItem2 && Main.chcc[no].holdItem2.name == "Anbumask2")
				{
					text = "未知";
				}
				// 生徒
				else if(type == 0)
				{
					// The displayed number is no + 1, so slot 4 shows "#5"; the class part comes
					// from getMyClassNo.
					text = getName(no) + "\n(班级" + getMyClassNo(no) + " #" + (no + 1) + ")";
				}
				// 担任
				else if(type == 1)
				{
					text = getName(no) + "\n(班级" + getMyClassNo(no) + " 老师)";
				}
				// 事務
				else if(type == 2)
				{
					text = getName(no) + "\n(职员)";
				}
				// 校長
				else if(type == 3)
				{
					text = getName(no) + "\n(校长)";
				}
				// 養護
				else if(type == 4)
				{
					text = getName(no) + "\n(护士)";
				}
				// 講師
				else if (type == 5)
				{
					text = getName(no) + "(讲师)";
				}
				// ゾンビ
				else if (type == 50)
				{
					text = " 僵尸";
				}
				// ゾンビガール
				else if (type == 54)
				{
					text = " 僵尸女孩";
				}
				// 理容師
				else if (type == 44)
				{
					text = getName(no) + "\n(理发师)";
				}
				// モブゾンビ
				else if (type == 51)
				{
					text = getName(no) + "\n(僵尸)";
				}
				// 桜ゾンビ
				else if (type == 52)
				{
					text = "樱花\n(僵尸)";
				}
				// 永緒子ゾンビ
				else if (type == 53)
				{
					text = "奈绪子\n(僵尸)";
				}
				// 不良ゾンビ
				else if (type == 55)
				{
					text = "坏男孩\n(僵尸)";
				}
				// 裸の不良
				else if (type == 46)
				{
					text = "坏女孩";
				}
				// 裸の霊夢ゾンビ
				else if (type == 56)
				{
					text = "灵梦\n(僵尸)";
				}
				// 裸の桜
				else if (type == 45)
				{
					text = "樱";
				}
				// 裸の永緒子
				else if (type == 47)
				{
					text = "直子";
				}
				// 裸の不良（男）
				else if (type == 48)
				{
					text = "坏小子";
				}
				// 裸の霊夢
				else if (type == 49)
				{
					text = "灵武";
				}
				// モブ
				else
				{
					// Every type code not named above, such as 6 to 43 or 57 and up, ends here
					// with the name plus a generic role suffix.
					text = getName(no) + "\n(人群)";
				}
			}
			// 日本語表記
			else
			{
				// アンブ仮面？
				if (no == 2 && Main.chcc[no].holdItem2 && Main.chcc[no].holdItem2.name == "Anbumask")
				{
					text = "不明";
				}
				else if (no == 2 && Main.chcc[no].holdItem2 && Main.chcc[no].holdItem2.name == "Anbumask2")
				{
					text = "不明";
				}
				// 生徒
				else if(type == 0)
				{
					text = getName(no) + "(" + getMyClassNo(no) + "組#" + (no + 1) + ")";
				}
				// 担任
				else if(type == 1)
				{
					text = getName(no) + "(" + getMyClassNo(no) + "組担任)";
				}
				// 事務
				else if(type == 2)
				{
					text = getName(no) + "(事務)";
				}
				// 校長
				else if(type == 3)
				{
					text = getName(no) + "(校長)";
				}
				// 養護
				else if(type == 4)
				{
					text = getName(no) + "(養護)";
				}
				// 講師
				else if (type == 5)
				{
					text = getName(no) + "(講師)";
				}
				// 理容師
				else if (type == 44)
				{
					text = getName(no) + "(美容師)";
				}
				// ゾンビ
				else if (type == 50)
				{
					text = "ゾンビ";
				}
				// ゾンビガール
				else if (type == 54)
				{
					text = "ゾンビガール";
				}
				// モブゾンビ
				else if (type == 51)
				{
					text = getName(no) + "(ゾンビ)";
				}
				// 桜ゾンビ
				else if (type == 52)
				{
					text = "Sakura(ゾンビ)";
				}
				// 永緒子ゾンビ
				else if (type == 53)
				{
					text = "Naoko(ゾンビ)";
				}
				// 不良ゾンビ
				else if (type == 55)
				{
					text = "不良(ゾンビ)";
				}
				// 霊夢ゾンビ
				else if (type == 56)
				{
					text = "霊夢(ゾンビ)";
				}
				// 裸の桜
				else if (type == 45)
				{
					text = "樱";
				}
				// 裸の永緒子
				else if (type == 47)
				{
					text = "直子";
				}
				// 裸の不良（男）
				else if (type == 48)
				{
					text = "不良";
				}
				// 裸の不良（女）
				else if (type == 46)
				{
					text = "女不良";
				}
				// 裸の霊夢
				else if (type == 49)
				{
					text = "霊夢";
				}
				// モブ
				else
				{
					text = getName(no) + "(モブ)";
				}
			}
			
			// Unity's null test on the component; the outline is written alongside and is expected
			// to exist whenever StatusText does.
			if (StatusText)
			{
				StatusText.text = text;
				StatusTextOutline.text = text;
			}
			
			// This runs after the label is written, so during inPrecra or review the label is
			// always blank. It overrides the text rather than skipping it. A player made by the
			// model swap is labelled before its Start has found its text.
			if (StatusText && ((main && main.inPrecra) || AMenu.is_review()))
			{
				StatusText.text = string.Empty;
				StatusTextOutline.text = string.Empty;
			}
			
		}
		
		
		/// <summary>
		/// Same mapping as the overload above, but for any slot no2: the type and target label come
		/// from Main.chcc[no2]. The inPrecra check still reads this instance's main. Type 5 has no
		/// branch here, so it takes the final else.
		/// </summary>
		public void UpdateStatusName(int no2)
		{
			string text = string.Empty;
			int type2 = Main.chcc[no2].type;

			// 英語表記？
			if (Main.English)
			{
				// アンブ仮面？
				if (no2 == 2 && Main.chcc[no2].holdItem2 && Main.chcc[no2].holdItem2.name == "Anbumask")
				{
					text = "未知";
				}
				else if (no2 == 2 && Main.chcc[no2].holdItem2 && Main.chcc[no2].holdItem2.name == "Anbumask2")
				{
					text = "未知";
				}
				// 生徒
				else if(type2 == 0)
				{
					text = getName(no2) + "\n(班级" + getMyClassNo(no2) + " #" + (no2 + 1) + ")";
				}
				// 担任
				else if(type2 == 1)
				{
					text = getName(no2) + "\n(班级" + getMyClassNo(no2) + " 教室)";
				}
				// 事務
				else if(type2 == 2)
				{
					text = getName(no2) + "\n(职员)";
				}
				// 校長
				else if(type2 == 3)
				{
					text = getName(no2) + "\n(校长)";
				}
				// 養護
				else if(type2 == 4)
				{
					text = getName(no2) + "\n(护士)";
				}
				// ゾンビ
				else if (type2 == 50)
				{
					text = "Zombie";
				}
				// ゾンビガール
				else if (type2 == 54)
				{
					text = "ZombieGirl";
				}
				// モブゾンビ
				else if (type2 == 51)
				{
					text = getName(no2) + "\n(僵尸)";
				}
				// 桜ゾンビ
				else if (type2 == 52)
				{
					text = "樱花\n(僵尸)";
				}
				// 永緒子ゾンビ
				else if (type2 == 53)
				{
					text = "奈绪子\n(僵尸)";
				}
				// 不良ゾンビ
				else if (type2 == 55)
				{
					text = "坏男孩\n(僵尸)";
				}
				// 霊夢ゾンビ
				else if (type2 == 56)
				{
					text = "灵梦\n(僵尸)";
				}
				// 裸の桜
				else if (type2 == 45)
				{
					text = "樱";
				}
				// 裸の永緒子
				else if (type2 == 47)
				{
					text = "直子";
				}
				// 裸の不良（男）
				else if (type2 == 48)
				{
					text = "坏男孩";
				}
				// 裸の不良（女）
				else if (type2 == 46)
				{
					text = "坏女孩";
				}
				// 裸の霊夢
				else if (type2 == 49)
				{
					text = "灵梦";
				}
				// モブ
				else
				{
					text = getName(no2) + "\n(人群)";
				}
			}
			// 日本語表記
			else
			{
				// アンブ仮面？
				if (no2 == 2 && Main.chcc[no2].holdItem2 && Main.chcc[no2].holdItem2.name == "Anbumask")
				{
					text = "不明";
				}
				else if (no2 == 2 && Main.chcc[no2].holdItem2 && Main.chcc[no2].holdItem2.name == "Anbumask2")
				{
					text = "不明";
				}
				// 生徒
				else if(type2 == 0)
				{
					text = getName(no2) + "(" + getMyClassNo(no2) + "組#" + (no2 + 1) + ")";
				}
				// 担任
				else if(type2 == 1)
				{
					text = getName(no2) + "(" + getMyClassNo(no2) + "組担任)";
				}
				// 事務
				else if(type2 == 2)
				{
					text = getName(no2) + "(事務)";
				}
				// 校長
				else if(type2 == 3)
				{
					text = getName(no2) + "(校長)";
				}
				// 養護
				else if(type2 == 4)
				{
					text = getName(no2) + "(養護)";
				}
				// ゾンビ
				else if (type2 == 50)
				{
					text = "ゾンビ";
				}
				// ゾンビガール
				else if (type2 == 54)
				{
					text = "ゾンビガール";
				}
				// モブゾンビ
				else if (type2 == 51)
				{
					text = getName(no2) + "(ゾンビ)";
				}
				// 桜ゾンビ
				else if (type2 == 52)
				{
					text = "Sakura(ゾンビ)";
				}
				// 永緒子ゾンビ
				else if (type2 == 53)
				{
					text = "Naoko(ゾンビ)";
				}
				// 不良ゾンビ
				else if (type2 == 55)
				{
					text = "不良(ゾンビ)";
				}
				// 霊夢ゾンビ
				else if (type2 == 56)
				{
					text = "霊夢(ゾンビ)";
				}
				// 裸の桜
				else if (type2 == 45)
				{
					text = "樱";
				}
				// 裸の永緒子
				else if (type2 == 47)
				{
					text = "直子";
				}
				// 裸の不良（男）
				else if (type2 == 48)
				{
					text = "不良";
				}
				// 裸の不良（女）
				else if (type2 == 46)
				{
					text = "女不良";
				}
				// 裸の霊夢
				else if (type2 == 49)
				{
					text = "霊夢";
				}
				// モブ
				else
				{
					text = getName(no2) + "(モブ)";
				}
			}
			
			// Writes into the other character's text components, not this one's, so one instance
			// can relabel any slot.
			if (Main.chcc[no2].StatusText)
			{
				Main.chcc[no2].StatusText.text = text;
				Main.chcc[no2].StatusTextOutline.text = text;
			}
			if (Main.chcc[no2].StatusText && ((main && main.inPrecra) || AMenu.is_review()))
			{
				Main.chcc[no2].StatusText.text = string.Empty;
				Main.chcc[no2].StatusTextOutline.text = string.Empty;
			}
		}
		
		
		/// <summary>
		/// A character whose Baloon or Fukidasi is unset is skipped; hiding for inPrecra comes
		/// before the distance check.
		/// </summary>
		void BaloonUpdate()
		{
			// Without both objects there is nothing to show or move, so the whole update is
			// skipped.
			if(!Baloon || !Fukidasi)return;
			
			if(main){
				
				// While inPrecra the balloon is hidden and not repositioned, so it keeps its last
				// position until this clears.
				if(main.inPrecra)
				{
					FukidasiImage.enabled = false;
					if(Fukidasi.active)Fukidasi.SetActive(false);
					return;
				}
				
			}
			
			// Beyond 15 units from the camera the balloon is deactivated but FukidasiImage.enabled
			// is left as it was. The return also skips the position update.
			if(distCamera > 15.0f)
			{
				Fukidasi.SetActive(false);
				return;
			}
			
			//fukidasi is not empty
			if(fukidasi.text != string.Empty)
			{
				FukidasiImage.enabled = true;
				if(!Fukidasi.active)Fukidasi.SetActive(true);
			}
			else
			{
				FukidasiImage.enabled = false;
				if(Fukidasi.active)Fukidasi.SetActive(false);
			}
			
			// 所属セクションで高さ調整
			if (this.inWater && this.inPool)
			{
				Baloon.transform.position = base.transform.position - Vector3.up * 0.1f + base.transform.forward * 0.3f;
			}
			else if (this.isCrouch || this.isSleep || this.sleep || this.sitType > 0)
			{
				Baloon.transform.position = base.transform.position + Vector3.up * 0.9f + base.transform.forward * 0.3f;
			}
			else if (this.isSitdown)
			{
				Baloon.transform.position = base.transform.position + Vector3.up * 1.4f + base.transform.forward * 0.2f;
			}
			else if (this.isDead)
			{
				Baloon.transform.position = base.transform.position + Vector3.up * 1f + base.transform.forward * 0.2f;
			}
			else if (this.sex == 0)
			{
				// Standing height scales with the body: at lossyScale.y 1 the balloon sits 1.7 up
				// and 0.2 forward. The other sex value uses 1.75 and 0.22.
				Baloon.transform.position = base.transform.position + Vector3.up * (base.transform.lossyScale.y + 0.7f) + base.transform.forward * 0.2f;
			}
			else
			{
				Baloon.transform.position = base.transform.position + Vector3.up * (base.transform.lossyScale.y + 0.75f) + base.transform.forward * 0.22f;
			}
			
			// LookRotation of the camera-to-balloon vector turns the balloon's forward away from
			// the camera, so its face points at the viewer; Camera.main must exist.
			Baloon.transform.rotation = Quaternion.LookRotation(Baloon.transform.position - Camera.main.transform.position);
		}
		
		
		/// <summary>
		/// Later calls after the first do nothing because of the isDead guard.
		/// </summary>
		public void kill(Vector3 forward, float attackpower, float delay)
		{
			if(isDead)return;
			
			// Clears this character from every seat slot it holds, in both FreeSeats and the
			// matching sittingSeat entry, so others may take the seat.
			for(int i=0;i<Main.FreeSeats.Length;i++)
			{
				if(Main.FreeSeats[i] == no)
				{
					Main.FreeSeats[i] = Main.sittingSeat[i] = -1;
				}
			}
			
			// A toilet claim is released only when the character is not in state 18 and is at
			// least 3 units from that toilet's position.
			if(Main.Toilet01 == no && state != 18 && Vector3.Distance(this.transform.position,Main.Toilet01Pos.transform.position) >= 3.0f)
				Main.Toilet01 = -1;
			if(Main.Toilet02 == no && state != 18 && Vector3.Distance(this.transform.position,Main.Toilet02Pos.transform.position) >= 3.0f)
				Main.Toilet02 = -1;
			
			if(no == playerNo && isSki)
			{
				this.transform.parent = null;
				isSki = false;
				skiRb = null;
			}
			
			// When the player dies while straddling someone, that character is unparented, freed
			// from wait and taken out of the SitDown animation.
			if(no == playerNo && isStraddle != -1)
			{
				Main.ch[isStraddle].transform.parent = null;
				Main.chcc[isStraddle].wait = false;
				if(Main.chcc[isStraddle].anim)Main.chcc[isStraddle].anim.SetBool("SitDown", false);
				isStraddle = -1;
			}
			
			// The reverse case: character 2 is straddling this one, so this character is released
			// and character 2's link cleared.
			if(Main.chcc[2].isStraddle == no)
			{
				Main.ch[no].transform.parent = null;
				Main.chcc[no].wait = false;
				if(Main.chcc[no].anim)Main.chcc[no].anim.SetBool("SitDown", false);
				Main.chcc[2].isStraddle = -1;
			}
			
			//他キャラのデレ殺
			if(no != playerNo && isMobile && mobileNo >= 0 && mobileNo < Main.chcc[2].mobiles.Length)
			{
				Main.chcc[2].mobiles[mobileNo].transform.parent = null;
				isMobile = false;
				main.mobiles[mobileNo] = -1;
				mobileNo = -1;
			}
			
			//玩家的电话杀害
			if(no == playerNo && isMobile)
			{
				gameObject.transform.parent = null;
				transform.position = Mobile.transform.position;
				isMobile = false;
				mobileNo = -1;
				
				this.stopSound();
				
				// A lover still parented to the phone is dropped 1.5 units behind it, stood up,
				// unfrozen, given a reaction line and turned to face the body.
				if(lover >= 0 && Main.ch[lover].transform.parent != null)
				{
					Main.ch[lover].transform.parent = null;
					Main.ch[lover].transform.position = Mobile.transform.position - Mobile.transform.forward * 1.5f;
					Main.chcc[lover].anim.SetBool("SitDown", false);
					Main.chcc[lover].freeze = false;
					Main.chcc[lover].wait = false;
					if(Main.English)
					{
						Main.chcc[lover].showTalkText("哦!\n不!!!");
					}
					else
					{
						Main.chcc[lover].showTalkText("うわーー!");
					}
					Main.chcc[lover].LookAtNow(no);
				}
			}
			
			// If character 2 is carrying this one, the carry ends before death.
			if(Main.chcc[2].isDakko == no)
			{
				transform.parent = null;//抱っこ状態を終了する
				Main.chcc[2].isDakko = -1;//おんぶ状態を終了する
			}
			
			if(no != playerNo)
				Main.ch[no].transform.parent = null;
			
			if(isCommunicate)
				stopTaklingEachOther();
			
			if(heart != null)
			{
				heart.Stop();
				isHeartMoving = false;
			}
			
			isDead = true;
			murderNo = -1;
			targetNo = -1;
			reportNo = -1;
			deadNo = -1;
			goodRumorNo = -1;
			badRumorNo = -1;
			
			state = 0;
			
			// StopAllCoroutines ends every coroutine on this component, including a running shake,
			// so no earlier state routine runs alongside stateBlood.
			StopAllCoroutines();
			StartCoroutine( stateBlood(forward, attackpower, delay) );
			
			// Types 50 and 54 get ztimer set to 600 on death.
			if(type == 50 || type == 54)
				ztimer = 600.0f;
		}
		
		void spawnSakura()
		{
		}
		
		/// <summary>
		/// Public entry point so other code can start the shake coroutine on this component.
		/// </summary>
		public void shake0()
		{
			StartCoroutine(shake());
		}
		
		/// <summary>
		/// Two rounds of eight pulses. Each pulse saves Main.cinc or Main.dasx, sets it to +x_delta
		/// or -x_delta, waits 0.01 or 0.02 s, then restores the saved value rather than zero. A
		/// round waits 4 × 0.01 + 4 × 0.02 = 0.12 s, so about 0.24 s in all, rounded up to whole
		/// frames.
		/// </summary>
		IEnumerator shake()
		{
			float a, x_delta;
			
			x_delta = 0.075f;
			
			a = Main.cinc;
			Main.cinc = x_delta;
			yield return new WaitForSeconds(0.01f);
			Main.cinc = a;
			
			a = Main.dasx;
			Main.dasx = -x_delta;
			yield return new WaitForSeconds(0.02f);
			Main.dasx = a;
			
			a = Main.cinc;
			Main.cinc = x_delta;
			yield return new WaitForSeconds(0.01f);
			Main.cinc = a;
			
			a = Main.dasx;
			Main.dasx = -x_delta;
			yield return new WaitForSeconds(0.02f);
			Main.dasx = a;
			
			a = Main.dasx;
			Main.dasx = -x_delta;
			yield return new WaitForSeconds(0.02f);
			Main.dasx = a;
			
			a = Main.cinc;
			Main.cinc = x_delta;
			yield return new WaitForSeconds(0.01f);
			Main.cinc = a;
			
			a = Main.dasx;
			Main.dasx = -x_delta;
			yield return new WaitForSeconds(0.02f);
			Main.dasx = a;
			
			a = Main.cinc;
			Main.cinc = x_delta;
			yield return new WaitForSeconds(0.01f);
			Main.cinc = a;
			
			// The second round repeats the same pattern at double strength, 0.15 instead of 0.075.
			x_delta = 0.15f;
			
			a = Main.cinc;
			Main.cinc = x_delta;
			yield return new WaitForSeconds(0.01f);
			Main.cinc = a;
			
			a = Main.dasx;
			Main.dasx = -x_delta;
			yield return new WaitForSeconds(0.02f);
			Main.dasx = a;
			
			a = Main.cinc;
			Main.cinc = x_delta;
			yield return new WaitForSeconds(0.01f);
			Main.cinc = a;
			
			a = Main.dasx;
			Main.dasx = -x_delta;
			yield return new WaitForSeconds(0.02f);
			Main.dasx = a;
			
			a = Main.dasx;
			Main.dasx = -x_delta;
			yield return new WaitForSeconds(0.02f);
			Main.dasx = a;
			
			a = Main.cinc;
			Main.cinc = x_delta;
			yield return new WaitForSeconds(0.01f);
			Main.cinc = a;
			
			a = Main.dasx;
			Main.dasx = -x_delta;
			yield return new WaitForSeconds(0.02f);
			Main.dasx = a;
			
			a = Main.cinc;
			Main.cinc = x_delta;
			yield return new WaitForSeconds(0.01f);
			Main.cinc = a;
		}
		
		/// <summary>
		/// Lighter death path than kill: it frees seats, toilets and the player's phone but not
		/// ski, straddle, carry or other characters' phones. It also ends the game when the player
		/// dies.
		/// </summary>
		public void noBloodkill(Vector3 forward, float attackpower, float delay)
		{
			if(isDead)return;
			
			for(int i=0;i<Main.FreeSeats.Length;i++)
			{
				if(Main.FreeSeats[i] == no)
				{
					Main.FreeSeats[i] = Main.sittingSeat[i] = -1;
				}
			}
			
			if(Main.Toilet01 == no && state != 18 && Vector3.Distance(this.transform.position,Main.Toilet01Pos.transform.position) >= 3.0f)
				Main.Toilet01 = -1;
			if(Main.Toilet02 == no && state != 18 && Vector3.Distance(this.transform.position,Main.Toilet02Pos.transform.position) >= 3.0f)
				Main.Toilet02 = -1;
			
			if(no == playerNo && isMobile)
			{
				gameObject.transform.parent = null;
				transform.position = Mobile.transform.position;
				isMobile = false;
				
				// The lover is released only if alive, of type below 50 and still parented.
				if(lover >= 0 && !Main.chcc[lover].isDead && Main.chcc[lover].type < 50 && Main.ch[lover].transform.parent != null)
				{
					Main.ch[lover].transform.parent = null;
					Main.ch[lover].transform.position = Mobile.transform.position - Mobile.transform.forward * 1.5f;
					Main.chcc[lover].freeze = false;
					Main.chcc[lover].anim.SetBool("SitDown", false);
					
					if(Main.English)
					{
						Main.chcc[lover].showTalkText("哦!\n不!!!");
					}
					else
					{
						Main.chcc[lover].showTalkText("うわーー!");
					}
					Main.chcc[lover].LookAtNow(no);

				}
			}
			
			if(isCommunicate)
				stopTaklingEachOther();
			
			// The coroutine starts before isDead is set. Unity runs a started coroutine up to its
			// first yield at once, so that first part of stateNoBlood still sees isDead false.
			StopAllCoroutines();
			StartCoroutine( stateNoBlood(forward, attackpower, delay) );
			
			isDead = true;
			if(no == playerNo)
			{
				Main.isGameOver = true;
				GameOver0();
			}
			
			if(type == 50 || type == 54)
				ztimer = 600.0f;

			if(heart)heart.Stop();
			isHeartMoving = false;
		}
		
		/// <summary>
		/// Results go into local variables and are copied to the fields only at the end. Any early
		/// return leaves the fields at their previous values.
		/// </summary>
		void informationUpdate()
		{
			if(type >= 50)return;
			if(type == 45)return;
			if(isDead)return;
			if(isExit)return;
			
			// Love and loved start at 10, so a target is recorded only when a reputation exceeds
			// 10; otherwise its index stays -1.
			float LoveMax2 = 10.0f;
			int LoveNo2 = -1;
			// Hate starts at 10000, so the lowest value below that wins; with strict <
			// comparisons, ties keep the earlier index.
			float HateMax2 = 10000.0f;//好感度が最低の値
			int HateNo2 = -1;
			float LovedMax2 = 10.0f;
			int LovedNo2 = -1;
			float HatedMax2 = 10000.0f;//好感度が最低の値
			int HatedNo2 = -1;
			
			// This character's own entry, read through Main.chcc[no]; it must have at least 70
			// reputation entries like every counted character.
			Character chcc2 = Main.chcc[no];
			if(chcc2 == null) return;
			if(chcc2.type >= 50)return;
			if(chcc2.type == 45)return;
			if(chcc2.isDead)return;
			if(chcc2.reputation.Length < 70)return;
			
			float tmpTotality = 0.0f;
			int taisyou = 0;
			
			// Main.ch and Main.chcc are indexed in parallel. The loop does not skip j == no, so
			// this character counts itself when it passes the filters.
			for(int j = 0 ; j < Main.ch.Count ; j++)
			{
				if(Main.ch[j]==null)continue;
				
				Character chcc = Main.chcc[j];
				if(chcc.type >= 50)continue;
				if(chcc.type == 45)continue;//ノーマル桜モード
				if(chcc.isDead)continue;
				if(chcc.isExit)continue;
				if(chcc.reputation.Length < 70)continue;
				
				// Both directions are bounds-checked: j must fit this character's array and no
				// must fit the other's.
				if(j >= chcc2.reputation.Length)continue;
				if(no >= chcc.reputation.Length)continue;
				
				taisyou++;
				//LoveMax2,HateMax2,LovedMax2,HatedMax2
				float rep1 = chcc2.reputation[j];
				
				if(rep1 > LoveMax2)
				{
					LoveMax2 = rep1;
					LoveNo2 = j;
				}
				if(rep1 < HateMax2)
				{
					HateMax2 = rep1;
					HateNo2 = j;
				}
				
				// rep2 is how j rates this character; it sets Loved and Hated and is the only
				// value added to the total.
				float rep2 = chcc.reputation[no];
				
				if(rep2 > LovedMax2)
				{
					LovedMax2 = rep2;
					LovedNo2 = j;
				}
				if(rep2 < HatedMax2)
				{
					HatedMax2 = rep2;
					HatedNo2 = j;
				}
				
				tmpTotality += rep2;
			}
			
			LoveMaxNo = LoveNo2;
			HateMaxNo = HateNo2;
			LovedMaxNo = LovedNo2;
			HatedMaxNo = HatedNo2;
			LoveMax = LoveMax2;
			HateMax = HateMax2;
			LovedMax = LovedMax2;
			HatedMax = HatedMax2;
			
			TotalEval = tmpTotality;
			
			// With no counted characters the average is set to 0 instead of dividing by zero.
			// Three counted with rep2 of 20, 30 and 40 give a total of 90 and an average of 30.
			if(taisyou <= 0 ){  AVGEval = 0.0f; }
			else{ AVGEval = TotalEval/taisyou; }
		}
	}
}
