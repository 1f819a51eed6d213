using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Extensions.System;

/// <summary>
/// A manager to dynamically load remote content from the internet.
/// </summary>
public class DynamicAssetManager : MonoBehaviour
{
    #region Fields

    /// <summary>
    /// Static, so ids are unique across every manager instance and shared by load and cache
    /// requests; they start at 0 and never repeat until the int overflows.
    /// </summary>
    private static int currentAssetId; // The ID of the next asset to be loaded.

    #endregion

    #region Properties

    /// <summary>
    /// Each bundle is stored here as one file named by bundleUri.MD5AsString(); a file present
    /// under that name counts as cached, whatever its contents.
    /// </summary>
    private string CacheFolder => System.IO.Path.Combine(Application.persistentDataPath, "cache");

    #endregion

    #region Events

    /// <summary>
    /// Each event starts with an empty handler so it can be raised without a null check when
    /// nothing subscribes.
    /// </summary>
    public event Action<int, string> OnAssetLoadError = (a, b) => { }; // Triggered when an asset is loaded with an error.

    public event Action<int, UnityEngine.Object> OnAssetLoadSuccess = (a, b) => { }; // Triggered when an asset is loaded successfully.

    public event Action<int, string> OnBundleCachingError = (a, b) => { }; // Triggered when a bundle is cached with an error.

    public event Action<int> OnBundleCachingSuccess = (a) => { }; // Triggered when a bundle is cached successfully.

    #endregion

    #region Methods

    /// <summary>
    /// Loads an asset given its resource location.
    /// </summary>
    /// <typeparam name="T">The type of the asset.</typeparam>
    /// <param name="resource">The asset resource location.</param>
    /// <returns>The asset ID.</returns>
    public int LoadAssetAsync<T>(ResourcePath resource) where T : UnityEngine.Object
    {
        var id = currentAssetId; // Takes the current asset ID
        currentAssetId++; // Increments the ID of the next asset

        switch (resource.location)
        {
            case ResourceLocation.AssetBundle:
                // StartCoroutine runs the coroutine up to its first yield before returning, so an
                // event for this id can be raised before the caller receives the id.
                StartCoroutine(StartLoadingAssetFromBundleURLAsync<T>(resource.bundleUri, resource.assetName, id));
                break;
            case ResourceLocation.Resources:
                StartCoroutine(StartLoadingResourceAsync<T>(resource.assetName, id));
                break;
            default:
                // The id has already been consumed when this throws, and no event is raised for
                // it.
                throw new System.InvalidOperationException("Resource location is invalid.");
        }

        return id;
    }

    /// <summary>
    /// Loads an asset from an asset bundle.
    /// </summary>
    /// <typeparam name="T">The type of the asset.</typeparam>
    /// <param name="uri">The uri of the asset bundle.</param>
    /// <param name="assetName">The asset name.</param>
    /// <returns>The asset ID.</returns>
    public int LoadAssetFromBundleAsync<T>(string uri, string assetName) where T : UnityEngine.Object
    {
        var id = currentAssetId; // Takes the current asset ID
        currentAssetId++; // Increments the ID of the next asset

        StartCoroutine(StartLoadingAssetFromBundleURLAsync<T>(uri, assetName, id));

        return id;
    }

    /// <summary>
    /// Loads an asset from the Resources folder in the project path.
    /// </summary>
    /// <typeparam name="T">The type of the asset.</typeparam>
    /// <param name="assetName">The asset name.</param>
    /// <returns>The asset ID.</returns>
    public int LoadAssetFromResourcesAsync<T>(string assetName) where T : UnityEngine.Object
    {
        var id = currentAssetId; // Takes the current asset ID
        currentAssetId++; // Increments the ID of the next asset

        StartCoroutine(StartLoadingResourceAsync<T>(assetName, id));

        return id;
    }

    /// <summary>
    /// Checks if a bundle was already cached.
    /// </summary>
    /// <param name="bundleUri">The uri of the bundle.</param>
    /// <returns>True if the asset is already cached, ale false.</returns>
    public bool IsBundleCached(string bundleUri) =>
        System.IO.Directory.Exists(CacheFolder) &&
        System.IO.File.Exists(System.IO.Path.Combine(CacheFolder, bundleUri.MD5AsString()));

    /// <summary>
    /// Caches a bundle given its uri.
    /// </summary>
    /// <param name="bundleUri">The uri of the bundle.</param>
    /// <returns>The cache task ID.</returns>
    public int CacheBundle(string bundleUri)
    {
        var id = currentAssetId; // Takes the current asset ID
        currentAssetId++; // Increments the ID of the next asset

        StartCoroutine(StartCachingBundle(bundleUri, id));

        return id;
    }

