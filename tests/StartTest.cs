using UnityEngine;
using Xunit;

public class StartTest : PlayTest
{
	[Fact]
	public void TheStartLoadsTheMainMenu()
	{
		Start();
		Play("wait 0.1");
		Assert.Equal(0, Application.loadedLevel);
		Assert.True(Logged("level 0"));
	}
}
