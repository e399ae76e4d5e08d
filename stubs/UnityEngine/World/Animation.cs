// Stand-in for the Unity engine (headless, no rendering): Animator with its parameters and current state, legacy Animation.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }
	public enum HumanBodyBones { Hips, LeftUpperLeg, RightUpperLeg, LeftLowerLeg, RightLowerLeg, LeftFoot, RightFoot, Spine, Chest, Neck, Head, LeftShoulder, RightShoulder, LeftUpperArm, RightUpperArm, LeftLowerArm, RightLowerArm, LeftHand, RightHand }

	public struct AnimatorStateInfo
	{
		internal string name;
		public float normalizedTime, length;
		public int fullPathHash => Animator.StringToHash("Base Layer." + name);
		public int shortNameHash => Animator.StringToHash(name);
		public bool IsName(string n) => n == name || n == "Base Layer." + name;
	}

	public struct AnimatorTransitionInfo
	{
		public float normalizedTime;
		// No transitions run here.
		public bool IsName(string n) => false;
	}

	public class Animator : Behaviour
	{
		// Set by AMenu (not engine members): the crouch state recorded for review, and whether review mode is on.
		public static bool record_isCrouch, is_review;
		public float speed = 1f;
		readonly Dictionary<string, object> param = new Dictionary<string, object>();
		readonly Dictionary<AvatarIKGoal, Vector3> ik = new Dictionary<AvatarIKGoal, Vector3>();
		readonly Dictionary<AvatarIKGoal, float> ikWeight = new Dictionary<AvatarIKGoal, float>(), ikRotWeight = new Dictionary<AvatarIKGoal, float>();
		readonly Dictionary<AvatarIKGoal, Quaternion> ikRot = new Dictionary<AvatarIKGoal, Quaternion>();
		string state = "";
		float stateTime;
		Vector3? body;
		internal Vector3 lookAt;
		internal float lookAtWeight;
		public static int StringToHash(string name) { int h = 0; foreach (char c in name ?? "") h = h * 31 + c; return h; }
		public void SetBool(string name, bool v) => param[name] = v;
		public bool GetBool(string name) => param.TryGetValue(name, out var v) && v is bool b && b;
		public void SetFloat(string name, float v) => param[name] = v;
		public void SetInteger(string name, int v) => param[name] = v;
		/// <summary>
		/// A trigger stays true until it is set again, whereas Unity resets it once a transition
		/// consumes it.
		/// </summary>
		public void SetTrigger(string name) => param[name] = true;
		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) { state = stateName; stateTime = float.IsInfinity(normalizedTime) ? 0f : normalizedTime; }
		/// <summary>
		/// The state switches at once with no blend; the layer and transitionDuration are ignored.
		/// </summary>
		public void CrossFade(string stateName, float transitionDuration, int layer = -1, float normalizedTime = float.NegativeInfinity) => Play(stateName, layer, normalizedTime);
		/// <summary>
		/// The layer is ignored and length is always 1, unlike Unity, which reports the state's
		/// clip length.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo { name = state, normalizedTime = stateTime, length = 1f };
		public AnimatorTransitionInfo GetAnimatorTransitionInfo(int layer) => default;
		public Vector3 bodyPosition { get => body ?? transform.position; set => body = value; }
		public void SetLookAtWeight(float weight, float bodyWeight = 0f, float headWeight = 1f, float eyesWeight = 0f, float clampWeight = 0.5f) => lookAtWeight = weight;
		public void SetLookAtPosition(Vector3 p) => lookAt = p;
		public void SetIKPosition(AvatarIKGoal goal, Vector3 p) => ik[goal] = p;
		public Vector3 GetIKPosition(AvatarIKGoal goal) => ik.TryGetValue(goal, out var p) ? p : transform.position;
		public void SetIKPositionWeight(AvatarIKGoal goal, float w) => ikWeight[goal] = w;
		public void SetIKRotation(AvatarIKGoal goal, Quaternion r) => ikRot[goal] = r;
		public void SetIKRotationWeight(AvatarIKGoal goal, float w) => ikRotWeight[goal] = w;
		/// <summary>
		/// Unity gives null on a non-humanoid rig; here the result is a direct child named after
		/// the bone, or else a new placeholder child.
		/// </summary>
		public Transform GetBoneTransform(HumanBodyBones bone)
		{
			foreach (Transform t in transform) if (t.name == bone.ToString()) return t;
			var go = new GameObject(bone.ToString()) { isPlaceholder = true };
			go.transform.SetParent(transform, false);
			return go.transform;
		}
		// After the animation step the IK pass: scripts on the animator's object get OnAnimatorIK.
		internal override void EngineUpdate()
		{
			stateTime += Time.deltaTime * speed;
			// This is sent every frame, unlike Unity, which calls OnAnimatorIK only when a layer
			// has IK Pass enabled.
			foreach (Component c in gameObject.components.ToArray()) if (c is MonoBehaviour m && m.enabled && m.started && !m.destroyed) EngineHost.Message(m, "OnAnimatorIK");
		}
	}

	// Legacy animation: the clip last played runs for a second (one clip length) at speed 1.
	public class Animation : Behaviour
	{
		string clip;
		float time;
		public bool isPlaying => clip != null;
		public bool IsPlaying(string name) => clip == name;
		public bool Play(string animation) { clip = animation; time = 0f; return true; }
		internal override void EngineUpdate() { if (clip != null && (time += Time.deltaTime) >= 1f) clip = null; }
	}
}
