using System;
using System.IO;

static class Temp
{
    /// <summary>A new empty folder under the system's temp folder.</summary>
    public static string Dir()
    {
        string d = Path.Combine(Path.GetTempPath(), "sct-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(d);
        return d;
    }
}
