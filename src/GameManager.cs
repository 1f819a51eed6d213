using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Manages game components.
/// </summary>
[Prefab("Game manager", true)]
public sealed class GameManager : Singleton<GameManager>
{
    #region Fields

    private float currentAspectRatio; // The current screen aspect ratio
    private ScreenOrientation currentOrientation; // The current screen orientation
    /// <summary>
    /// Only successful lookups are stored; a miss is searched again on every Get call.
    /// </summary>
    private readonly Dictionary<Type, MonoBehaviour> managerMap = new Dictionary<Type, MonoBehaviour>(); // The map of all managers by a given type

    #endregion

    #region Events

    public event Action<float> OnScreenAspectRatioChanged = a => { };

    public event Action<ScreenOrientation> OnScreenOrientationChanged = a => { };

    #endregion

    #region Methods

    private void Awake() => StartCoroutine(CheckForScreenChanges());

    /// <summary>
    /// Gets a MonoBehaviour component managed by the game manager given its type.
    /// </summary>
    /// <typeparam name="T">The MonoBehaviour type.</typeparam>
    /// <returns>The MonoBehaviour component if found and casted successfully, null otherwise.</returns>
    public static T Get<T>() where T : MonoBehaviour
    {
        if (Instance.managerMap.ContainsKey(typeof(T)))
            return (T)Instance.managerMap[typeof(T)];

        // If was not found on the dictionary, we search it in the container
        var manager = Instance.GetComponentInChildren<T>();

        // If was found in the scene, we add to dictionary
        if(manager != null)
        {
            Instance.managerMap.Add(typeof(T), manager);
            return manager;
        }
        
        return null;
    }

    /// <summary>
    /// Takes a screenshot of the device and saves in photos album.
    /// </summary>
    public void TakeScreenshot() =>
        Instance.StartCoroutine(Instance.TakeScreenshotCoroutine());

    /// <summary>
    /// Exits the game.
    /// </summary>
    public void ExitApplication()
    {
        // Has no effect when running in the Unity editor.
        Application.Quit();
    }

    /// <summary>
    /// Takes a screenshot of the device and saves in photos album.
    /// </summary>
    private IEnumerator TakeScreenshotCoroutine()
    {
        // Takes shot at the end of frame.
        yield return new WaitForEndOfFrame();

        // Screenshot data
        var width = Screen.width;
        var height = Screen.height;

        // Takes new screenshot
        var screenshotTexture = new Texture2D(width, height, TextureFormat.RGB24, false);
        // ReadPixels copies from the current render target, which holds the finished frame only
        // after WaitForEndOfFrame.
        screenshotTexture.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        screenshotTexture.Apply();
        var screenshotData = screenshotTexture.EncodeToPNG();
        // Textures are not freed by garbage collection, and the PNG bytes no longer need this one.
        Destroy(screenshotTexture);

        // Formats file name
        var filename = $"Screenshot {width}x{height} {DateTime.Now.ToString("yyyyMMdd-HHmmss")}.png";

        // Builds file path
        var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures), filename);

        // Saves screenshot
        File.WriteAllBytes(path, screenshotData);
    }

    /// <summary>
    /// Checks for screen configuration changes to trigger events.
    /// </summary>
    /// <returns>Standard IEnumerator value.</returns>
    private IEnumerator CheckForScreenChanges()
    {
        // Screen size can be wrong during Awake, so the first reading is taken a frame later and
        // raises no event.
        yield return null; // Waits for screen dimensions to be fully setted.

        // Fallback for wrong screen aspect and orientation.
        Instance.currentAspectRatio = (float)Screen.width / Screen.height;
        Instance.currentOrientation = Screen.orientation;

        while (true)
        {
            // Scaled time: changes are seen up to 0.75 s late, and not at all while Time.timeScale
            // is zero.
            yield return new WaitForSeconds(0.75f);

            // Aspect ratio verification
            var ratio = (float)Screen.width / Screen.height;
            
            // Exact float comparison: 1920x1080 gives 1.7778 and rotating to 1080x1920 gives
            // 0.5625, so a rotation raises this event as well as the orientation event.
            if (currentAspectRatio != ratio)
            {
                Instance.currentAspectRatio = ratio;
                Instance.OnScreenAspectRatioChanged(Instance.currentAspectRatio);
            }

            // Orientation verification
            if (Instance.currentOrientation != Screen.orientation)
            {
                Instance.currentOrientation = Screen.orientation;
                Instance.OnScreenOrientationChanged(Instance.currentOrientation);
            }
        }
    }

    #endregion
}
