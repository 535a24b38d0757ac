// The start: does the engine's part. It points the stand-in at folders of its own, builds the
// scene, runs frames until the first window is open, prints what the screen holds and quits as
// the engine does.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    static int Main(string[] args)
    {
        string folder = args.Length > 0 ? Path.GetFullPath(args[0])
            : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SketchCut-player");
        Scene.UseFolder(folder);
        GameObject gi = Scene.Build();
        WindowsManager WM = gi.GetComponent<WindowsManager>();
        GlobalParameters GP = gi.GetComponent<GlobalParameters>();
        for (int frame = 0; frame < 10 && (frame == 0 || WM.ActiveWindow == 0); frame++) EngineHost.Frame();

        Console.WriteLine("Language: " + GP.LNG);
        Console.WriteLine("Menu: " + string.Join(" | ", Texts(GameObject.Find("Menu"))));
        Transform fon = WM.Fon.transform;
        if (fon.childCount == 0) Console.WriteLine("Window: none");
        for (int i = 0; i < fon.childCount; i++)
        {
            GameObject window = fon.GetChild(i).gameObject;
            Console.WriteLine("Window " + WM.ActiveWindow + ": " + window.name);
            foreach (string text in Texts(window)) Console.WriteLine("  " + text);
        }
        EngineHost.Quit();
        return 0;
    }

    static System.Collections.Generic.List<string> Texts(GameObject go)
    {
        System.Collections.Generic.List<string> texts = new System.Collections.Generic.List<string>();
        Text t = go.GetComponent<Text>();
        if (t != null && t.text.Length > 0) texts.Add(t.text.Replace("\n", " "));
        for (int i = 0; i < go.transform.childCount; i++) texts.AddRange(Texts(go.transform.GetChild(i).gameObject));
        return texts;
    }
}
