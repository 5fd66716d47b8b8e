using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void IntroShowsTheLogoThenTheMenuAfterFourSeconds()
	{
		Play.Load("intro");
		Play.Frames(1);
		Assert.True(Play.Drawn("zelogo"));
		Play.Frames(230);
		Assert.Equal("intro", Engine.loadedScene);
		Play.Frames(20);
		Assert.Equal("Menu", Engine.loadedScene);
	}
}
