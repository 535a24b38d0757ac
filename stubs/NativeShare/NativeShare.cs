// Stand-in for the NativeShare Android plugin, which hands files to the phone's share sheet.
// There is no device here: it records what the app asked to share.
using System.Collections.Generic;

public class NativeShare
{
    /// <summary>Every file handed to Share, in order, with its MIME type.</summary>
    public static readonly List<KeyValuePair<string, string>> Shared = new List<KeyValuePair<string, string>>();

    readonly List<KeyValuePair<string, string>> files = new List<KeyValuePair<string, string>>();

    public NativeShare AddFile(string filePath, string mime)
    {
        files.Add(new KeyValuePair<string, string>(filePath, mime));
        return this;
    }

    public void Share()
    {
        Shared.AddRange(files);
    }
}
