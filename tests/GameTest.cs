using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test starts the game afresh: new data folder, no objects, the game's statics as at load,
// the replacement server on a free loopback port, then the Player's scenes with scene 0 loaded.
public abstract class GameTest : IDisposable
{
	protected readonly string data = Path.Combine (Path.GetTempPath (), "gametest-" + Guid.NewGuid ().ToString ("N"));
	protected readonly TcpListener server;

	protected GameTest ()
	{
		EngineHost.Reset ();
		foreach (Type t in typeof (GameConfigs2018).Assembly.GetTypes ())
			ResetStatics (t);
		server = ServerMain.Start (0, Path.Combine (AppDomain.CurrentDomain.BaseDirectory, "www"));
		Environment.SetEnvironmentVariable ("GAME_DATA", data);
		Environment.SetEnvironmentVariable ("GAME_HOSTS", "*=127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port);
		Environment.SetEnvironmentVariable ("GAME_NETWORK", null);
		Scenes.Register ();
		SceneManager.LoadScene (0);
		Run (0.1f);
	}

	public void Dispose ()
	{
		server.Stop ();
	}

	// Back to the values of the type's field initializers.
	static void ResetStatics (Type t)
	{
		if (t.ContainsGenericParameters)
			return;
		foreach (FieldInfo f in t.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			if (!f.IsLiteral)
				f.SetValue (null, f.FieldType.IsValueType ? Activator.CreateInstance (f.FieldType) : null);
		if (t.TypeInitializer != null)
			t.TypeInitializer.Invoke (null, null);
	}

	// Runs the loop for that many seconds of game time, 30 frames a second.
	protected void Run (float seconds)
	{
		for (float t = 0; t < seconds; t += 1 / 30f)
			Program.Frame (1 / 30f);
	}

	// A host command, as the Player reads it from standard input, then one frame.
	protected void Do (string command)
	{
		Program.Apply (command);
		Program.Frame (1 / 30f);
	}

	protected static T Find<T> (string name) where T : Component
	{
		return GameObject.Find (name).GetComponent<T> ();
	}
}
