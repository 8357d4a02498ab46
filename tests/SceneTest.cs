using UnityEngine;
using Xunit;

// The engine stand-in's scene is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on an empty scene, with the game's statics as when the game starts.
public abstract class SceneTest
{
    protected SceneTest()
    {
        Engine.Clear();
        NinjaPlayer.UserParams = new NinjaPlayer.Parameters();
        TimeSpaceCrack.DestroyedCracksCount = 0;
    }

    // A new object holding T, under parent where one is given; an inactive one is wired before it
    // is activated, as a scene is.
    protected static T Add<T>(string name, Component parent = null, bool active = true) where T : Component
    {
        GameObject go = new GameObject(name);
        go.SetActive(active);
        if (parent) go.transform.SetParent(parent.transform);
        return go.AddComponent<T>();
    }

    // A dialog of the menu: pushed by its rigidbody, with the panel that takes its clicks.
    protected static GameObject Dialog(string name)
    {
        GameObject dialog = new GameObject(name, typeof(Rigidbody));
        Add<CanvasGroup>("Panel", dialog.transform);
        return dialog;
    }

    protected static RectTransform Rect(string name, GameObject parent)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent.transform);
        return (RectTransform)go.transform;
    }
}
