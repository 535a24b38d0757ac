using System.Collections.Generic;
using UnityEngine;
using System;
using System.IO;
using System.Text;
using System.Globalization;

/// <summary>
/// File work of the app, on "GI" beside GlobalParameters: folder listings for the file dialogs,
/// the project file (.sct), the settings file and the Android storage folders. No caller catches
/// its exceptions, so every method handles its own I/O errors: listings come back empty, reads
/// come back null (or as defaults for the settings), writes and deletes only log.
/// </summary>
/// <remarks>
/// Both files are UTF-8 text, one record a line: a tag, then tab-separated values. Text values
/// escape backslash, tab, CR and LF as \\ \t \r \n, so notes keep their line breaks; numbers are
/// invariant-culture, bools 1/0. The first line is Constants.V3 and the last "END", so a
/// truncated or foreign file is refused. Project file:
///   ORDER (text fields, counts, areas, Change* flags), PARAMS, PARTS n, then per part PART and
///   its COORD lines, SNIPS n and NSNIPS n, each SNIP followed by its SCOORD lines, END.
/// A list count of -1 stands for a null Coords or SCoords list.
/// Settings file (settings.txt in Application.persistentDataPath):
///   GP (LNG, Device, KeyboardON, PDF_*), PARAMS, SHEETS n, SHEET lines, END.
/// </remarks>
public class IOScript : MonoBehaviour
{
    public const string SETTINGS_FILENAME = "settings.txt";

    GlobalParameters GP { get { return GetComponent<GlobalParameters>(); } }

    //------------------------------------------------------------------ folders and files

    /// <summary>
    /// Names (with extension, without folder) of the files in path matching mask, sorted; empty
    /// when the folder is missing or unreadable.
    /// </summary>
    public string[] GetFiles(string path, string mask)
    {
        try
        {
            string[] files = Directory.GetFiles(path, mask);
            for (int i = 0; i < files.Length; i++) files[i] = Path.GetFileName(files[i]);
            Array.Sort(files, StringComparer.OrdinalIgnoreCase);
            return files;
        }
        catch (Exception e)
        {
            Debug.Log("GetFiles " + path + ": " + e.Message);
            return new string[0];
        }
    }

    /// <summary>
    /// Last-write date of each file GetFiles lists, in the same order.
    /// </summary>
    public string[] GetFilesDates(string path, string mask)
    {
        string[] files = GetFiles(path, mask);
        string[] dates = new string[files.Length];
        for (int i = 0; i < files.Length; i++)
        {
            try
            {
                DateTime d = File.GetLastWriteTime(Path.Combine(path, files[i]));
                dates[i] = d.ToShortDateString() + " " + d.ToShortTimeString();
            }
            catch
            {
                dates[i] = string.Empty;
            }
        }
        return dates;
    }

    /// <summary>
    /// Names of the subfolders of path, sorted; empty when the folder is missing or unreadable.
    /// </summary>
    public string[] GetFolders(string path)
    {
        try
        {
            string[] dirs = Directory.GetDirectories(path);
            for (int i = 0; i < dirs.Length; i++) dirs[i] = Path.GetFileName(dirs[i]);
            Array.Sort(dirs, StringComparer.OrdinalIgnoreCase);
            return dirs;
        }
        catch (Exception e)
        {
            Debug.Log("GetFolders " + path + ": " + e.Message);
            return new string[0];
        }
    }

    /// <summary>
    /// Root paths of the drives ("C:\", "/"); empty when they cannot be listed.
    /// </summary>
    public string[] Get_Drives()
    {
        try
        {
            return Directory.GetLogicalDrives();
        }
        catch (Exception e)
        {
            Debug.Log("Get_Drives: " + e.Message);
            return new string[0];
        }
    }

