/*
 * Rewrites the text of buttons and captions under the Canvas hierarchy. setupJapanese assigns
 * Japanese strings directly, and setupEnglish assigns Chinese strings, most of them passed through
 * TL first. Both methods follow the same sequence: switch the Move and SetupMenu panels on,
 * relabel the Kakunin, TopMenu, SetupMenu and Move panels in turn (each only if GameObject.Find
 * locates that panel), then switch Move and SetupMenu off again. When AMenu.is_review() is true,
 * some TopMenu and SetupMenu buttons are hidden after their labels are written. Each call
 * overwrites the labels it reaches, so the later of two calls decides the text on labels both
 * methods touch.
 */
using UnityEngine;
using iRobi.Unity;

using UnityEngine.UI;

namespace Yandere
{
	public partial class Main : MonoBehaviour
	{
		/// <summary>
		/// Writes the Japanese label set. canvas must already be assigned, because the SetActive
		/// calls and every canvas.transform.Find lookup read it.
		/// </summary>
		void setupJapanese(){
			
			// GameObject.Find only returns active objects, so the Move and SetupMenu lookups below
			// depend on these panels being switched on first. The matching calls with false at the
			// end of the method switch them back off.
			SetActive(canvas, "Move", true);
			SetActive(canvas, "SetupMenu", true);

			// Kakunin and TopMenu are not switched on by this method. If either panel is inactive
			// when the method runs, GameObject.Find returns null, Unity's bool conversion makes
			// the guard false, and that panel keeps its old text.
			if(GameObject.Find("/Canvas/Kakunin/")){
				GameObject.Find("/Canvas/Kakunin/Text").GetComponent<Text>().text = "本当にTopMenuに戻りますか？";
			}

			if(GameObject.Find("/Canvas/TopMenu/")){
				// The canvas.transform.Find paths are relative to the canvas, so they start at
				// "TopMenu/" with no leading slash, unlike the absolute "/Canvas/..." paths given
				// to GameObject.Find.
				canvas.transform.Find("TopMenu/Button4/Text").gameObject.GetComponent<Text>().text = "<< 服装";
				canvas.transform.Find("TopMenu/Button15/Text").gameObject.GetComponent<Text>().text = "服装 >>";
				GameObject.Find("/Canvas/TopMenu/Button5/Text").GetComponent<Text>().text = "髪色";
				GameObject.Find("/Canvas/TopMenu/Button6/Text").GetComponent<Text>().text = "<< 髪型";
				GameObject.Find("/Canvas/TopMenu/Button7/Text").GetComponent<Text>().text = "髪型 >>";
				GameObject.Find("/Canvas/TopMenu/Button8/Text").GetComponent<Text>().text = "瞳色";
				GameObject.Find("/Canvas/TopMenu/Button9/Text").GetComponent<Text>().text = "メガネ";
				GameObject.Find("/Canvas/TopMenu/Button12/Text").GetComponent<Text>().text = "(B)New Game\n(ゾンビなし)";
				GameObject.Find("/Canvas/TopMenu/Button19/Text").GetComponent<Text>().text = "帽子";

				// The buttons that review mode hides are reached through the canvas's transform,
				// which also finds inactive children, so that a language switch can relabel them.
				if(AMenu.is_review()){
					canvas.transform.Find("TopMenu/Button4").gameObject.SetActive(false);
					canvas.transform.Find("TopMenu/Button15").gameObject.SetActive(false);
				}
			}

			// Each guarded block assumes every child path it names exists under its panel. A
			// missing child makes the chained Find return null, and the following GetComponent or
			// .text access then throws.
			if(GameObject.Find("/Canvas/SetupMenu/")){
				GameObject.Find("/Canvas/SetupMenu/Button1/Text").GetComponent<Text>().text = "セーブゲーム1";
				GameObject.Find("/Canvas/SetupMenu/Button40/Text").GetComponent<Text>().text = "セーブゲーム2";
				// Button6 and Button31 follow the TopMenu pattern. They are the two SetupMenu
				// buttons hidden in the is_review block below, so they are reached through the
				// canvas transform, which also finds them when they are inactive.
				canvas.transform.Find("SetupMenu/Button6/Text").gameObject.GetComponent<Text>().text = "服装 >>";
				canvas.transform.Find("SetupMenu/Button31/Text").gameObject.GetComponent<Text>().text = "<< 服装";
				GameObject.Find("/Canvas/SetupMenu/Button7/Text").GetComponent<Text>().text = "髪色";
				GameObject.Find("/Canvas/SetupMenu/Button8/Text").GetComponent<Text>().text = "<< 髪型";
				GameObject.Find("/Canvas/SetupMenu/Button9/Text").GetComponent<Text>().text = "髪型 >>";
				GameObject.Find("/Canvas/SetupMenu/Button10/Text").GetComponent<Text>().text = "瞳色";
				GameObject.Find("/Canvas/SetupMenu/Button11/Text").GetComponent<Text>().text = "メガネ";
				GameObject.Find("/Canvas/SetupMenu/Button18/Text").GetComponent<Text>().text = "ゲームに戻る";
				GameObject.Find("/Canvas/SetupMenu/Button44/Text").GetComponent<Text>().text = "全員復活";
				canvas.transform.Find("SetupMenu/Button39/Text").gameObject.GetComponent<Text>().text = "待ち時間減少(30分)";
				GameObject.Find("/Canvas/SetupMenu/Text (3)").GetComponent<Text>().text = "動画広告視聴で\n会話待ち時間が半分(30分)";
				GameObject.Find("/Canvas/SetupMenu/Text (5)").GetComponent<Text>().text = "場所の移動と時間の変更は\n'moveメニュー'に移動しました";

				if(AMenu.is_review()){
					canvas.transform.Find("SetupMenu/Button6").gameObject.SetActive(false);
					canvas.transform.Find("SetupMenu/Button31").gameObject.SetActive(false);
				}
			}

			// Relabels the Move panel: the place buttons, the time-of-day buttons, the weather
			// buttons and the three caption Text objects. The order of assignments has no effect,
			// because each one writes a separate Text component.
			if(GameObject.Find("/Canvas/Move/")){
				GameObject.Find("/Canvas/Move/Button18/Text").GetComponent<Text>().text = "ゲームに戻る";
				GameObject.Find("/Canvas/Move/Button2/Text").GetComponent<Text>().text = "自分の席";
				GameObject.Find("/Canvas/Move/Button3/Text").GetComponent<Text>().text = "テニスコート";
				GameObject.Find("/Canvas/Move/Button4/Text").GetComponent<Text>().text = "屋上";
				GameObject.Find("/Canvas/Move/Button5/Text").GetComponent<Text>().text = "プール";
				GameObject.Find("/Canvas/Move/Button33/Text").GetComponent<Text>().text = "空手道場";
				GameObject.Find("/Canvas/Move/Button34/Text").GetComponent<Text>().text = "更衣室";
				GameObject.Find("/Canvas/Move/Button35/Text").GetComponent<Text>().text = "職員室";
				GameObject.Find("/Canvas/Move/Button24/Text").GetComponent<Text>().text = "正門";
				GameObject.Find("/Canvas/Move/Button22/Text").GetComponent<Text>().text = "売店";
				GameObject.Find("/Canvas/Move/Button32/Text").GetComponent<Text>().text = "視聴覚室";
				GameObject.Find("/Canvas/Move/Button27/Text").GetComponent<Text>().text = "自宅";
				GameObject.Find("/Canvas/Move/Button41/Text").GetComponent<Text>().text = "体育館";
				GameObject.Find("/Canvas/Move/Button47/Text").GetComponent<Text>().text = "カフェ";
				GameObject.Find("/Canvas/Move/Button48/Text").GetComponent<Text>().text = "保健室";
				GameObject.Find("/Canvas/Move/Button56/Text").GetComponent<Text>().text = "公園";
				GameObject.Find("/Canvas/Move/Button58/Text").GetComponent<Text>().text = "図書室";
				GameObject.Find("/Canvas/Move/Button59/Text").GetComponent<Text>().text = "休日";
				GameObject.Find("/Canvas/Move/Button60/Text").GetComponent<Text>().text = "庭園";
				GameObject.Find("/Canvas/Move/Button61/Text").GetComponent<Text>().text = "神社";
				GameObject.Find("/Canvas/Move/Button62/Text").GetComponent<Text>().text = "衣料品店";
				GameObject.Find("/Canvas/Move/Button28/Text").GetComponent<Text>().text = "昼休み";
				GameObject.Find("/Canvas/Move/Button29/Text").GetComponent<Text>().text = "部活時間";
				GameObject.Find("/Canvas/Move/Button30/Text").GetComponent<Text>().text = "放課後";
				GameObject.Find("/Canvas/Move/Button19/Text").GetComponent<Text>().text = "翌日";
				GameObject.Find("/Canvas/Move/Button50/Text").GetComponent<Text>().text = "海";
				GameObject.Find("/Canvas/Move/Button51/Text").GetComponent<Text>().text = "山";
				GameObject.Find("/Canvas/Move/Button52/Text").GetComponent<Text>().text = "晴れ";
				GameObject.Find("/Canvas/Move/Button53/Text").GetComponent<Text>().text = "雷雨";
				GameObject.Find("/Canvas/Move/Button54/Text").GetComponent<Text>().text = "雨";
				GameObject.Find("/Canvas/Move/Button55/Text").GetComponent<Text>().text = "お天気雨";
				GameObject.Find("/Canvas/Move/Text").GetComponent<Text>().text = "場所移動";
				GameObject.Find("/Canvas/Move/Text (1)").GetComponent<Text>().text = "時間変更";
				GameObject.Find("/Canvas/Move/Text (2)").GetComponent<Text>().text = "天気";
			}

			// Move and SetupMenu are left switched off when the method returns, even if one of
			// them was open before the call, so the caller must reopen a panel if it should stay
			// visible.
			SetActive(canvas, "SetupMenu", false);
			SetActive(canvas, "Move", false);
		

		}

