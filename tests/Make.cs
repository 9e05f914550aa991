using UnityEngine;

/// <summary>
/// Scene objects for the tests; each is a UI object, so it serves as a RectTransform too.
/// </summary>
static class Make
{
    public static GameObject Go(string name, GameObject parent = null)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        if (parent != null)
            go.transform.SetParent(parent.transform);
        return go;
    }

    public static T Add<T>(string name, GameObject parent = null) where T : Component
    {
        return Go(name, parent).AddComponent<T>();
    }
}
