using UnityEngine;

/// <summary>The app started as the engine starts it, on a folder of its own.</summary>
static class App
{
    public static GameObject Start(string folder)
    {
        EngineHost.Reset();
        Scene.UseFolder(folder);
        GameObject gi = Scene.Build();
        EngineHost.Frame();
        return gi;
    }
}
