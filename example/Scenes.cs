// The host's scenes, built in code with the fewest objects the scripts need: no level design,
// blank art. Scene 0: the splash. Scene 1: the game (GameScene.cs, TrackScene.cs). Scene 2: the
// comic and its loading screen. Scene 3: the model on show that the store's ToStore opens.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Scenes
{
    public static void Register()
    {
        Host.pointerHandlers.Clear();
        // Scene indexes 0 to 3 map to the builders in the order the header lists them.
        SceneManager.RegisterScene(0, "SplashScreen", BuildSplash);
        SceneManager.RegisterScene(1, "GameScene", BuildGame);
        SceneManager.RegisterScene(2, "ComicScene", BuildComic);
        SceneManager.RegisterScene(3, "StoreScene", BuildStoreScene);
    }

    static void BuildSplash()
    {
        new GameObject("SplashScreen").AddComponent<SplashScreenScript>();
        PersistentSound();
    }

    /// <summary>The comic's lines, English and Turkish, one text group a pair.</summary>
    static readonly string[,] comicLines =
    {
        { "Long ago, a wanderer lived at the edge of an old kingdom.", "Uzun zaman önce, eski bir krallığın kıyısında bir gezgin yaşardı." },
        { "One night a black box fell from the sky.", "Bir gece gökten kara bir kutu düştü." },
        { "Inside it lay a map of lost words.", "İçinde kayıp kelimelerin haritası vardı." },
        { "The guards of the kingdom wanted the box for themselves.", "Krallığın muhafızları kutuyu kendileri için istedi." },
        { "So the wanderer took the box and ran.", "Gezgin de kutuyu alıp koşmaya başladı." },
        { "Through the temples, the forests and the rivers...", "Tapınaklardan, ormanlardan ve nehirlerden geçerek..." },
        { "...collecting every coin and letter on the way.", "...yoldaki her altını ve harfi toplayarak." },
        { "The road never ends, and neither does the chase.", "Yol hiç bitmiyor, kovalamaca da." },
        { "How far can you run?", "Sen ne kadar uzağa koşabilirsin?" },
    };

    static void BuildComic()
    {
        MainCamera("ComicMusic");
        // This canvas is local to the comic scene and leaves the static canvas field untouched.
        Transform canvas = UI("Canvas", null, 0f, 0f).transform;
        ComicSceneManager comic = new GameObject("ComicSceneManager").AddComponent<ComicSceneManager>();
        comic.fadeSpeed = 1.5f;
        comic.prevComicImageUI = Picture("prevComicImageUI", canvas, 540f, 960f);
        comic.nextComicImageUI = Picture("nextComicImageUI", canvas, 540f, 960f);
        comic.imagePack = UI("imagePack", canvas, 540f, 960f).transform;
        comic.textPack = UI("textPack", canvas, 540f, 400f).transform;
        // GetLength(0) is the number of line pairs, nine here. Each pair gets its own text group
        // under textPack.
        for (int i = 0; i < comicLines.GetLength(0); i++)
        {
            Transform group = UI("textGroup" + i, comic.textPack, 540f, 400f).transform;
            // The visible text starts as the English line.
            Text line = Label("comicText" + i, group, 540f, 400f, comicLines[i, 0]);
            // Alpha 0 makes every line start invisible.
            line.color = new Color(1f, 1f, 1f, 0f);
            ComicSceneLocalization localization = line.gameObject.AddComponent<ComicSceneLocalization>();
            localization.descEN = comicLines[i, 0];
            localization.descTR = comicLines[i, 1];
        }
        comic.nextButton = Clickable("nextButton", canvas, 900f, 120f, comic.NextComic);
        comic.skipButton = Clickable("skipButton", canvas, 900f, 1800f, comic.StartGame);
        comic.loadingPanel = LoadingPanel(canvas, true);
        new GameObject("Firebase").AddComponent<FirebaseDataController>();
    }

    /// <summary>"Main Camera", tagged MainCamera, with the AudioSource playing the scene's music.</summary>
    static GameObject MainCamera(string music)
    {
        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        AudioSource source = camera.AddComponent<AudioSource>();
        // The scene's music is a blank clip named after the argument, and it is played as soon as
        // the camera exists.
        source.clip = new AudioClip { name = music };
        source.Play();
        return camera;
    }

    /// <summary>The inactive loading panel: its child 0 holds the texts, the bar and the cursor.</summary>
    static GameObject LoadingPanel(Transform canvas, bool isMenu)
    {
        GameObject panel = Picture("loadingPanel", canvas, 540f, 960f).gameObject;
        LoadingScreen loading = panel.AddComponent<LoadingScreen>();
        // The content is the first child created under the panel, which is why it is child 0. It
        // is hidden separately, so activating the panel alone does not show it.
        GameObject content = UI("loadingContent", panel.transform, 540f, 960f);
        content.SetActive(false);
        loading.isMenu = isMenu;
        loading.lerpingTime = 3f;
        loading.loadingText = Label("loadingText", content.transform, 540f, 1000f);
        loading.timerText = Label("timerText", content.transform, 540f, 900f);
        loading.filledImage = Picture("filledImage", content.transform, 540f, 850f);
        // The cursor starts at x = 30, left of the bar, which is centred at 540.
        loading.loadingCursor = Picture("loadingCursor", content.transform, 30f, 850f).gameObject;
        panel.SetActive(false);
        return panel;
    }

    /// <summary>Scene 3: the model on show, the camera under its pivot with CamMoveTouch, and the touch area.</summary>
    static void BuildStoreScene()
    {
        GameObject model = new GameObject("playerModel");
        GameObject pivot = new GameObject("cameraPivot");
        // The pivot is tilted 10 degrees about x. The camera, as its child at local (0, 2, -6),
        // turns whenever the pivot does.
        pivot.transform.localEulerAngles = new Vector3(10f, 0f, 0f);
        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.transform.SetParent(pivot.transform);
        camera.transform.localPosition = new Vector3(0f, 2f, -6f);
        camera.AddComponent<Camera>();
        CamMoveTouch look = camera.AddComponent<CamMoveTouch>();
        look.playerGO = model;
        Transform canvas = UI("Canvas", null, 0f, 0f).transform;
        Picture("touchArea", canvas, 540f, 960f);
        // The touch area is registered by object name, with the camera script's start and end
        // touch handlers.
        Host.pointerHandlers["touchArea"] = (look.ValidateTouch, look.EndValidTouch);
    }

    // Helpers for the UI objects of the scenes: screen-pixel positions under a canvas at the origin.

    public static GameObject UI(string name, Transform parent, float x, float y)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent);
        // The position is set after parenting, so x, y are always absolute canvas pixels, never
        // offsets from the parent. This is why child labels repeat their parent's coordinates.
        go.transform.position = new Vector3(x, y, 0f);
        return go;
    }

    public static Text Label(string name, Transform parent, float x, float y, string text = "")
    {
        Text label = UI(name, parent, x, y).AddComponent<Text>();
        label.text = text;
        return label;
    }

    public static Image Picture(string name, Transform parent, float x, float y)
    {
        Image image = UI(name, parent, x, y).AddComponent<Image>();
        // Each picture gets a blank sprite named after its object.
        image.sprite = new Sprite { name = name };
        return image;
    }

    public static Button Clickable(string name, Transform parent, float x, float y, UnityAction onClick)
    {
        GameObject go = UI(name, parent, x, y);
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        // With a null onClick the button has no listener. Callers use this for buttons that get a
        // handler later or none.
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }
}
