using UnityEngine;
using Xunit;

public class MainMenuTests
{
	[Fact]
	public void MainMenuStarts()
	{
		GameRun.Start();
		Assert.Empty(Host.Errors);
		Assert.NotEmpty(Host.Controls);
	}
}
