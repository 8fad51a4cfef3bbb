using Xunit;

public class StartTests
{
	[Fact]
	public void StartConnectsToTheChosenServerAndAsksForTheConfigVersions()
	{
		Game.Start("wait 2");
		Assert.Equal("preload", UnityEngine.Application.loadedLevelName);
		Assert.Equal("Conected", ServerInit.photonServer.Status);
		Assert.Equal("127.0.0.1", Manager.ServerManager.current_server_check.server_host);
		Assert.NotEmpty(Game.Sent(122));
	}
}
