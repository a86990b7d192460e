// Stand-in for the Unity engine: asset bundles read through WWW from an archive on the device and the
// cache they load through. A "jar:file://archive!/entry" URL reads that
// entry of the zip archive (an expansion file is one); loading is done at once.
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public sealed class WWW
	{
		AssetBundle assetBundle_;

		public bool isDone
		{
			get { return true; }
		}

		// Null when the archive or the entry is missing, as in Unity.
		public AssetBundle assetBundle
		{
			get { return assetBundle_; }
		}

		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			WWW www = new WWW();
			string[] parts = url.Substring("jar:file://".Length).Split("!/");
			if (File.Exists(parts[0])) {
				using (ZipArchive archive = ZipFile.OpenRead(parts[0])) {
					ZipArchiveEntry entry = archive.GetEntry(parts[1]);
					if (entry != null) {
						using (Stream data = entry.Open()) {
							data.CopyTo(Stream.Null);
						}
						www.assetBundle_ = new AssetBundle { name = parts[1] };
						AssetBundle.Loaded.Add(parts[1]);
					}
				}
			}
			return www;
		}

		public void Dispose()
		{
		}
	}

	public sealed class AssetBundle : Object
	{
		// The names of the bundles loaded and not unloaded yet, for the host to read.
		public static readonly List<string> Loaded = new List<string>();

		public void Unload(bool unloadAllLoadedObjects)
		{
			Loaded.Remove(name);
		}
	}

	public static class Caching
	{
		public static bool ready
		{
			get { return true; }
		}
	}
}
