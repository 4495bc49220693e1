using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OtherJobsTests : GameTest
{
	[Fact]
	public void ExploreOthers ()
	{
		Do ("load Others");
		Run (2);
		Program.Apply ("show");
	}
}
