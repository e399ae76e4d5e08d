// Stand-in for the Unity engine (headless, no rendering): coroutine handles and yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string method;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal double until;
		internal int frame = -1;
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() { }
	}
	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting { get { return !predicate(); } }
	}
	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting { get { return predicate(); } }
	}
}
