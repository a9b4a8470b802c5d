// The host's scenes, built in code with the fewest objects the scripts need: no level design,
// blank art. Scene 0: the splash.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        Host.pointerHandlers.Clear();
        SceneManager.RegisterScene(0, "SplashScreen", BuildSplash);
    }

    static void BuildSplash()
    {
        new GameObject("SplashScreen").AddComponent<SplashScreenScript>();
    }

    // Helpers for the UI objects of the scenes: screen-pixel positions under a canvas at the origin.

    public static GameObject UI(string name, Transform parent, float x, float y)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent);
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
        image.sprite = new Sprite { name = name };
        return image;
    }

    public static Button Clickable(string name, Transform parent, float x, float y, UnityAction onClick)
    {
        GameObject go = UI(name, parent, x, y);
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }
}
