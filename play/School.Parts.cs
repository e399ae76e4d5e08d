// The scene's side-game parts: the card game's buttons (start, play the selected cards, pass), wired to trump on /Main,
// and colliders on its hand slots; the screenshot and share buttons; the cat; small rigs
// (chain, flail, ragdoll, turntable); the spinning ride; the crane game; the goat.
using UnityEngine;
using UnityEngine.UI;
using Yandere;

public static partial class School
{
	static partial void LoadParts()
	{
		EngineHost.AssetLoaded -= CardFill;
		EngineHost.AssetLoaded += CardFill;
		trump cards = GameObject.Find("/Main").GetComponent<trump>();
		GameObject.Find("/Canvas/Game/Trump/Start").GetComponent<Button>().onClick.AddListener(cards.initGame);
		GameObject.Find("/Canvas/Game/Trump/Drop").GetComponent<Button>().onClick.AddListener(cards.dropCard);
		GameObject.Find("/Canvas/Game/Trump/Pass").GetComponent<Button>().onClick.AddListener(cards.passCard);
		// The school's cat, with its mesh, by its home way point.
		GameObject.Find("/WayPoint/home").transform.position = new Vector3(30f, 0f, 30f);
		GameObject kitty = GameObject.Find("/cat");
		kitty.transform.position = new Vector3(30f, 0f, 30f);
		kitty.transform.Find("cu_cat_mesh").gameObject.AddComponent<SkinnedMeshRenderer>();
		kitty.AddComponent<AudioSource>();
		kitty.AddComponent<cat>();
		// Small rigs the scene holds: a chain and a flail swung by hinge motors on keys A and F, a ragdoll lifted by Space, a turntable.
		GameObject rig = GameObject.Find("/Toys/Chain");
		rig.AddComponent<ChainJointVelocityController>().VelocityList = new[] { new ChainJointVelocityController.AnimState { StateName = "Swing", hJoin = rig.AddComponent<HingeJoint>(), SwingBack = 0.5f, SwingForward = 0.5f } };
		rig = GameObject.Find("/Toys/Flail");
		rig.AddComponent<FlailJointVelocityController>().VelocityList = new[] { new FlailJointVelocityController.AnimState { StateName = "Swing", hJoin = rig.AddComponent<HingeJoint>(), SwingBack = 0.5f, SwingForward = 0.5f, InputKey = KeyCode.F } };
		RagdollTest doll = GameObject.Find("/Toys/Ragdoll").AddComponent<RagdollTest>();
		doll.rb = doll.gameObject.AddComponent<Rigidbody>();
		doll.force = 5f;
		GameObject.Find("/Toys/Turntable").AddComponent<Rigidbody>().gameObject.AddComponent<rotate>();
		// The spinning ride (Main.krutil) stands in the park, its turning axis (local z) upright.
		GameObject ride = GameObject.Find("/Main").GetComponent<Main>().krutil;
		ride.transform.position = new Vector3(0f, 0f, -60f);
		ride.transform.rotation = Quaternion.Euler(-90f, 0f, 0f);
		// The crane game: its button starts the claw's run (ToyCrawMoving, by message); a toy lies below.
		GameObject crane = GameObject.Find("/CraneGame");
		crane.transform.position = new Vector3(60f, -0.85f, 60f);
		GameObject claw = GameObject.Find("/CraneGame/craw/Claw");
		claw.AddComponent<SphereCollider>().isTrigger = true;
		claw.GetComponent<SphereCollider>().radius = 0.25f;
		claw.AddComponent<HingeJoint>();
		CrawTrigger ct = claw.AddComponent<CrawTrigger>();
		ct.craw = GameObject.Find("/CraneGame/craw");
		ct.RightCraw = GameObject.Find("/CraneGame/craw/Claw/RightCraw");
		ct.LeftCraw = GameObject.Find("/CraneGame/craw/Claw/LeftCraw");
		GameObject.Find("/CraneGame/Button").AddComponent<Button>().onClick.AddListener(() => claw.SendMessage("ToyCrawMoving"));
		GameObject toy = GameObject.Find("/CraneGame/toycraw");
		toy.tag = "Toy";
		toy.transform.localPosition = new Vector3(-0.4f, 0.85f, -0.3f);
		toy.AddComponent<BoxCollider>().size = Vector3.one * 0.1f;
		toy.AddComponent<Rigidbody>().isKinematic = true;
		// The goat in its pen, with the trigger round its head (esa) that smells bait.
		GameObject goat = GameObject.Find("/goat");
		goat.transform.position = new Vector3(-40f, 0f, -40f);
		goat.AddComponent<BoxCollider>();
		goat.AddComponent<Animation>();
		GameObject nose = GameObject.Find("/goat/nose");
		nose.AddComponent<SphereCollider>().isTrigger = true;
		nose.GetComponent<SphereCollider>().radius = 3f;
		nose.AddComponent<esa>();
		goat.AddComponent<Goat>();
		// The screenshot buttons send their message to /Main (the coroutines start as SendMessage starts them).
		foreach (string m in new[] { "CaptchaScreen", "Capture", "shareScreenShot", "saveScreenShot" })
			GameObject.Find("/Canvas/Game/Shot/" + m).GetComponent<Button>().onClick.AddListener(() => cards.gameObject.SendMessage(m));
	}

	// The card game's hand slots take taps (trump.selectCard casts a ray at them).
	static void CardFill(string p, UnityEngine.Object a)
	{
		if (p == "trump2/CardPos") ((GameObject)a).AddComponent<BoxCollider>().size = new Vector3(0.08f, 0.1f, 0.1f);
	}
}
