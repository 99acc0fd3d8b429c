// The start. The engine boots the first scene, GameSystemInitializer creates GameSystem, the Boot
// machine picks the server, gets the URLs (common/GetUrl), downloads the asset list and asks for the
// "Introduction" scene. While the server does not answer, the boot shows the error popup, whose OK asks again.
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;
using ellania.Boot;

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

	[Fact]
	public void A_refused_GetUrl_shows_its_popup_and_OK_asks_again_once_the_server_answers()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		IPEndPoint late_end = (IPEndPoint)probe.LocalEndpoint;
		probe.Stop();
		GameServer late = new GameServer();
		GameHost.RunFor(() => MenuScene.Get(GameSystem.scene_manager, "coroutine_") == null, 10);
		// The first scene goes, as the level load of the introduction would have removed it.
		if (GameHost.BootFsm != null) MenuScene.Remove(GameHost.BootFsm);
		BootMain boot = MenuScene.Place<BootMain>(0, m => GameHost.Set(m, "product_server_path_", late_end.ToString()));
		PlayMakerFSM machine = boot.gameObject.AddComponent<PlayMakerFSM>();
		try {
			machine.SetFsm(GameHost.BootGraph());
			tk2dButton[] buttons = GameHost.WaitForPopup(10);
			Assert.Equal("GetUrlError", machine.ActiveStateName);
			Assert.Contains(late_end.ToString(), GameHost.PopupText());
			late.Start(late_end.Port);
			Assert.Single(buttons).SimulateClick();
			Assert.True(GameHost.RunFor(() => machine.ActiveStateName == "Connect" && machine.Fsm.ActiveState.Actions[0].Finished, 20));
			Assert.Equal("http://" + late_end + "/assets/", NetworkContext.assetURL);
			Assert.Equal("Introduction", GameSystem.scene_manager.current_scene.name_);
			Assert.True(GameHost.RunFor(() => MenuScene.Get(GameSystem.scene_manager, "coroutine_") == null, 10));
			Assert.False(GameSystem.instance.popup_window.gameObject.activeSelf);
		} finally {
			late.Stop();
			MenuScene.Remove(boot);
			// Back to the test server, as its boot left the game.
			BootMain back = MenuScene.Place<BootMain>(0, m => GameHost.Set(m, "product_server_path_", "127.0.0.1:" + game.Server.Port));
			game.Run(new ServerSelectState(), new BootGetUrlConnection());
			MenuScene.Remove(back);
		}
	}
}
