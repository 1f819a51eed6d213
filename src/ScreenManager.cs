/*
 * Switches between full screens and keeps decorations and a secondary background image in step.
 * ShowScreen by index, Type or generic type, and ShowPreviousScreen, all start the
 * StartSwitchingToScreen coroutine, and a request is dropped while a switch is in progress. A
 * switch hides decorations the target screen does not show and creates missing ones. It then hides
 * every current screen, waits screenChangeDelay unless an instant change is flagged, creates the
 * target, fades the background and raises OnScreenChange. Awake requests MainScreen at startup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


[Prefab("Managers/ScreenManager", false)]
public class ScreenManager : Singleton<ScreenManager>
{
    public event Action<BaseScreen> OnScreenChange = (a) => { };

    public BaseScreen CurrentScreen
    {
        get { return currentScreen; }
    }

    public int CurrentScreenIndex
    {
        get { return currentScreenIndex; }
    }

    public Camera Camera
    {
        get { return interfaceCamera; }
    }

    [Header("Background configuration")]
    [SerializeField] private Image secondaryBackgroundImage = null;

    [Header("Screen holder")]
    [SerializeField] private Transform screenHolder = null;

    [Header("Decoration holder")]
    [SerializeField] private Transform decorationHolder = null;

    [Header("Prefab definition")]
    [SerializeField] private List<BaseScreen> screens = null;
    /// <summary>
    /// Decoration prefabs. A switch creates one only when no instance of its exact type is already
    /// under decorationHolder.
    /// </summary>
    [SerializeField] private List<BaseDecoration> decorations;

    [Header("Misc")]
    [SerializeField] private float screenChangeDelay = .5f;

    /// <summary>
    /// -1 means no screen yet; ShowPreviousScreen does nothing until a second switch has set it.
    /// </summary>
    private int currentScreenIndex = -1;
    /// <summary>
    /// Each switch copies the current index here, so ShowPreviousScreen toggles between the last
    /// two screens. From 0 to 1, going back gives 0, and going back again gives 1.
    /// </summary>
    private int previousScreenIndex = -1;
    private BaseScreen currentScreen = null;
    /// <summary>
    /// Read and cleared by the switch coroutine. The ShowScreenInstantly methods set it around a
    /// single request.
    /// </summary>
    private bool instantChangeActive = false;
    /// <summary>
    /// Set before the switch's first yield and cleared at its end. Requests made in between are
    /// ignored.
    /// </summary>
    private bool transitioning = false;
    private Camera interfaceCamera = null;
    private Canvas interfaceCanvas = null;

    private void Awake()
    {
        interfaceCanvas = GetComponentInChildren<Canvas>();

        if (interfaceCanvas != null)
        {
            interfaceCamera = interfaceCanvas.worldCamera;
        }

        else
        {
            Debug.LogErrorFormat("A canvas is not attached to the screen manager as a child.");
        }

        // If MainScreen is not in the screens list, nothing is shown and currentScreen stays null.
        ShowScreen<MainScreen>();
    }

    public T GetScreenOfType<T>() where T : BaseScreen
    {
        // Screens that are hiding stay active until they destroy themselves, so during a switch's
        // delay an outgoing screen of type T can be returned.
        var screenInstances = screenHolder.GetComponentsInChildren<BaseScreen>();

        foreach (var screen in screenInstances)
        {
            // Only the exact type matches, not subclasses.
            if (screen.GetType() == typeof(T))
            {
                return screen as T;
            }
        }

        return null;
    }

    public T GetDecorationOfType<T>() where T : BaseDecoration
    {
        var decorInstances = decorationHolder.GetComponentsInChildren<BaseDecoration>();
        foreach (var decoration in decorInstances)
        {
            // This needs a finished switch so that currentScreen is set. A decoration of type T
            // that is not visible on the current screen is not returned.
            var decorOnScreen = decoration.VisibleInScreen(currentScreen.GetType());

            if (decorOnScreen && decoration.GetType() == typeof(T))
            {
                return decoration as T;
            }
        }

        return null;
    }

    public void ShowScreen(int screenIndex)
    {
        // An invalid index throws even while a switch is running. A valid request during a switch
        // is dropped without notice.
        if (screenIndex < 0 || screenIndex >= screens.Count)
        {
            throw new ArgumentOutOfRangeException("screenIndex");
        }

        if (!transitioning)
        {
            StartCoroutine(StartSwitchingToScreen(screenIndex));
        }
    }

    public void ShowScreen(Type type)
    {
        for (int i = 0; i < screens.Count; i++)
        {
            var screen = screens[i];
            // Only the exact runtime type matches, and the first match in list order is used. An
            // unmatched type does nothing.
            if (screen.GetType() == type)
            {
                ShowScreen(i);
                break;
            }
        }
    }

    public void ShowScreen<T>() where T : BaseScreen
    {
        for (int i = 0; i < screens.Count; i++)
        {
            var screen = screens[i];

            if (screen.GetType() == typeof(T))
            {
                ShowScreen(i);
                break;
            }
        }
    }

    public void ShowScreenInstantly<T>() where T : BaseScreen
    {
        // A started switch reads the flag before its first yield, so it is cleared afterwards in
        // case the request was dropped or the type unmatched.
        instantChangeActive = true;
        ShowScreen<T>();
        instantChangeActive = false;
    }

    public void ShowScreenInstantly(Type type)
    {
        instantChangeActive = true;
        ShowScreen(type);
        instantChangeActive = false;
    }

    public void ShowPreviousScreen()
    {
        if (!transitioning && previousScreenIndex >= 0)
        {
            StartCoroutine(StartSwitchingToScreen(previousScreenIndex));
        }
    }

    /// <summary>
    /// Alpha rises from 0 to 1 over totalTime seconds. With totalTime 1 at 60 fps, each frame adds
    /// about 0.017. The color stays white, so only opacity changes.
    /// </summary>
    private IEnumerator StartBackgroundFadeIn(Sprite background, float totalTime)
    {
        secondaryBackgroundImage.sprite = background;

        float time = 0f;
        float inverseTotalTime = 1f / totalTime;
        while (time < 1f)
        {
            secondaryBackgroundImage.color = new Color(1f, 1f, 1f, time);
            // With totalTime 0 the step is infinite, so one frame at alpha 0 is followed by the
            // final alpha of 1.
            time += Time.deltaTime * inverseTotalTime;
            yield return null;
        }

        secondaryBackgroundImage.color = new Color(1f, 1f, 1f, 1f);
    }

    private IEnumerator StartBackgroundFadeOut(float totalTime)
    {
        float time = 0f;
        float inverseTotalTime = 1f / totalTime;
        while (time < 1f)
        {
            secondaryBackgroundImage.color = new Color(1f, 1f, 1f, 1f - time);
            time += Time.deltaTime * inverseTotalTime;
            yield return null;
        }

        // Clearing the sprite marks "no background" for the next switch, but only after the fade
        // has finished.
        secondaryBackgroundImage.sprite = null;
        secondaryBackgroundImage.color = new Color(1f, 1f, 1f, 0f);
    }

    private IEnumerator StartCrossfadingBackgrounds(Sprite background, float totalTime)
    {
        // Yielding a nested IEnumerator runs the fade-in only after the fade-out ends, so a
        // crossfade takes twice totalTime.
        yield return StartBackgroundFadeOut(totalTime);
        yield return StartBackgroundFadeIn(background, totalTime);
    }

    private IEnumerator StartSwitchingToScreen(int targetScreenIndex)
    {
        // Asking for the screen already shown does nothing at all and leaves transitioning
        // unchanged.
        if (currentScreenIndex != targetScreenIndex)
        {
            var decorInstances = decorationHolder.GetComponentsInChildren<BaseDecoration>();
            foreach (var decoration in decorInstances)
            {
                var decorOnScreen = decoration.VisibleInScreen(screens[targetScreenIndex].GetType());

                if (!decorOnScreen)
                {
                    // Hidden decorations stay under the holder and remain active.
                    decoration.Hide();
                }
            }

            foreach (var decoration in decorations)
            {
                var decorOnScreen = decoration.VisibleInScreen(screens[targetScreenIndex].GetType());

                // Hidden decorations still count as existing here, so their type is not created
                // again.
                if (decorOnScreen && !ExistsDecorationOfType(decoration.GetType()))
                {
                    var decorObject = Instantiate(decoration);
                    decorObject.transform.SetParent(decorationHolder.transform, false);
                }
            }

            previousScreenIndex = currentScreenIndex;
            // The coroutine runs synchronously up to its first yield, so a second ShowScreen in
            // the same frame already sees this flag.
            transitioning = true;

            var instances = screenHolder.GetComponentsInChildren<BaseScreen>();
            foreach (var screen in instances)
            {
                // Each outgoing screen destroys itself after its own destructionTime.
                screen.Hide();
            }

            if (instantChangeActive)
            {
                // With no yield on this path, the whole switch finishes inside the StartCoroutine
                // call that began it.
                instantChangeActive = false;
            }

            else
            {
                yield return new WaitForSeconds(screenChangeDelay);
            }

            // Each switch creates a new instance, so state held by a screen does not carry over
            // when it is shown again.
            var targetScreen = Instantiate(screens[targetScreenIndex]);
            targetScreen.transform.SetParent(screenHolder.transform, false);
            currentScreenIndex = targetScreenIndex;
            currentScreen = targetScreen;

            // There are four cases. No sprite to a new background fades in, a sprite to none fades
            // out, and a sprite to a new background crossfades, even when both are the same
            // sprite. None to none does nothing. Fades last 1 s and are not covered by
            // transitioning.
            if (secondaryBackgroundImage.sprite == null && currentScreen.Background != null)
            {
                StartCoroutine(StartBackgroundFadeIn(currentScreen.Background, 1f));
            }

            else if (secondaryBackgroundImage.sprite != null && currentScreen.Background == null)
            {
                StartCoroutine(StartBackgroundFadeOut(1f));
            }

            else if (secondaryBackgroundImage.sprite != null && currentScreen.Background != null)
            {
                StartCoroutine(StartCrossfadingBackgrounds(currentScreen.Background, 1f));
            }
            // Handlers receive the new screen after its Awake has already run during Instantiate.
            OnScreenChange(currentScreen);

            transitioning = false;
        }
    }

    /// <summary>
    /// Only active children are checked, and only exact type equality counts.
    /// </summary>
    private bool ExistsDecorationOfType(Type type)
    {
        var decorInstances = decorationHolder.GetComponentsInChildren<BaseDecoration>();
        foreach (var decoration in decorInstances)
        {
            if (decoration.GetType() == type)
            {
                return true;
            }
        }

        return false;
    }
}
