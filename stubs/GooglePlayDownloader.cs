// Stand-in for the Google Play OBB Downloader plug-in for Unity: it names the application's expansion
// (OBB) files in the device's expansion folder. Here the host points it at a folder on this machine.
using System.IO;

public class GooglePlayDownloader
{
	public static string ExpansionFolder = Path.Combine(Path.GetTempPath(), "obb");
	public static int VersionCode = 1;
	public static string PackageName = "com.example.mystery";

	public static string GetExpansionFilePath()
	{
		return ExpansionFolder;
	}

	// The plug-in's naming: main.<versionCode>.<packageName>.obb; null when there is no such file.
	public static string GetMainOBBPath(string expansionFilePath)
	{
		string main = expansionFilePath + "/main." + VersionCode + "." + PackageName + ".obb";
		return File.Exists(main) ? main : null;
	}
}
