using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test starts the game afresh: new data folder, no objects, the game's and the plug-ins' statics
// as at load, the console captured, then the Player's scenes with scene 0 loaded. One replacement
// server on a free loopback port serves the whole run.
public abstract class GameTest : IDisposable
{
	static readonly TcpListener server = ServerMain.Start (0, Path.Combine (AppDomain.CurrentDomain.BaseDirectory, "www"));
	static readonly TextWriter stdout = Console.Out;
	static readonly string[] plugins = { "DG.", "Prime31", "GoogleMobileAds", "GooglePlayGames", "Facebook", "UnityEngine.Advertisements", "UnityEngine.SocialPlatforms" };
	protected readonly string data = Path.Combine (Path.GetTempPath (), "gametest-" + Guid.NewGuid ().ToString ("N"));
	readonly Capture output = new Capture ();

	protected GameTest ()
	{
		Console.SetOut (output);
		EngineHost.Reset ();
		foreach (Type t in typeof (GameConfigs2018).Assembly.GetTypes ())
			ResetStatics (t);
		foreach (Type t in typeof (EngineHost).Assembly.GetTypes ())
			if (t.Namespace == null || t == typeof (Social) || Array.Exists (plugins, p => t.Namespace.StartsWith (p)))
				ResetStatics (t);
		Environment.SetEnvironmentVariable ("GAME_DATA", data);
		Environment.SetEnvironmentVariable ("GAME_HOSTS", "*=127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port);
		Scenes.Register ();
		SceneManager.LoadScene (0);
		Run (0.1f);
		// The first request of a run waits seconds for mono's network: no frame runs until the
		// server has answered, so the game's own 2 s internet check keeps pace.
		for (Stopwatch clock = Stopwatch.StartNew (); !Printed.Contains ("GET ") && clock.Elapsed.TotalSeconds < 10;)
			Thread.Sleep (10);
	}

	public void Dispose ()
	{
		// A song download still under way would end inside the next test: let it end here.
		for (Stopwatch clock = Stopwatch.StartNew (); Count ("DownloadingNow=") > Count ("CompletedSongStorage=") && clock.Elapsed.TotalSeconds < 5;)
			Thread.Sleep (10);
		Console.SetOut (stdout);
		foreach (string setting in new[] { "GAME_INSTALLED", "GAME_NOTIF", "GAME_NETWORK" })
			Environment.SetEnvironmentVariable (setting, null);
		Application.quitRequested = false;
		try {
			Directory.Delete (data, true);
		} catch (IOException) {
		}
	}

	// Back to the values of the type's field initializers (compiler-made types keep theirs).
	static void ResetStatics (Type t)
	{
		if (t.ContainsGenericParameters || t.Name.StartsWith ("<"))
			return;
		foreach (FieldInfo f in t.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			if (!f.IsLiteral)
				f.SetValue (null, f.FieldType.IsValueType ? Activator.CreateInstance (f.FieldType) : null);
		if (t.TypeInitializer != null)
			t.TypeInitializer.Invoke (null, null);
	}

	// What the game has printed so far.
	protected string Printed => output.ToString ();

	protected int Count (string text)
	{
		return Printed.Split (new[] { text }, StringSplitOptions.None).Length - 1;
	}

	// Runs the loop for that many seconds of game time, 30 frames a second.
	protected void Run (float seconds)
	{
		for (float t = 0; t < seconds; t += 1 / 30f)
			Program.Frame (1 / 30f);
	}

	// Steps the loop until done (20 s at most), a frame each 1/30 s of real time, so that the game's
	// own time limits keep pace with the replacement server's answers.
	protected void Until (Func<bool> done)
	{
		for (Stopwatch clock = Stopwatch.StartNew (); !done () && clock.Elapsed.TotalSeconds < 20; Thread.Sleep (30))
			Program.Frame (1 / 30f);
		Assert.True (done (), "timed out");
	}

	// A host command, as the Player reads it from standard input, and the frames that land it (a
	// click lands on the release, the frame after the press).
	protected void Do (string command)
	{
		Program.Apply (command);
		Program.Frame (1 / 30f);
		Program.Frame (1 / 30f);
	}

	protected static T Find<T> (string name) where T : Component
	{
		return GameObject.Find (name).GetComponent<T> ();
	}

	protected static string Text (string name)
	{
		return Find<Text> (name).text;
	}

	protected static bool Shown (string name)
	{
		return GameObject.Find (name) != null;
	}

	// The console, kept: the server's and the downloads' threads write to it while a test reads it.
	sealed class Capture : TextWriter
	{
		readonly StringBuilder text = new StringBuilder ();

		public override Encoding Encoding => Encoding.UTF8;

		public override void Write (char c)
		{
			lock (text)
				text.Append (c);
		}

		public override void Write (string s)
		{
			lock (text)
				text.Append (s);
		}

		public override string ToString ()
		{
			lock (text)
				return text.ToString ();
		}
	}
}
