using UnityEngine;

namespace Yandere{
/// <summary>
/// isRendere is cleared each Update and set again by OnWillRenderObject while a camera draws this
/// renderer; swimming-club characters always count as rendered.
/// </summary>
public class IsRendered : MonoBehaviour {
	private Character root;
	/// <summary>
	/// Values must match Character.state; only toSwimmingClub (10) is checked here.
	/// </summary>
	private enum st{
		freetime,
		escape, 		//氷屋
		escape2, 		//救助 抱きかかえられる
		gotoAccident,	//現場に向かう
		gotoCapture,	//警戒状態
		gotoLocker,		//ロッカー
		gotoLocker2,		//ロッカー
		gotoGate,		//玄関に移動
		gotoGate2,		//帰る
		toTennisClub,	
		toSwimmingClub,		
		gotoClassRoom,	//教室に移動
		gotoSchool,		//学校到着時
		afterSchool,	//終了後
		finStudy,		//誰か通報 その場待機
		finStudyAll,	//全部おわった
		gotoShop,		//トイレから出る　その場待機
		waitShop,		
		actToilet,		//トイレ入る
		talking,		//会話中
		FollowMe,		//ついてくる
		Call,			//電話
		zombie,			//ゾンビ
		toGameClub,
		home,
		toKarateClub,
		idle=99,		//休憩中
	};
	const string MAIN_CAMERA_TAG_NAME = "MainCamera";
	 private Camera current;
	// Use this for initialization
	void Start () {
		root=transform.root.GetComponent<Character>();
		current=Camera.current;
	}
	void Update(){
			if(root==null){
		root=transform.root.GetComponent<Character>();
		}
		if(root && root.state==(int)st.toSwimmingClub){
				root.isRendere=true;
		}else{
			if(root){
				root.isRendere=false;

			}
		}
	}
	void OnWillRenderObject(){
		if(root){
		 root.isRendere=true;
		}

	}
}
}
