// Stand-in for the Unity engine (headless, no rendering): navigation (UnityEngine.AI); agents walk straight to their destination.
namespace UnityEngine.AI
{
	public enum NavMeshPathStatus { PathComplete, PathPartial, PathInvalid }

	public struct NavMeshHit
	{
		public Vector3 position, normal;
		public float distance;
		public int mask;
		public bool hit;
	}

	public class NavMeshPath
	{
		public Vector3[] corners = new Vector3[0];
		public NavMeshPathStatus status = NavMeshPathStatus.PathInvalid;
		public void ClearCorners() { corners = new Vector3[0]; status = NavMeshPathStatus.PathInvalid; }
	}

	public static class NavMesh
	{
		public const int AllAreas = -1;
		/// <summary>
		/// This always hits at the source point and ignores maxDistance and areaMask, unlike Unity,
		/// which fails when no NavMesh lies within reach.
		/// </summary>
		public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
		{
			hit = new NavMeshHit { position = sourcePosition, normal = Vector3.up, mask = 1, hit = true };
			return true;
		}
		/// <summary>
		/// This always gives a complete straight path of two corners, where Unity routes around
		/// obstacles.
		/// </summary>
		public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
		{
			path.corners = new[] { sourcePosition, targetPosition };
			path.status = NavMeshPathStatus.PathComplete;
			return true;
		}
	}

	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f, angularSpeed = 120f, acceleration = 8f, stoppingDistance, radius = 0.5f, height = 2f, baseOffset;
		public bool updatePosition = true, updateRotation = true, autoBraking = true, isStopped;
		public int areaMask = -1;
		public Vector3 velocity, nextPosition;
		bool moving;
		Vector3 dest;
		public bool pathPending => false;
		public bool isOnNavMesh => true;
		Vector3 Pos => updatePosition ? transform.position : nextPosition;
		public Vector3 destination { get => dest; set => SetDestination(value); }
		public bool hasPath => moving && remainingDistance > stoppingDistance;
		public float remainingDistance => moving ? Vector3.Distance(Pos, dest) : 0f;
		public bool SetDestination(Vector3 target)
		{
			if (!moving) nextPosition = transform.position;
			dest = target;
			moving = true;
			return true;
		}
		public bool CalculatePath(Vector3 target, NavMeshPath path) => NavMesh.CalculatePath(Pos, target, areaMask, path);
		[System.Obsolete] public void Stop() => isStopped = true;
		[System.Obsolete] public void Resume() => isStopped = false;
		public void ResetPath() { moving = false; velocity = Vector3.zero; }
		public bool Warp(Vector3 p) { transform.position = nextPosition = p; moving = false; velocity = Vector3.zero; return true; }
		/// <summary>
		/// The agent moves at full speed at once, with no acceleration or braking, and turns
		/// instantly toward the target, unlike Unity.
		/// </summary>
		internal override void EngineUpdate()
		{
			velocity = Vector3.zero;
			if (!moving || isStopped) return;
			Vector3 pos = Pos, d = dest - pos;
			float dist = d.magnitude;
			if (dist <= stoppingDistance || dist < 1e-5f) return;
			velocity = d / dist * speed;
			nextPosition = pos + d / dist * Mathf.Min(speed * Time.deltaTime, dist);
			if (updatePosition) transform.position = nextPosition;
			Vector3 flat = new Vector3(d.x, 0f, d.z);
			if (updateRotation && flat.sqrMagnitude > 1e-8f) transform.rotation = Quaternion.LookRotation(flat);
		}
	}
}
