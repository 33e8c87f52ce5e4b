// Stand-in for Unity's Animator (UnityEngine): plays states by trigger or name and sends their clip events.
// The clips are missing art; their plainest working form is the project's table Resources/animations.txt
// (under Host.ResourcesPath), grouped by the animator controllers that hold them. Format, '#' starts a comment:
// "[<controller> ...]" starts clips that those controllers hold, then one line per state or trigger:
//   <name> <length-seconds> [<event>@<time> ...]
// e.g. "attack 1.2 animationMainEvent1@0.5 jumpUp@0.9". An event may carry one argument: <event>(<arg>)@<time>
// (an int, a float or else a string). An Animator plays the clips of its runtimeAnimatorController (the group of
// that controller's name; none while it has no controller, as in Unity). SetTrigger/Play of a name starts that
// state for its length, then the animator returns to "Idle"; each event is sent to the GameObject by SendMessage
// when the state's time passes it. A name missing from the controller plays for 0 seconds and sends nothing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		internal class Clip { public string name; public float length; public List<(float time, string name, object arg)> events = new List<(float, string, object)>(); }
		static Dictionary<string, Dictionary<string, Clip>> table;
		static readonly List<Animator> all = new List<Animator>();
		Clip state;
		float time, prev;
		bool oneShot;

		public Animator() { all.Add(this); Enter("Idle", false); }
		public float speed { get; set; } = 1f;
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }

		// The clips of a controller, by the controller's name.
		static Dictionary<string, Clip> Table(string controller)
		{
			if (table == null)
			{
				table = new Dictionary<string, Dictionary<string, Clip>>();
				string f = Path.Combine(Host.ResourcesPath, "animations.txt");
				if (File.Exists(f)) Read(File.ReadAllLines(f));
			}
			return controller != null && table.TryGetValue(controller, out Dictionary<string, Clip> clips) ? clips : new Dictionary<string, Clip>();
		}

		static void Read(string[] lines)
		{
			var controllers = new List<Dictionary<string, Clip>>();
			foreach (string raw in lines)
			{
				string[] w = raw.Split('#')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
				if (w.Length > 0 && w[0].StartsWith("["))
				{
					controllers = w.Select(n => n.Trim('[', ']')).Select(n => table.TryGetValue(n, out var clips) ? clips : table[n] = new Dictionary<string, Clip>()).ToList();
					continue;
				}
				if (w.Length < 2) continue;
				var c = new Clip { name = w[0], length = float.Parse(w[1], CultureInfo.InvariantCulture) };
				foreach (string e in w.Skip(2))
				{
					int at = e.LastIndexOf('@'), open = e.IndexOf('(');
					string n = e.Substring(0, open > 0 && open < at ? open : at);
					object arg = null;
					if (open > 0 && open < at)
					{
						string a = e.Substring(open + 1, e.LastIndexOf(')', at) - open - 1);
						arg = int.TryParse(a, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i
							: float.TryParse(a, NumberStyles.Float, CultureInfo.InvariantCulture, out float fl) ? (object)fl : a;
					}
					c.events.Add((float.Parse(e.Substring(at + 1), CultureInfo.InvariantCulture), n, arg));
				}
				foreach (var clips in controllers) clips[c.name] = c;
			}
		}
		internal static void ResetTable() { table = null; all.Clear(); }
		internal static AnimationClip[] ClipTable(string controller) { return Table(controller).Values.Select(c => new AnimationClip { name = c.name }).ToArray(); }

		void Enter(string name, bool once)
		{
			if (!Table(runtimeAnimatorController?.name).TryGetValue(name, out state)) state = new Clip { name = name, length = once ? 0f : 1f };
			time = 0f; prev = -1f; oneShot = once;
		}

		public void SetTrigger(string name) { Enter(name, true); }
		public void Play(string stateName) { Enter(stateName, true); }
		public void Play(string stateName, int layer) { Enter(stateName, true); }
		public void Play(string stateName, int layer, float normalizedTime) { Enter(stateName, true); time = normalizedTime * state.length; }
		// No state here waits on a parameter (a state starts by trigger or name) and nothing reads them back.
		public void SetBool(string name, bool value) { }
		public void SetInteger(string name, int value) { }
		public static int StringToHash(string name) { unchecked { int h = 17; foreach (char c in name) h = h * 31 + c; return h; } }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { name = state.name, length = state.length, normalizedTime = state.length > 0 ? time / state.length : 1f };
		}

		void Step()
		{
			time += Time.deltaTime * speed;
			Clip s = state;
			foreach (var e in s.events.ToArray())
				if (e.time > prev && e.time <= time && state == s && !destroyed) gameObject.SendMessage(e.name, e.arg, SendMessageOptions.DontRequireReceiver);
			if (state != s) return;
			prev = time;
			if (oneShot && time >= s.length) Enter("Idle", false);
		}
		internal static void StepAll()
		{
			all.RemoveAll(a => a.destroyed);
			foreach (Animator a in all.ToArray()) if (a.enabled && a.gameObject != null && a.gameObject.activeInHierarchy) a.Step();
		}
	}

	public struct AnimatorStateInfo
	{
		internal string name;
		public float length { get; internal set; }
		public float normalizedTime { get; internal set; }
		public int shortNameHash { get { return Animator.StringToHash(name ?? ""); } }
		public bool IsName(string n) { return n == name || n == "Base Layer." + name; }
	}
}
