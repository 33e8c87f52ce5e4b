// Stand-in for Unity's main thread (UnityEngine): each frame runs as a task on this scheduler, so a continuation that
// game code starts without naming a scheduler (Task.ContinueWith) runs on the main thread at the next frame, in step
// with game time, rather than on a pool thread racing frames that take no real time.
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;

namespace UnityEngine
{
	internal sealed class MainThread : TaskScheduler
	{
		static readonly MainThread scheduler = new MainThread();
		readonly List<Task> queue = new List<Task>();

		// Runs the tasks queued since the last frame, then the frame itself, on this thread.
		internal static void Run(System.Action frame)
		{
			Task[] due;
			lock (scheduler.queue) { due = scheduler.queue.ToArray(); scheduler.queue.Clear(); }
			foreach (Task t in due) scheduler.TryExecuteTask(t);
			Call(frame);
		}

		// Runs one call (a tap) on this thread as game code, so its continuations also come back to the main thread.
		internal static void Call(System.Action call)
		{
			var t = new Task(call);
			t.RunSynchronously(scheduler);
			if (t.IsFaulted) ExceptionDispatchInfo.Capture(t.Exception.InnerException).Throw();
		}

		internal static void Clear() { lock (scheduler.queue) scheduler.queue.Clear(); }

		protected override void QueueTask(Task task) { lock (queue) queue.Add(task); }
		protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued) { return !taskWasPreviouslyQueued && TryExecuteTask(task); }
		protected override IEnumerable<Task> GetScheduledTasks() { lock (queue) return queue.ToArray(); }
	}
}
