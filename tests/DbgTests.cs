using System;
using System.Linq;
using System.Diagnostics;
using UnityEngine;
using Xunit;
public class DbgTests : GameTest
{
	[Fact]
	public void DbgBundle ()
	{
		Do ("load Others");
		var sw = Stopwatch.StartNew ();
		while (sw.Elapsed.TotalSeconds < 10 && !EngineHost.RootObjects ().Any (g => g.name.Contains ("cube"))) { Run (0.1f); System.Threading.Thread.Sleep (10); }
		Console.WriteLine ("DBG real " + sw.Elapsed.TotalSeconds + " game " + Time.time + " " + string.Join (",", EngineHost.RootObjects ().Select (g => g.name)));
		int a, b; System.Threading.ThreadPool.GetMinThreads (out a, out b); Console.WriteLine ("DBG minthreads " + a + " " + b);
	}
}
