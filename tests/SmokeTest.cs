using Xunit;
using UnityEngine;

public class SmokeTest : GameTest
{
	[Fact]
	public void MenuStarts ()
	{
		Run (2);
		Assert.Equal (20, PlayerPrefs.GetInt ("Totaldiamonds"));
	}
}
