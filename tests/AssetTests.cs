// Asset bundle download and loading. The game server stand-in serves the asset list at the asset
// URL that the boot gets and the scene bundles it lists; the download scene fetches them through AssetBundleManager,
// and AssetBundleLoader loads a served bundle as an AssetBundle of the engine stand-in.
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using Xunit;
using ellania;
using ellania.Download;

[Collection("game")]
public class AssetTests
{
	static readonly string[] kDownloadScenes = { "Adventure", "Awakening", "Battle", "Branch", "CardList", "Friend_main", "Gasha", "Menu",
		"Movie", "NormalGashaDirection", "Present", "Sell", "Setting", "Shop", "Slot", "Home", "Training", "TrainingProduction", "TutorialInputName" };

	readonly Booted game;
	public AssetTests(Booted game) { this.game = game; }

	static bool SceneChangeDone() { return MenuScene.Get(GameSystem.scene_manager, "coroutine_") == null; }

	[Fact]
	public void Download_scene_fetches_every_listed_scene_bundle_and_records_the_data_version()
	{
		PlayerPrefs.DeleteKey("APP_VERSION");
		// As in the game, the download scene is entered through the scene manager, which lets go of the
		// scene bundle held before.
		GameHost.RunFor(SceneChangeDone, 10);
		GameSystem.scene_manager.setScene("Download");
		Assert.True(GameHost.RunFor(() => Application.requestedLevelName == "Download" && SceneChangeDone(), 10));
		DownloadMain main = MenuScene.Place<DownloadMain>(1);
		try {
			Assert.True(GameHost.RunFor(() => PlayerPrefs.GetString("APP_VERSION") == NetworkContext.clDataVer, 30), "the download did not finish");
			GameHost.RunFor(SceneChangeDone, 10);
		} finally {
			MenuScene.Remove(main);
		}
		string version = File.ReadAllText(ABD.GetAssetDownloadPath() + ABD.VERSION_TEXT_FILE);
		foreach (string scene in kDownloadScenes) {
			Assert.Equal(scene, File.ReadAllText(ABD.GetAssetDownloadPath() + "Assets/Scenes/" + scene + ".unity.unity3d"));
			Assert.Contains(":" + System.Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(scene))) + ":", version);
		}

		// A scene change loads the scene's downloaded bundle from storage before the level.
		GameSystem.scene_manager.setScene("Menu");
		Assert.True(GameHost.RunFor(() => Application.requestedLevelName == "Menu" && SceneChangeDone(), 10));
		Assert.True(((AssetBundle)MenuScene.Get(GameSystem.scene_manager, "asset_bundle_")).Contains("Menu"));
	}

	[Fact]
	public void Asset_bundle_loader_hands_a_served_bundle_to_each_waiting_request()
	{
		string url = ABD.PATCH_SERVER_URL + "Assets/Scenes/Menu.unity.unity3d";
		int calls = 0;
		bool holds_menu = false;
		AssetBundleLoader.CallbackDelgate loaded = holder => { calls++; holds_menu = holder.Contains("Menu"); };
		GameSystem.instance.asset_bundle_loader.Load(url, 0, loaded);
		GameSystem.instance.asset_bundle_loader.Load(url, 0, loaded);
		Assert.True(GameHost.RunFor(() => calls == 2, 10));
		Assert.True(holds_menu);
	}
}
