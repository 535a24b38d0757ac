using UnityEngine;

/// <summary>What the UI tests share: opening a window.</summary>
static class Ui
{
    /// <summary>Opens the window by its number, runs a frame and gives its script.</summary>
    public static T Open<T>(WindowsManager WM, int window) where T : Component
    {
        WM.ChangeWindow(window);
        EngineHost.Frame();
        return Scene.Get<GameObject>(WM, "Window").GetComponent<T>();
    }
}
