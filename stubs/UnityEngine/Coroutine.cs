// Stand-in for Unity's coroutines (UnityEngine): Coroutine, WaitForSeconds, WaitForEndOfFrame, WaitUntil, WaitWhile.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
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

	// A running coroutine: a stack of nested enumerators and what the top one waits for.
	public sealed class Coroutine : YieldInstruction
	{
		internal static readonly List<Coroutine> all = new List<Coroutine>();
		internal MonoBehaviour owner;
		internal IEnumerator root;
		internal string methodName;
		internal bool done;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		object wait;
		float until;
		int frame;

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
		{
			var c = new Coroutine { owner = owner, root = routine, methodName = name };
			c.stack.Push(routine);
			all.Add(c);
			c.Step();
			return c;
		}
		internal void Stop() { done = true; all.Remove(this); }
		internal static void StopWhere(Predicate<Coroutine> p) { foreach (Coroutine c in all.ToArray()) if (p(c)) c.Stop(); }

		internal bool Ready(bool endOfFrame)
		{
			if (wait is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame || Time.frameCount <= frame) return false;
			if (wait is WaitForSeconds) return Time.time >= until - 1e-5f;
			if (wait is CustomYieldInstruction cy) return !cy.keepWaiting;
			if (wait is Coroutine co) return co.done;
			if (wait is AsyncOperation op) return op.isDone;
			return true;
		}

		internal void Step()
		{
			while (!done)
			{
				if (owner == null || stack.Count == 0) { Stop(); return; }
				IEnumerator top = stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); Stop(); return; }
				if (done) return;
				if (!moved) { stack.Pop(); continue; }
				object cur = top.Current;
				if (cur is IEnumerator nested && !(cur is CustomYieldInstruction)) { stack.Push(nested); continue; }
				wait = cur;
				frame = Time.frameCount;
				if (cur is WaitForSeconds w) until = Time.time + w.seconds;
				return;
			}
		}
	}
}
