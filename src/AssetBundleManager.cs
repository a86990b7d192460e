/*
 * Singleton component that loads a scene's asset bundle through Unity's download cache from an
 * archive path built by GooglePlayDownloader, keeps loaded bundles in a name-keyed cache, and then
 * loads the scene. Start picks a platform suffix that is appended to the scene name to form the
 * archive entry, so loadSceneFromAssetBundle must run after Start. Once the scene has loaded, the
 * cache is emptied without unloading objects the scene uses. The file read and write helpers
 * optionally pass the bytes through Aes.
 */
using UnityEngine;
using System.Collections;

public class AssetBundleManager : MonoBehaviour
{
    [SerializeField]
    private bool local_download = false;
    [SerializeField]
    private bool use_aes = false;

    private AssetBundleCache chache_bundle = new AssetBundleCache();
    private string bundle_suffix;

    /// <summary>
    /// Set by the first instance to wake; any later instance destroys its own GameObject, and the
    /// kept one survives scene loads.
    /// </summary>
    private static AssetBundleManager instance_ = null;
    public static AssetBundleManager Instance
    {
        get
        {
            return instance_;
        }
    }

    void Awake()
    {
        if (instance_ == null)
        {
            instance_ = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Runs on the first frame; before that bundle_suffix is null, and a path built from it would
    /// end in the scene name alone.
    /// </summary>
    IEnumerator Start()
    {
        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
                bundle_suffix = ".iOS";
                break;
            case RuntimePlatform.Android:
                bundle_suffix = ".Android";
                break;
            default:
                bundle_suffix = ".Editor";
                break;
        }

        yield break;
    }

    /// <summary>
    /// Forces the unload of every cached bundle, including objects loaded from them.
    /// </summary>
    void OnDestroy()
    {
        chache_bundle.releaseChache(true);
    }



    /// <summary>
    /// How to use this function.
    /// StartCoroutine(AssetBundleManager.Instance.loadSceneFromAssetBundle("TestScene",false));
    /// </summary>
    /// <param name="scenename">The scene name you want to load.</param>
    /// <param name="addictive">you enable loading additive from assetbundle,you should set true.</param>
    /// <returns> Monobehaviour.StartCoroutine()</returns>
    public IEnumerator loadSceneFromAssetBundle(string scenename, bool addictive)
    {
        WWW www = null;
        string bundle_path = getBundlePathBySceneName(scenename);

        // Downloads only when the bundle name is not cached yet; the version passed below is fixed
        // at 1, so Unity reuses an earlier cached copy of the same URL.
        if (!chache_bundle.isChached(bundle_path))
        {
            // LoadFromCacheOrDownload needs the cache system ready, so this waits frame by frame.
            while (!Caching.ready)
            {
                yield return 0;
            }


            Debug.Log("jar:file://" + GooglePlayDownloader.GetMainOBBPath(GooglePlayDownloader.GetExpansionFilePath()) + "!/" + scenename + bundle_suffix);

            www = WWW.LoadFromCacheOrDownload("jar:file://" + GooglePlayDownloader.GetMainOBBPath(GooglePlayDownloader.GetExpansionFilePath()) + "!/" + scenename + bundle_suffix, 1);
            while (!www.isDone)
            {
                yield return 0;
            }

            // When the bundle did not load, only a log is written and the scene load below is
            // still attempted.
            if (www.assetBundle != null)
            {
                chache_bundle.setChachBundle(bundle_path, www.assetBundle);
                www.Dispose();
            }
            else
            {
                Debug.Log("jar file was null pointered");
            }
        }

        if (addictive)
        {
            yield return Application.LoadLevelAdditiveAsync(scenename);
        }
        else
        {
            yield return Application.LoadLevelAsync(scenename);
        }

        Debug.Log("scenename:" + scenename);
        // Unloads the cached bundle files but leaves objects the new scene already uses, and waits
        // for unused assets to be released.
        yield return StartCoroutine(chache_bundle.releaseChacheSync(false));

        if (www != null)
        {
            www.Dispose();
        }

        yield break;
    }


    /// <summary>
    /// Slashes become underscores, e.g. "Stage/Town" becomes "Stage_Town"; this is only the cache
    /// key, while the download path uses the raw scene name.
    /// </summary>
    private string getBundlePathBySceneName(string scene_name)
    {
        return scene_name.Replace('/', '_');
    }

    public void releaseChache(bool force)
    {
        chache_bundle.releaseChache(force);
    }

    private bool isExistsFile(string filepath)
    {
        return System.IO.File.Exists(getEncryptPath(filepath));
    }

    private string getEncryptPath(string filepath)
    {
        string filename = System.IO.Path.GetFileName(filepath);
        string afterFilename = System.Text.Encoding.Unicode.GetString(System.Text.Encoding.Unicode.GetBytes(filename));

        return filepath;
    }

    /// <summary>
    /// Reads the whole file into memory; with use_aes set the file must hold the IV-prefixed format
    /// Aes.Encrypt writes on this same device.
    /// </summary>
    private byte[] loadAssetBundle(string filepath)
    {
        System.IO.FileStream fileInput = new System.IO.FileStream(filepath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
        byte[] binaryData = new byte[fileInput.Length];
        fileInput.Read(binaryData, 0, binaryData.Length);

        if (use_aes)
        {
            binaryData = Aes.Decrypt(binaryData);
        }

        fileInput.Close();

        return binaryData;
    }

    /// <summary>
    /// Counterpart of loadAssetBundle: encrypts when use_aes is set and overwrites any existing
    /// file at the path.
    /// </summary>
    private void saveAssetBundle(byte[] data, string savepath)
    {
        savepath = getEncryptPath(savepath);

        // データを暗号化する
        if (use_aes)
        {
            data = Aes.Encrypt(data);
        }

        System.IO.FileStream output = new System.IO.FileStream(savepath, System.IO.FileMode.Create, System.IO.FileAccess.Write);
        output.Write(data, 0, data.Length);

        output.Close();
    }

    /// <summary>
    /// Keeps each bundle in a dictionary plus an ordered list of names; isChached checks the list
    /// and release walks it.
    /// </summary>
    private class AssetBundleCache
    {
        private System.Collections.Generic.Dictionary<string, AssetBundle> cache_asset_dic = new System.Collections.Generic.Dictionary<string, AssetBundle>();
        private ArrayList cache_name_list = new ArrayList();

        public AssetBundleCache()
        {
            cache_asset_dic.Clear();
            cache_name_list.Clear();
        }

        /// <summary>
        /// Each pass takes the first name, unloads its bundle if it is still present and removes
        /// the name from both collections, repeating until the list is empty.
        /// </summary>
        private void release(bool force)
        {
            int i = 0;
            if (cache_name_list.Count > 0)
            {
                while (cache_name_list.Count > 0)
                {
                    AssetBundle asset = null;
                    cache_asset_dic.TryGetValue(cache_name_list[i].ToString(), out asset);

                    if (asset != null)
                    {
                        asset.Unload(force);
                        asset = null;
                        cache_asset_dic.Remove(cache_name_list[i].ToString());
                        cache_name_list.Remove(cache_name_list[i]);
                    }
                    else
                    {
                        cache_asset_dic.Remove(cache_name_list[i].ToString());
                        cache_name_list.Remove(cache_name_list[i]);
                        if (i >= cache_name_list.Count)
                        {
                            break;
                        }
                    }
                }

            }//end of if
        }
        /// <summary>
        /// Starts unloading unused assets without waiting for it, then runs a garbage collection.
        /// </summary>
        public void releaseChache(bool force)
        {
            release(force);
            //GCを走らせる
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
        }
        /// <summary>
        /// Waits for Resources.UnloadUnusedAssets to finish before collecting, so memory freed by
        /// the unload can be reclaimed in the same pass.
        /// </summary>
        public IEnumerator releaseChacheSync(bool force)
        {
            release(force);
            //GCを走らせる
            yield return Resources.UnloadUnusedAssets();
            System.GC.Collect();
        }
        /// <summary>
        /// Dictionary.Add throws on a duplicate name, so callers check isChached first, as
        /// loadSceneFromAssetBundle does.
        /// </summary>
        public void setChachBundle(string bundlename, AssetBundle bundle)
        {
            cache_name_list.Add(bundlename);
            cache_asset_dic.Add(bundlename, bundle);
        }

        public AssetBundle getChachBundle(string bundlename)
        {
            AssetBundle asset;
            cache_asset_dic.TryGetValue(bundlename, out asset);
            return asset;
        }

        public bool isChached(string bundlename)
        {
            return cache_name_list.Contains(bundlename);
        }
    }
}
