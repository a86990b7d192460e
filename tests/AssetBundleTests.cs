using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using UnityEngine;
using Xunit;

// Scenes loaded from asset bundles in the main expansion file.
public class AssetBundleTests : System.IDisposable
{
	readonly AssetBundleManager manager;

	// An expansion file with two bundles, and the manager as the boot scene creates it.
	public AssetBundleTests()
	{
		Host.Reset();
		GooglePlayDownloader.ExpansionFolder = Directory.CreateTempSubdirectory().FullName;
		using (ZipArchive obb = ZipFile.Open(GooglePlayDownloader.ExpansionFolder + "/main.1.com.example.mystery.obb", ZipArchiveMode.Create)) {
			foreach (string entry in new[] { "m001_spot_JPN.Android", "m001_battle_JPN.Android" }) {
				using (StreamWriter writer = new StreamWriter(obb.CreateEntry(entry).Open())) {
					writer.Write("bundle " + entry);
				}
			}
		}
		manager = Boot.Spawn<AssetBundleManager>("AssetBundleManager");
		Host.RunFrames(1);
	}

	public void Dispose()
	{
		Directory.Delete(GooglePlayDownloader.ExpansionFolder, true);
	}

	[Fact]
	public void TheSceneLoadsFromItsBundleAndTheBundleIsReleased()
	{
		Host.Levels["m001_spot_JPN"] = () => new GameObject("spot");
		manager.StartCoroutine(manager.loadSceneFromAssetBundle("m001_spot_JPN", false));
		Assert.Equal(new List<string> { "m001_spot_JPN.Android" }, AssetBundle.Loaded);
		Assert.True(Host.RunUntil(() => AssetBundle.Loaded.Count == 0));
		Assert.Equal("m001_spot_JPN", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("spot"));
	}

	[Fact]
	public void WithoutItsBundleTheSceneStillLoads()
	{
		Host.Levels["m002_spot_JPN"] = () => new GameObject("spot");
		manager.StartCoroutine(manager.loadSceneFromAssetBundle("m002_spot_JPN", true));
		Assert.Empty(AssetBundle.Loaded);
		Assert.True(Host.RunUntil(() => GameObject.Find("spot") != null));
		Assert.NotNull(GameObject.Find("AssetBundleManager"));
	}

	[Fact]
	public void ReleasingTheCacheUnloadsEveryBundle()
	{
		manager.StartCoroutine(manager.loadSceneFromAssetBundle("m001_spot_JPN", false));
		manager.StartCoroutine(manager.loadSceneFromAssetBundle("m001_battle_JPN", false));
		Assert.Equal(2, AssetBundle.Loaded.Count);
		manager.releaseChache(false);
		Assert.Empty(AssetBundle.Loaded);
	}
}
