// J1: the start. The engine boots the first scene, GameSystemInitializer creates GameSystem, the Boot
// machine picks the server, gets the URLs (common/GetUrl), downloads the asset list and asks for the
// "Introduction" scene.
using System.IO;
using UnityEngine;
using Xunit;

[Collection("game")]
public class StartTests
{
	readonly Booted game;
	public StartTests(Booted game) { this.game = game; }

	[Fact]
	public void Boot_stores_the_urls_downloads_the_asset_list_and_asks_for_the_introduction()
	{
		Assert.True(game.AskedForNextScene, "boot ended in state " + GameHost.BootState);
		Assert.Equal("Introduction", game.SceneAskedFor);
		Assert.True(GameSystem.instance.initialized);
		string host = "127.0.0.1:" + game.Server.Port;
		Assert.Equal("http://" + host + "/assets/", NetworkContext.assetURL);
		Assert.StartsWith("http://" + host + "/", GameSystem.instance.system_data.notice_url);
		Assert.Single(Directory.GetFiles(Application.persistentDataPath, "DownloadAssetBundleFilesAndroid.txt", SearchOption.AllDirectories));
		Assert.True(PlayerPrefs.HasKey("UUID"));
	}

	[Fact]
	public void Title_registers_an_account_and_logs_in_with_it()
	{
		Assert.Equal("Done", game.LoggedIn);
		string account = PlayerPrefs.GetString("AccountID");
		Assert.False(string.IsNullOrEmpty(account));
		Assert.Equal(account, ServerComm.GetAccountID());
		Assert.Equal(ServerComm.STATE.SUCCESS, GameSystem.instance.cliant_comm.server_state);
	}
}