    private IEnumerator StartCachingBundle(string bundleUri, int id)
    {
        // An already cached bundle is neither downloaded again nor reported:
        // OnBundleCachingSuccess is raised only after a fresh download.
        if (!IsBundleCached(bundleUri))
        {
            if (!System.IO.Directory.Exists(CacheFolder))
                System.IO.Directory.CreateDirectory(CacheFolder);

            var bundleFilePath = System.IO.Path.Combine(CacheFolder, bundleUri.MD5AsString());
            using (var www = new WWW(bundleUri))
            {
                while(!www.isDone)
                {
                    Debug.Log("Waiting2...");
                    // WaitForSeconds counts scaled time, so while Time.timeScale is zero this
                    // polling does not resume.
                    yield return new WaitForSeconds(1);
                }
                if (string.IsNullOrEmpty(www.error))
                {
                    Debug.Log("fail");
                    System.IO.File.WriteAllBytes(bundleFilePath, www.bytes);
                    OnBundleCachingSuccess(id);
                }
                else
                {
                    var errorMessage = $"[DynamicAssetManager] The bundle at uri '{bundleUri}' was not cached. Error message: {www.error}";
                    OnBundleCachingError(id, errorMessage);
                    Debug.LogWarning(errorMessage);
                    yield break;
                }
            }
        }

        yield return null;
    }

    private IEnumerator StartLoadingAssetFromBundleURLAsync<T>(string bundleUri, string assetName, int id) where T : UnityEngine.Object
    {
        if (!IsBundleCached(bundleUri))
        {
            if (!System.IO.Directory.Exists(CacheFolder))
                System.IO.Directory.CreateDirectory(CacheFolder);

            var bundleFilePath = System.IO.Path.Combine(CacheFolder, bundleUri.MD5AsString());
            using (var www = new WWW(bundleUri))
            {
                // Real-time wait, so the download keeps being polled while the game is paused.
                while (!www.isDone)
                    yield return new WaitForSecondsRealtime(0.6666f);

                if (string.IsNullOrEmpty(www.error))
                    System.IO.File.WriteAllBytes(bundleFilePath, www.bytes);
                else
                {
                    var errorMessage = $"[DynamicAssetManager] The asset '{assetName}' from bundle at uri '{bundleUri}' was not loaded. Error message: {www.error}";
                    OnAssetLoadError(id, errorMessage);
                    Debug.LogWarning(errorMessage);
                    yield break;
                }
            }
        }

        // Both a fresh download and an earlier cached file are loaded from disk through this same
        // path.
        var bundleLoadRequest = AssetBundle.LoadFromFileAsync(System.IO.Path.Combine(CacheFolder, bundleUri.MD5AsString()));
        yield return bundleLoadRequest;

        var assetBundle = bundleLoadRequest.assetBundle;
        // A cached file that is not a valid bundle yields null here; the file is kept, so
        // IsBundleCached still reports it as cached.
        if (assetBundle != null)
        {
            var asset = assetBundle.LoadAsset<T>(assetName);

            if (asset != null)
            {
                OnAssetLoadSuccess(id, asset);
                Debug.LogFormat("[DynamicAssetManager] The asset '{1}' from bundle at uri '{0}' was loaded successfully.", bundleUri, assetName);
            }
            else
            {
                var errorMessage = $"[DynamicAssetManager] The asset '{assetName}' from bundle at uri '{bundleUri}' was not loaded. Error message: {"The asset was not found inside the bundle."}";
                OnAssetLoadError(id, errorMessage);
                Debug.LogWarning(errorMessage);
            }

            // Unloading with false frees the bundle but keeps objects already loaded from it, so
            // the asset passed to OnAssetLoadSuccess stays usable. It runs whether or not the
            // asset was found.
            assetBundle.Unload(false);
        }
        else
        {
            var errorMessage = $"[DynamicAssetManager] The asset '{assetName}' from bundle at uri '{bundleUri}' was not loaded. Error message: {"The asset bundle cannot be readed."}";
            OnAssetLoadError(id, errorMessage);
            Debug.LogWarning(errorMessage);
        }
    }

    private IEnumerator StartLoadingResourceAsync<T>(string assetName, int id) where T : UnityEngine.Object
    {
        var request = Resources.LoadAsync<T>(assetName);

        // Raised before the first yield, so it fires during the StartCoroutine call in the public
        // method.
        if (request == null)
        {
            OnAssetLoadError(id, $"[DynamicAssetManager] The asset '{assetName}' from resources was not requested.");

            yield break;
        }

        yield return request;

        // The cast turns an asset of another type into null, which is reported as a load failure.
        var asset = request.asset as T;
        if (asset != null)
        {
            OnAssetLoadSuccess(id, asset);
            Debug.LogFormat("[DynamicAssetManager] The asset '{0}' from resources was loaded successfully.", assetName);
        }
        else
        {
            var errorMessage = $"[DynamicAssetManager] The asset '{assetName}' from resources was not loaded.";
            OnAssetLoadError(id, errorMessage);
            Debug.LogWarning(errorMessage);
        }
    }

    #endregion
}