		/// <summary>
		/// Writes the Chinese label set in the same order as setupJapanese. Most strings go through
		/// TL, and a few are assigned as written. In this method the is_review branch hides four
		/// TopMenu buttons and three SetupMenu buttons, and SetupMenu Button37 receives a label
		/// that setupJapanese never sets.
		/// </summary>
		void setupEnglish(){
			

			SetActive(canvas, "Move", true);
			SetActive(canvas, "SetupMenu", true);

			if(GameObject.Find("/Canvas/Kakunin/")){
				// The Kakunin text is assigned without TL, unlike most labels in this method.
				GameObject.Find("/Canvas/Kakunin/Text").GetComponent<Text>().text = "你确定?\n返回主菜单";
			}

			if(GameObject.Find("/Canvas/TopMenu/")){
				canvas.transform.Find("TopMenu/Button4/Text").gameObject.GetComponent<Text>().text = TL("<< 服装");
				canvas.transform.Find("TopMenu/Button15/Text").gameObject.GetComponent<Text>().text = TL("服装>>");
				GameObject.Find("/Canvas/TopMenu/Button5/Text").GetComponent<Text>().text = TL("发色");
				GameObject.Find("/Canvas/TopMenu/Button6/Text").GetComponent<Text>().text = TL("<< 发型");
				GameObject.Find("/Canvas/TopMenu/Button7/Text").GetComponent<Text>().text = TL("发型 >>");
				GameObject.Find("/Canvas/TopMenu/Button8/Text").GetComponent<Text>().text = TL("眼睛颜色");
				GameObject.Find("/Canvas/TopMenu/Button9/Text").GetComponent<Text>().text = TL("眼镜");
				GameObject.Find("/Canvas/TopMenu/Button12/Text").GetComponent<Text>().text = TL("新游戏");

				if(AMenu.is_review()){
					canvas.transform.Find("TopMenu/Button4").gameObject.SetActive(false);
					canvas.transform.Find("TopMenu/Button15").gameObject.SetActive(false);
					// Button1 and Button18 are hidden only by this method. setupJapanese never
					// sets them active again, so after switching from this label set to the
					// Japanese one they stay hidden.
					canvas.transform.Find("TopMenu/Button1").gameObject.SetActive(false);
					canvas.transform.Find("TopMenu/Button18").gameObject.SetActive(false);
				}

				// Button19 is not among the hidden buttons, so setting its label after the
				// is_review block gives the same result as setting it before.
				GameObject.Find("/Canvas/TopMenu/Button19/Text").GetComponent<Text>().text = TL("帽子");
			}

			if(GameObject.Find("/Canvas/SetupMenu/")){
				GameObject.Find("/Canvas/SetupMenu/Button1/Text").GetComponent<Text>().text = TL("保存游戏1");
				GameObject.Find("/Canvas/SetupMenu/Button40/Text").GetComponent<Text>().text = TL("保存游戏2");
				// Only Button6 gets an outfit label here. Button31 is hidden below but has no
				// label written by this method, so it keeps whatever text it had.
				canvas.transform.Find("SetupMenu/Button6/Text").gameObject.GetComponent<Text>().text = TL("服装");
				GameObject.Find("/Canvas/SetupMenu/Button7/Text").GetComponent<Text>().text = TL("发色");
				GameObject.Find("/Canvas/SetupMenu/Button8/Text").GetComponent<Text>().text = TL("<< 发型");
				GameObject.Find("/Canvas/SetupMenu/Button9/Text").GetComponent<Text>().text = TL("发型>>");
				GameObject.Find("/Canvas/SetupMenu/Button10/Text").GetComponent<Text>().text = TL("眼睛颜色");
				GameObject.Find("/Canvas/SetupMenu/Button11/Text").GetComponent<Text>().text = TL("眼镜");
				GameObject.Find("/Canvas/SetupMenu/Button18/Text").GetComponent<Text>().text = TL("返回游戏");
				canvas.transform.Find("SetupMenu/Button37/Text").gameObject.GetComponent<Text>().text = TL("血衣\n穿上");
				GameObject.Find("/Canvas/SetupMenu/Button44/Text").GetComponent<Text>().text = TL("所有人\n都活了下来");
				// These three labels bypass TL and are assigned exactly as written, while the
				// SetupMenu labels above go through TL.
				canvas.transform.Find("SetupMenu/Button39/Text").gameObject.GetComponent<Text>().text = "谈话等候\n半小时(30分钟)";
				GameObject.Find("/Canvas/SetupMenu/Text (3)").GetComponent<Text>().text = "谈话需要等候半小时\n你可以观看一则视频广告(30分钟)";
				GameObject.Find("/Canvas/SetupMenu/Text (5)").GetComponent<Text>().text = "要改变位置或者\n 移动时间请到'移动菜单'";

				// Button37 is reached through the canvas's transform, as in setupJapanese, so a
				// language switch can relabel it after it is hidden.
				if(AMenu.is_review()){
					canvas.transform.Find("SetupMenu/Button6").gameObject.SetActive(false);
					canvas.transform.Find("SetupMenu/Button31").gameObject.SetActive(false);
					canvas.transform.Find("SetupMenu/Button37").gameObject.SetActive(false);
				}
			}

			

			// Covers the same Move buttons and captions as setupJapanese, but the caption Text
			// objects are set between the time buttons and the weather buttons. Because each line
			// writes its own component, that order changes nothing.
			if(GameObject.Find("/Canvas/Move/")){
				GameObject.Find("/Canvas/Move/Button18/Text").GetComponent<Text>().text = TL("返回到游戏");
				GameObject.Find("/Canvas/Move/Button2/Text").GetComponent<Text>().text = TL("我的座位");
				GameObject.Find("/Canvas/Move/Button3/Text").GetComponent<Text>().text = TL("网球场");
				GameObject.Find("/Canvas/Move/Button4/Text").GetComponent<Text>().text = TL("天台");
				GameObject.Find("/Canvas/Move/Button5/Text").GetComponent<Text>().text = TL("游泳池");
				GameObject.Find("/Canvas/Move/Button33/Text").GetComponent<Text>().text = TL("空手道场");
				GameObject.Find("/Canvas/Move/Button34/Text").GetComponent<Text>().text = TL("更衣\n室");
				GameObject.Find("/Canvas/Move/Button35/Text").GetComponent<Text>().text = TL("教师\n办公室");
				GameObject.Find("/Canvas/Move/Button24/Text").GetComponent<Text>().text = TL("大门");
				GameObject.Find("/Canvas/Move/Button22/Text").GetComponent<Text>().text = TL("商店");
				GameObject.Find("/Canvas/Move/Button32/Text").GetComponent<Text>().text = TL("计算机\n教室");
				GameObject.Find("/Canvas/Move/Button27/Text").GetComponent<Text>().text = TL("我的房子");
				GameObject.Find("/Canvas/Move/Button41/Text").GetComponent<Text>().text = TL("体育馆");
				GameObject.Find("/Canvas/Move/Button47/Text").GetComponent<Text>().text = TL("咖啡屋");
				GameObject.Find("/Canvas/Move/Button48/Text").GetComponent<Text>().text = TL("医务室");
				GameObject.Find("/Canvas/Move/Button56/Text").GetComponent<Text>().text = TL("操场");
				GameObject.Find("/Canvas/Move/Button58/Text").GetComponent<Text>().text = TL("图书馆");
				GameObject.Find("/Canvas/Move/Button59/Text").GetComponent<Text>().text = TL("休息日");
				GameObject.Find("/Canvas/Move/Button60/Text").GetComponent<Text>().text = TL("花园");
				GameObject.Find("/Canvas/Move/Button61/Text").GetComponent<Text>().text = TL("神龛");
				GameObject.Find("/Canvas/Move/Button62/Text").GetComponent<Text>().text = TL("附属品\n商店");
				GameObject.Find("/Canvas/Move/Button28/Text").GetComponent<Text>().text = TL("午餐时间");
				GameObject.Find("/Canvas/Move/Button29/Text").GetComponent<Text>().text = TL("社团活动时间");
				GameObject.Find("/Canvas/Move/Button30/Text").GetComponent<Text>().text = TL("放学后");
				GameObject.Find("/Canvas/Move/Button19/Text").GetComponent<Text>().text = TL("第二天");
				GameObject.Find("/Canvas/Move/Text").GetComponent<Text>().text = TL("移动位置");
				GameObject.Find("/Canvas/Move/Text (1)").GetComponent<Text>().text = TL("移动时间");
				GameObject.Find("/Canvas/Move/Text (2)").GetComponent<Text>().text = TL("是否");
				GameObject.Find("/Canvas/Move/Button50/Text").GetComponent<Text>().text = TL("大海");
				GameObject.Find("/Canvas/Move/Button51/Text").GetComponent<Text>().text = TL("山");
				GameObject.Find("/Canvas/Move/Button52/Text").GetComponent<Text>().text = TL("晴");
				GameObject.Find("/Canvas/Move/Button53/Text").GetComponent<Text>().text = TL("雷\n雨");
				GameObject.Find("/Canvas/Move/Button54/Text").GetComponent<Text>().text = TL("雨");
				GameObject.Find("/Canvas/Move/Button55/Text").GetComponent<Text>().text = TL("阵\n雨");
			}

			// Closes the panels in the reverse of the opening order and leaves both inactive, just
			// as setupJapanese does.
			SetActive(canvas, "SetupMenu", false);
			SetActive(canvas, "Move", false);
		}
	}
}
