/// <summary>
/// The enums that GlobalParameters' callers name: unit codes (1 mm, 2 decimal inches, 3 fractional
/// inches) and the indexes of labels every Languages table holds.
/// </summary>
public partial class GlobalParameters
{
    public enum _Units { mm = 1 }

    public enum _LanguageID { ngCancel = 9, ngExitFromApp = 51 }
}
