// Stand-in for the Play Store's expansion-file service. The expansion folder is the one named by
// the environment variable EXPANSION_FILE_PATH (unset: no external storage); there is no store,
// so FetchOBB only writes that it was asked, and nothing comes.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class GooglePlayDownloader
{
    public static string GetExpansionFilePath() => Environment.GetEnvironmentVariable("EXPANSION_FILE_PATH");
    public static string GetMainOBBPath(string expansionFilePath) => Find(expansionFilePath, "main.*.obb");
    public static string GetPatchOBBPath(string expansionFilePath) => Find(expansionFilePath, "patch.*.obb");
    public static void FetchOBB() => Debug.Log("GooglePlayDownloader: the store was asked for the expansion file");

    static string Find(string folder, string pattern) => Directory.Exists(folder) ? Directory.GetFiles(folder, pattern).FirstOrDefault() : null;
}
