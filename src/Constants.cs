/*
 * Holds app-wide constants: numeric IDs for windows and dialogs, status and option codes, row-name
 * strings, language codes, file and folder names, and flag name strings. It contains no logic,
 * only values.
 */
using System;

/// <summary>
/// Every member except Country is const, so its value is copied into referencing code at compile
/// time, and changing one means rebuilding whatever uses it.
/// </summary>
public static class Constants
{
    public const string APP_NAME = "SketchCut PRO";
    public const string PDF_FONT_FILENAME = "OpenSans.font";
    /// <summary>
    /// Window and dialog IDs are not contiguous: 1–8, 11–25, 33 and 50, with GDPR_DIALOG listed
    /// after START_DIALOG. Each value is distinct, so a new ID should avoid the existing ones.
    /// </summary>
    public const int FILE_MENU = 1;
    public const int SETTINGS_WINDOW = 2;
    public const int PARTS_WINDOW = 3;
    public const int SNIPS_WINDOW = 4;
    public const int EDGING_WINDOW = 5;
    public const int RESULT_WINDOW = 6;
    public const int EDIT_WINDOW = 7;
    public const int CUT_WINDOW = 8;
    public const int NEW_FILE_DIALOG = 11;
    public const int OPEN_FILE_DIALOG = 12;
    public const int SAVE_AS_FILE_DIALOG = 13;
    public const int CREATE_NEW_FOLDER_DIALOG = 14;
    public const int DELETE_FILE_DIALOG = 15;
    public const int EXPORT_PDF_DIALOG = 16;
    public const int EXPORT_JPG_DIALOG = 17;
    public const int LNG_DIALOG = 18;
    public const int HELP_WINDOW = 19;
    public const int EXIT_DIALOG = 20;
    public const int UNITS_DIALOG = 21;
    public const int PRO_WINDOW = 22;
    public const int CHANGE_SHEET_WINDOW = 23;
    public const int DEVICE_DIALOG = 24;
    public const int FROM_ME_WINDOW = 25;
    public const int START_DIALOG = 50;
    public const int GDPR_DIALOG = 33;
    
    /// <summary>
    /// SIZE_ codes run 0 through 4, with SIZE_OK as 0.
    /// </summary>
    public const int SIZE_OK = 0;
    public const int SIZE_BIG = 1;
    public const int SIZE_ERROR = 2;
    public const int SIZE_NULL = 3;
    public const int SIZE_EMPTY = 4;
    /// <summary>
    /// Unit, algorithm and corner codes each start at 1, so 0 matches none of them.
    /// </summary>
    public const int UNITS_MM = 1;
    public const int UNITS_DECIMAL_INCHES = 2;
    public const int UNITS_IMPERIAL_INCHES = 3;
    public const int ALGORITM_LENGTH = 1;
    public const int ALGORITM_WIDTH = 2;
    public const int ALGORITM_OPT = 3;
    public const int LEFT_UP = 1;
    public const int LEFT_DOWN = 2;
    public const int RIGHT_UP = 3;
    public const int RIGHT_DOWN = 4;
    /// <summary>
    /// Part-row name strings. The snip set below mirrors N, L, W and A with an S suffix, and has
    /// OCRowS in place of the turn-check, name and PP entries.
    /// </summary>
    public const string ROWPARTS = "Row";
    public const string NPARTS = "NRow";
    public const string LPARTS = "LRow";
    public const string WPARTS = "WRow";
    public const string APARTS = "ARow";
    public const string TURNCHECKPARTS = "TCRow";
    public const string NAMEPARTS = "PNameRow";
    public const string PPPARTS = "PPRow";
    public const string ROWSNIPS = "RowSnips";
    public const string NSNIPS = "NRowS";
    public const string LSNIPS = "LRowS";
    public const string WSNIPS = "WRowS";
    public const string ASNIPS = "ARowS";
    public const string OFFCUTSNIPS = "OCRowS";
    public const string V12 = "v.12";
    public const string V3 = "<V3.0>";
    
