/*
 * Runs the registered build scenes in a real-time loop driven by text commands from standard
 * input. A background thread queues each input line. The main thread loads scene 0, steps the
 * engine, sleeps out the rest of a roughly 33 ms frame, and applies queued commands between
 * frames. A tap or one-word key command is split in two: Apply does the press and leaves the
 * release in nextFrame, which Frame runs after the next engine step. The loop ends on quit, or
 * once input has closed with no wait or pending release left.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The host: a Unity player stand-in that runs the build scenes in real time, driven by commands
// read from standard input, one a line.
public static class Program
{
	static readonly BlockingCollection<string> commands = new BlockingCollection<string> ();
	static readonly Stopwatch clock = Stopwatch.StartNew ();
	static double waitUntil;
	/// <summary>
	/// Holds the pending release. While it is set, no further command is taken, so every press gets
	/// at least one engine step before its release.
	/// </summary>
	static Action nextFrame;

	static void Main ()
	{
		// Reading happens on its own thread so the frame loop keeps stepping while ReadLine
		// blocks. Because the thread is a background thread, it does not keep the process alive.
		new Thread (() => {
			string line;
			while ((line = Console.ReadLine ()) != null)
				commands.Add (line);
			commands.CompleteAdding ();
		}) { IsBackground = true }.Start ();

		Scenes.Register ();
		SceneManager.LoadScene (0);
		double last = 0;
		while (!Application.quitRequested) {
			double now = clock.Elapsed.TotalSeconds;
			// This is read before Frame, because Frame clears nextFrame. When a release runs in
			// this turn, command taking is skipped, so one more plain frame follows the release
			// before the next command.
			bool held = nextFrame != null;
			Frame ((float)(now - last));
			last = now;
			if (!held) {
				string cmd = null;
				// The test is repeated for each command: a tap stops the batch, and a wait stops
				// it too, since waitUntil is set from the current clock and so is later than now.
				// For example, "wait 0.5" at 2.0 s blocks commands until a turn starts at 2.5 s or
				// later.
				while (nextFrame == null && now >= waitUntil && !Application.quitRequested && commands.TryTake (out cmd))
					Apply (cmd);
				// IsCompleted is true only after the input has closed and the queue is empty, so
				// every command has run before the loop exits.
				if (commands.IsCompleted && now >= waitUntil && nextFrame == null)
					break;
			}
			// If this turn took 10 ms, the loop sleeps 23 ms. If it took over 33 ms, there is no
			// sleep, and the next deltaTime grows by the overrun.
			int rest = 33 - (int)((clock.Elapsed.TotalSeconds - now) * 1000);
			if (rest > 0)
				Thread.Sleep (rest);
		}
	}

	// One frame, then the second half of a tap or key press.
	public static void Frame (float deltaTime)
	{
		EngineHost.Step (deltaTime);
		if (nextFrame != null) {
			Action a = nextFrame;
			nextFrame = null;
			a ();
		}
	}

	public static void Apply (string cmd)
	{
		// The line splits into the command word and the rest of the line. A blank line gives no
		// parts and is neither echoed nor run.
		string[] a = cmd.Trim ().Split (new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0)
			return;
		Console.WriteLine ("> " + cmd);
		string arg = a.Length > 1 ? a [1] : null;
		switch (a [0]) {
		case "tap":
		case "down":
			Vector2? p = Point (arg);
			if (p == null)
				return;
			InputHost.Press (p.Value);
			if (a [0] == "tap")
				nextFrame = InputHost.Release;
			break;
		case "up":
			InputHost.Release ();
			break;
		case "key":
			string[] k = arg.Split (' ');
			KeyCode key = (KeyCode)Enum.Parse (typeof(KeyCode), k [0], true);
			// "key Space" presses now and releases after the next frame, while "key Space down"
			// and "key Space up" do only one half each. Any other second word does nothing.
			if (k.Length == 1 || k [1] == "down")
				InputHost.KeyDown (key);
			if (k.Length == 1)
				nextFrame = () => InputHost.KeyUp (key);
			else if (k [1] == "up")
				InputHost.KeyUp (key);
			break;
		case "wait":
			// The argument is in seconds and parsed with the invariant culture, so it needs a dot
			// decimal point, as in "0.5".
			waitUntil = clock.Elapsed.TotalSeconds + double.Parse (arg, CultureInfo.InvariantCulture);
			break;
		case "show":
			if (arg == null) {
				foreach (GameObject root in EngineHost.RootObjects ())
					Show (root.transform, "");
			} else if (Find (arg) != null)
				Show (Find (arg).transform, "");
			break;
		case "send":
			// The third part keeps its spaces: "send Page Open hi there" calls Open with "hi
			// there".
			string[] s = arg.Split (new[] { ' ' }, 3);
			GameObject target = Find (s [0]);
			if (target != null && s.Length > 2)
				target.SendMessage (s [1], s [2]);
			else if (target != null)
				target.SendMessage (s [1]);
			break;
		case "load":
			int index;
			if (int.TryParse (arg, out index))
				SceneManager.LoadScene (index);
			else
				SceneManager.LoadScene (arg);
			break;
		case "quit":
			Application.Quit ();
			break;
		default:
			Console.WriteLine ("unknown command: " + cmd);
			break;
		}
	}

	// An active object by name or path ("Canvas/Page/Button").
	static GameObject Find (string name)
	{
		GameObject go = GameObject.Find (name);
		if (go == null)
			Console.WriteLine ("not found: " + name);
		return go;
	}

	// "X Y" in screen pixels, or the centre of the named object's rect.
	static Vector2? Point (string arg)
	{
		string[] xy = arg.Split (' ');
		float x, y;
		if (xy.Length == 2 && float.TryParse (xy [0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
		    && float.TryParse (xy [1], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
			return new Vector2 (x, y);
		GameObject go = Find (arg);
		if (go == null)
			return null;
		// The object must have a RectTransform. Its rect is offset from the pivot, so the centre
		// is the position plus the scaled rect middle: at position (400,300), rect
		// (-50,-20,100,40) and scale 1 this gives (400,300), and rect (0,0,100,40) gives
		// (450,320).
		Rect r = ((RectTransform)go.transform).rect;
		Vector3 p = go.transform.position, s = go.transform.lossyScale;
		return new Vector2 (p.x + (r.x + r.width / 2) * s.x, p.y + (r.y + r.height / 2) * s.y);
	}

	static void Show (Transform t, string indent)
	{
		// An inactive object and its whole subtree are skipped. Values are printed only when they
		// differ from the default: alpha and fill when not 1, interactable when false.
		if (!t.gameObject.activeSelf)
			return;
		string line = indent + t.name + " (" + F (t.localPosition.x) + "," + F (t.localPosition.y) + ")";
		Text text = t.GetComponent<Text> ();
		if (text != null)
			line += " \"" + text.text.Replace ("\n", "\\n") + "\"";
		Image img = t.GetComponent<Image> ();
		if (img != null) {
			if (img.sprite != null)
				line += " sprite=" + img.sprite.name;
			if (img.color.a != 1)
				line += " alpha=" + F (img.color.a);
			if (img.fillAmount != 1)
				line += " fill=" + F (img.fillAmount);
		}
		Slider slider = t.GetComponent<Slider> ();
		if (slider != null)
			line += " value=" + F (slider.value);
		Toggle toggle = t.GetComponent<Toggle> ();
		if (toggle != null)
			line += " isOn=" + toggle.isOn;
		Button button = t.GetComponent<Button> ();
		if (button != null && !button.interactable)
			line += " interactable=False";
		foreach (AudioSource source in t.GetComponents<AudioSource> ())
			if (source.clip != null)
				line += " clip=" + source.clip.name + " playing=" + source.isPlaying;
		Renderer renderer = t.GetComponent<Renderer> ();
		if (renderer != null && renderer.material.mainTexture != null)
			line += " texture=" + renderer.material.mainTexture.name;
		Console.WriteLine (line);
		for (int i = 0; i < t.childCount; i++)
			Show (t.GetChild (i), indent + "  ");
	}

	static string F (float v)
	{
		// The format gives at most two decimals with no trailing zeros, so 2 prints "2", 1.5
		// prints "1.5" and 0.333 prints "0.33".
		return v.ToString ("0.##", CultureInfo.InvariantCulture);
	}
}
