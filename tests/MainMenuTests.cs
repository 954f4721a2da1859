using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MainMenuTests
{
	[Fact]
	public void MainMenuStarts()
	{
		string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		Directory.CreateDirectory(dir);
		Host.Reset(dir);
		Scenes.Register();
		Host.LoadScene("main_menu");
		Assert.Empty(Host.Errors);
		Assert.NotEmpty(Host.Controls);
	}
}