    /// <summary>
    /// Conversion factors named for feet and square feet, stored as floats with about seven
    /// significant digits.
    /// </summary>
    public const float SqFeet = 10.76f;
    public const float Feet = 3.28f;
    
    /// <summary>
    /// Named aliases for true and false, so a bool can read as one of two options.
    /// </summary>
    public const bool PO_SHIRINE = true;
    public const bool PO_DLINE = false;
    
    /// <summary>
    /// The escaped literal is a single backslash character.
    /// </summary>
    public const char SeparatorChar = '\\';

    /// <summary>
    /// readonly fixes only the array reference, so any code can still replace either element.
    /// </summary>
    public static readonly string[] Country = new string[]
    { String.Empty, String.Empty };

    public const string LNG_ENG = "ENG";
    public const string LNG_SPN = "SPN";
    public const string LNG_POR = "POR";
    public const string LNG_RUS = "RUS";
    public const string LNG_GER = "GER";
    public const string LNG_TRK = "TRK";
    public const string LNG_BLG = "BLG";
    public const string LNG_CHZ = "CHZ";
    public const string LNG_NED = "NED";
    public const string LNG_FRN = "FRN";
    public const string LNG_ITL = "ITL";
    public const string LNG_POL = "POL";
    public const string LNG_IZR = "IZR";
    public const string LNG_UKR = "UKR";
    public const string LNG_RUM = "RUM";
    public const string LNG_ARB = "ARB";
    public const string LNG_UZB = "UZB";
    public const string LNG_ARM = "ARM";

    /// <summary>
    /// Each extension includes its leading dot, and the autosave name already ends in the .sct
    /// extension.
    /// </summary>
    public const string FILE_EXT = ".sct";
    public const string AUTOSAVE_FILENAME = "autosave.sct";
    public const string PDF_EXT = ".pdf";
    
    /// <summary>
    /// Device, orientation and arrow codes each start at 1.
    /// </summary>
    public const int DEVICE_SMART = 1;
    public const int DEVICE_PAD = 2;
    
    public const int ORIENTATION_PORTRAIT = 1;
    public const int ORIENTATION_PORTRAIT_DOWN = 2;
    public const int ORIENTATION_LANDSCAPE = 3;
    public const int ORIENTATION_LANDSCAPE_RIGHT = 4;
    
    public const int LEFT_ARROW = 1;
    public const int RIGHT_ARROW = 2;
    public const int UP_ARROW = 3;
    public const int DOWN_ARROW = 4;
    
    /// <summary>
    /// Upper bound for a length value. No unit is given in this class.
    /// </summary>
    public const int MAX_LENGTH_LIMIT = 25000;
    
    /// <summary>
    /// Like PO_SHIRINE and PO_DLINE, these name true and false, and CUT_NOTPLASED_PARTS is false.
    /// </summary>
    public const bool CUT_ALL_PARTS = true;
    public const bool CUT_NOTPLASED_PARTS = false;

    public const int ALIGNT_LEFT = 1;
    public const int ALIGNT_RIGHT = 2;
    public const int ALIGNT_CENTER = 3;

    public const string SKETCHCUT_FOLDER_NAME = "SketchCut";
    public const string PDF_FOLDER_NAME = "PDF";
    public const string DOCUMENTS_FOLDER = "documents";
    public const string DOWNLOADS_FOLDER = "download";
    
    public const string PRO_URL = "https://play.google.com/store/apps/details?id=com.example.sketchcutpro";
    /// <summary>
    /// Each of these two strings equals its own constant's name.
    /// </summary>
    public const string GDPR_WAS_SHOWED = "GDPR_WAS_SHOWED";
    public const string GDPR_AGREE = "GDPR_AGREE";
    public const string PRIVACY_POLICY_URL_EN = "https://www.vendor.example/privacy-policy-en";
}
