/*
 * Loads the saved user data on Start, then loads the configured scene asynchronously in Single
 * mode, which replaces the current scene. The coroutine yields each frame until loading finishes.
 */
using System.Collections;
using UnityEngine;
using Newtonsoft.Json;
using UnityEngine.SceneManagement;

public class Preloader : MonoBehaviour
{
    [SerializeField] private ScriptableUser scriptableLocal;
    [SerializeField, SceneName(true)] private string scene;

    private void Start()
    {
        StartCoroutine(SceneSwitch());
    }

    private IEnumerator SceneSwitch() {

        scriptableLocal.Load();
        
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(scene, LoadSceneMode.Single);
        while (!asyncLoad.isDone) { 
                    yield return null;
        }
    }
}