    /// <summary>
    /// True when the folder name (relative to GP.ActivePath) exists.
    /// </summary>
    public bool CheckFolder(string name)
    {
        try
        {
            return Directory.Exists(Path.Combine(GP.ActivePath, name));
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Creates the folder name (relative to GP.ActivePath).
    /// </summary>
    public void CreateFolder(string name)
    {
        try
        {
            Directory.CreateDirectory(Path.Combine(GP.ActivePath, name));
        }
        catch (Exception e)
        {
            Debug.Log("CreateFolder " + name + ": " + e.Message);
        }
    }

    public void DeleteFile(string fullPath)
    {
        try
        {
            File.Delete(fullPath);
        }
        catch (Exception e)
        {
            Debug.Log("DeleteFile " + fullPath + ": " + e.Message);
        }
    }

    /// <summary>
    /// Deletes the folder with everything in it; the user has confirmed it by name.
    /// </summary>
    public void DeleteFolder(string fullPath)
    {
        try
        {
            Directory.Delete(fullPath, true);
        }
        catch (Exception e)
        {
            Debug.Log("DeleteFolder " + fullPath + ": " + e.Message);
        }
    }

    //------------------------------------------------------------------ project file

    /// <summary>
    /// Writes GP.order to fullPath as a project file.
    /// </summary>
    public void SaveFile(string fullPath)
    {
        try
        {
            Order o = GP.order;
            List<string> lines = new List<string>();
            lines.Add(Constants.V3);
            lines.Add(Rec("ORDER", o._Order, o.Material, o.Thickness, o.Date, o.ReadyDate, o.Info, o.ActiveFile,
                o.PartsCount, o.PartsPlased, o.SheetCount, o.UsedSnipsCount, o.SnipsCount, o.MinLength, o.MinWidth,
                o.L_Cuts, o.L_Edging1, o.L_Edging2, o.L_Slots,
                o.SheetSq, o.Sheets_Sq, o.UsedSnipsSq, o.PartsSq, o.NSnips_Sq, o.Waste_Sq,
                o.ChangeParameters, o.ChangeParts, o.ChangeSnips, o.ChangeEdging, o.ChangeMaps));
            lines.Add(ParametersRec(o.parameters));
            lines.Add(Rec("PARTS", o.Parts == null ? 0 : o.Parts.Count));
            if (o.Parts != null)
            {
                foreach (Part p in o.Parts)
                {
                    lines.Add(Rec("PART", p.Npart, p._length, p._width, p.Length_mm, p.Width_mm, p.Amount, p.Sq, p.Turn,
                        p.ELength, p.EWidth, p.ESlotsLength, p.ESlotsWidth, p.i1, p.i2, p.i3, p.i4, p.PP, p.Name,
                        p.nPlased, p.color.r, p.color.g, p.color.b, p.color.a, p.editTurn,
                        p.Coords == null ? -1 : p.Coords.Count));
                    if (p.Coords != null)
                    {
                        foreach (Coord c in p.Coords)
                        {
                            lines.Add(Rec("COORD", c.list, c.nlist, c.X, c.Y, c.onList, c.isTurn, c.i1, c.i2, c.i3, c.i4, c.Cutted));
                        }
                    }
                }
            }
            WriteSnips(lines, "SNIPS", o.Snips);
            WriteSnips(lines, "NSNIPS", o.NSnips);
            lines.Add("END");
            WriteLines(fullPath, lines);
        }
        catch (Exception e)
        {
            Debug.Log("SaveFile " + fullPath + ": " + e.Message);
        }
    }

    /// <summary>
    /// Reads a project file into a new Order, or returns null when the file is missing, empty,
    /// truncated or not a project file. Changes no state, so it can serve the file preview.
    /// </summary>
    public Order readFile(string fullPath)
    {
        try
        {
            Lines r = new Lines(File.ReadAllText(fullPath, Encoding.UTF8));
            Order o = new Order();
            string[] f = r.Next("ORDER", 29);
            o._Order = f[0]; o.Material = f[1]; o.Thickness = f[2]; o.Date = f[3]; o.ReadyDate = f[4];
            o.Info = f[5]; o.ActiveFile = f[6];
            o.PartsCount = I(f[7]); o.PartsPlased = I(f[8]); o.SheetCount = I(f[9]); o.UsedSnipsCount = I(f[10]);
            o.SnipsCount = I(f[11]); o.MinLength = I(f[12]); o.MinWidth = I(f[13]);
            o.L_Cuts = I(f[14]); o.L_Edging1 = I(f[15]); o.L_Edging2 = I(f[16]); o.L_Slots = I(f[17]);
            o.SheetSq = L(f[18]); o.Sheets_Sq = L(f[19]); o.UsedSnipsSq = L(f[20]); o.PartsSq = L(f[21]);
            o.NSnips_Sq = L(f[22]); o.Waste_Sq = L(f[23]);
            o.ChangeParameters = B(f[24]); o.ChangeParts = B(f[25]); o.ChangeSnips = B(f[26]);
            o.ChangeEdging = B(f[27]); o.ChangeMaps = B(f[28]);
            o.parameters = ReadParameters(r);

            o.Parts = new List<Part>();
            int n = Count(r.Next("PARTS", 1)[0]);
            for (int i = 0; i < n; i++)
            {
                f = r.Next("PART", 25);
                Part p = new Part();
                p.Npart = I(f[0]); p._length = f[1]; p._width = f[2]; p.Length_mm = I(f[3]); p.Width_mm = I(f[4]);
                p.Amount = I(f[5]); p.Sq = L(f[6]); p.Turn = B(f[7]);
                p.ELength = I(f[8]); p.EWidth = I(f[9]); p.ESlotsLength = I(f[10]); p.ESlotsWidth = I(f[11]);
                p.i1 = I(f[12]); p.i2 = I(f[13]); p.i3 = I(f[14]); p.i4 = I(f[15]);
                p.PP = B(f[16]); p.Name = f[17]; p.nPlased = I(f[18]);
                p.color = new Color(F(f[19]), F(f[20]), F(f[21]), F(f[22]));
                p.editTurn = B(f[23]);
                int nc = I(f[24]);
                if (nc >= 0)
                {
                    p.Coords = new List<Coord>();
                    for (int j = 0; j < nc; j++)
                    {
                        f = r.Next("COORD", 11);
                        Coord c = new Coord(I(f[0]), I(f[2]), I(f[3]), B(f[4]), B(f[5]), B(f[10]), I(f[6]), I(f[7]), I(f[8]), I(f[9]));
                        c.nlist = I(f[1]);
                        p.Coords.Add(c);
                    }
                }
                o.Parts.Add(p);
            }
            o.Snips = ReadSnips(r, "SNIPS");
            o.NSnips = ReadSnips(r, "NSNIPS");
            r.Next("END", 0);
            return o;
        }
        catch (Exception e)
        {
            Debug.Log("readFile " + fullPath + ": " + e.Message);
            return null;
        }
    }

    /// <summary>
    /// A few lines describing the order, for the log.
    /// </summary>
    public string PrintOrder(Order o)
    {
        if (o == null) return "Order: null";
        StringBuilder sb = new StringBuilder();
        sb.AppendLine("Order: " + o._Order + " | Material: " + o.Material + " | Thickness: " + o.Thickness
            + " | Date: " + o.Date + " | Ready: " + o.ReadyDate);
        if (o.parameters != null)
        {
            Parameters p = o.parameters;
            sb.AppendLine("Sheet: " + p._ListLength + " x " + p._ListWidth + " | Blade: " + p._Blade
                + " | Margin: " + p._Padding + " | Units: " + p.Units + " | Algoritm: " + p.Algoritm);
        }
        if (o.Parts != null)
        {
            sb.AppendLine("Parts: " + o.Parts.Count);
            foreach (Part p in o.Parts)
            {
                sb.AppendLine("  " + p.Npart + ". " + p.Name + " " + p._length + " x " + p._width + " x " + p.Amount
                    + " placed " + p.nPlased);
            }
        }
        sb.AppendLine("Snips: " + (o.Snips == null ? 0 : o.Snips.Count) + " | NSnips: " + (o.NSnips == null ? 0 : o.NSnips.Count)
            + " | Sheets: " + o.SheetCount);
        sb.Append("Info: " + o.Info);
        return sb.ToString();
    }

    //------------------------------------------------------------------ settings

    /// <summary>
    /// Reads the settings file: restores GP.LNG, Device, KeyboardON, the PDF_* choices and the
    /// sheet presets, clears GP.firstRun and returns the saved parameters. Without a readable file
    /// it changes nothing and returns the start window's millimetre presets. Never null.
    /// </summary>
    public Parameters ReadSettings()
    {
        string file = Path.Combine(Application.persistentDataPath, SETTINGS_FILENAME);
        if (File.Exists(file))
        {
            try
            {
                Lines r = new Lines(File.ReadAllText(file, Encoding.UTF8));
                string[] g = r.Next("GP", 8);
                Parameters p = ReadParameters(r);
                List<Sheet> sheets = new List<Sheet>();
                int n = Count(r.Next("SHEETS", 1)[0]);
                for (int i = 0; i < n; i++)
                {
                    string[] f = r.Next("SHEET", 5);
                    Sheet s = new Sheet();
                    s.Length = I(f[0]); s.Width = I(f[1]); s._length = f[2]; s._width = f[3]; s.turn = B(f[4]);
                    sheets.Add(s);
                }
                r.Next("END", 0);

                // Applied only after the whole file has been read, so a bad file changes nothing.
                GlobalParameters gp = GP;
                gp.LNG = g[0];
                gp.Device = I(g[1]);
                gp.KeyboardON = B(g[2]);
                gp.PDF_OrderInfo = B(g[3]);
                gp.PDF_Parts_List = B(g[4]);
                gp.PDF_Edging_on_Parts_List = B(g[5]);
                gp.PDF_Maps = B(g[6]);
                gp.PDF_Edging_On_Maps = B(g[7]);
                gp.Sheets = sheets;
                gp.firstRun = false;
                return p;
            }
            catch (Exception e)
            {
                Debug.Log("ReadSettings: " + e.Message);
            }
        }
        Parameters d = new Parameters();
        d._ListLength = "2750"; d.ListLength_mm = 2750;
        d._ListWidth = "1830"; d.ListWidth_mm = 1830;
        d._Blade = "4"; d.Blade = 4;
        d._Padding = "10"; d.Padding = 10;
        return d;
    }

    /// <summary>
    /// Writes the parameters and GP's kept choices to the settings file.
    /// </summary>
    public void SaveSettings(Parameters parameters)
    {
        try
        {
            GlobalParameters gp = GP;
            List<string> lines = new List<string>();
            lines.Add(Constants.V3);
            lines.Add(Rec("GP", gp.LNG, gp.Device, gp.KeyboardON, gp.PDF_OrderInfo, gp.PDF_Parts_List,
                gp.PDF_Edging_on_Parts_List, gp.PDF_Maps, gp.PDF_Edging_On_Maps));
            lines.Add(ParametersRec(parameters));
            lines.Add(Rec("SHEETS", gp.Sheets == null ? 0 : gp.Sheets.Count));
            if (gp.Sheets != null)
            {
                foreach (Sheet s in gp.Sheets) lines.Add(Rec("SHEET", s.Length, s.Width, s._length, s._width, s.turn));
            }
            lines.Add("END");
            Directory.CreateDirectory(Application.persistentDataPath);
            WriteLines(Path.Combine(Application.persistentDataPath, SETTINGS_FILENAME), lines);
        }
        catch (Exception e)
        {
            Debug.Log("SaveSettings: " + e.Message);
        }
    }

    //------------------------------------------------------------------ Android storage

    /// <summary>
    /// The shared storage root (EXTERNAL_STORAGE on a device), or null when there is none.
    /// </summary>
    public string GetInternalStorage()
    {
        try
        {
            string root = Environment.GetEnvironmentVariable("EXTERNAL_STORAGE");
            if (!string.IsNullOrEmpty(root) && Directory.Exists(root)) return root;
        }
        catch (Exception e)
        {
            Debug.Log("GetInternalStorage: " + e.Message);
        }
        return null;
    }

    /// <summary>
    /// Name of the storage root's documents folder, as spelled on the device, or null.
    /// </summary>
    public string Get_Documents_Folder()
    {
        return FindRootFolder(Constants.DOCUMENTS_FOLDER);
    }

    /// <summary>
    /// Name of the storage root's downloads folder, as spelled on the device, or null.
    /// </summary>
    public string Get_Downloads_Folder()
    {
        return FindRootFolder(Constants.DOWNLOADS_FOLDER);
    }

    /// <summary>
    /// Returns root/folderName, creating it. Without a root, or when it cannot be created, the
    /// app's own data folder is used instead, so the result is never null.
    /// </summary>
    public string SetDefualtActivePath(string root, string folderName)
    {
        if (!string.IsNullOrEmpty(root))
        {
            try
            {
                string path = Path.Combine(root, folderName);
                Directory.CreateDirectory(path);
                return path;
            }
            catch (Exception e)
            {
                Debug.Log("SetDefualtActivePath " + root + ": " + e.Message);
            }
        }
        try
        {
            Directory.CreateDirectory(Application.persistentDataPath);
        }
        catch
        {
        }
        return Application.persistentDataPath;
    }

    /// <summary>
    /// The subfolder of the storage root whose name matches name in any letter case, or null.
    /// </summary>
    string FindRootFolder(string name)
    {
        string root = GetInternalStorage();
        if (root == null) return null;
        foreach (string dir in GetFolders(root))
        {
            if (string.Equals(dir, name, StringComparison.OrdinalIgnoreCase)) return dir;
        }
        return null;
    }

    //------------------------------------------------------------------ records

    static string ParametersRec(Parameters p)
    {
        return Rec("PARAMS", p.ListLength_mm, p.ListWidth_mm, p.Padding, p.Blade, p.ColorON, p.Algoritm, p.Units,
            p.SnipsCutFirst, p._ListLength, p._ListWidth, p._Padding, p._Blade, p.ActiveSheet, p.ActiveEditSheet,
            p.Edging1, p.Edging2, p.Edging1Note, p.Edging2Note, p.StartPoint, p.EditCutDirection, p.EditOn,
            p.Slot_Offset, p.Slot_Deep, p.Slot_Width);
    }

    static Parameters ReadParameters(Lines r)
    {
        string[] f = r.Next("PARAMS", 24);
        Parameters p = new Parameters();
        p.ListLength_mm = I(f[0]); p.ListWidth_mm = I(f[1]); p.Padding = I(f[2]); p.Blade = I(f[3]);
        p.ColorON = B(f[4]); p.Algoritm = I(f[5]); p.Units = I(f[6]); p.SnipsCutFirst = B(f[7]);
        p._ListLength = f[8]; p._ListWidth = f[9]; p._Padding = f[10]; p._Blade = f[11];
        p.ActiveSheet = I(f[12]); p.ActiveEditSheet = I(f[13]);
        p.Edging1 = f[14]; p.Edging2 = f[15]; p.Edging1Note = f[16]; p.Edging2Note = f[17];
        p.StartPoint = I(f[18]); p.EditCutDirection = B(f[19]); p.EditOn = B(f[20]);
        p.Slot_Offset = f[21]; p.Slot_Deep = f[22]; p.Slot_Width = f[23];
        return p;
    }

    static void WriteSnips(List<string> lines, string tag, List<Snip> snips)
    {
        lines.Add(Rec(tag, snips == null ? 0 : snips.Count));
        if (snips == null) return;
        foreach (Snip s in snips)
        {
            lines.Add(Rec("SNIP", s._length, s._width, s.Length_mm, s.Width_mm, s.Amount, s.offcut, s.X, s.Y,
                s.list, s.nlist, s.Sq, s.onList, s.full, s.nCutted, s.nDrawed, s.SCoords == null ? -1 : s.SCoords.Count));
            if (s.SCoords != null)
            {
                foreach (SCoord c in s.SCoords) lines.Add(Rec("SCOORD", c.list, c.X, c.Y, c.Used, c.Drawed));
            }
        }
    }

    static List<Snip> ReadSnips(Lines r, string tag)
    {
        List<Snip> snips = new List<Snip>();
        int n = Count(r.Next(tag, 1)[0]);
        for (int i = 0; i < n; i++)
        {
            string[] f = r.Next("SNIP", 16);
            Snip s = new Snip();
            s._length = f[0]; s._width = f[1]; s.Length_mm = I(f[2]); s.Width_mm = I(f[3]); s.Amount = I(f[4]);
            s.offcut = B(f[5]); s.X = I(f[6]); s.Y = I(f[7]); s.list = I(f[8]); s.nlist = I(f[9]); s.Sq = L(f[10]);
            s.onList = B(f[11]); s.full = B(f[12]); s.nCutted = I(f[13]); s.nDrawed = I(f[14]);
            int nc = I(f[15]);
            if (nc >= 0)
            {
                s.SCoords = new List<SCoord>();
                for (int j = 0; j < nc; j++)
                {
                    f = r.Next("SCOORD", 5);
                    SCoord c = new SCoord(I(f[0]), I(f[1]), I(f[2]), B(f[3]));
                    c.Drawed = B(f[4]);
                    s.SCoords.Add(c);
                }
            }
            snips.Add(s);
        }
        return snips;
    }

    //------------------------------------------------------------------ text form of values

    /// <summary>
    /// One record line: the tag, then each value after a tab.
    /// </summary>
    static string Rec(string tag, params object[] values)
    {
        StringBuilder sb = new StringBuilder(tag);
        foreach (object v in values)
        {
            sb.Append('\t');
            if (v is string) sb.Append(Escape((string)v));
            else if (v is bool) sb.Append((bool)v ? "1" : "0");
            else if (v is float) sb.Append(((float)v).ToString("R", CultureInfo.InvariantCulture));
            else if (v is IFormattable) sb.Append(((IFormattable)v).ToString(null, CultureInfo.InvariantCulture));
            // null strings are written as empty ones
        }
        return sb.ToString();
    }

    static void WriteLines(string path, List<string> lines)
    {
        File.WriteAllText(path, string.Join("\n", lines.ToArray()) + "\n", new UTF8Encoding(false));
    }

    static string Escape(string s)
    {
        return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\r", "\\r").Replace("\n", "\\n");
    }

    static string Unescape(string s)
    {
        if (s.IndexOf('\\') < 0) return s;
        StringBuilder sb = new StringBuilder(s.Length);
        for (int i = 0; i < s.Length; i++)
        {
            char c = s[i];
            if (c == '\\' && i + 1 < s.Length)
            {
                i++;
                switch (s[i])
                {
                    case 't': c = '\t'; break;
                    case 'r': c = '\r'; break;
                    case 'n': c = '\n'; break;
                    default: c = s[i]; break;
                }
            }
            sb.Append(c);
        }
        return sb.ToString();
    }

    static int I(string s) { return int.Parse(s, NumberStyles.Integer, CultureInfo.InvariantCulture); }
    static long L(string s) { return long.Parse(s, NumberStyles.Integer, CultureInfo.InvariantCulture); }
    static float F(string s) { return float.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture); }

    static bool B(string s)
    {
        if (s == "1") return true;
        if (s == "0") return false;
        throw new FormatException("not a flag: " + s);
    }

    static int Count(string s)
    {
        int n = I(s);
        if (n < 0) throw new FormatException("bad count: " + s);
        return n;
    }

    /// <summary>
    /// The records of a file after its Constants.V3 header line; Next takes the next record,
    /// which must carry the expected tag and number of values.
    /// </summary>
    class Lines
    {
        readonly string[] lines;
        int pos = 1;

        public Lines(string text)
        {
            lines = text.Split('\n');
            for (int i = 0; i < lines.Length; i++) lines[i] = lines[i].TrimEnd('\r');
            if (lines[0].TrimStart('\uFEFF') != Constants.V3) throw new FormatException("not a SketchCut file");
        }

        public string[] Next(string tag, int count)
        {
            if (pos >= lines.Length) throw new FormatException("file ends before " + tag);
            string[] f = lines[pos++].Split('\t');
            if (f[0] != tag || f.Length != count + 1) throw new FormatException("line " + pos + " is not " + tag);
            string[] values = new string[count];
            for (int i = 0; i < count; i++) values[i] = Unescape(f[i + 1]);
            return values;
        }
    }
}
