using System.IO;
using Xunit;

public class StartTests
{
	[Fact]
	public void StartGameStartsFromTheSceneTable()
	{
		using (Play play = new Play())
		{
			play.Do("frames 10");
			Assert.Equal("StartGame", play.Do("scene"));
			Assert.Contains("LogoCompany", play.Do("tree"));
		}
	}
}
