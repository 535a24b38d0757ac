/*
 * Lays out rectangular parts on stock offcuts and whole sheets with guillotine cuts, converts and
 * checks size strings in millimetres and inches, computes order statistics and writes everything
 * to a PDF. GetMaps (or ClearCuttingInfo followed by it) mutates one Order in place: parts get
 * their Coords filled, NSnips collects the free rectangles left after each cut, and the offcut
 * copy counters in Snips grow as copies are opened. Sheets are numbered from 1 in a placement's
 * list field, while an offcut copy stores its index as -index-2 there and its copy number in
 * nlist; every drawing routine relies on that pairing. GetResultsOrder must run after a layout so
 * that Export_to_PDF has current totals to print. Static state is shared by all calls: PartsCount
 * is the target for the placement loops and PageNumber counts PDF pages.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.IO;
using System.Globalization;
using Font = PDFjet.NET.Font;
using CoreFont = PDFjet.NET.CoreFont;

public class MyUtils
{
    /// <summary>
    /// Starting bound for the smallest-area searches. In Find_Small_Snip_OLD a free area must be
    /// strictly below it to be picked. In CreateNSnipFromSnips an offcut may be at most equal to
    /// it.
    /// </summary>
    static long MaxSnipSq = 1000000000; //Площади мелких заготовок 
    /// <summary>
    /// Shared target for the placement loops, the sum of Amount over all parts. GetMaps,
    /// OldAlgoritm and Optimum2 each recompute it before use, so a value left over from an earlier
    /// order is always replaced first.
    /// </summary>
    static int PartsCount;			//Количество деталей для выборки
    /// <summary>
    /// ConvertSize starts every fraction at 32nds and halves numerator and denominator while the
    /// numerator is even, so 16/32 prints as 1/2 and 8/32 as 1/4.
    /// </summary>
    static int MAX_DENOMINATOR = 32; 	//Найменшая часть в выборе дюймов

    /// <summary>
    /// Integer colors handed straight to PDFjet brush, pen, box and line calls. gray fills header
    /// cells and the sheet background, white fills parts and free areas, and black draws table
    /// lines and text.
    /// </summary>
    static int gray = 13882323;
    static int white = 16777215;
    static int black = 0;
    static int darkgray = 11119017;
    /// <summary>
    /// Lowest page y, in points, at which a table row may still start. Parts_Table and Snips_Table
    /// start a new column or page once posY passes it. CheckString has a parameter with the same
    /// name that hides this field inside that method.
    /// </summary>
    static int limit = 780;
    /// <summary>
    /// Running page number shared by every page builder. Export_to_PDF resets it, and each new page
    /// increments it before printing it at (570, 820).
    /// </summary>
    static int PageNumber = 0;

    static Order R_O = new Order();

    /// <summary>
    /// Separators used to build and parse sizes such as 3 29/32": a space between the whole and the
    /// fraction, the inch mark, and the fraction slash.
    /// </summary>
    const string SPACE = " "; 	
    const string INCH = "\"";		
    const string SLASH = "/";		
    const string DOT = ".";
    static int[,,,] NotTurn;
    static int[,,,] IsTurn;
    static int ml, mw;

    /// <summary>
    /// Converts a size string between millimetres, decimal inches and fractional inches. When the
    /// units are the same the string comes back as it is; decimal inches also gain a trailing inch
    /// mark if missing. Only one inch mark is stripped. Inch values are parsed with the invariant
    /// culture, millimetres with int.Parse. Text that cannot be parsed throws, and CheckString
    /// catches that. A unit code that matches no case returns the empty string.
    /// </summary>
    public static string ConvertSize(   //Конвертируем размер и округляем в в зависимости от единиц измерения 
        string Size, int Units, int newunits)
    {
        string rezult = string.Empty;
        Debug.Log(">> " + Size + " U-" + Units + " NU-" + newunits);
        switch (Units)
        {
            case Constants.UNITS_MM:
                switch (newunits)
                {
                    case Constants.UNITS_MM:
                        rezult = Size;
                        break;
                    // 100 mm gives 100 / 25.4 = 3.937. That is rounded to two places and printed
                    // with a dot regardless of culture: 3.94".
                    case Constants.UNITS_DECIMAL_INCHES:
                        rezult = string.Empty +
                            Math.Round((int.Parse(Size) / 25.4f), 2)
                            .ToString(NumberFormatInfo.InvariantInfo) + INCH;
                        break;
                    case Constants.UNITS_IMPERIAL_INCHES:
                        // Whole inches and 32nds are truncated, not rounded. 100 mm gives 3 whole
                        // inches and (100 - 76.2) / 25.4 * 32 = 29.98, which truncates to 29, so
                        // the result is 3 29/32".
                        int mm = int.Parse(Size);
                        int denominator = MAX_DENOMINATOR;
                        int wholeInches = (int)(mm / 25.4f);
                        int numerator = (int)((mm - wholeInches * 25.4f) / 25.4f * denominator);
                        if (numerator != 0)
                        {
                            bool f = true;
                            // Halves while the numerator stays even; the nonzero test also ends
                            // the loop. 24/32 becomes 12/16, then 6/8, then 3/4.
                            while (f)
                            {
                                if ((numerator % 2 == 0) && (numerator != 0))
                                {
                                    numerator = numerator / 2;
                                    denominator = denominator / 2;
                                }
                                else f = false;
                            }
                            rezult = string.Empty + wholeInches + SPACE + numerator + SLASH + denominator + INCH;
                        }
                        else rezult = string.Empty + wholeInches + INCH; ;
                        break;
                }
                break;
            case Constants.UNITS_DECIMAL_INCHES:
                switch (newunits)
                {
                    case Constants.UNITS_MM:
                        // Strips one inch mark before parsing. The value is rounded to whole
                        // millimetres, so 3.94" gives 100.076 and then 100.
                        if (Size.IndexOf(INCH) != -1) Size = Size.Remove(Size.IndexOf(INCH), 1);
                        Debug.Log("dec to mm Size " + Size);
                        float dec = float.Parse(Size, NumberFormatInfo.InvariantInfo);
                        rezult = string.Empty + (int)(Math.Round(dec * 25.4f));
                        break;
                    case Constants.UNITS_DECIMAL_INCHES:
                        // Same units: only makes sure the result carries an inch mark.
                        if (Size.IndexOf(INCH) == -1) Size = Size + INCH;
                        rezult = Size;
                        break;
                    case Constants.UNITS_IMPERIAL_INCHES:
                        if (Size.IndexOf(INCH) != -1) Size = Size.Remove(Size.IndexOf(INCH), 1);
                        float inches = float.Parse(Size, NumberFormatInfo.InvariantInfo);
                        int denominator = MAX_DENOMINATOR;
                        // Rounds to the nearest 32nd instead of truncating. 2.47 leaves 0.47 * 32
                        // = 15.04, which gives 15/32 and the text 2 15/32".
                        int wholeInches = (int)Math.Truncate(inches);
                        int numerator = (int)Math.Round((inches - wholeInches) * denominator);
                        // A fraction that rounds up to 32/32 carries into the whole inches. 2.99
                        // gives 0.99 * 32 = 31.68, rounded to 32, so the result is 3".
                        if (numerator == denominator) { wholeInches++; numerator = 0; }
                        if (numerator == 0)
                        {
                            // With no fraction only the whole inches are written, as "12\"".
                            rezult = wholeInches + INCH;
                        }
                        else
                        {
                            bool f = true;
                            while (f)
                            {
                                if ((numerator % 2 == 0) && (numerator != 0))
                                {
                                    numerator = numerator / 2;
                                    denominator = denominator / 2;
                                }
                                else f = false;
                            }
                            rezult = wholeInches + SPACE + numerator + SLASH + denominator + INCH; ;
                        }
                        break;
                }
                break;
            case Constants.UNITS_IMPERIAL_INCHES:
                switch (newunits)
                {
                    case Constants.UNITS_MM:
                        if (Size.IndexOf(INCH) != -1) Size = Size.Remove(Size.IndexOf(INCH), 1);
                        // The whole part and the fraction are rounded to millimetres separately
                        // and then added. 3 29/32" gives 76 + round(23.02) = 99, one below the 100
                        // mm that produced this text above.
                        int wholeMM = 0;
                        int mm = 0;
                        // The whole part before a space is read only when at least three
                        // characters follow the space, which a fraction such as 1/2 provides. A
                        // single trailing space is handled by the third test below.
                        if (Size.IndexOf(SPACE) != -1 && Size.IndexOf(SPACE) < Size.Length - 3)
                        {
                            string wholeText = Size.Substring(0, Size.IndexOf(SPACE));
                            float inches = float.Parse(wholeText, NumberFormatInfo.InvariantInfo);
                            wholeMM = (int)(Math.Round(inches * 25.4f));
                        }
                        // Plain number with neither space nor slash. 12" gives 12 * 25.4 = 304.8,
                        // rounded to 305.
                        if (Size.IndexOf(SPACE) == -1 && Size.IndexOf(SLASH) == -1)
                        {
                            float inches = float.Parse(Size, NumberFormatInfo.InvariantInfo);
                            wholeMM = (int)(Math.Round(inches * 25.4f));
                        }
                        // Whole number followed only by a trailing space, as typed before a
                        // fraction is added. The space is removed and the rest parsed as inches.
                        if (Size.IndexOf(SPACE) != -1 && Size.IndexOf(SPACE) == Size.Length - 1)
                        {
                            Size = Size.Remove(Size.IndexOf(SPACE), 1);
                            float inches = float.Parse(Size, NumberFormatInfo.InvariantInfo);
                            wholeMM = (int)(Math.Round(inches * 25.4f));
                        };
                        // The numerator runs from just after the space to the slash; with no
                        // space, IndexOf gives -1 and it starts at 0. The denominator runs from
                        // the slash to the end. An empty denominator, as in 1 1/, makes int.Parse
                        // throw.
                        if (Size.IndexOf(SLASH) != -1)
                        {
                            string numeratorText = Size.Substring(Size.IndexOf(SPACE) + 1, Size.IndexOf(SLASH) - Size.IndexOf(SPACE) - 1);
                            int numerator = int.Parse(numeratorText);
                            string denominatorText = Size.Substring(Size.IndexOf(SLASH) + 1, Size.Length - Size.IndexOf(SLASH) - 1);
                            int denominator = int.Parse(denominatorText);
                            mm = (int)(Math.Round((float)numerator / (float)denominator * 25.4f));
                        }
                        mm = mm + wholeMM;
                        rezult = string.Empty + mm;
                        break;
                    case Constants.UNITS_DECIMAL_INCHES:
                        // Cuts the string at the inch mark, so the mark must be present: Remove
                        // with an index of -1 throws.
                        Size = Size.Remove(Size.IndexOf(INCH));
                        float wholeInches = 0;
                        float fraction = 0;
                        if (Size.IndexOf(SPACE) != -1)
                        {
                            string wholeText = Size.Substring(0, Size.IndexOf(SPACE));
                            // Whole inches are rounded to an integer. With a bare fraction such as
                            // 1/2 they stay 0, giving 0.5".
                            wholeInches = (int)Math.Round(float.Parse(wholeText, NumberFormatInfo.InvariantInfo));
                        }
                        else if (Size.IndexOf(SLASH) == -1)
                        {
                            wholeInches = (int)Math.Round(float.Parse(Size, NumberFormatInfo.InvariantInfo));
                        }
                        if (Size.IndexOf(SLASH) != -1)
                        {
                            string numeratorText = Size.Substring(Size.IndexOf(SPACE) + 1, Size.IndexOf(SLASH) - Size.IndexOf(SPACE) - 1);
                            int numerator = int.Parse(numeratorText);
                            string denominatorText = Size.Substring(Size.IndexOf(SLASH) + 1, Size.Length - Size.IndexOf(SLASH) - 1);
                            int denominator = int.Parse(denominatorText);
                            // Fraction rounded to two places. 3 1/3" gives 3 + 0.33 and prints
                            // 3.33". A zero fraction prints the whole inches alone.
                            fraction = (float)Math.Round((numerator / (float)denominator), 2);
                        }
                        if (fraction > 0)
                        {
                            rezult = string.Empty + ((wholeInches + fraction).ToString(NumberFormatInfo.InvariantInfo)) + INCH;
                        }
                        else
                        {
                            rezult = string.Empty + wholeInches + INCH;
                        }
                        break;
                    case Constants.UNITS_IMPERIAL_INCHES:
                        rezult = Size;
                        break;
                }
                break;
        }
        return rezult;
    }
    //------------------------------------------------------
    public static string ConverMMtoFeets(int mm)
    {
        // 304.8 mm per foot, rounded to two places with a dot: 3048 mm gives 10, 1000 mm gives
        // 3.28.
        string Feets = Math.Round((mm / 304.8f), 2).ToString(NumberFormatInfo.InvariantInfo);
        return Feets;
    }
    //------------------------------------------------------
    public static string GetSq_in_KV_M(string Sq)
    {
        // Parses the area in mm² and formats square metres to three places, both with the current
        // culture, since no format provider is given. 2976800 gives 2.977.
        string Meters = Math.Round((float.Parse(Sq) / 1000000f), 3).ToString();
        return Meters;
    }
    //------------------------------------------------------
    public static string GetSq_in_SQ_Feets(string Sq)
    {
        float k = 10.7639f;
        // Square metres times 10.7639 square feet per m², to three places. 2976800 mm² gives
        // 2.9768 * 10.7639 = 32.042.
        string Feets = Math.Round((float.Parse(Sq) / 1000000f * k), 3).ToString();
        return Feets;
    }

    //------------------------------------------------------
    public static int CheckString(string Size, int units, int limit) //Проверяет на пустую строку, возвращает значение int
    {
        int rezult = Constants.SIZE_OK; // 0 - ok, 1 - > limit, 2 - ошибка конвертации, 3 - нулевое значение, 4 - пустая строка
        switch (units)
        {
            case Constants.UNITS_MM: //mm
                // Empty text is reported before parsing. Text that int.Parse rejects, such as
                // 12.5, lands in the catch as SIZE_ERROR.
                if (Size.Length == 0) rezult = Constants.SIZE_EMPTY;
                else
                {
                    try
                    {
                        int rez = int.Parse(Size);
                        // Zero is SIZE_NULL, and a value equal to limit still counts as OK.
                        if (rez == 0) rezult = Constants.SIZE_NULL;
                        else if (rez <= limit) rezult = Constants.SIZE_OK;
                        else rezult = Constants.SIZE_BIG;
                    }
                    catch
                    {
                        rezult = Constants.SIZE_ERROR;
                    }
                }
                break;
            case Constants.UNITS_DECIMAL_INCHES: //decimal					
                // One inch mark is dropped so the empty and zero tests see only the number; the
                // mark is added back before conversion.
                if ((Size.Length > 0) && (Size.IndexOf(INCH) != -1)) Size = Size.Remove(Size.IndexOf(INCH), 1);
                if (Size.Length == 0) rezult = Constants.SIZE_EMPTY;
                else if (Size.Equals("0 ") || Size.Equals("0") || Size.Equals("0.")) rezult = Constants.SIZE_NULL;
                else
                {
                    if (Size.IndexOf(INCH) == -1) Size = Size + INCH;
                    try
                    {
                        // Decimal inches are rounded to whole millimetres, so 0.01" becomes 0.254
                        // mm, rounds to 0, and is reported as SIZE_NULL rather than OK.
                        int rez = int.Parse(ConvertSize(Size, units, Constants.UNITS_MM));
                        if (rez == 0) rezult = Constants.SIZE_NULL;
                        else if (rez <= limit) rezult = Constants.SIZE_OK;
                        else rezult = Constants.SIZE_BIG;
                    }
                    catch
                    {
                        rezult = Constants.SIZE_ERROR;
                    }
                }
                break;
            case Constants.UNITS_IMPERIAL_INCHES: //fraction					
                if ((Size.Length > 0) && (Size.IndexOf(INCH) != -1)) Size = Size.Remove(Size.IndexOf(INCH), 1);
                if (Size.Length == 0) rezult = Constants.SIZE_EMPTY;
                else if (Size.Equals("0 ") || Size.Equals("0.") || Size.Equals("0"))
                {
                    rezult = Constants.SIZE_NULL;
                }
                else if (//"1 1/" "1 1" "1"
                    ((Size.IndexOf(SPACE) != -1) && (Size.IndexOf(SLASH) == -1) && (Size.IndexOf(SPACE) == Size.Length - 1)) || //"1 "
                    ((Size.IndexOf(SPACE) == -1) && (Size.IndexOf(SLASH) == -1) && (Size.Length <= 3)) || //"1"
                    ((Size.IndexOf(SLASH) != -1) && (Size.IndexOf(SLASH) != Size.Length - 1)) || (Size.IndexOf(SLASH) >= Size.Length - 3)) //"1 1/3"
                {
                    if ((Size.Length > 0) && (Size.IndexOf(INCH) == -1)) Size = Size + INCH;
                    try
                    {
                        // A fraction that passes the shape test but cannot be parsed, such as 1 1/
                        // with its empty denominator, throws inside ConvertSize and lands on
                        // SIZE_ERROR through the catch.
                        int rez = int.Parse(ConvertSize(Size, units, Constants.UNITS_MM));
                        if (rez == 0) rezult = Constants.SIZE_NULL;
                        else if (rez <= limit) rezult = Constants.SIZE_OK;
                        else rezult = Constants.SIZE_BIG;
                    }
                    catch
                    {
                        rezult = Constants.SIZE_ERROR;
                    }
                }
                else rezult = Constants.SIZE_ERROR;
                Debug.Log("Check Size " + Size + " flag - " + rezult);
                break;
        }
        return rezult;
    }
    //------------------------------------------------------
    public static Order ClearCuttingInfo(Order order) //Очищаем карты и списки от старых раскладок
    {
        order.PartsPlased = 0;
        order.SheetCount = 0;
        order.UsedSnipsCount = 0;
        // Coords is indexed up to Amount - 1, so each part must carry at least Amount coordinate
        // slots.
        for (int i = 0; i < order.Parts.Count; i++)
        {
            order.Parts[i].nPlased = 0;
            for (int k = 0; k < order.Parts[i].Amount; k++)
            {
                order.Parts[i].Coords[k].Cutted = false;
                order.Parts[i].Coords[k].isTurn = false;
                order.Parts[i].Coords[k].list = -1;
                order.Parts[i].Coords[k].nlist = -1;
                order.Parts[i].Coords[k].onList = false;
                order.Parts[i].Coords[k].X = -1;
                order.Parts[i].Coords[k].Y = -1;
                order.Parts[i].Coords[k].i1 = -1;
                order.Parts[i].Coords[k].i2 = -1;
                order.Parts[i].Coords[k].i3 = -1;
                order.Parts[i].Coords[k].i4 = -1;
            }
        }
        for (int i = 0; i < order.Snips.Count; i++)
        {
            order.Snips[i].nCutted = 0;
            order.Snips[i].nDrawed = 0;
        }
        // With NSnips empty, the next layout has no free areas. Its first search therefore either
        // opens an offcut copy or adds a new sheet.
        order.NSnips.Clear();
        order.PartsCount = GetPartsCount(order);
        return order;
    }
    //------------------------------------------------------
    public static Color GetPartNEWColor()//Цвета для новых деталей
    {
        // UnityEngine.Random.Range with int arguments excludes the upper bound, so vol is 1 or 2
        // and one of the first two cases sets the color.
        int vol = UnityEngine.Random.Range(1, 3);
        Color _color;
        switch (vol)
        {
            // Full red, with green between 0.70 and 0.94 and blue between 0.30 and 0.79, each
            // drawn as a whole percentage times 0.01.
            case 1: _color = new Color(1, UnityEngine.Random.Range(70, 95) * 0.01f, UnityEngine.Random.Range(30, 80) * 0.01f, 1); break;
            // Full green, with red between 0.80 and 0.94 and blue between 0.50 and 0.96.
            case 2: _color = new Color(UnityEngine.Random.Range(80, 95) * 0.01f, 1, UnityEngine.Random.Range(50, 97) * 0.01f, 1); break;
            default:
                _color = new Color(UnityEngine.Random.Range(80, 95) * 0.01f, UnityEngine.Random.Range(80, 95) * 0.01f, 0.9f, 1);
                break;
        }
        return _color;
    }
    //------------------------------------------------------
    public static Order GetMaps(//Главная процедура разметки, возвращает заполнеиный объект Order. Алгоритм сортировки определяет по нажажой дороличке оптимизации
        int alg, //Алгоритм сортировки 1, 2 - по сторонам деталей, 3 - оптимизация
        Order o,
        bool CUT_ALL //Обрезать все заново или продолжать для новых деталей
        )
    {
        PartsCount = GetPartsCount(o);
        if (CUT_ALL)
        {
            // Coordinate list and nlist go to 0 here. Like the -1 that ClearCuttingInfo uses, 0
            // matches no sheet, because sheets count from 1, and no offcut copy, because offcut
            // values are -2 or lower.
            Debug.Log("\n\nGetMaps CUT ALL Clear arrays");
            o.NSnips.Clear();
            o.PartsPlased = 0;
            o.SheetCount = 0;
            o.UsedSnipsCount = 0;
            Debug.Log("\n GetMaps CUT ALL Clear Parts List");
            for (int i = 0; i < o.Parts.Count; i++)
            {
                o.Parts[i].nPlased = 0;
                for (int k = 0; k < o.Parts[i].Amount; k++)
                {
                    o.Parts[i].Coords[k].Cutted = false;
                    o.Parts[i].Coords[k].isTurn = false;
                    o.Parts[i].Coords[k].list = 0;
                    o.Parts[i].Coords[k].nlist = 0;
                    o.Parts[i].Coords[k].onList = false;
                    o.Parts[i].Coords[k].X = -1;
                    o.Parts[i].Coords[k].Y = -1;
                }
            }
            Debug.Log("\n GetMaps CUT ALL Clear Snips List");
            for (int i = 0; i < o.Snips.Count; i++)
            {
                o.Snips[i].nCutted = 0;
                o.Snips[i].nDrawed = 0;
            }
        }
        else
        {
            Debug.Log("\n GetMaps CUT NOT PLASED Clear NSnips List");
            // Keeps every free area from the earlier run and clears only its full flag, so areas
            // rejected for the old part set are tested again against the new parts. PartsPlased
            // and SheetCount are kept too, so any new sheets are numbered after the existing ones.
            for (int i = 0; i < o.NSnips.Count; i++)
            {
                o.NSnips[i].full = false;
            }
        }
        switch (alg)
        {
            case Constants.ALGORITM_LENGTH: o = OldAlgoritm(o, false); break;
            case Constants.ALGORITM_WIDTH: o = OldAlgoritm(o, true); break;
            case Constants.ALGORITM_OPT: o = Optimum2(o); break;
            default: break;
        }
        return o;
    }
    //------------------------------------------------------    
    private static Order OldAlgoritm(Order o, bool alg)
    {
        Debug.Log("Old Algoritm Start!!! alg = " + alg);
        PartsCount = GetPartsCount(o);
        // The minimal sizes must be set before the first Find_Small_Snip_OLD, which marks any
        // smaller area as full.
        SetMinimals(o);

        // Offcut areas opened by SnipsCut stay in NSnips with the sheets' areas, but any that no
        // part fitted are already marked full.
        if (o.Snips.Count > 0) SnipsCut(o);

        while (o.PartsPlased < PartsCount)
        {
            int io = Find_Small_Snip_OLD(o);
            // No usable free area is left, so a fresh sheet is added and the minimal sizes are
            // refreshed for the parts still unplaced.
            if (io == -1)
            {
                AddListOLD(o);
                SetMinimals(o);
            }
            else
            {
                // Packs the chosen area until nothing fits. The second FindLongPart_OLD call
                // repeats the search with no change in between, so it returns the same index. A
                // negative index means the part goes in turned.
                while (FindLongPart_OLD(o, io, alg) != -1)
                {
                    DetaltoList(o, FindLongPart_OLD(o, io, alg), io, alg);
                }
            }
        }
        return o;
    }
    //------------------------------------------------------
    static bool SimpleFindPart_OLD(Order o, int LO, int WO)//Проверяет влезает ли просто любая неиспользованная деталь в 
    {
        bool rezult = false;
        List<Part> P = o.Parts;
        for (int i = 0; i < P.Count; i++)
        {
            if (P[i].nPlased < P[i].Amount)
            {
                if ((LO >= P[i].Length_mm) && (WO >= P[i].Width_mm)) { rezult = true; i = P.Count; }
                else if ((P[i].Turn) && (LO >= P[i].Width_mm) && (WO >= P[i].Length_mm)) { rezult = true; i = P.Count; }
            }
        }
        return rezult;
    }
    //------------------------------------------------------
    static int FindLongPart_OLD(Order o, int io, bool rez)// длинная сторона - тру, короткая сторона - фолз
    {
        int rezult = -1;
        int max = 0;
        long ff = 0;
        long tsq;
        List<Part> P = o.Parts;
        int dlg = o.NSnips[io].Length_mm;
        int szr = o.NSnips[io].Width_mm;
        // Example: area 1000 x 500 with parts 800 x 300 and 800 x 400, neither turnable. Both
        // reach 800 along the length, so the tie goes to the second part for its 320000 mm²
        // against 240000, and the result is 1.
        if (rez)
        {
            for (int i = 0; i < P.Count; i++)
            {
                if (P[i].nPlased < P[i].Amount)
                {
                    if ((dlg >= P[i].Length_mm) && (szr >= P[i].Width_mm))
                    {
                        if (P[i].Length_mm > max) 
                        {
                            ff = P[i].Length_mm * P[i].Width_mm;
                            max = P[i].Length_mm; 
                            rezult = i; 
                        }
                        else if(P[i].Length_mm == max)
                        {
                            tsq = P[i].Length_mm * P[i].Width_mm;
                            if (ff < tsq) {
                                ff = tsq;
                                max = P[i].Length_mm;
                                rezult = i;
                            }
                        }
                    }
                    else if ((P[i].Turn) && (dlg >= P[i].Width_mm) && (szr >= P[i].Length_mm))
                    {
                        // Turned, the part's width lies along the area's length, so Width_mm is
                        // the key here. Part 3 is returned as -5.
                        if (P[i].Width_mm > max) {
                            ff = P[i].Length_mm * P[i].Width_mm;
                            max = P[i].Width_mm; 
                            rezult = -1 * i - 2;
                        }
                        else if (P[i].Width_mm == max)
                        {
                            tsq = P[i].Length_mm * P[i].Width_mm;
                            if (ff < tsq)
                            {
                                ff = tsq;
                                max = P[i].Width_mm;
                                rezult = -1 * i - 2;
                            }
                        }
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < P.Count; i++)
            {
                if (P[i].nPlased < P[i].Amount)
                {
                    if ((dlg >= P[i].Length_mm) && (szr >= P[i].Width_mm))
                    {
                        // Across-width ranking: Width_mm for a part as is, Length_mm for a turned
                        // one, since turning puts the length across the area.
                        if (P[i].Width_mm > max) 
                        {
                            ff = P[i].Length_mm * P[i].Width_mm;
                            max = P[i].Width_mm; 
                            rezult = i;
                        }
                        else if (P[i].Width_mm == max)
                        {
                            tsq = P[i].Length_mm * P[i].Width_mm;
                            if (ff < tsq)
                            {
                                ff = tsq;
                                max = P[i].Width_mm;
                                rezult = i;
                                Debug.Log("not rotate " + rezult);
                            }
                        }
                    }
                    else if ((P[i].Turn) && (dlg >= P[i].Width_mm) && (szr >= P[i].Length_mm))
                    {
                        if (P[i].Length_mm > max) 
                        {
                            ff = P[i].Length_mm * P[i].Width_mm;
                            max = P[i].Length_mm; 
                            rezult = -1 * i - 2;
                        }
                        else if (P[i].Length_mm == max)
                        {
                            tsq = P[i].Length_mm * P[i].Width_mm;
                            if (ff < tsq) {
                                ff = tsq;
                                max = P[i].Length_mm;
                                rezult = -1 * i - 2;
                                Debug.Log("!!! rotate " + rezult);
                            }
                        }
                    }
                }
            }
        }
        return rezult;
    }
    /// <summary>
    /// Returns the free area with the smallest area that is not full, meets MinLength x MinWidth
    /// and fits at least one unplaced part, or -1. As a side effect, areas below the minimums, and
    /// candidates smaller than the best so far that fit no part, are marked full and skipped by
    /// later searches. An area larger than the current best is not tested here and keeps its flag.
    /// </summary>
    static int Find_Small_Snip_OLD(Order o)
    {
        int rezult = -1;
        long min_sq = MaxSnipSq;
        long sq;
        for (int i = 0; i < o.NSnips.Count; i++)
        {
            if (!o.NSnips[i].full)
            {
                if ((o.NSnips[i].Length_mm >= o.MinLength) && (o.NSnips[i].Width_mm >= o.MinWidth))
                {
                    sq = o.NSnips[i].Sq;
                    // The comparison is strict, so of two equal areas the one earlier in the list
                    // wins.
                    if (sq < min_sq)
                    {
                        if (SimpleFindPart_OLD(o, o.NSnips[i].Length_mm, o.NSnips[i].Width_mm))
                        {
                            min_sq = sq;
                            rezult = i;
                        }
                        else
                        {
                            o.NSnips[i].full = true;
                        }
                        
                    }
                }
                else o.NSnips[i].full = true;
            }
        }
        return rezult;
    }

    /// <summary>
    /// Length and width minima are taken separately over every unplaced part, counting both
    /// orientations of turnable ones, starting from the sheet size. Parts 600 x 300 (turnable) and
    /// 400 x 500 give MinLength 300 and MinWidth 300. With no part left, the sheet size itself is
    /// stored.
    /// </summary>
    static void SetMinimals(Order o) //Поиск минимально возможных размеров неиспользованных деталей
    {
        int ml = o.parameters.ListLength_mm;
        int mw = o.parameters.ListWidth_mm;
        for (int i = 0; i < o.Parts.Count; i++)
        {
            if (o.Parts[i].nPlased < o.Parts[i].Amount)
            {
                if (o.Parts[i].Length_mm < ml) ml = o.Parts[i].Length_mm;
                if (o.Parts[i].Width_mm < mw) mw = o.Parts[i].Width_mm;
                if (o.Parts[i].Turn)
                {
                    if (o.Parts[i].Length_mm < mw) mw = o.Parts[i].Length_mm;
                    if (o.Parts[i].Width_mm < ml) ml = o.Parts[i].Width_mm;
                }
            }
        }
        o.MinLength = ml; o.MinWidth = mw;
    }

    /// <summary>
    /// Opens sheet number SheetCount + 1 as one free area, inset by the padding on every side. A
    /// 2800 x 2070 sheet with padding 10 gives 2780 x 2050 at (10, 10). Sheet areas carry nlist -1,
    /// while offcut areas carry their copy number there.
    /// </summary>
    static void AddListOLD(Order o) //Создание и проверка испльзованного материала
    {
        int L_List = o.parameters.ListLength_mm;
        int W_List = o.parameters.ListWidth_mm;
        int padding = o.parameters.Padding;
        o.SheetCount++;
        CreateNew_NSnip(o, o.SheetCount, -1, padding, padding, L_List - 2 * padding, W_List - 2 * padding);
    }

    /// <summary>
    /// Puts part id at the corner (X, Y) of free area io, records the position in the part's next
    /// Coords slot, and splits what is left with a cut as wide as the blade. A part smaller in both
    /// directions leaves two areas: with dir true, io keeps the strip beside the part, as long as
    /// the part; with dir false, it keeps the strip past the part's end, as wide as the part.
    /// PartsPlased is counted before any check, so callers must pass a part that fits.
    /// </summary>
    static void DetaltoList(Order o, int id, int io, bool dir)//Раскладка детали, id - номер детали, io - номер натурального лоскута под резку
    {
        int blade = o.parameters.Blade; //Толщина пропила
        o.PartsPlased++;
        int L, W;
        if (id >= 0)
        {
            L = o.Parts[id].Length_mm;
            W = o.Parts[id].Width_mm;
            o.Parts[id].Coords[o.Parts[id].nPlased].isTurn = false;
        }
        else
        {
            // Decodes the turned form, so -5 becomes part 3. The part's sides are swapped for the
            // fit and isTurn is recorded.
            id = id * (-1) - 2;
            L = o.Parts[id].Width_mm;
            W = o.Parts[id].Length_mm; 
            o.Parts[id].Coords[o.Parts[id].nPlased].isTurn = true;
        }
        // The instance's position is the area's corner. list and nlist tie it to its sheet or
        // offcut copy for the drawing code.
        o.Parts[id].Coords[o.Parts[id].nPlased].onList = true;
        o.Parts[id].Coords[o.Parts[id].nPlased].list = o.NSnips[io].list;
        o.Parts[id].Coords[o.Parts[id].nPlased].X = o.NSnips[io].X;
        o.Parts[id].Coords[o.Parts[id].nPlased].Y = o.NSnips[io].Y;
        o.Parts[id].Coords[o.Parts[id].nPlased].nlist = o.NSnips[io].nlist;
        // nPlased is raised only after the record, so Coords fills in order from slot 0.
        o.Parts[id].nPlased++;
        // Example: area 1000 x 500 at (0, 0), part 300 x 200, blade 4. With dir true, a new area
        // 696 x 500 is added at (304, 0) and io becomes 300 x 296 at (0, 204). With dir false, a
        // new area 1000 x 296 is added at (0, 204) and io becomes 696 x 200 at (304, 0).
        if ((L < o.NSnips[io].Length_mm) && (W < o.NSnips[io].Width_mm))
        {
            if (dir)
            {
                // CreateNew_NSnip must run before ResizeSnip, because it reads io's original size
                // and position before they are overwritten. The assignment inside the ResizeSnip
                // arguments stores L, which ResizeSnip then writes again.
                CreateNew_NSnip(
                o, o.NSnips[io].list, o.NSnips[io].nlist,
                o.NSnips[io].X + L + blade, o.NSnips[io].Y,
                o.NSnips[io].Length_mm - L - blade, o.NSnips[io].Width_mm
                );
                ResizeSnip(
                    o, io,
                    o.NSnips[io].X, o.NSnips[io].Y + W + blade,
                    o.NSnips[io].Length_mm = L, o.NSnips[io].Width_mm - W - blade
                );
            }
            else
            {
                CreateNew_NSnip(
                o, o.NSnips[io].list, o.NSnips[io].nlist,
                o.NSnips[io].X, o.NSnips[io].Y + W + blade,
                o.NSnips[io].Length_mm, o.NSnips[io].Width_mm - W - blade
                );
                ResizeSnip(
                    o, io,
                    o.NSnips[io].X + L + blade, o.NSnips[io].Y,
                    o.NSnips[io].Length_mm = o.NSnips[io].Length_mm - L - blade, W
                );
            }

        }
        else if ((L == o.NSnips[io].Length_mm) && (W < o.NSnips[io].Width_mm))
        {
            // The part spans the full length, so only the strip past its width remains. If the
            // kerf leaves no width, ResizeSnip marks the area full.
            ResizeSnip(
                o, io,
                o.NSnips[io].X, o.NSnips[io].Y + W + blade,
                o.NSnips[io].Length_mm, o.NSnips[io].Width_mm - W - blade
            );
        }
        else if ((L < o.NSnips[io].Length_mm) && (W == o.NSnips[io].Width_mm))
        {
            // The part spans the full width, so only the rest of the length beyond the part and
            // the kerf remains.
            ResizeSnip(
                o, io,
                o.NSnips[io].X + L + blade, o.NSnips[io].Y,
                o.NSnips[io].Length_mm - L - blade, o.NSnips[io].Width_mm
            );
        }
        else if ((L == o.NSnips[io].Length_mm) && (W == o.NSnips[io].Width_mm))
        {
            // Exact fit: the area is zeroed and marked full so no search offers it again.
            ResizeSnip(o, io,o.NSnips[io].X, o.NSnips[io].Y, 0, 0);
        }
    }
    //------------------------------------
    public static void ResizeSnip(Order o, int io, int X, int Y, int length, int width)//После раскладки куска изменяет его размер
    {
        if ((length > 0) && (width > 0))
        {
            o.NSnips[io].Length_mm = length; o.NSnips[io].Width_mm = width;
            o.NSnips[io].X = X; o.NSnips[io].Y = Y;
            o.NSnips[io].onList = true; o.NSnips[io].Sq = (long)(length * width);
        }
        else
        {
            o.NSnips[io].Length_mm = 0; o.NSnips[io].Width_mm = 0;
            o.NSnips[io].X = X; o.NSnips[io].Y = Y;
            o.NSnips[io].onList = true; o.NSnips[io].full = true; o.NSnips[io].Sq = 0;
        }
    }
    //------------------------------------
    static Order SnipsCut(Order o) //Раскладка использованных кусков
    {
        int io;
        int id, vol;
        int v = GetSnipsCount(o);
        Debug.Log("Snips Cut start");
        int flag = 0;
        while (flag != -1)
        {
            io = Find_Small_Snip_OLD(o);
            if (io == -1)
            {
                // A result of -1 ends the loop: every offcut copy is used up or too small for all
                // parts still unplaced.
                flag = CreateNSnipFromSnips(o);
            }
            else
            {
                switch (o.parameters.Algoritm)
                {
                    case Constants.ALGORITM_LENGTH:
                        while (FindLongPart_OLD(o, io, false) != -1)
                        {
                            Debug.Log("Snips Cut length");
                            DetaltoList(o, FindLongPart_OLD(o, io, false), io, false);
                        }
                        break;
                    case Constants.ALGORITM_WIDTH:
                        while (FindLongPart_OLD(o, io, true) != -1)
                        {
                            Debug.Log("Snips Cut width");
                            DetaltoList(o, FindLongPart_OLD(o, io, true), io, true);
                        }
                        break;
                    case Constants.ALGORITM_OPT:
                        // FindPart cannot return -1 here. Find_Small_Snip_OLD only picks an area
                        // that some unplaced part fits, and FindPart scans the same parts with the
                        // same fit tests.
                        id = FindPart(o, io);
                        // GetBestWay2 returns 1 to 4. Cases 1 and 2 place the part as is, 3 and 4
                        // turned. Cases 1 and 3 then stack parts of equal length, 2 and 4 parts of
                        // equal width.
                        vol = GetBestWay2(o, io, id);
                        switch (vol)
                        {
                            
                            case 1:
                                // After DetaltoList with dir true, io is the strip beside the part
                                // and has the part's length. FindSameLengthPart then fills it with
                                // parts of that length, one after another across its width.
                                DetaltoList(o, id, io, true);
                                int h = FindSameLengthPart(o, o.NSnips[io].Length_mm, o.NSnips[io].Width_mm);
                                while (h != -1)
                                {
                                    Debug.Log("Snips Cut opt");
                                    DetaltoList(o, h, io, true);
                                    h = FindSameLengthPart(o, o.NSnips[io].Length_mm, o.NSnips[io].Width_mm);
                                }
                                break;
                            case 2:
                                DetaltoList(o, id, io, false);
                                int h1 = FindSameWidthPart(o, o.NSnips[io].Length_mm, o.NSnips[io].Width_mm);
                                while (h1 != -1)
                                {
                                    DetaltoList(o, h1, io, false);
                                    h1 = FindSameWidthPart(o, o.NSnips[io].Length_mm, o.NSnips[io].Width_mm);
                                }
                                break;
                            case 3:
                                DetaltoList(o, id * -1 - 2, io, true);
                                int h2 = FindSameLengthPart(o, o.NSnips[io].Length_mm, o.NSnips[io].Width_mm);
                                while (h2 != -1)
                                {
                                    DetaltoList(o, h2, io, true);
                                    h2 = FindSameLengthPart(o, o.NSnips[io].Length_mm, o.NSnips[io].Width_mm);
                                }
                                break;
                            case 4:
                                DetaltoList(o, id * -1 - 2, io, false);
                                int h23 = FindSameWidthPart(o, o.NSnips[io].Length_mm, o.NSnips[io].Width_mm);
                                while (h23 != -1)
                                {
                                    DetaltoList(o, h23, io, false);
                                    h23 = FindSameWidthPart(o, o.NSnips[io].Length_mm, o.NSnips[io].Width_mm);
                                }
                                break;
                        }
                        break;
                    
                        
                }


            }


        }
        return o;
    }
    //Функция оптимизации
    static Order Optimum2(Order o)
    {
        PartsCount = GetPartsCount(o);
        SetMinimals(o);
        if (o.Snips.Count > 0) o = SnipsCut(o);
        int io;
        int id, vol;
        int count = 0;
        while (o.PartsPlased < PartsCount)
        {
            count++;
            io = Find_Small_Snip_OLD(o);
            //****************Not find***************
            if (io == -1)
            {
                // Reached when no free area takes any part, so a new sheet is added and the
                // minimal sizes are refreshed.
                Debug.Log(">>OPT ADD>>  ListParts Count = " + PartsCount + " Parts Plased = " + o.PartsPlased + "  Sheet Count " + o.SheetCount);
                AddListOLD(o); //Новый лоскут
                SetMinimals(o);
            }//***************Find**********************
            else
            {
                // Returns a plain index. The orientation comes from GetBestWay2 through the case
                // it chooses.
                id = FindPart(o, io);
                //После первого размещения продолжаем карту меняя дорожки					
                vol = GetBestWay2(o, io, id);


                switch (vol)
                {
                    case 1: //Разместить деталь используя по ходу как можно больше деталей
                        DetaltoList(o, id, io, true);
                        int b = FindSameLengthPart(o, o.NSnips[io].Length_mm, o.NSnips[io].Width_mm);
                        while (b != -1)
                        {
                            DetaltoList(o, b, io, true);
                            b = FindSameLengthPart(o, o.NSnips[io].Length_mm, o.NSnips[io].Width_mm);
                        }
                        break;
                    case 2: //Разместить деталь используя по ходу как можно больше деталей
                        DetaltoList(o, id, io, false);
                        int b2 = FindSameWidthPart(o, o.NSnips[io].Length_mm, o.NSnips[io].Width_mm);
                        while (b2 != -1)
                        {
                            DetaltoList(o, b2, io, false);
                            b2 = FindSameWidthPart(o, o.NSnips[io].Length_mm, o.NSnips[io].Width_mm);
                        }
                        break;
                    case 3: //Скинули в поворотку + доложили пока можно.
                        // id * -1 - 2 encodes the same part as turned: part 3 becomes -5, and
                        // DetaltoList decodes it back.
                        DetaltoList(o, id * -1 - 2, io, true);
                        int b3 = FindSameLengthPart(o, o.NSnips[io].Length_mm, o.NSnips[io].Width_mm);
                        while (b3 != -1)
                        {
                            DetaltoList(o, b3, io, true);
                            b3 = FindSameLengthPart(o, o.NSnips[io].Length_mm, o.NSnips[io].Width_mm);
                        }
                        break;
                    case 4: //Скинули в нормалку + доложили пока можно.
                        DetaltoList(o, id * -1 - 2, io, false);
                        int b4 = FindSameWidthPart(o, o.NSnips[io].Length_mm, o.NSnips[io].Width_mm);
                        while (b4 != -1)
                        {
                            DetaltoList(o, b4, io, false);
                            b4 = FindSameWidthPart(o, o.NSnips[io].Length_mm, o.NSnips[io].Width_mm);
                        }
                        break;
                }
            }




        }


        return o;
    }
    //Поиск лучшей детали
    static int FindPart(Order o, int io)
    {
        int rezult = -1;
        int L = o.NSnips[io].Length_mm;
        int W = o.NSnips[io].Width_mm;
        List<Part> P = o.Parts;
        long max = 0;
        int f = 0;
        for (int i = 0; i < o.Parts.Count; i++)
        {
            if (P[i].nPlased < P[i].Amount)
            {
                if ((L >= P[i].Length_mm) && (W >= P[i].Width_mm))
                {
                    if ((P[i].Length_mm > f) || (P[i].Length_mm == f && max < P[i].Sq))
                    {
                        max = P[i].Sq;
                        f = P[i].Length_mm;
                        rezult = i;
                    }
                    // Testing the width after the length moves f to the part's longer side, so
                    // each part is ranked by max(Length, Width).
                    if ((P[i].Width_mm > f) || (P[i].Width_mm == f && max < P[i].Sq))
                    {
                        max = P[i].Sq;
                        f = P[i].Width_mm;
                        rezult = i;
                    }
                }
                if ((P[i].Turn) && (L >= P[i].Width_mm) && (W >= P[i].Length_mm))
                {
                    if ((P[i].Width_mm > f) || (P[i].Width_mm == f && max < P[i].Sq))
                    {
                        max = P[i].Sq;
                        f = P[i].Width_mm;
                        rezult = i;
                    }
                    if ((P[i].Length_mm > f) || (P[i].Length_mm == f && max < P[i].Sq))
                    {
                        max = P[i].Sq;
                        f = P[i].Length_mm;
                        rezult = i;
                    }
                }
            }
        }
        return rezult;
    }
    //------------------------------------	
    static int GetBestWay2(Order o, int io, int id)
    {
        int rez;
        int LS = o.NSnips[io].Length_mm;
        int WS = o.NSnips[io].Width_mm;
        int LD = o.Parts[id].Length_mm;
        int WD = o.Parts[id].Width_mm;
        o.Parts[id].nPlased++;
        if (o.Parts[id].Turn)
        {
            float s1, s2;
            // Both orientations fit, so the one with the larger fill ratio wins. Search2's sign
            // says which cut direction scored higher (positive for the first) and is removed
            // before the comparison. A tie within 0.0001 goes to the turned placement.
            if ((LD <= LS) && (WD <= WS) && (LD <= WS) && (WD <= LS))
            {
                s1 = Search2(o, io, LD, WD); s2 = Search2(o, io, WD, LD);
                bool flag1 = false;
                bool flag2 = false;
                if (s1 > 0.0001f) flag1 = false; else { flag1 = true; s1 = s1 * -1; }
                if (s2 > 0.0001f) flag2 = false; else { flag2 = true; s2 = s2 * -1; }
                if (s1 - s2 >= 0.0001f) //1 - поворотка
                {
                    if (!flag1) rez = 1; else rez = 2;
                }//2 - нормалка
                else
                {
                    if (!flag2) rez = 3; else rez = 4;
                }
            }
            else if (LD <= WS && WD <= LS)
            {
                s2 = Search2(o, io, WD, LD);
                if (s2 >= 0.0001f) rez = 3; else rez = 4;
            }
            else
            {
                s1 = Search2(o, io, LD, WD);
                if (s1 >= 0.0001f) rez = 1; else rez = 2;
            }
        }
        else
        {
            float s1 = Search2(o, io, LD, WD);
            if (s1 >= 0.0001f) rez = 1; else rez = 2;
        }
        o.Parts[id].nPlased--;
        return rez;
    }
    //------------------------------------	
    static float Search2(Order o, int io, int LD, int WD)
    {
        int blade = o.parameters.Blade; //Толщина пропила
        int LS = o.NSnips[io].Length_mm;
        int WS = o.NSnips[io].Width_mm;
        int SS = o.NSnips[io].Length_mm * o.NSnips[io].Width_mm;
        bool flag = true;
        List<Snip> S = new List<Snip>();
        Snip S1 = new Snip();
        Snip S2 = new Snip();
        // Run 1 mirrors DetaltoList with dir true. The strip is LD long across the whole width WS,
        // giving area P1. P2 collects placed part area, starting with this part's own.
        long P1 = (long)LD * (long)WS;
        long P2 = (long)LD * (long)WD;
        //Выкраивание первой полоски S1		
        if (LD == LS)
        {
            S1.Length_mm = LD;
            S1.Width_mm = WS - WD - blade;
            // Sides are clamped at zero when the kerf leaves nothing, so the later searches simply
            // find no room.
            if (S1.Width_mm < 0) S1.Width_mm = 0;
        }
        else if (WD == WS)
        {
            S1.Length_mm = LS - LD - blade;
            if (S1.Length_mm < 0) S1.Length_mm = 0;
            S1.Width_mm = WS;
        }
        else
        {
            S1.Length_mm = LD;
            S1.Width_mm = WS - WD - blade;
            if (S1.Width_mm < 0) S1.Width_mm = 0;
        }
        // Example: area 1000 x 500, part 300 x 200, blade 4, so the strip beside the part is 300 x
        // 296. A part 300 x 250 has the same length and fits, leaving 296 - 250 - 4 = 42 and
        // raising P2 to 60000 + 75000. That gives k1 = 135000 / 150000 = 0.9.
        int io1 = FindSameLengthPart(o, S1.Length_mm, S1.Width_mm);
        while (io1 != -1)
        {
            // Turned matches come back as -index-2, and for them Length_mm lies across the strip.
            if (io1 < -1)
            {
                io1 = io1 * -1 - 2;
                o.Parts[io1].i1++;
                S1.Width_mm = S1.Width_mm - o.Parts[io1].Length_mm - blade;
                P2 = P2 + o.Parts[io1].Sq;
                if (S1.Width_mm < 0) S1.Width_mm = 0;
            }
            else if (io1 >= 0)
            {
                o.Parts[io1].i1++;
                S1.Width_mm = S1.Width_mm - o.Parts[io1].Width_mm - blade;
                P2 = P2 + o.Parts[io1].Sq;
                if (S1.Width_mm < 0) S1.Width_mm = 0;
            }
            io1 = FindSameLengthPart(o, S1.Length_mm, S1.Width_mm);
        }
        S.Add(S1);
        int L, W, ii, jj, vol;
        while (flag)
        {
            // Fills the rest piece by piece: first the smallest usable piece, then the part
            // FindPartSearch picks for it. Each pass uses up one simulated instance through i1, so
            // the loop ends once no instance left fits any piece.
            vol = FindSnipSearch(o, S);
            if (vol >= 0)
            {
                jj = FindPartSearch(o, S, vol);
                if (jj >= 0)
                {
                    L = o.Parts[jj].Length_mm;
                    W = o.Parts[jj].Width_mm;
                    // Counts the simulated use so the same instance is not offered twice.
                    o.Parts[jj].i1 = o.Parts[jj].i1 + 1;
                    P2 = P2 + o.Parts[jj].Sq;
                }
                else
                {
                    jj = jj * -1 - 2;
                    L = o.Parts[jj].Width_mm;
                    W = o.Parts[jj].Length_mm;
                    o.Parts[jj].i1 = o.Parts[jj].i1 + 1;
                    P2 = P2 + o.Parts[jj].Sq;
                }
                ii = S[vol].Length_mm;
                // jj is reused here for the piece's width, since the part index is no longer
                // needed.
                jj = S[vol].Width_mm;
                if (L == ii)
                {
                    S[vol].Length_mm = ii;
                    S[vol].Width_mm = jj - W - blade;
                    if (S[vol].Width_mm < 0) S[vol].Width_mm = 0;
                }
                else if (W == jj)
                {
                    S[vol].Length_mm = ii - L - blade;
                    if (S[vol].Length_mm < 0) S[vol].Length_mm = 0;
                    S[vol].Width_mm = jj;
                }
                else
                {
                    S[vol].Length_mm = L;
                    S[vol].Width_mm = jj - W - blade;
                    if (S[vol].Width_mm < 0) S[vol].Width_mm = 0;
                    S2 = new Snip();
                    S2.Length_mm = ii - L - blade;
                    if (S2.Length_mm < 0) S2.Length_mm = 0;
                    S2.Width_mm = jj;
                    S.Add(S2);
                }
            }
            else
            {
                flag = false;
            }
        }
        // Run 1's simulated use must be undone before run 2, since FindSameWidthPart and
        // FindPartSearch count i1 as already taken.
        S.Clear();
        clearI(o);
        S1 = new Snip();
        S2 = new Snip();
        LS = o.NSnips[io].Length_mm;
        WS = o.NSnips[io].Width_mm;
        // Run 2 mirrors DetaltoList with dir false. The strip is WD wide along the whole length
        // LS, giving area P3, and the remainder beside the part runs along the length.
        long P3 = (long)WD * (long)LS;
        long P4 = (long)LD * (long)WD;
        //Выкраивание первой полоски S1		
        if (LD == LS)
        {
            S1.Length_mm = LS;
            S1.Width_mm = WS - WD - blade;
            if (S1.Width_mm < 0) S1.Width_mm = 0;
        }
        else if (WD == WS)
        {
            S1.Length_mm = LS - LD - blade;
            if (S1.Length_mm < 0) S1.Length_mm = 0;
            S1.Width_mm = WS;
        }
        else
        {
            S1.Length_mm = LS - LD - blade;
            if (S1.Length_mm < 0) S1.Length_mm = 0;
            S1.Width_mm = WD;
        }
        // Fills that remainder with parts of the strip's width, each shortening it by its length
        // along the strip plus the kerf.
        int io2 = FindSameWidthPart(o, S1.Length_mm, S1.Width_mm);
        while (io2 != -1)
        {
            if (io2 < -1)
            {
                io2 = io2 * -1 - 2;
                o.Parts[io2].i1++;
                S1.Length_mm = S1.Length_mm - o.Parts[io2].Width_mm - blade;
                if (S1.Length_mm < 0) S1.Length_mm = 0;
                P4 = P4 + o.Parts[io2].Sq;
            }
            else
            {
                o.Parts[io2].i1++;
                S1.Length_mm = S1.Length_mm - o.Parts[io2].Length_mm - blade;
                if (S1.Length_mm < 0) S1.Length_mm = 0;
                P4 = P4 + o.Parts[io2].Sq;
            }
            io2 = FindSameWidthPart(o, S1.Length_mm, S1.Width_mm);
        }
        S.Add(S1);
        flag = true;
        while (flag)
        {
            vol = FindSnipSearch(o, S);
            if (vol >= 0)
            {
                jj = FindPartSearch(o, S, vol);
                if (jj >= 0)
                {
                    L = o.Parts[jj].Length_mm;
                    W = o.Parts[jj].Width_mm;
                    o.Parts[jj].i1 = o.Parts[jj].i1 + 1;
                    P4 = P4 + o.Parts[jj].Sq;
                }
                else
                {
                    jj = jj * (-1) - 2;
                    L = o.Parts[jj].Width_mm;
                    W = o.Parts[jj].Length_mm;
                    o.Parts[jj].i1 = o.Parts[jj].i1 + 1;
                    P4 = P4 + o.Parts[jj].Sq;
                }
                ii = S[vol].Length_mm;
                jj = S[vol].Width_mm;
                if (L == ii)
                {
                    S[vol].Length_mm = ii;
                    S[vol].Width_mm = jj - W - blade;
                    if (S[vol].Width_mm < 0) S[vol].Width_mm = 0;
                }
                else if (W == jj)
                {
                    S[vol].Length_mm = ii - L - blade;
                    if (S[vol].Length_mm < 0) S[vol].Length_mm = 0;
                    S[vol].Width_mm = jj;
                }
                else
                {
                    S[vol].Length_mm = ii - L - blade;
                    if (S[vol].Length_mm < 0) S[vol].Length_mm = 0;
                    S[vol].Width_mm = W;

                    S2 = new Snip();
                    S2.Length_mm = ii;
                    S2.Width_mm = jj - W - blade;
                    if (S2.Width_mm < 0) S2.Width_mm = 0;
                    S.Add(S2);
                }
            }
            else flag = false;
        }
        // i1 is back to zero for every part on return. The real placements depend on this when
        // they call FindSameLengthPart and FindSameWidthPart.
        S.Clear();
        clearI(o);

        // Both ratios are packed area over strip area. 0.9 against 0.8 returns 0.9; 0.8 against
        // 0.9 returns -0.9.
        float k1 = (float)P2 / (float)P1;
        float k2 = (float)P4 / (float)P3;
        if (k1 - k2 >= 0.0001f) return k1; else return k2 * (-1);
    }
    //---------------------------------
    static int FindSnipSearch(Order o, List<Snip> S)
    {
        int rezult = -1;
        int maxsq = o.parameters.ListLength_mm * o.parameters.ListWidth_mm;
        for (int i = 0; i < S.Count; i++)
        {
            if (!S[i].full)
            {
                if ((S[i].Length_mm >= o.MinLength) && (S[i].Width_mm >= o.MinWidth)) //Проверка длины сначала, может не иметь смысла
                {
                    if (S[i].Length_mm * S[i].Width_mm <= maxsq)
                    {
                        if (FindPartSearch(o, S, i) != -1)
                        {
                            maxsq = S[i].Length_mm * S[i].Width_mm;
                            rezult = i;
                        }
                    }
                }
                else S[i].full = true;
            }
        }
        return rezult;
    }
    //---------------------------------
    static int FindPartSearch(Order o, List<Snip> S, int io)
    {
        int rezult = -1;
        int L = S[io].Length_mm;
        int W = S[io].Width_mm;
        int ml = 0;
        int maxsq = 0;
        for (int i = 0; i < o.Parts.Count; i++)
        {
            if (o.Parts[i].nPlased + o.Parts[i].i1 < o.Parts[i].Amount)
            {
                if ((L >= o.Parts[i].Length_mm) && (W >= o.Parts[i].Width_mm))
                {
                    if ((o.Parts[i].Length_mm >= ml) && (maxsq < (o.Parts[i].Length_mm * o.Parts[i].Width_mm)))
                    {
                        maxsq = o.Parts[i].Length_mm * o.Parts[i].Width_mm;
                        ml = o.Parts[i].Length_mm;
                        rezult = i;
                    }
                    if ((o.Parts[i].Width_mm >= ml) && (maxsq < (o.Parts[i].Length_mm * o.Parts[i].Width_mm)))
                    {
                        maxsq = o.Parts[i].Length_mm * o.Parts[i].Width_mm;
                        ml = o.Parts[i].Width_mm;
                        rezult = i;
                    }
                }
                if ((o.Parts[i].Turn) && (L >= o.Parts[i].Width_mm) && (W >= o.Parts[i].Length_mm))
                {
                    if ((o.Parts[i].Width_mm >= ml) && (maxsq < (o.Parts[i].Length_mm * o.Parts[i].Width_mm)))
                    {
                        maxsq = o.Parts[i].Length_mm * o.Parts[i].Width_mm;
                        ml = o.Parts[i].Width_mm;
                        rezult = i * -1 - 2;
                    }
                    if ((o.Parts[i].Length_mm >= ml) && (maxsq < (o.Parts[i].Length_mm * o.Parts[i].Width_mm)))
                    {
                        maxsq = o.Parts[i].Length_mm * o.Parts[i].Width_mm;
                        ml = o.Parts[i].Length_mm;
                        rezult = i * -1 - 2;
                    }
                }
            }
        }
        return rezult;
    }
    //---------------------------------	
    static int FindSameLengthPart(Order o, int L, int W)
    {
        int rezult = -1;
        long maxsq = 0;
        for (int i = 0; i < o.Parts.Count; i++)
        {
            if (o.Parts[i].nPlased + o.Parts[i].i1 < o.Parts[i].Amount)
            {
                if ((o.Parts[i].Length_mm == L) && (o.Parts[i].Width_mm < W))
                {
                    if (o.Parts[i].Sq > maxsq)
                    {
                        maxsq = o.Parts[i].Sq;
                        rezult = i;
                    }
                }
                if ((o.Parts[i].Turn) && (o.Parts[i].Width_mm == L) && (o.Parts[i].Length_mm < W))
                {
                    if (o.Parts[i].Sq > maxsq)
                    {
                        maxsq = o.Parts[i].Sq;
                        rezult = i * -1 - 2;
                    }
                }
            }
        }
        return rezult;
    }
    //---------------------------------	
    static int FindSameWidthPart(Order o, int L, int W)
    {
        int rezult = -1;
        int maxsq = 0;
        for (int i = 0; i < o.Parts.Count; i++)
        {
            if (o.Parts[i].nPlased + o.Parts[i].i1 < o.Parts[i].Amount)
            {
                if ((o.Parts[i].Width_mm == W) && (o.Parts[i].Length_mm <= L))
                {
                    if ((o.Parts[i].Length_mm * o.Parts[i].Width_mm) > maxsq)
                    {
                        maxsq = o.Parts[i].Length_mm * o.Parts[i].Width_mm;
                        rezult = i;
                    }
                }
                if ((o.Parts[i].Turn) && (o.Parts[i].Length_mm == W) && (o.Parts[i].Width_mm <= L))
                {
                    if ((o.Parts[i].Length_mm * o.Parts[i].Width_mm) > maxsq)
                    {
                        maxsq = o.Parts[i].Length_mm * o.Parts[i].Width_mm;
                        rezult = i * -1 - 2;
                    }
                }
            }
        }
        return rezult;
    }

    //Сброс временных индексов, используемых при раскладке
    static void clearI(Order o)
    {
        for (int i = 0; i < o.Parts.Count; i++)
        {
            o.Parts[i].i1 = 0;
        }
    }
    //Получить длину и ширину самой длинной и широкой детали
    public static Vector2 GetMaxLengthAndWidth(Order o)
    {
        Vector2 rezult = new Vector2(o.parameters.ListLength_mm, o.parameters.ListWidth_mm);
        for (int i = 0; i < o.Snips.Count; i++)
        {
            if (o.Snips[i].Length_mm > rezult.x) rezult.x = o.Snips[i].Length_mm;
            if (o.Snips[i].Width_mm > rezult.y) rezult.y = o.Snips[i].Width_mm;
        }
        return rezult;
    }

    /// <summary>
    /// Returns the unplaced part of largest area that fits lo x wo as is, or turned when allowed,
    /// or -1.
    /// </summary>
    static int _GetMaxSqPart(Order o, int lo, int wo) //Функция понадобится при формировании списка новых покупных заготовок
    {
        int rezult = -1;
        long max_sq = 0;
        for (int i = 0; i < o.Parts.Count; i++)
        {
            if (o.Parts[i].nPlased < o.Parts[i].Amount)
            {
                if ((((lo >= o.Parts[i].Length_mm) && (wo >= o.Parts[i].Width_mm)) && (max_sq < o.Parts[i].Sq))
                || ((o.Parts[i].Turn) && (wo >= o.Parts[i].Length_mm) && (lo >= o.Parts[i].Width_mm) && (max_sq < o.Parts[i].Sq)))
                {
                    max_sq = o.Parts[i].Sq;
                    rezult = i;
                }
            }
        }
        return rezult;
    }

    /// <summary>
    /// Same search with up to three part indices skipped. Pass -1 for unused slots, since it
    /// matches no index.
    /// </summary>
    static int GetMaxSqPartExept(Order o, int ExID1, int ExID2, int ExID3, int lo, int wo)
    {
        int rezult = -1;
        long max_sq = 0;
        for (int i = 0; i < o.Parts.Count; i++)
        {
            if ((ExID1 != i) && (ExID2 != i) && (ExID3 != i))
            {
                if (o.Parts[i].nPlased < o.Parts[i].Amount)
                {
                    if ((((lo >= o.Parts[i].Length_mm) && (wo >= o.Parts[i].Width_mm)) && (max_sq < o.Parts[i].Sq))
                    || ((o.Parts[i].Turn) && (wo >= o.Parts[i].Length_mm) && (lo >= o.Parts[i].Width_mm) && (max_sq < o.Parts[i].Sq)))
                    {
                        max_sq = o.Parts[i].Sq;
                        rezult = i;
                    }
                }
            }
        }
        return rezult;
    }

    /// <summary>
    /// Opens the next copy of a stock offcut as a free area. Among offcuts with copies left in
    /// which some unplaced part fits, the one with the smallest area is used. The new area's list
    /// is -index-2 (offcut 2 gives -4) and its nlist is the copy number nCutted + 1; the drawing
    /// code matches parts to copies by these two values. Returns the new area's index or -1.
    /// </summary>
    static int CreateNSnipFromSnips(Order o)
    {
        int rezult = -1;
        int ix = -1;
        long min_sq = MaxSnipSq;
        for (int i = 0; i < o.Snips.Count; i++)
        {
            if (o.Snips[i].nCutted < o.Snips[i].Amount)
            {
                // >= lets a later offcut of equal area replace an earlier one. The fit is tested
                // on the size left once an offcut marked offcut is trimmed.
                int trim = o.Snips[i].offcut ? o.parameters.Padding * 2 : 0;
                // The ranking uses the offcut's untrimmed Sq, while the fit test uses the trimmed
                // size.
                if ((min_sq >= o.Snips[i].Sq) && (SimpleFindPart_OLD(o, o.Snips[i].Length_mm - trim, o.Snips[i].Width_mm - trim)))
                {
                    min_sq = o.Snips[i].Sq;
                    ix = i;
                }
            }
        }

        if (ix >= 0)
        {
            int l, w, x, y;
            // A flagged offcut is inset by the padding on all sides, like a sheet. An unflagged
            // one is used edge to edge from (0, 0).
            if (o.Snips[ix].offcut)
            {
                l = o.Snips[ix].Length_mm - o.parameters.Padding * 2;
                w = o.Snips[ix].Width_mm - o.parameters.Padding * 2;
                x = o.parameters.Padding;
                y = o.parameters.Padding;
            }
            else
            {
                l = o.Snips[ix].Length_mm;
                w = o.Snips[ix].Width_mm;
                x = 0;
                y = 0;
            }
            rezult = CreateNew_NSnip(o, ix * -1 - 2, o.Snips[ix].nCutted + 1, x, y, l, w);
        }
        // Counts only an offcut that really produced a free area; a size reduced to zero by
        // padding returns -1 and is not counted, in nCutted or UsedSnipsCount.
        if (rezult != -1) { o.Snips[ix].nCutted++; o.UsedSnipsCount++; }
        return rezult;
    }
    //-----------------
    public static int GetPartsCount(Order o)
    {
        int rezult = 0;
        for (int i = 0; i < o.Parts.Count; i++)
        {
            rezult = rezult + o.Parts[i].Amount;
        }
        return rezult;
    }

    /// <summary>
    /// Copies of stock offcuts opened so far, summed from nCutted.
    /// </summary>
    public static int GetUsedSnipsCount(Order o)
    {
        int rezult = 0;
        for (int i = 0; i < o.Snips.Count; i++)
        {
            rezult = rezult + o.Snips[i].nCutted;
        }
        return rezult;
    }

    /// <summary>
    /// Total area of all ordered instances in mm², Amount times Sq for each part.
    /// </summary>
    public static long GetPartsSq(Order o)
    {
        long rezult = 0;
        for (int i = 0; i < o.Parts.Count; i++)
        {
            rezult = rezult + o.Parts[i].Amount * o.Parts[i].Sq;
        }
        return rezult;
    }

    /// <summary>
    /// Copies of stock offcuts available, summed from Amount.
    /// </summary>
    public static int GetSnipsCount(Order o)
    {
        int rezult = 0;
        for (int i = 0; i < o.Snips.Count; i++)
        {
            rezult = rezult + o.Snips[i].Amount;
        }
        return rezult;
    }

    /// <summary>
    /// Instances placed, summed from each part's nPlased rather than read from PartsPlased.
    /// </summary>
    public static int GetPartsPlased(Order o)
    {
        int rezult = 0;
        for (int i = 0; i < o.Parts.Count; i++)
        {
            rezult = rezult + o.Parts[i].nPlased;
        }
        return rezult;
    }

    /// <summary>
    /// Highest sheet number among placed instances, or 0 if there are none. Offcut placements have
    /// negative list values and never raise it. Only the first nPlased Coords entries are read,
    /// since DetaltoList fills them in order.
    /// </summary>
    public static int GetSheetsCount(Order o)
    {
        int rezult = 0;
        for (int i = 0; i < o.Parts.Count; i++)
        {
            for (int k = 0; k < o.Parts[i].nPlased; k++)
            {
                if (rezult < o.Parts[i].Coords[k].list) rezult = o.Parts[i].Coords[k].list;
            }
        }
        return rezult;
    }

    /// <summary>
    /// Largest single area among the sheet and each stock offcut, in mm².
    /// </summary>
    public static long GetMaxSquareOfSnips(Order o)
    {
        long max_sq = o.parameters.ListLength_mm * o.parameters.ListWidth_mm;
        for (int i = 0; i < o.Snips.Count; i++)
        {
            if (max_sq < (o.Snips[i].Length_mm * o.Snips[i].Width_mm)) max_sq = o.Snips[i].Length_mm * o.Snips[i].Width_mm;
        }
        return max_sq;
    }

    /// <summary>
    /// Sum of the free areas above 20000 mm², so a 200 x 100 leftover is left out. GetResultsOrder
    /// uses 50000 for its own total.
    /// </summary>
    public static long GetNSnipsSq(Order o)
    {
        long rezult = 0;
        for (int i = 0; i < o.NSnips.Count; i++)
        {
            if (o.NSnips[i].Sq > 20000) rezult = rezult + o.NSnips[i].Sq;
        }
        return rezult;
    }

    /// <summary>
    /// Appends a free area at (X, Y) on sheet or offcut list, copy nlist, and returns its index. A
    /// side of zero or less adds nothing and returns -1; this is how cuts that leave no material
    /// are dropped.
    /// </summary>
    public static int CreateNew_NSnip(Order o, int list, int nlist, int X, int Y, int length, int width)
    {
        int rezult = -1;
        if ((length > 0) && (width > 0))
        {
            Snip S = new Snip();
            S.Length_mm = length;
            S.Width_mm = width;
            S.Sq = length * width;
            S.X = X;
            S.Y = Y;
            S.onList = true;
            S.list = list;
            S.nlist = nlist;
            o.NSnips.Add(S);
            rezult = o.NSnips.Count - 1;
        }
        return rezult;
    }
    //-----------------------------------------
    static long GetSqParts(Order o)
    {
        long rezult = 0;
        for (int i = 0; i < o.Parts.Count; i++)
        {
            rezult = rezult + o.Parts[i].Sq * o.Parts[i].Amount;
        }
        return rezult;
    }

    /// <summary>
    /// Tells whether part id, given plain or as -index-2, fits some other free area that is not
    /// full, or an offcut with copies left (inset by twice the padding when flagged). id must not
    /// be -1, which the decoding leaves unchanged. Free areas are tried before offcuts, and the
    /// first fit ends the search.
    /// </summary>
    static bool CheckSnipForPart(Order o, int id, int io)
    {
        int padding = o.parameters.Padding;
        bool rezult = false;
        if ((id < 0) && (id != -1)) id = id * -1 - 2;
        for (int i = 0; i < o.NSnips.Count; i++)
        {
            if ((!o.NSnips[i].full) && (i != io))
            {
                if (((o.Parts[id].Length_mm <= o.NSnips[i].Length_mm) && (o.Parts[id].Width_mm <= o.NSnips[i].Width_mm))
                || ((o.Parts[id].Turn) && (o.Parts[id].Width_mm <= o.NSnips[i].Length_mm) && (o.Parts[id].Length_mm <= o.NSnips[i].Width_mm)))
                {
                    rezult = true;
                    i = o.NSnips.Count;
                }
            }
        }
        if (rezult == false)
        {
            for (int i = 0; i < o.Snips.Count; i++)
            {
                if (o.Snips[i].nCutted < o.Snips[i].Amount)
                {
                    if (o.Snips[i].offcut)
                    {
                        if (((o.Parts[id].Length_mm <= o.Snips[i].Length_mm - 2 * padding) && (o.Parts[id].Width_mm <= o.Snips[i].Width_mm - 2 * padding))
                        || ((o.Parts[id].Turn) && (o.Parts[id].Width_mm <= o.Snips[i].Length_mm - 2 * padding) && (o.Parts[id].Length_mm <= o.Snips[i].Width_mm - 2 * padding)))
                        {
                            rezult = true;
                            i = o.Snips.Count;
                        }
                    }
                    else
                    {
                        if (((o.Parts[id].Length_mm <= o.Snips[i].Length_mm) && (o.Parts[id].Width_mm <= o.Snips[i].Width_mm))
                        || ((o.Parts[id].Turn) && (o.Parts[id].Width_mm <= o.Snips[i].Length_mm) && (o.Parts[id].Length_mm <= o.Snips[i].Width_mm)))
                        {
                            rezult = true;
                            i = o.Snips.Count;
                        }
                    }
                }
            }
        }
        return rezult;
    }

    /// <summary>
    /// Variant of FindLongPart_OLD for an LO x WO size. With rez true it ranks by reach along the
    /// length, with false by reach across the width, and ties go to the larger area. Each ExID
    /// equal to a part index counts as one more instance taken, so passing the same index twice
    /// reserves two.
    /// </summary>
    static int FindPart_forSize(Order o, int LO, int WO, bool rez,
        int ExID1, int ExID2, int ExID3, int ExID4)// длинная сторона - тру, короткая сторона - фолз
    {
        int rezult = -1;
        int max = 0;
        int j = 0;
        long s, ff = 0;
        List<Part> P = o.Parts;

        if (rez)
        {
            for (int i = 0; i < P.Count; i++)
            {
                j = 0;
                if ((i == ExID1) || (i == ExID2) || (i == ExID3) || (i == ExID4))
                {
                    if (i == ExID1) j++;
                    if (i == ExID2) j++;
                    if (i == ExID3) j++;
                    if (i == ExID4) j++;
                }
                if (P[i].nPlased + j < P[i].Amount)
                {
                    if ((LO >= P[i].Length_mm) && (WO >= P[i].Width_mm))
                    {
                        if (P[i].Length_mm > max) 
                        { 
                            ff=P[i].Length_mm*P[i].Width_mm;
                            max = P[i].Length_mm; 
                            rezult = i; 
                        }
                        else if (P[i].Length_mm == max) 
                        {
                            s = P[i].Length_mm * P[i].Width_mm;
                            if (ff < s)
                            {
                                ff = s;
                                max = P[i].Length_mm;
                                rezult = i;
                            }
                        }
                    }
                    else if ((P[i].Turn) && (LO >= P[i].Width_mm) && (WO >= P[i].Length_mm))
                    {
                        if (P[i].Width_mm > max)
                        {
                            ff = P[i].Length_mm * P[i].Width_mm;
                            max = P[i].Width_mm; 
                            rezult = i * -1 - 2;
                        }
                        else if (P[i].Width_mm == max)
                        {
                            s = P[i].Length_mm * P[i].Width_mm;
                            if (ff < s)
                            {
                                ff = s;
                                max = P[i].Width_mm;
                                rezult = i * -1 - 2;
                            }
                        }
                    }
                }
            }
        }
        else //максимальная ширина
        {
            for (int i = 0; i < P.Count; i++)
            {
                j = 0;
                if ((i == ExID1) || (i == ExID2) || (i == ExID3) || (i == ExID4))
                {
                    if (i == ExID1) j++;
                    if (i == ExID2) j++;
                    if (i == ExID3) j++;
                    if (i == ExID4) j++;
                }
                if (P[i].nPlased + j < P[i].Amount)
                {
                    if ((LO >= P[i].Length_mm) && (WO >= P[i].Width_mm))
                    {
                        if (P[i].Width_mm > max)
                        {
                            ff = P[i].Length_mm * P[i].Width_mm;
                            max = P[i].Width_mm; 
                            rezult = i;
                        }
                        else if (P[i].Width_mm == max)
                        {
                            s = P[i].Length_mm * P[i].Width_mm;
                            if (ff<s)
                            {
                                ff = s;
                                max = P[i].Width_mm;
                                rezult = i;
                            }
                        }
                    }
                    else if ((LO >= P[i].Width_mm) && (WO >= P[i].Length_mm))
                    {
                        if (P[i].Length_mm > max)
                        {
                            ff = P[i].Length_mm * P[i].Width_mm;
                            max = P[i].Length_mm; 
                            rezult = i * -1 - 2;
                        }
                        else if (P[i].Length_mm == max)
                        {
                            s = P[i].Length_mm * P[i].Width_mm;
                            if (ff < s)
                            {
                                ff = s;
                                max = P[i].Length_mm;
                                rezult = i * -1 - 2;
                            }
                        }
                    }
                }
            }
        }
        return rezult;
    }

    //Create PDF files
    public static bool Export_to_PDF(string path, string filename, bool TwoOnPage, bool OrderInfo,
        bool PartsTable, bool Edging_in_Table, bool CuttingDiagram, bool Edging_on_Diagrams,
        string[] L, Order o, string fontfile)
    {
        bool rezult = true;
        PageNumber = 0;
        try
        {
            // FileMode.Create creates the file or overwrites an existing one.
            PDFjet.NET.PDF pdf = new PDFjet.NET.PDF(new BufferedStream(new FileStream(Path.Combine(path, filename), FileMode.Create)));
            // Courier stays the font when the custom one cannot be loaded, since any error while
            // loading is swallowed by the empty catch.
            Font font = new Font(pdf, CoreFont.COURIER);
            try
            {
                // With no file at fontfile, a scene object found by name supplies a path through
                // GlobalParameters.SetFont.
                if (!File.Exists(fontfile)) fontfile = GameObject.Find("GI").GetComponent<GlobalParameters>().SetFont();
                FileStream MyFileStream = new FileStream(fontfile, FileMode.Open, FileAccess.Read);
                try { font = new Font(pdf, MyFileStream, true); }
                finally { MyFileStream.Close(); }
            }
            catch { }; //Иначе берем COURIER
            // The font object is shared by every drawing call. Each call sets its own size before
            // drawing or measuring, and that size stays set for the next caller.
            font.SetSize(10f);
            if (OrderInfo)
            {
                PDFjet.NET.Page p1 = new PDFjet.NET.Page(pdf, PDFjet.NET.A4.PORTRAIT);
                PageNumber++;
                // PageNumber was reset above, so numbering starts at 1 on this page.
                DrawText(p1, font, 10f, string.Empty + PageNumber, 570, 820, 2);
                TitleTwoList(L, o, font, p1);
                Cut_Table(L, o, font, p1);
                // The offcut table starts at y 400, below the statistics block that Cut_Table
                // draws.
                float SnipsStart = 400;
                if (o.UsedSnipsCount > 0) Snips_Table(L, o, font, p1,SnipsStart, pdf);
            }
            if (o.Parts.Count > 0)
            {
                if (PartsTable) Parts_Table(L, o, font, pdf, Edging_in_Table);
                if (CuttingDiagram) Draw_Maps(L, o, font, pdf, Edging_on_Diagrams);
            }
            // pdf.Close finishes the document. An exception before this point skips it and the
            // method returns false.
            pdf.Close();
        }
        catch (Exception e1) { rezult = false; }
        return rezult;
    }

    /// <summary>
    /// Draws the stock-offcut pages first, then one page per sheet from 1 to SheetCount. Each sheet
    /// page shows the sheet, every part instance whose list equals the sheet number, a legend of
    /// those parts, and the sheet's remaining free areas hatched. Sizes are scaled from millimetres
    /// to points by K, and positions are measured from the corner set by parameters.StartPoint.
    /// </summary>
    static void Draw_Maps(string[] L, Order o, Font f, PDFjet.NET.PDF pdf, bool Edging)
    {
        //Делаем раскладку на PDF
        PDFjet.NET.Page page;

        bool flag_slots = false; //Отображать ли слоты

        // Example for a 2800 x 2070 sheet: 590 / 2800 = 0.2107 and 450 / 2070 = 0.2174, so K =
        // 0.2107 and the sheet is drawn 436.2 pt across and 590 pt tall.
        float K = Get_PDF_K(o.parameters.ListLength_mm, o.parameters.ListWidth_mm);
        if (o.UsedSnipsCount > 0) Draw_Snips(L, o, f, pdf, Edging);
        // Sheets are numbered from 1, matching the list values AddListOLD assigns.
        for (int i = 1; i <= o.SheetCount; i++)
        {
            flag_slots = false;
            page = new PDFjet.NET.Page(pdf, PDFjet.NET.A4.PORTRAIT);
            float leftLine = 65;
            float upLine = 210;
            float height = 600;
            float pageWidth = 500;
            float Padding = o.parameters.Padding * K;
            TitleOneList(L, o, f, page);
            PageNumber++;
            DrawText(page, f, 10f, string.Empty + PageNumber, 570, 820, 2);
            page.SetPenWidth(0.7f);
            page.SetPenColor(0);
            // Centers the sheet in the 500 x 600 drawing box. With the sizes above, XX = (500 -
            // 436.2) / 2 = 31.9 and YY = (600 - 590) / 2 = 5. The sheet's length runs down the
            // page and its width across.
            float XX = (pageWidth - o.parameters.ListWidth_mm * K) / 2;
            float YY = (height - o.parameters.ListLength_mm * K) / 2;
            page.SetBrushColor(gray);
            page.FillRect(leftLine + XX, upLine + height - YY - o.parameters.ListLength_mm * K, o.parameters.ListWidth_mm * K, o.parameters.ListLength_mm * K);
            page.SetPenWidth(1.3f);
            page.DrawRect(leftLine + XX, upLine + height - YY - o.parameters.ListLength_mm * K, o.parameters.ListWidth_mm * K, o.parameters.ListLength_mm * K);
            string ListNum = o.parameters._ListLength + " X " + o.parameters._ListWidth + "  -  " + i + "  (" + o.SheetCount + ")";
            DrawText(page, f, 12f, ListNum, 565, 780, 1, 90); //Подпись лоскут номер
            Draw_V_Line(550, 210, 590, 1f, page);
            page.SetPenWidth(0.7f);
            // From here on, leftLine and upLine are the sheet's drawn top-left corner, which all
            // part and free-area positions are relative to.
            leftLine = leftLine + XX;
            upLine = upLine + YY;
            float DrawLengt = o.parameters.ListLength_mm * K;
            float DrawWidth = o.parameters.ListWidth_mm * K;
            float tableX = 82;
            float rectS = 16;
            L_Size(page, f, 11f, L[126], 77, 115);
            float textS = 9f;
            // The legend font size is multiplied by the header's measured width over 43 for each
            // column header wider than 40 pt at the current size.
            if (f.StringWidth(L[40]) > 40) textS = textS * f.StringWidth(L[40]) / 43;
            if (f.StringWidth(L[41]) > 40) textS = textS * f.StringWidth(L[41]) / 43;
            if (f.StringWidth(L[43]) > 40) textS = textS * f.StringWidth(L[43]) / 43;
            f.SetSize(textS);
            page.SetBrushColor(gray);
            // The legend has one column of four stacked cells per part (number, length, width,
            // count), with text turned 90 degrees. This first gray column holds the headers.
            page.FillRect(tableX, 164, rectS, 31);
            page.DrawRect(tableX, 164, rectS, 31);
            L_Size(page, f, textS, "N", 95, 179.5f);
            page.SetBrushColor(gray);
            page.FillRect(tableX, 121, rectS, 43);
            page.DrawRect(tableX, 121, rectS, 43);
            L_Size(page, f, textS, L[40], 95, 142.5f);
            page.SetBrushColor(gray);
            page.FillRect(tableX, 78, rectS, 43);
            page.DrawRect(tableX, 78, rectS, 43);
            L_Size(page, f, textS, L[41], 95, 99.5f);
            page.SetBrushColor(gray);
            page.FillRect(tableX, 35, rectS, 43);
            page.DrawRect(tableX, 35, rectS, 43);
            L_Size(page, f, textS, L[43], 95, 56.5f);


            for (int j = 0; j < o.Parts.Count; j++)
            {
                int amount = 0;
                //Рисуем детали
                for (int k = 0; k < o.Parts[j].Amount; k++)
                {
                    // Only instances on this sheet are drawn; offcut placements have negative list
                    // values and never match.
                    if (o.Parts[j].Coords[k].list == i)
                    {
                        amount++;
                        float XL = 0; float YW = 0;
                        //Передвинуть в необходимую точку лоскута
                        float LL, LW; string length, width;
                        // A turned instance swaps the drawn extents and the size labels.
                        if (o.Parts[j].Coords[k].isTurn)
                        {
                            LL = o.Parts[j].Width_mm * K;
                            LW = o.Parts[j].Length_mm * K;
                            length = o.Parts[j]._width;
                            width = o.Parts[j]._length;
                        }
                        else
                        {
                            LL = o.Parts[j].Length_mm * K;
                            LW = o.Parts[j].Width_mm * K;
                            length = o.Parts[j]._length;
                            width = o.Parts[j]._width;
                        }
                        // StartPoint picks the corner that the layout's (X, Y) is measured from.
                        // Y, across the width, maps to page x; X, along the length, maps to page
                        // y. PDFjet's y grows downward, so cases 1 and 2 measure up from the
                        // sheet's lower edge and cases 3 and 4 down from its upper edge. Cases 2
                        // and 4 measure from the right edge.
                        switch (o.parameters.StartPoint)
                        {
                            case 1: XL = leftLine + o.Parts[j].Coords[k].Y * K;
                                YW = upLine + DrawLengt - LL - o.Parts[j].Coords[k].X * K; break;
                            case 2: XL = leftLine + DrawWidth - o.Parts[j].Coords[k].Y * K - LW;
                                YW = upLine + DrawLengt - LL - o.Parts[j].Coords[k].X * K; break;
                            case 3: XL = leftLine + o.Parts[j].Coords[k].Y * K;
                                YW = upLine + o.Parts[j].Coords[k].X * K; break;
                            case 4: XL = leftLine + DrawWidth - o.Parts[j].Coords[k].Y * K - LW;
                                YW = upLine + o.Parts[j].Coords[k].X * K; break;
                        }
                        page.SetBrushColor(white);
                        page.FillRect(XL, YW, LW, LL);
                        page.DrawRect(XL, YW, LW, LL);

                        float textS1 = 14;
                        float dX = (float)1.5;
                        // With two slot lines along the length and edging shown, the length label
                        // moves right by 6.5 instead of 1.5, clearing the dashes drawn near the
                        // left edge.
                        if (o.Parts[j].ESlotsLength == 2)
                            if (Edging) dX = (float)6.5;
                        f.SetSize(textS1);
                        // A label wider than the drawn side is shrunk in proportion, keeping 3 pt
                        // of margin and taking off another 0.5. A 60 pt label on a 30 pt side at
                        // size 14 gives 14 * 27 / 60 - 0.5 = 5.8.
                        if (f.StringWidth(length) > LL) textS1 = textS1 * ((LL - 3) / f.StringWidth(length)) - (float)0.5;
                        L_Size(page, f, textS1, length, XL + 10 + dX, YW + LL / 2);
                        float dY = (float)1.5;
                        if (o.Parts[j].ESlotsWidth == 2)
                            if (Edging) dY = (float)6.5;
                        textS1 = 14;
                        f.SetSize(textS1);
                        if (f.StringWidth(width) > LW) textS1 = textS1 * ((LW - 3) / f.StringWidth(width)) - (float)0.5;
                        W_Size(page, f, textS1, width, XL + LW / 2, YW + LL - 10 - dY);

                        f.SetSize(8f);
                        textS1 = 8;
                        // The part number runs up the right edge on parts over 50 pt tall, or
                        // along the top on shorter ones. Parts 20 pt wide or less get no number.
                        if (LW > 20 && LL > 50) L_Size(page, f, textS1, "N" + (j + 1), XL + LW - 6, YW + f.StringWidth("N" + (j + 1)));
                        if (LW > 20 && LL <= 50) W_Size(page, f, textS1, "N" + (j + 1), XL + LW - f.StringWidth("N" + (j + 1)), YW + 1 + 6);

                        // PP draws a crossed 8 pt square at the part's center.
                        if (o.Parts[j].PP)
                        {
                            flag_slots = true;
                            page.DrawRect(XL + LW / 2 - 4, YW + LL / 2 - 4, 8, 8);
                            page.SetPenWidth(1.2f);
                            page.DrawLine(XL + LW / 2 - 3, YW + LL / 2 - 3, XL + LW / 2 + 3, YW + LL / 2 + 3);
                            page.DrawLine(XL + LW / 2 - 3, YW + LL / 2 + 3, XL + LW / 2 + 3, YW + LL / 2 - 3);
                            page.SetPenWidth(0.7f);
                        }

                        // Edging marks: code 1 is one solid line, 2 two solid lines, 3 one dashed
                        // line, 4 two dashed lines, 5 one solid and one dashed. Solid counts
                        // toward edging 1 and dashed toward edging 2, as GetResultsOrder and the
                        // Cut_Table legend show. Length marks sit near the left side and width
                        // marks near the bottom. Each mark is 20 pt long and is skipped on drawn
                        // sides under 20 pt.
                        if (Edging)
                        {
                            float LineS = 1f;
                            float leftLine1 = XL + 12 + dX, upLine1 = YW + LL / 2 - 10;
                            int w, h;
                            // For a turned instance, the width's edging lies along the drawn
                            // length.
                            if (o.Parts[j].Coords[k].isTurn)
                            {
                                w = o.Parts[j].EWidth;
                                h = o.Parts[j].ELength;
                            }
                            else
                            {
                                w = o.Parts[j].ELength;
                                h = o.Parts[j].EWidth;
                            }
                            if (LL >= 20)
                            {
                                switch (w)
                                {
                                    case 0: break;
                                    case 1: Draw_V_Line(leftLine1, upLine1, 20, LineS, page); break;
                                    case 2: Draw_V_Line(leftLine1, upLine1, 20, LineS, page);
                                        Draw_V_Line(leftLine1 + 2, upLine1, 20, LineS, page);
                                        break;
                                    case 3: Draw_V_Line(leftLine1, upLine1, 4, LineS, page);
                                        Draw_V_Line(leftLine1, upLine1 + 7.5f, 5, LineS, page);
                                        Draw_V_Line(leftLine1, upLine1 + 16, 4, LineS, page);
                                        break;
                                    case 4: Draw_V_Line(leftLine1, upLine1, 4, LineS, page);
                                        Draw_V_Line(leftLine1, upLine1 + 7.5f, 5, LineS, page);
                                        Draw_V_Line(leftLine1, upLine1 + 16, 4, LineS, page);
                                        Draw_V_Line(leftLine1 + 2, upLine1, 4, LineS, page);
                                        Draw_V_Line(leftLine1 + 2, upLine1 + 7.5f, 5, LineS, page);
                                        Draw_V_Line(leftLine1 + 2, upLine1 + 16, 4, LineS, page);
                                        break;
                                    case 5: Draw_V_Line(leftLine1, upLine1, 20, LineS, page);
                                        Draw_V_Line(leftLine1 + 2, upLine1, 4, LineS, page);
                                        Draw_V_Line(leftLine1 + 2, upLine1 + 7.5f, 5, LineS, page);
                                        Draw_V_Line(leftLine1 + 2, upLine1 + 16, 4, LineS, page);
                                        break;
                                }
                            }
                            leftLine1 = XL + LW / 2 - 10;
                            upLine1 = YW + LL - 12 - dY;
                            if (LW >= 20)
                            {
                                switch (h)
                                {
                                    case 0: break;
                                    case 1: Draw_H_Line(leftLine1, upLine1, 20, LineS, page); break;
                                    case 2: Draw_H_Line(leftLine1, upLine1, 20, LineS, page);
                                        Draw_H_Line(leftLine1, upLine1 - 2, 20, LineS, page);
                                        break;
                                    case 3: Draw_H_Line(leftLine1, upLine1, 4, LineS, page);
                                        Draw_H_Line(leftLine1 + 7.5f, upLine1, 5, LineS, page);
                                        Draw_H_Line(leftLine1 + 16, upLine1, 4, LineS, page);
                                        break;
                                    case 4: Draw_H_Line(leftLine1, upLine1, 4, LineS, page);
                                        Draw_H_Line(leftLine1 + 7.5f, upLine1, 5, LineS, page);
                                        Draw_H_Line(leftLine1 + 16, upLine1, 4, LineS, page);
                                        Draw_H_Line(leftLine1, upLine1 - 2, 4, LineS, page);
                                        Draw_H_Line(leftLine1 + 7.5f, upLine1 - 2, 5, LineS, page);
                                        Draw_H_Line(leftLine1 + 16, upLine1 - 2, 4, LineS, page);
                                        break;
                                    case 5: Draw_H_Line(leftLine1, upLine1, 20, LineS, page);
                                        Draw_H_Line(leftLine1, upLine1 - 2, 4, LineS, page);
                                        Draw_H_Line(leftLine1 + 7.5f, upLine1 - 2, 5, LineS, page);
                                        Draw_H_Line(leftLine1 + 16, upLine1 - 2, 4, LineS, page);
                                        break;
                                }
                            }
                        }


                        // Slot marks: code 1 draws a double dashed line inside one edge, code 2
                        // inside both opposite edges. Dashes are 8 pt with 5 pt gaps.
                        if (Edging)
                        {
                            float zeroX = YW;
                            float sizeX = 8;
                            page.SetPenWidth(0.7f);
                            int XX1, YY1;
                            if (o.Parts[j].Coords[k].isTurn)
                            {
                                XX1 = o.Parts[j].ESlotsWidth;
                                YY1 = o.Parts[j].ESlotsLength;
                            }
                            else
                            {
                                XX1 = o.Parts[j].ESlotsLength;
                                YY1 = o.Parts[j].ESlotsWidth;
                            }
                            switch (XX1)
                            {
                                case 0: break;
                                case 1: while (zeroX < (YW + LL)) 
                                    { 
                                        // Shortens the final dash so it stops at the part's edge.
                                        if ((zeroX + sizeX) > (YW + LL)) sizeX = YW + LL - zeroX;
                                        page.DrawLine(XL + LW - 2, zeroX, XL + LW - 2, zeroX + sizeX);
                                        page.DrawLine(XL + LW - 4, zeroX, XL + LW - 4, zeroX + sizeX);
                                        zeroX = zeroX + sizeX + 5;
                                    }
                                    break;
                                case 2: while (zeroX < (YW + LL))
                                    {
                                        if ((zeroX + sizeX) > (YW + LL)) sizeX = YW + LL - zeroX;
                                        page.DrawLine(XL + LW - 2, zeroX, XL + LW - 2, zeroX + sizeX);
                                        page.DrawLine(XL + LW - 4, zeroX, XL + LW - 4, zeroX + sizeX);
                                        page.DrawLine(XL + 2, zeroX, XL + 2, zeroX + sizeX);
                                        page.DrawLine(XL + 4, zeroX, XL + 4, zeroX + sizeX); 
                                        zeroX = zeroX + sizeX + 5; 
                                    }
                                    break;
                            }
                            sizeX = 7;
                            zeroX = XL;
                            switch (YY1)
                            {
                                case 0: break;
                                case 1: while (zeroX < XL + LW)
                                    {
                                        if ((zeroX + sizeX) > (XL + LW)) sizeX = XL + LW - zeroX;
                                        page.DrawLine(zeroX, YW + 2, zeroX + sizeX, YW + 2);
                                        page.DrawLine(zeroX, YW + 4, zeroX + sizeX, YW + 4);
                                        zeroX = zeroX + sizeX + 5;
                                    }
                                    break;
                                case 2: while (zeroX < XL + LW)
                                    {
                                        if ((zeroX + sizeX) > (XL + LW)) sizeX = XL + LW - zeroX;
                                        page.DrawLine(zeroX, YW + 2, zeroX + sizeX, YW + 2);
                                        page.DrawLine(zeroX, YW + 4, zeroX + sizeX, YW + 4);
                                        page.DrawLine(zeroX, YW + LL - 2, zeroX + sizeX, YW + LL - 2);
                                        page.DrawLine(zeroX, YW + LL - 4, zeroX + sizeX, YW + LL - 4);
                                        zeroX = zeroX + sizeX + 5;
                                    }
                                    break;
                            }
                        }
                    }
                }
                // Adds a legend column, 16 pt right of the previous one, only for parts with at
                // least one instance on this sheet.
                if (amount > 0)
                {
                    tableX = tableX + rectS;
                    page.DrawRect(tableX, 164, rectS, 31);
                    L_Size(page, f, textS, "" + (j + 1), tableX + 13f, 179.5f);
                    page.DrawRect(tableX, 121, rectS, 43);
                    L_Size(page, f, textS, o.Parts[j]._length, tableX + 13f, 142.5f);
                    page.DrawRect(tableX, 78, rectS, 43);
                    L_Size(page, f, textS, o.Parts[j]._width, tableX + 13f, 99.5f);
                    page.DrawRect(tableX, 35, rectS, 43);
                    L_Size(page, f, textS, "" + amount, tableX + 13f, 56.5f);
                }
            }
            //Рисуем пустой лоскут
            for (int k = 0; k < o.NSnips.Count; k++)
            {
                // Free areas of this sheet, hatched and labelled with their sizes in the order's
                // units.
                if (o.NSnips[k].list == i)
                {
                    float XL = 0; float YW = 0;
                    float lengS = o.NSnips[k].Length_mm * K;
                    float widS = o.NSnips[k].Width_mm * K;
                    switch (o.parameters.StartPoint)
                    {
                        case 1: XL = leftLine + o.NSnips[k].Y * K; YW = upLine + DrawLengt - lengS - o.NSnips[k].X * K; break;
                        case 2: XL = leftLine + DrawWidth - o.NSnips[k].Y * K - widS; YW = upLine + DrawLengt - lengS - o.NSnips[k].X * K; break;
                        case 3: XL = leftLine + o.NSnips[k].Y * K; YW = upLine + o.NSnips[k].X * K; break;
                        case 4: XL = leftLine + DrawWidth - o.NSnips[k].Y * K - widS; YW = upLine + o.NSnips[k].X * K; break;
                    }
                    page.SetBrushColor(white);
                    page.FillRect(XL, YW, widS, lengS);
                    page.DrawRect(XL, YW, widS, lengS);
                    int lS = (int)lengS;
                    int wS = (int)widS;
                    page.SetPenColor(8421504);
                    page.SetPenWidth(0.5f);
                    // 45-degree hatch every 20 pt, starting at 5. yy is where each line meets the
                    // left edge below the top and the top edge right of the left side. The four
                    // cases clip the line to the right or lower edge once yy passes the width or
                    // the length.
                    for (int yy = 5; yy <= lS + wS; yy = yy + 20)
                    {
                        if (yy <= lS && yy <= wS)
                        {
                            page.DrawLine(XL, YW + yy, XL + yy, YW);
                        }
                        if (yy <= lS && yy > wS)
                        {
                            page.DrawLine(XL, YW + yy, XL + wS, YW + yy - wS);
                        }
                        if ((yy > lS) && (yy < wS))
                        {
                            page.DrawLine(XL + yy - lS, YW + lS, XL + yy, YW);
                        }
                        if ((yy > lS) && (yy > wS))
                        {
                            page.DrawLine(XL + yy - lS, YW + lS, XL + wS, YW + yy - wS);
                        }
                    }
                    page.SetPenColor(0);
                    // Labels only go on areas over 15 pt in both directions, and shrink when wider
                    // than their side.
                    if (lengS > 15 && widS > 15)
                    {
                        float textS1 = 9;
                        string length = ConvertSize(o.NSnips[k].Length_mm.ToString(), Constants.UNITS_MM, o.parameters.Units);
                        string width = ConvertSize(o.NSnips[k].Width_mm.ToString(), Constants.UNITS_MM, o.parameters.Units);
                        f.SetSize(textS1);
                        if (f.StringWidth(length) > lengS) textS1 = textS1 * (lengS / f.StringWidth(length)) - (float)0.5;
                        L_Size(page, f, textS1, length, XL + 10, YW + lengS / 2);
                        textS1 = 9;
                        f.SetSize(textS1);
                        if (f.StringWidth(width) > widS) textS1 = textS1 * (widS / f.StringWidth(width)) - (float)0.5;
                        W_Size(page, f, textS1, width, XL + widS / 2, YW + lengS - 10);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Scale from mm to points that fits the length into 590 pt and the width into 450 pt. The
    /// smaller ratio is used, except that K1 also wins when it exceeds K2 by 0.001 or less.
    /// </summary>
    static float Get_PDF_K(float length, float width)
    {
        float PgLenth = 450;
        float PgWidth = 590;
        float K;
        float K1 = PgWidth / length;
        float K2 = PgLenth / width;
        if (K1 - K2 <= 0.001f) K = K1; else K = K2;
        return K;
    }
    //Для отрисовки 4-х обрезков
    static void Draw_4Snips(string[] L, Order o, Font f, PDFjet.NET.PDF pdf, int i1, int i2, int i3, int i4, bool Edging)
    {
        //Делаем раскладку на PDF
        PDFjet.NET.Page page = new PDFjet.NET.Page(pdf, PDFjet.NET.A4.PORTRAIT);

        bool flag_slots = false; //Отображать ли слоты

        float leftLine = 65;
        float upLine = 210;
        float height = 600;
        float width = 500;
        float s_width = 290;
        float s_height = 240;
        float KofS = 20;
        // Scaled to 0.95 of the sheet scale. A side under half a sheet then stays below about 0.95
        // * 295 = 280 pt, inside a 290 pt cell.
        float K = Get_PDF_K(o.parameters.ListLength_mm, o.parameters.ListWidth_mm) * 0.95f;
        float Padding = o.parameters.Padding * K;
        TitleOneList(L, o, f, page);
        PageNumber++;
        DrawText(page, f, 10f, string.Empty + PageNumber, 570, 820, 2);
        page.SetBrushColor(gray);
        page.SetPenWidth(0.7f);
        page.SetPenColor(0);
        page.SetBrushColor(gray);
        page.SetPenWidth(1f);
        float PdfSnipWidth1 = 0, PdfSnipLength1 = 0;
        float PdfSnipWidth2 = 0, PdfSnipLength2 = 0;
        float PdfSnipWidth3 = 0, PdfSnipLength3 = 0;
        float PdfSnipWidth4 = 0, PdfSnipLength4 = 0;
        float WidthX1 = 0, LengY1 = 0;
        float WidthX2 = 0, LengY2 = 0;
        float WidthX3 = 0, LengY3 = 0;
        float WidthX4 = 0, LengY4 = 0;
        int i1drawnum = 0, i2drawnum = 0, i3drawnum = 0, i4drawnum = 0;
        if (i1 != -1)
        {
            PdfSnipLength1 = o.Snips[i1].Length_mm * K;
            PdfSnipWidth1 = o.Snips[i1].Width_mm * K;
            WidthX1 = (s_height - PdfSnipWidth1) / 2;
            LengY1 = (s_width - PdfSnipLength1) / 2;
            float PdfSnipWidth = leftLine + WidthX1;
            float PdfSnipLength = upLine + s_width * 2 + KofS - LengY1 - PdfSnipLength1;
            // i1drawnum is this copy's number and is compared with nlist of parts and free areas
            // below. nDrawed must start at zero, which Draw_Snips ensures.
            i1drawnum = o.Snips[i1].nDrawed + 1;
            o.Snips[i1].nDrawed++;
            page.SetBrushColor(gray);
            page.SetPenWidth(1f);
            page.FillRect(PdfSnipWidth, PdfSnipLength, PdfSnipWidth1, PdfSnipLength1);
            page.DrawRect(PdfSnipWidth, PdfSnipLength, PdfSnipWidth1, PdfSnipLength1);
            // The label shows the offcut's size, this copy's number and, in brackets, how many
            // copies the layout opened.
            string str = L[109] + ": " + o.Snips[i1]._length + " X " + o.Snips[i1]._width + " - " + o.Snips[i1].nDrawed + " (" + o.Snips[i1].nCutted + ")";
            L_Size(page, f, 12f, str, leftLine + 11, upLine + s_width + KofS + s_width / 2); //Подпись обрезка номер
        }
        if (i2 != -1)
        {
            PdfSnipLength2 = o.Snips[i2].Length_mm * K;
            PdfSnipWidth2 = o.Snips[i2].Width_mm * K;
            WidthX2 = (s_height - PdfSnipWidth2) / 2;
            LengY2 = (s_width - PdfSnipLength2) / 2;
            float PdfSnipWidth = leftLine + WidthX2;
            float PdfSnipLength = upLine + s_width - LengY2 - PdfSnipLength2;
            i2drawnum = o.Snips[i2].nDrawed + 1;
            o.Snips[i2].nDrawed++;
            page.SetBrushColor(gray);
            page.SetPenWidth(1f);
            page.FillRect(PdfSnipWidth, PdfSnipLength, PdfSnipWidth2, PdfSnipLength2);
            page.DrawRect(PdfSnipWidth, PdfSnipLength, PdfSnipWidth2, PdfSnipLength2);
            string str = L[109] + ": " + o.Snips[i2]._length + " X " + o.Snips[i2]._width + " - " + o.Snips[i2].nDrawed + " (" + o.Snips[i2].nCutted + ")";
            L_Size(page, f, 12f, str, leftLine + 11, upLine + s_width / 2); //Подпись обрезка номер
        }
        if (i3 != -1)
        {
            PdfSnipLength3 = o.Snips[i3].Length_mm * K;
            PdfSnipWidth3 = o.Snips[i3].Width_mm * K;
            WidthX3 = (s_height - PdfSnipWidth3) / 2;
            LengY3 = (s_width - PdfSnipLength3) / 2;
            float PdfSnipWidth = leftLine + s_height + KofS + WidthX3;
            float PdfSnipLength = upLine + s_width * 2 + KofS - LengY3 - PdfSnipLength3;
            i3drawnum = o.Snips[i3].nDrawed + 1;
            o.Snips[i3].nDrawed++;
            page.SetBrushColor(gray);
            page.SetPenWidth(1f);
            page.FillRect(PdfSnipWidth, PdfSnipLength, PdfSnipWidth3, PdfSnipLength3);
            page.DrawRect(PdfSnipWidth, PdfSnipLength, PdfSnipWidth3, PdfSnipLength3);
            string str = L[109] + ": " + o.Snips[i3]._length + " X " + o.Snips[i3]._width + " - " + o.Snips[i3].nDrawed + " (" + o.Snips[i3].nCutted + ")";
            L_Size(page, f, 12f, str, leftLine + s_height + KofS + 11, upLine + s_width + KofS + s_width / 2); //Подпись обрезка номер
        }
        if (i4 != -1)
        {
            PdfSnipLength4 = o.Snips[i4].Length_mm * K;
            PdfSnipWidth4 = o.Snips[i4].Width_mm * K;
            WidthX4 = (s_height - PdfSnipWidth4) / 2;
            LengY4 = (s_width - PdfSnipLength4) / 2;
            float PdfSnipWidth = leftLine + s_height + KofS + WidthX4;
            float PdfSnipLength = upLine + s_width - LengY4 - PdfSnipLength4;
            i4drawnum = o.Snips[i4].nDrawed + 1;
            o.Snips[i4].nDrawed++;
            page.SetBrushColor(gray);
            page.SetPenWidth(1f);
            page.FillRect(PdfSnipWidth, PdfSnipLength, PdfSnipWidth4, PdfSnipLength4);
            page.DrawRect(PdfSnipWidth, PdfSnipLength, PdfSnipWidth4, PdfSnipLength4);
            string str = L[109] + ": " + o.Snips[i4]._length + " X " + o.Snips[i4]._width + " - " + o.Snips[i4].nDrawed + " (" + o.Snips[i4].nCutted + ")";
            L_Size(page, f, 12f, str, leftLine + s_height + KofS + 11, upLine + s_width / 2); //Подпись обрезка номер
        }
        float tableX = 82;
        float rectS = 16;
        L_Size(page, f, 11f, L[33], 77, 115);
        float textS = 9f;
        if (f.StringWidth(L[40]) > 40) textS = textS * f.StringWidth(L[40]) / 43;
        if (f.StringWidth(L[41]) > 40) textS = textS * f.StringWidth(L[41]) / 43;
        if (f.StringWidth(L[43]) > 40) textS = textS * f.StringWidth(L[43]) / 43;
        f.SetSize(textS);
        page.SetBrushColor(gray);
        page.FillRect(tableX, 164, rectS, 31);
        page.DrawRect(tableX, 164, rectS, 31);
        L_Size(page, f, textS, "N", tableX + 13f, 179.5f);
        page.SetBrushColor(gray);
        page.FillRect(tableX, 121, rectS, 43);
        page.DrawRect(tableX, 121, rectS, 43);
        L_Size(page, f, textS, L[40], tableX + 13f, 142.5f);
        page.SetBrushColor(gray);
        page.FillRect(tableX, 78, rectS, 43);
        page.DrawRect(tableX, 78, rectS, 43);
        L_Size(page, f, textS, L[41], tableX + 13f, 99.5f);
        page.SetBrushColor(gray);
        page.FillRect(tableX, 35, rectS, 43);
        page.DrawRect(tableX, 35, rectS, 43);
        L_Size(page, f, textS, L[43], tableX + 13f, 56.5f);
        // Each instance is drawn in at most one cell: the else-if chain stops at the first offcut
        // copy it matches.
        for (int i = 0; i < o.Parts.Count; i++)
        {
            int amount = 0;
            //Рисуем детали
            for (int k = 0; k < o.Parts[i].Amount; k++)
            {
                // list * -1 - 2 recovers the offcut index from a placement's list value, so list
                // -4 matches offcut 2. nlist then picks the copy shown on this page.
                if (i1 != -1 && o.Parts[i].Coords[k].list * -1 - 2 == i1 && o.Parts[i].Coords[k].nlist == i1drawnum)
                {
                    DrawPart(L, o, f, pdf, page, i, k, PdfSnipLength1, PdfSnipWidth1, leftLine + WidthX1, upLine + s_width * 2 + KofS - LengY1 - PdfSnipLength1, K, Edging);
                    amount++;
                }
                else if (i2 != -1 && o.Parts[i].Coords[k].list * -1 - 2 == i2 && o.Parts[i].Coords[k].nlist == i2drawnum)
                {
                    DrawPart(L, o, f, pdf, page, i, k, PdfSnipLength2, PdfSnipWidth2, leftLine + WidthX2, upLine + s_width - LengY2 - PdfSnipLength2, K, Edging);
                    amount++;
                }
                else if (i3 != -1 && o.Parts[i].Coords[k].list * -1 - 2 == i3 && o.Parts[i].Coords[k].nlist == i3drawnum)
                {
                    DrawPart(L, o, f, pdf, page, i, k, PdfSnipLength3, PdfSnipWidth3, leftLine + s_height + KofS + WidthX3, upLine + s_width * 2 + KofS - LengY3 - PdfSnipLength3, K, Edging);
                    amount++;
                }
                else if (i4 != -1 && o.Parts[i].Coords[k].list * -1 - 2 == i4 && o.Parts[i].Coords[k].nlist == i4drawnum)
                {
                    DrawPart(L, o, f, pdf, page, i, k, PdfSnipLength4, PdfSnipWidth4, leftLine + s_height + KofS + WidthX4, upLine + s_width - LengY4 - PdfSnipLength4, K, Edging);
                    amount++;
                }
            }
            //Выводим данные по деталям в список
            if (amount > 0)
            {
                tableX = tableX + rectS;
                page.DrawRect(tableX, 164, rectS, 31);
                L_Size(page, f, textS, "" + (i + 1), tableX + 13f, 179.5f);
                page.DrawRect(tableX, 121, rectS, 43);
                L_Size(page, f, textS, o.Parts[i]._length, tableX + 13f, 142.5f);
                page.DrawRect(tableX, 78, rectS, 43);
                L_Size(page, f, textS, o.Parts[i]._width, tableX + 13f, 99.5f);
                page.DrawRect(tableX, 35, rectS, 43);
                L_Size(page, f, textS, "" + amount, tableX + 13f, 56.5f);
            }
        }
        //Рисуем пустой обрезок
        for (int k = 0; k < o.NSnips.Count; k++)
        {
            // Free areas are matched to cells the same way as parts.
            if (i1 != -1 && o.NSnips[k].list * -1 - 2 == i1 && o.NSnips[k].nlist == i1drawnum)
            {
                Draw_NSnip(L, o, f, pdf, page, k, PdfSnipLength1, PdfSnipWidth1, leftLine + WidthX1, upLine + s_width * 2 + KofS - LengY1 - PdfSnipLength1, K);
            }
            else if (i2 != -1 && o.NSnips[k].list * -1 - 2 == i2 && o.NSnips[k].nlist == i2drawnum)
            {
                Draw_NSnip(L, o, f, pdf, page, k, PdfSnipLength2, PdfSnipWidth2, leftLine + WidthX2, upLine + s_width - LengY2 - PdfSnipLength2, K);
            }
            else if (i3 != -1 && o.NSnips[k].list * -1 - 2 == i3 && o.NSnips[k].nlist == i3drawnum)
            {
                Draw_NSnip(L, o, f, pdf, page, k, PdfSnipLength3, PdfSnipWidth3, leftLine + s_height + KofS + WidthX3, upLine + s_width * 2 + KofS - LengY3 - PdfSnipLength3, K);
            }
            else if (i4 != -1 && o.NSnips[k].list * -1 - 2 == i4 && o.NSnips[k].nlist == i4drawnum)
            {
                Draw_NSnip(L, o, f, pdf, page, k, PdfSnipLength4, PdfSnipWidth4, leftLine + s_height + KofS + WidthX4, upLine + s_width - LengY4 - PdfSnipLength4, K);
            }
        }
    }
	
	//Для отрисовки 3-х обрезков
	static void Draw_3Snips(string[] L, Order o, Font f, PDFjet.NET.PDF pdf, int i1, int i2, int i3, bool length, bool Edging)
	{
        Debug.Log("Draw 3 Snips start");
		//Делаем раскладку на PDF
		PDFjet.NET.Page page=new PDFjet.NET.Page(pdf, PDFjet.NET.A4.PORTRAIT);

		bool flag_slots=false; //Отображать ли слоты	
		
		float leftLine=65;
		float upLine=210;
		float height=600;
		float width=500;
		float s_width=290;
		float s_height=240;
		float KofS=20;
		float K;
        
        // If i3 is larger than the sheet in either side, it is scaled by its own size so it fits.
        // Otherwise the sheet scale times 0.95 is used.
        if ((o.Snips[i3].Length_mm > o.parameters.ListLength_mm) || (o.Snips[i3].Width_mm > o.parameters.ListWidth_mm))
        {
            K = Get_PDF_K(o.Snips[i3].Length_mm, o.Snips[i3].Width_mm);
        }
        else
        {
           K = Get_PDF_K(o.parameters.ListLength_mm, o.parameters.ListWidth_mm) * 0.95f;
        }
		float Padding = o.parameters.Padding*K;	
		TitleOneList(L, o, f, page);		
		PageNumber++;
		DrawText(page, f, 10f, string.Empty + PageNumber, 570,820, 2);		
		page.SetBrushColor(gray);
		page.SetPenWidth(0.7f);
		page.SetPenColor(0);		
		page.SetBrushColor(gray);
		page.SetPenWidth(1f);
		float PdfSnipWidth1=0, PdfSnipLength1=0;
		float PdfSnipWidth2=0, PdfSnipLength2=0;
		float PdfSnipWidth3=0, PdfSnipLength3=0;		
		float WidthX1=0, LengY1=0;
		float WidthX2=0, LengY2=0;
		float WidthX3=0, LengY3=0;
		float PosX1=0, PosY1=0;
		float PosX2=0, PosY2=0;
		float PosX3=0, PosY3=0;
		int i1drawnum=0;
		int i2drawnum=0;
		int i3drawnum=0;
		if(i1!=-1)
		{
			PdfSnipLength1=o.Snips[i1].Length_mm*K;
			PdfSnipWidth1=o.Snips[i1].Width_mm*K;
			WidthX1=(s_height-PdfSnipWidth1)/2;				
			LengY1=(s_width-PdfSnipLength1)/2;
			PosX1=leftLine+WidthX1;
			PosY1=upLine+s_width*2+KofS-LengY1-PdfSnipLength1;
			i1drawnum=o.Snips[i1].nDrawed+1;
			o.Snips[i1].nDrawed++;						
			string str=L[109]+": "+o.Snips[i1]._length+" X "+o.Snips[i1]._width+" - "+o.Snips[i1].nDrawed+" (" + o.Snips[i1].nCutted + ")";
			page.SetBrushColor(gray);
			page.SetPenWidth(1f);
			page.FillRect(PosX1, PosY1, PdfSnipWidth1, PdfSnipLength1);
			page.DrawRect(PosX1, PosY1, PdfSnipWidth1, PdfSnipLength1);
			L_Size(page, f, 12f, str, leftLine+11, upLine+s_width+KofS+s_width/2); //Подпись обрезка номер
		}	
		if(i2!=-1)
		{
			PdfSnipLength2=o.Snips[i2].Length_mm*K;
			PdfSnipWidth2=o.Snips[i2].Width_mm*K;
			i2drawnum=o.Snips[i2].nDrawed+1;
			o.Snips[i2].nDrawed++;
			string	str=L[109]+": "+o.Snips[i2]._length+" X "+o.Snips[i2]._width+" - "+o.Snips[i2].nDrawed+" (" + o.Snips[i2].nCutted + ")";
			if (length==true)
			{
				WidthX2=(s_height-PdfSnipWidth2)/2;				
				LengY2=(s_width-PdfSnipLength2)/2;
				PosX2=leftLine+WidthX2;
				PosY2=upLine+s_width-LengY2-PdfSnipLength2;				
				L_Size(page, f, 12f, str, leftLine+11, upLine+s_width/2); //Подпись обрезка номер
			}
			else
			{
				WidthX2=(s_height-PdfSnipWidth2)/2;				
				LengY2=(s_width-PdfSnipLength2)/2;
				PosX2=leftLine+s_height+KofS+WidthX2;
				PosY2=upLine+s_width*2+KofS-LengY2-PdfSnipLength2;				
				L_Size(page, f, 12f, str, leftLine+s_height+KofS+11, upLine+s_width+KofS+s_width/2); //Подпись обрезка номер
			}
			page.SetBrushColor(gray);
			page.SetPenWidth(1f);
			page.FillRect(PosX2, PosY2, PdfSnipWidth2, PdfSnipLength2);
			page.DrawRect(PosX2, PosY2, PdfSnipWidth2, PdfSnipLength2);
		}	
		if(i3!=-1)
		{		
			i3drawnum=o.Snips[i3].nDrawed+1;
			o.Snips[i3].nDrawed++;	
			string	str=L[109]+": "+o.Snips[i3]._length+" X "+o.Snips[i3]._width+" - "+o.Snips[i3].nDrawed+" (" + o.Snips[i3].nCutted + ")";			
			if (length==true)
			{
				PdfSnipLength3=o.Snips[i3].Length_mm*K;
				PdfSnipWidth3=o.Snips[i3].Width_mm*K;
				WidthX3=(s_height-PdfSnipWidth3)/2;				
				// In the right column the piece is centered in the full 600 pt height.
				LengY3=(height-PdfSnipLength3)/2;
				PosX3=leftLine+s_height+KofS+WidthX3;
				PosY3=upLine+height-LengY3-PdfSnipLength3;					
				L_Size(page, f, 12f, str, leftLine+s_height+KofS+11, upLine+height/2); //Подпись обрезка номер					
			}
			else
			{
				PdfSnipLength3=o.Snips[i3].Length_mm*K;
				PdfSnipWidth3=o.Snips[i3].Width_mm*K;
				WidthX3=(width-PdfSnipWidth3)/2;				
				LengY3=(s_width-PdfSnipLength3)/2;
				PosX3=leftLine+WidthX3;
				PosY3=upLine+s_width-LengY3-PdfSnipLength3;					
				L_Size(page, f, 12f, str, leftLine+11, upLine+s_width/2); //Подпись обрезка номер
			}
			page.SetBrushColor(gray);
			page.SetPenWidth(1f);
			page.FillRect(PosX3, PosY3, PdfSnipWidth3, PdfSnipLength3);
			page.DrawRect(PosX3, PosY3, PdfSnipWidth3, PdfSnipLength3);				
		}		
		float tableX=82;
		float rectS=16;
		L_Size(page, f, 11f, L[33], 77, 115);
		float textS=9f;
		if (f.StringWidth(L[40])>40) textS=textS*f.StringWidth(L[40])/43;
		if (f.StringWidth(L[41])>40) textS=textS*f.StringWidth(L[41])/43;
		if (f.StringWidth(L[43])>40) textS=textS*f.StringWidth(L[43])/43;
		f.SetSize(textS);
		page.SetBrushColor(gray);
		page.FillRect(tableX, 164, rectS, 31);
		page.DrawRect(tableX, 164, rectS, 31);
		L_Size(page, f, textS, "N", tableX+13f, 179.5f);
		page.SetBrushColor(gray);
		page.FillRect(tableX, 121, rectS, 43);
		page.DrawRect(tableX, 121, rectS, 43);
		L_Size(page, f, textS, L[40], tableX+13f, 142.5f);
		page.SetBrushColor(gray);
		page.FillRect(tableX, 78, rectS, 43);
		page.DrawRect(tableX, 78, rectS, 43);
		L_Size(page, f, textS, L[41], tableX+13f, 99.5f);
		page.SetBrushColor(gray);
		page.FillRect(tableX, 35, rectS, 43);
		page.DrawRect(tableX, 35, rectS, 43);
		L_Size(page, f, textS, L[43], tableX+13f, 56.5f);
		for(int i=0; i<o.Parts.Count;i++)
		{					
			int amount=0;
			//Рисуем детали
			for(int k=0; k<o.Parts[i].Amount; k++)
			{
				if (i1!=-1 && o.Parts[i].Coords[k].list*-1-2==i1 && o.Parts[i].Coords[k].nlist==i1drawnum)
				{
					DrawPart(L, o, f, pdf, page, i, k, PdfSnipLength1, PdfSnipWidth1, PosX1, PosY1, K, Edging);
					amount++;
				}
				else if (i2!=-1 && o.Parts[i].Coords[k].list*-1-2==i2 && o.Parts[i].Coords[k].nlist==i2drawnum)
				{
					DrawPart(L, o, f, pdf, page, i, k, PdfSnipLength2, PdfSnipWidth2, PosX2, PosY2, K, Edging);
					amount++;				
				}
				else if (i3!=-1 && o.Parts[i].Coords[k].list*-1-2==i3 && o.Parts[i].Coords[k].nlist==i3drawnum)
				{
					DrawPart(L, o, f, pdf, page, i, k, PdfSnipLength3, PdfSnipWidth3, PosX3, PosY3, K, Edging);
					amount++;
				}
			}			
			//Выводим данные по деталям в список
			if(amount>0)
			{
				tableX=tableX+rectS;
				page.DrawRect(tableX, 164, rectS, 31);
				L_Size(page, f, textS, ""+(i+1), tableX+13f, 179.5f);						
				page.DrawRect(tableX, 121, rectS, 43);
				L_Size(page, f, textS, o.Parts[i]._length, tableX+13f, 142.5f);
				page.DrawRect(tableX, 78, rectS, 43);
				L_Size(page, f, textS, o.Parts[i]._width, tableX+13f, 99.5f);		
				page.DrawRect(tableX, 35, rectS, 43);
				L_Size(page, f, textS, ""+amount, tableX+13f, 56.5f);
			}				
		}
		//Рисуем пустой обрезок
		for(int k=0; k<o.NSnips.Count; k++)
		{
			if (i1!=-1 && o.NSnips[k].list*-1-2==i1 && o.NSnips[k].nlist==i1drawnum)
			{
				Draw_NSnip(L, o, f, pdf, page, k, PdfSnipLength1, PdfSnipWidth1, PosX1, PosY1, K);					
			}
			else if (i2!=-1 && o.NSnips[k].list*-1-2==i2 && o.NSnips[k].nlist==i2drawnum)
			{
				Draw_NSnip(L, o, f, pdf, page, k, PdfSnipLength2, PdfSnipWidth2, PosX2, PosY2, K);
			}
			else if (i3!=-1 && o.NSnips[k].list*-1-2==i3 && o.NSnips[k].nlist==i3drawnum)
			{
				Draw_NSnip(L, o, f, pdf, page, k, PdfSnipLength3, PdfSnipWidth3, PosX3, PosY3, K);
			}
		}
	}
	
	//Для отрисовки 2-х обрезков
	static void Draw_2Snips(string[] L, Order o, Font f, PDFjet.NET.PDF pdf, int i1, int i2, bool length, bool Edging)
	{
        Debug.Log("Draw 3 Snips start");
		//Делаем раскладку на PDF
		PDFjet.NET.Page page=new PDFjet.NET.Page(pdf, PDFjet.NET.A4.PORTRAIT);

		bool flag_slots=false; //Отображать ли слоты	
		
		float leftLine=65;
		float upLine=210;
		float height=600;
		float width=500;
		float s_width=290;
		float s_height=240;
		float KofS=20;
		float K;
        
        if ((o.Snips[i1].Length_mm > o.parameters.ListLength_mm) || (o.Snips[i1].Width_mm > o.parameters.ListWidth_mm) || (o.Snips[i2].Length_mm > o.parameters.ListLength_mm) || (o.Snips[i2].Width_mm > o.parameters.ListWidth_mm))
        {
            float k1 = Get_PDF_K(o.Snips[i1].Length_mm, o.Snips[i1].Width_mm);
            float k2 = Get_PDF_K(o.Snips[i2].Length_mm, o.Snips[i2].Width_mm);
            // When either offcut is larger than the sheet, the smaller of their two scales is used
            // so that both fit.
            if (k1 - k2 <= 0.001f) K = k1; else K = k2;
        }
        else K = Get_PDF_K(o.parameters.ListLength_mm, o.parameters.ListWidth_mm)*0.95f;
        float Padding = o.parameters.Padding*K;	
		TitleOneList(L, o, f, page);		
		PageNumber++;
		DrawText(page, f, 10f, string.Empty + PageNumber, 570,820, 2);		
		page.SetBrushColor(gray);
		page.SetPenWidth(0.7f);
		page.SetPenColor(0);		
		page.SetBrushColor(gray);
		page.SetPenWidth(1f);
		float PdfSnipWidth1=0, PdfSnipLength1=0;
		float PdfSnipWidth2=0, PdfSnipLength2=0;
		float WidthX1=0, LengY1=0;
		float WidthX2=0, LengY2=0;
		float PosX1=0, PosY1=0;
		float PosX2=0, PosY2=0;
		int i1drawnum=0;
		int i2drawnum=0;
		if(i1!=-1)
		{
			i1drawnum=o.Snips[i1].nDrawed+1;
			o.Snips[i1].nDrawed++;
			string	str=L[109]+": "+o.Snips[i1]._length+" X "+o.Snips[i1]._width+" - "+o.Snips[i1].nDrawed+" (" + o.Snips[i1].nCutted + ")";
			PdfSnipLength1=o.Snips[i1].Length_mm*K;
			PdfSnipWidth1=o.Snips[i1].Width_mm*K;
			if (length==true)
			{
				WidthX1=(s_height-PdfSnipWidth1)/2;				
				LengY1=(height-PdfSnipLength1)/2;
				PosX1=leftLine+WidthX1;
				PosY1=upLine+height-LengY1-PdfSnipLength1;	
				L_Size(page, f, 12f, str, leftLine+11, upLine+height/2); //Подпись обрезка номер				
			}
			else
			{
				WidthX1=(width-PdfSnipWidth1)/2;				
				LengY1=(s_width-PdfSnipLength1)/2;
				PosX1=leftLine+WidthX1;
				PosY1=upLine+s_width*2+KofS-LengY1-PdfSnipLength1;	
				L_Size(page, f, 12f, str, leftLine+11, upLine+s_width+KofS+s_width/2); //Подпись обрезка номер
			}
			page.SetBrushColor(gray);
			page.SetPenWidth(1f);
			page.FillRect(PosX1, PosY1, PdfSnipWidth1, PdfSnipLength1);
			page.DrawRect(PosX1, PosY1, PdfSnipWidth1, PdfSnipLength1);
		}	
		if(i2!=-1)
		{		
			i2drawnum=o.Snips[i2].nDrawed+1;
			o.Snips[i2].nDrawed++;	
			string	str=L[109]+": "+o.Snips[i2]._length+" X "+o.Snips[i2]._width+" - "+o.Snips[i2].nDrawed+" (" + o.Snips[i2].nCutted + ")";			
			if (length==true)
			{
				PdfSnipLength2=o.Snips[i2].Length_mm*K;
				PdfSnipWidth2=o.Snips[i2].Width_mm*K;
				WidthX2=(s_height-PdfSnipWidth2)/2;				
				LengY2=(height-PdfSnipLength2)/2;
				PosX2=leftLine+s_height+KofS+WidthX2;
				PosY2=upLine+height-LengY2-PdfSnipLength2;					
				L_Size(page, f, 12f, str, leftLine+s_height+KofS+11, upLine+height/2); //Подпись обрезка номер					
			}
			else
			{
				PdfSnipLength2=o.Snips[i2].Length_mm*K;
				PdfSnipWidth2=o.Snips[i2].Width_mm*K;
				WidthX2=(width-PdfSnipWidth2)/2;				
				LengY2=(s_width-PdfSnipLength2)/2;
				PosX2=leftLine+WidthX2;
				PosY2=upLine+s_width-LengY2-PdfSnipLength2;					
				L_Size(page, f, 12f, str, leftLine+11, upLine+s_width/2); //Подпись обрезка номер
			}
			page.SetBrushColor(gray);
			page.SetPenWidth(1f);
			page.FillRect(PosX2, PosY2, PdfSnipWidth2, PdfSnipLength2);
			page.DrawRect(PosX2, PosY2, PdfSnipWidth2, PdfSnipLength2);				
		}		
		float tableX=82;
		float rectS=16;
		L_Size(page, f, 11f, L[33], 77, 115);
		float textS=9f;
		if (f.StringWidth(L[40])>40) textS=textS*f.StringWidth(L[40])/43;
		if (f.StringWidth(L[41])>40) textS=textS*f.StringWidth(L[41])/43;
		if (f.StringWidth(L[43])>40) textS=textS*f.StringWidth(L[43])/43;
		f.SetSize(textS);
		page.SetBrushColor(gray);
		page.FillRect(tableX, 164, rectS, 31);
		page.DrawRect(tableX, 164, rectS, 31);
		L_Size(page, f, textS, "N", tableX+13f, 179.5f);
		page.SetBrushColor(gray);
		page.FillRect(tableX, 121, rectS, 43);
		page.DrawRect(tableX, 121, rectS, 43);
		L_Size(page, f, textS, L[40], tableX+13f, 142.5f);
		page.SetBrushColor(gray);
		page.FillRect(tableX, 78, rectS, 43);
		page.DrawRect(tableX, 78, rectS, 43);
		L_Size(page, f, textS, L[41], tableX+13f, 99.5f);
		page.SetBrushColor(gray);
		page.FillRect(tableX, 35, rectS, 43);
		page.DrawRect(tableX, 35, rectS, 43);
		L_Size(page, f, textS, L[43], tableX+13f, 56.5f);
		for(int i=0; i<o.Parts.Count;i++)
		{					
			int amount=0;
			//Рисуем детали
			for(int k=0; k<o.Parts[i].Amount; k++)
			{
				if (i1!=-1 && o.Parts[i].Coords[k].list*-1-2==i1 && o.Parts[i].Coords[k].nlist==i1drawnum)
				{
					DrawPart(L, o, f, pdf, page, i, k, PdfSnipLength1, PdfSnipWidth1, PosX1, PosY1, K, Edging);
					amount++;
				}
				else if (i2!=-1 && o.Parts[i].Coords[k].list*-1-2==i2 && o.Parts[i].Coords[k].nlist==i2drawnum)
				{
					DrawPart(L, o, f, pdf, page, i, k, PdfSnipLength2, PdfSnipWidth2, PosX2, PosY2, K, Edging);
					amount++;
				}				
			}			
			//Выводим данные по деталям в список
			if(amount>0)
			{
				tableX=tableX+rectS;
				page.DrawRect(tableX, 164, rectS, 31);
				L_Size(page, f, textS, ""+(i+1), tableX+13f, 179.5f);						
				page.DrawRect(tableX, 121, rectS, 43);
				L_Size(page, f, textS, o.Parts[i]._length, tableX+13f, 142.5f);
				page.DrawRect(tableX, 78, rectS, 43);
				L_Size(page, f, textS, o.Parts[i]._width, tableX+13f, 99.5f);		
				page.DrawRect(tableX, 35, rectS, 43);
				L_Size(page, f, textS, ""+amount, tableX+13f, 56.5f);
			}				
		}
		//Рисуем пустой обрезок
		for(int k=0; k<o.NSnips.Count; k++)
		{
			if (i1!=-1 && o.NSnips[k].list*-1-2==i1 && o.NSnips[k].nlist==i1drawnum)
			{
				Draw_NSnip(L, o, f, pdf, page, k, PdfSnipLength1, PdfSnipWidth1, PosX1, PosY1, K);					
			}
			else if (i2!=-1 && o.NSnips[k].list*-1-2==i2 && o.NSnips[k].nlist==i2drawnum)
			{
				Draw_NSnip(L, o, f, pdf, page, k, PdfSnipLength2, PdfSnipWidth2, PosX2, PosY2, K);
			}
		}
	}
	
	//Для отрисовки 1-го обрезка
	static void Draw_1Snips(string[] L, Order o, Font f, PDFjet.NET.PDF pdf,
	int i1, bool Edging)
	{
        Debug.Log("Draw 3 Snips start");
		//Делаем раскладку на PDF
		PDFjet.NET.Page page=new PDFjet.NET.Page(pdf, PDFjet.NET.A4.PORTRAIT);

		bool flag_slots=false; //Отображать ли слоты
			
		
		float leftLine=65;
		float upLine=210;
		float height=600;
		float width=500;
		float s_width=290;
		float s_height=240;
		float KofS=20;
        float K;
        if ((o.Snips[i1].Length_mm > o.parameters.ListLength_mm) || (o.Snips[i1].Width_mm > o.parameters.ListWidth_mm))
        {
            K = Get_PDF_K(o.Snips[i1].Length_mm, o.Snips[i1].Width_mm);
        }
        else
        {
            K = Get_PDF_K(o.parameters.ListLength_mm, o.parameters.ListWidth_mm) * 0.95f;
        }
		float Padding=o.parameters.Padding*K;	
		
		TitleOneList(L, o, f, page);		
		PageNumber++;
		DrawText(page, f, 10f, string.Empty + PageNumber, 570,820, 2);		
		page.SetBrushColor(gray);
		page.SetPenWidth(0.7f);
		page.SetPenColor(0);		
		page.SetBrushColor(gray);
		page.SetPenWidth(1f);
		float PdfSnipWidth1=0, PdfSnipLength1=0;
		float WidthX1=0, LengY1=0;
		int i1drawnum=0;
		if(i1!=-1)
		{
			i1drawnum=o.Snips[i1].nDrawed+1;
			o.Snips[i1].nDrawed++;
			string	str=L[109]+": "+o.Snips[i1]._length+" X "+o.Snips[i1]._width+" - "+o.Snips[i1].nDrawed+" (" + o.Snips[i1].nCutted + ")";			
			PdfSnipLength1=o.Snips[i1].Length_mm*K;
			PdfSnipWidth1=o.Snips[i1].Width_mm*K;					
			WidthX1=(width-PdfSnipWidth1)/2;				
			LengY1=(height-PdfSnipLength1)/2;
			float PdfSnipWidth=leftLine+WidthX1;
			float PdfSnipLength=upLine+height-LengY1-PdfSnipLength1;					
			L_Size(page, f, 12f, str, leftLine+11, upLine+height/2); //Подпись обрезка номер					
			page.SetBrushColor(gray);
			page.SetPenWidth(1f);
			page.FillRect(PdfSnipWidth, PdfSnipLength, PdfSnipWidth1, PdfSnipLength1);
			page.DrawRect(PdfSnipWidth, PdfSnipLength, PdfSnipWidth1, PdfSnipLength1);
		}		
		float tableX=82;
		float rectS=16;
		L_Size(page, f, 11f, L[33], 77, 115);
		float textS=9f;
		if (f.StringWidth(L[40])>40) textS=textS*f.StringWidth(L[40])/43;
		if (f.StringWidth(L[41])>40) textS=textS*f.StringWidth(L[41])/43;
		if (f.StringWidth(L[43])>40) textS=textS*f.StringWidth(L[43])/43;
		f.SetSize(textS);
		page.SetBrushColor(gray);
		page.FillRect(tableX, 164, rectS, 31);
		page.DrawRect(tableX, 164, rectS, 31);
		L_Size(page, f, textS, "N", tableX+13f, 179.5f);
		page.SetBrushColor(gray);
		page.FillRect(tableX, 121, rectS, 43);
		page.DrawRect(tableX, 121, rectS, 43);
		L_Size(page, f, textS, L[40], tableX+13f, 142.5f);
		page.SetBrushColor(gray);
		page.FillRect(tableX, 78, rectS, 43);
		page.DrawRect(tableX, 78, rectS, 43);
		L_Size(page, f, textS, L[41], tableX+13f, 99.5f);
		page.SetBrushColor(gray);
		page.FillRect(tableX, 35, rectS, 43);
		page.DrawRect(tableX, 35, rectS, 43);
		L_Size(page, f, textS, L[43], tableX+13f, 56.5f);
		for(int i=0; i<o.Parts.Count;i++)
		{					
			int amount=0;
			//Рисуем детали
			for(int k=0; k<o.Parts[i].Amount; k++)
			{
				if (i1!=-1 && o.Parts[i].Coords[k].list*-1-2==i1 && o.Parts[i].Coords[k].nlist==i1drawnum)
				{
					DrawPart(L, o, f, pdf, page, i, k, PdfSnipLength1, PdfSnipWidth1, leftLine+WidthX1, upLine+height-LengY1-PdfSnipLength1, K, Edging);
					amount++;
				}
			}			
			//Выводим данные по деталям в список
			if(amount>0)
			{
				tableX=tableX+rectS;
				page.DrawRect(tableX, 164, rectS, 31);
				L_Size(page, f, textS, ""+(i+1), tableX+13f, 179.5f);						
				page.DrawRect(tableX, 121, rectS, 43);
				L_Size(page, f, textS, o.Parts[i]._length, tableX+13f, 142.5f);
				page.DrawRect(tableX, 78, rectS, 43);
				L_Size(page, f, textS, o.Parts[i]._width, tableX+13f, 99.5f);		
				page.DrawRect(tableX, 35, rectS, 43);
				L_Size(page, f, textS, ""+amount, tableX+13f, 56.5f);
			}				
		}
		//Рисуем пустой обрезок
		for(int k=0; k<o.NSnips.Count; k++)
		{
			if (i1!=-1 && o.NSnips[k].list*-1-2==i1 && o.NSnips[k].nlist==i1drawnum)
			{
				Draw_NSnip(L, o, f, pdf, page, k, PdfSnipLength1, PdfSnipWidth1, leftLine+WidthX1, upLine+height-LengY1-PdfSnipLength1, K);					
			}
		}
	}
	
	//Отрисовка детали
	//p - страница на невидимом PDF документе
	//X, Y - сдвиг обреза относительно координат
	//LL, LW - длина и ширина обреза в пикселях на PDF
	//co - номер отрисовываемой детали в массиве
	//Kpdf - коэффициент сжатия 590mm => 500px (590 - длина обреза, 500 - ширина обреза на PDF)
	static void DrawPart(string[] L, Order o, Font f, PDFjet.NET.PDF pdf, 
	 PDFjet.NET.Page p, int index, int co, float LL, float LW, float X, float Y, float Kpdf, bool Edging)
	{
		bool flag_slots=false; //Отображать ли слоты

        float XL = 0; float YW = 0;
        float LLdet, LWdet; string length, width;
         
        if (o.Parts[index].Coords[co].isTurn)
        {
            LLdet = o.Parts[index].Width_mm * Kpdf;
            LWdet = o.Parts[index].Length_mm * Kpdf;
            length = o.Parts[index]._width;
            width = o.Parts[index]._length;
        }
        else
        {
            LLdet = o.Parts[index].Length_mm * Kpdf;
            LWdet = o.Parts[index].Width_mm * Kpdf;
            length = o.Parts[index]._length;
            width = o.Parts[index]._width;
        }        

		switch(o.parameters.StartPoint)
		{
			case 1: XL=X+o.Parts[index].Coords[co].Y*Kpdf;
			YW=Y+LL-LLdet-o.Parts[index].Coords[co].X*Kpdf; break;
			case 2: XL=X+LW-o.Parts[index].Coords[co].Y*Kpdf-LWdet;
			YW=Y+LL-LLdet-o.Parts[index].Coords[co].X*Kpdf; break;
			case 3: XL=X+o.Parts[index].Coords[co].Y*Kpdf;
			YW=Y+o.Parts[index].Coords[co].X*Kpdf; break;
			case 4: XL=X+LW-o.Parts[index].Coords[co].Y*Kpdf-LWdet;
			YW=Y+o.Parts[index].Coords[co].X*Kpdf; break;
		}		
		p.SetBrushColor(white);
        p.SetPenWidth(0.7f);
		p.FillRect(XL, YW, LWdet, LLdet);
		p.DrawRect(XL, YW, LWdet, LLdet);
       
        float textS1 = 10;
        float dX = 0;
        // Label offsets follow the instance's orientation. Two slot lines on the side drawn
        // vertically shift the length label 5 pt right; two on the other side lift the width label
        // 5 pt.
        if (((!o.Parts[index].Coords[co].isTurn) && (o.Parts[index].ESlotsLength == 2)) || (o.Parts[index].Coords[co].isTurn && o.Parts[index].ESlotsWidth == 2))
            dX = 5;
		f.SetSize(textS1);
		if (f.StringWidth(length)>LLdet ) textS1=textS1*((LLdet-3)/f.StringWidth(length))-(float)0.5;
		L_Size(p, f, textS1, length, XL+10+dX, YW+LLdet/2);
        float dY = 0;
        if ((!o.Parts[index].Coords[co].isTurn && o.Parts[index].ESlotsWidth == 2) || (o.Parts[index].Coords[co].isTurn && o.Parts[index].ESlotsLength == 2))
            dY = 5;
        textS1 = 10;
        f.SetSize(textS1);
		if (f.StringWidth(width)>LWdet ) textS1=textS1*((LWdet-3)/f.StringWidth(width))-(float)0.5;			
		W_Size(p, f, textS1, width, XL+ LWdet/2, YW+LLdet-10-dY);
		
		f.SetSize(9f);
		if (LWdet>20 && LLdet>50) L_Size(p, f, textS1, "N"+(index+1), XL+LWdet-6, YW+f.StringWidth("N"+(index+1)));
		if (LWdet>20 && LLdet<=50) W_Size(p, f, textS1, "N"+(index+1), XL+LWdet-f.StringWidth("N"+(index+1)), YW+1+6);
		
		if (o.Parts[index].PP)
		{
			flag_slots=true;
			p.DrawRect(XL+LWdet/2-4, YW+LLdet/2-4, 8, 8);
			p.SetPenWidth(1.2f);
			p.DrawLine(XL+LWdet/2-3, YW+LLdet/2-3, XL+LWdet/2+3, YW+LLdet/2+3);
			p.DrawLine(XL+LWdet/2-3, YW+LLdet/2+3, XL+LWdet/2+3, YW+LLdet/2-3);
			p.SetPenWidth(0.7f);					
		}        

        if (Edging)
        {

            float LineS = 1f;
            float leftLine1 = XL + 12 + dX, upLine1 = YW + LLdet / 2 - 10;
            int w, h;
            if (o.Parts[index].Coords[co].isTurn)
            {
                w = o.Parts[index].EWidth;
                h = o.Parts[index].ELength;
            }
            else
            {
                w = o.Parts[index].ELength;
                h = o.Parts[index].EWidth;
            }
            if (LLdet >= 20)
            {
                switch (w)
                {
                    case 0: break;
                    case 1: Draw_V_Line(leftLine1, upLine1, 20, LineS, p); break;
                    case 2: Draw_V_Line(leftLine1, upLine1, 20, LineS, p);
                        Draw_V_Line(leftLine1 + 2, upLine1, 20, LineS, p);
                        break;
                    case 3: Draw_V_Line(leftLine1, upLine1, 4, LineS, p);
                        Draw_V_Line(leftLine1, upLine1 + 7.5f, 5, LineS, p);
                        Draw_V_Line(leftLine1, upLine1 + 16, 4, LineS, p);
                        break;
                    case 4: Draw_V_Line(leftLine1, upLine1, 4, LineS, p);
                        Draw_V_Line(leftLine1, upLine1 + 7.5f, 5, LineS, p);
                        Draw_V_Line(leftLine1, upLine1 + 16, 4, LineS, p);
                        Draw_V_Line(leftLine1 + 2, upLine1, 4, LineS, p);
                        Draw_V_Line(leftLine1 + 2, upLine1 + 7.5f, 5, LineS, p);
                        Draw_V_Line(leftLine1 + 2, upLine1 + 16, 4, LineS, p);
                        break;
                    case 5: Draw_V_Line(leftLine1, upLine1, 20, LineS, p);
                        Draw_V_Line(leftLine1 + 2, upLine1, 4, LineS, p);
                        Draw_V_Line(leftLine1 + 2, upLine1 + 7.5f, 5, LineS, p);
                        Draw_V_Line(leftLine1 + 2, upLine1 + 16, 4, LineS, p);
                        break;
                }
            }
            leftLine1 = XL + LWdet / 2 - 10;
            upLine1 = YW + LLdet - 12 - dY;
            if (LWdet >= 20)
            {
                switch (h)
                {
                    case 0: break;
                    case 1: Draw_H_Line(leftLine1, upLine1, 20, LineS, p); break;
                    case 2: Draw_H_Line(leftLine1, upLine1, 20, LineS, p);
                        Draw_H_Line(leftLine1, upLine1 - 2, 20, LineS, p);
                        break;
                    case 3: Draw_H_Line(leftLine1, upLine1, 4, LineS, p);
                        Draw_H_Line(leftLine1 + 7.5f, upLine1, 5, LineS, p);
                        Draw_H_Line(leftLine1 + 16, upLine1, 4, LineS, p);
                        break;
                    case 4: Draw_H_Line(leftLine1, upLine1, 4, LineS, p);
                        Draw_H_Line(leftLine1 + 7.5f, upLine1, 5, LineS, p);
                        Draw_H_Line(leftLine1 + 16, upLine1, 4, LineS, p);
                        Draw_H_Line(leftLine1, upLine1 - 2, 4, LineS, p);
                        Draw_H_Line(leftLine1 + 7.5f, upLine1 - 2, 5, LineS, p);
                        Draw_H_Line(leftLine1 + 16, upLine1 - 2, 4, LineS, p);
                        break;
                    case 5: Draw_H_Line(leftLine1, upLine1, 20, LineS, p);
                        Draw_H_Line(leftLine1, upLine1 - 2, 4, LineS, p);
                        Draw_H_Line(leftLine1 + 7.5f, upLine1 - 2, 5, LineS, p);
                        Draw_H_Line(leftLine1 + 16, upLine1 - 2, 4, LineS, p);
                        break;
                }
            }
        }

        if (Edging)
        {
            float zeroX = YW;
            // Slot dashes here are 7 pt long with 5 pt gaps in both directions.
            float sizeX = 7;
            p.SetPenWidth(0.7f);
            int XX1, YY1;
            if (o.Parts[index].Coords[co].isTurn)
            {
                XX1 = o.Parts[index].ESlotsWidth;
                YY1 = o.Parts[index].ESlotsLength;
            }
            else
            {
                XX1 = o.Parts[index].ESlotsLength;
                YY1 = o.Parts[index].ESlotsWidth;
            }
            switch (XX1)
            {
                case 0: break;
                case 1:
                    while (zeroX < (YW + LLdet))
                    {
                        if ((zeroX + sizeX) > (YW + LLdet)) sizeX = YW + LLdet - zeroX;
                        p.DrawLine(XL + LWdet - 2, zeroX, XL + LWdet - 2, zeroX + sizeX);
                        p.DrawLine(XL + LWdet - 4, zeroX, XL + LWdet - 4, zeroX + sizeX);
                        zeroX = zeroX + sizeX + 5;
                    }
                    break;
                case 2:
                    while (zeroX < (YW + LLdet))
                    {
                        if ((zeroX + sizeX) > (YW + LLdet)) sizeX = YW + LLdet - zeroX;
                        p.DrawLine(XL + LWdet - 2, zeroX, XL + LWdet - 2, zeroX + sizeX);
                        p.DrawLine(XL + LWdet - 4, zeroX, XL + LWdet - 4, zeroX + sizeX);
                        p.DrawLine(XL + 2, zeroX, XL + 2, zeroX + sizeX);
                        p.DrawLine(XL + 4, zeroX, XL + 4, zeroX + sizeX);
                        zeroX = zeroX + sizeX + 5;
                    }
                    break;
            }
            sizeX = 7;
            zeroX = XL;
            switch (YY1)
            {
                case 0: break;
                case 1:
                    while (zeroX < XL + LWdet)
                    {
                        if ((zeroX + sizeX) > (XL + LWdet)) sizeX = XL + LWdet - zeroX;
                        p.DrawLine(zeroX, YW + 2, zeroX + sizeX, YW + 2);
                        p.DrawLine(zeroX, YW + 4, zeroX + sizeX, YW + 4);
                        zeroX = zeroX + sizeX + 5;
                    }
                    break;
                case 2:
                    while (zeroX < XL + LWdet)
                    {
                        if ((zeroX + sizeX) > (XL + LWdet)) sizeX = XL + LWdet - zeroX;
                        p.DrawLine(zeroX, YW + 2, zeroX + sizeX, YW + 2);
                        p.DrawLine(zeroX, YW + 4, zeroX + sizeX, YW + 4);
                        p.DrawLine(zeroX, YW + LLdet - 2, zeroX + sizeX, YW + LLdet - 2);
                        p.DrawLine(zeroX, YW + LLdet - 4, zeroX + sizeX, YW + LLdet - 4);
                        zeroX = zeroX + sizeX + 5;
                    }
                    break;
            }
        }
    }

	//Отрисовка обрезка
	//p - страница на невидимом PDF документе
	//i - индекс обрезка
	//LL, LW - длина и ширина обреза в пикселях на PDF
	//sX - сдвиг обреза относительно координат
	//Kpdf - коэффициент сжатия mm=>px
	static void Draw_NSnip(string[] L, Order o, Font f, PDFjet.NET.PDF pdf, PDFjet.NET.Page p, int i, float LL, float LW, float sX, float sY, float Kpdf)
	{

		float X=0, Y=0;
		float length=o.NSnips[i].Length_mm*Kpdf;
		float width=o.NSnips[i].Width_mm*Kpdf;
		switch(o.parameters.StartPoint)
		{
			case 1: X=sX+o.NSnips[i].Y*Kpdf; Y=sY+LL-length-o.NSnips[i].X*Kpdf; break;
			case 2: X=sX+LW-o.NSnips[i].Y*Kpdf-width; Y=sY+LL-length-o.NSnips[i].X*Kpdf; break;
			case 3: X=sX+o.NSnips[i].Y*Kpdf; Y=sY+o.NSnips[i].X*Kpdf; break;
			case 4: X=sX+LW-o.NSnips[i].Y*Kpdf-width; Y=sY+o.NSnips[i].X*Kpdf; break;
		}
		
		p.SetBrushColor(white);
		p.FillRect(X, Y, width, length);
		p.DrawRect(X, Y, width, length);
		int length1=(int)length;
		int width1=(int)width;
		p.SetPenColor(8421504); 
		p.SetPenWidth(0.5f);
		for (int j=5; j<=length1+width1; j=j+20)
		{
			if (j<=length1 && j<=width1)
			{
				p.DrawLine(X, Y+(float)j, X+(float)j, Y);
			}
			if (j<=length1 && j>width1)
			{
				p.DrawLine(X, Y+(float)j, X+(float)width1, Y+(float)j-(float)width1); 
			}
			if ((j>length1) && (j<width1))
			{
				p.DrawLine(X+(float)j-(float)length1, Y+(float)length1, X+j, Y);
			}
			if ((j>length1) && (j>width1))
			{
				p.DrawLine(X+(float)j-(float)length1, Y+(float)length1, X+(float)width1, Y+(float)j-(float)width1);
			}
		}
		p.SetPenColor(0);
		
		if(length>15 && width>15)
		{
			float textS1=9;
			string sLength=ConvertSize(o.NSnips[i].Length_mm.ToString(), Constants.UNITS_MM, o.parameters.Units);
			string sWidth=ConvertSize(o.NSnips[i].Width_mm.ToString(), Constants.UNITS_MM, o.parameters.Units);
			f.SetSize(textS1);
			if (f.StringWidth(sLength)>length ) textS1=textS1*(length/f.StringWidth(sLength))-(float)0.5;
			L_Size(p, f, textS1, sLength, X+10, Y+length/2);
			textS1=9;
			f.SetSize(textS1);
			if (f.StringWidth(sWidth)>width ) textS1=textS1*(width/f.StringWidth(sWidth))-(float)0.5;			
			W_Size(p, f, textS1, sWidth, X+width/2, Y+length-10);
		}
	}

	//Отрисовка использованных обрезков
	static void Draw_Snips(string[] L, Order o, Font f, PDFjet.NET.PDF pdf, bool Edging)
	{
		if(o.Snips.Count>0)
		{
			int nowSheet=0;
			for(int i=0; i<o.Snips.Count; i++)
			{
				o.Snips[i].nDrawed=0;
			}

            List<int> smallList = new List<int>();
            List<int> longList = new List<int>();
            List<int> wideList = new List<int>();
            List<int> largeList = new List<int>();

			float tempWidth=80;
			// These half-sheet limits split offcuts into the four groups. On a 2800 x 2070 sheet
			// they are 1400 and 1035.
			int limitLength=o.parameters.ListLength_mm/2;
			int limitWidth=o.parameters.ListWidth_mm/2;
            int p_LL = o.parameters.ListLength_mm;
            int p_LW = o.parameters.ListWidth_mm;
			for(int i=0; i<o.Snips.Count; i++)
			{
				// After the reset this equals nCutted, the number of copies the layout opened.
				// Each copy gets its own entry in a list.
				int copies=o.Snips[i].nCutted-o.Snips[i].nDrawed;
				if(copies>0)
				{					
					int SL=o.Snips[i].Length_mm;
					int W=o.Snips[i].Width_mm;
                    // A copy exactly half a sheet in a side counts as long or wide.
                    if ((SL < limitLength) && (W < limitWidth))
                    {
                        for (int hh = 0; hh < copies; hh++)
                        {
                            smallList.Add(i);                            
                        }
                    }
                    if ((SL >= limitLength) && (W < limitWidth))
                    {
                        for (int hh = 0; hh < copies; hh++)
                        {
                            longList.Add(i);
                        }
                    }
                    if ((SL < limitLength) && (W >= limitWidth))
                    {
                        for (int hh = 0; hh < copies; hh++)
                        {
                            wideList.Add(i);
                        }
                    }
                    if ((SL >= limitLength) && (W >= limitWidth))
                    {
                        for (int hh = 0; hh < copies; hh++)
                        {
                            largeList.Add(i);
                        }
                    }
				}
			}

            if (smallList.Count >= 4)
            {
                int smallCount = smallList.Count;
                // Integer division: 11 small copies give 2 full pages and leave 3.
                int pagesOfFour = (int)Math.Truncate((float)(smallCount / 4));
                for (int hh = 0; hh < pagesOfFour; hh++)
                {
                   
                    Draw_4Snips(L, o, f, pdf, smallList[0], smallList[1], smallList[2], smallList[3], Edging);
                    for (int i1 = 0; i1 < 4; i1++)
                        smallList.RemoveAt(0);
                }
            }
            // Three left over share a four-cell page with the last cell empty.
            if (smallList.Count == 3)
            {
                Draw_4Snips(L, o, f, pdf, smallList[0], smallList[1], smallList[2], -1, Edging);
                for (int i1 = 0; i1 < 3; i1++)
                    smallList.RemoveAt(0);
            }


            if ((smallList.Count == 2) && (longList.Count == 0) && (wideList.Count == 0)) {
                Draw_4Snips(L, o, f, pdf, smallList[0], smallList[1], -1, -1, Edging);
            }

            if ((smallList.Count == 1) && (longList.Count == 0) && (wideList.Count == 0)) {
                Draw_4Snips(L, o, f, pdf, smallList[0], -1, -1, -1, Edging);
            }

            // One or two small copies, with long or wide ones waiting, share a three-offcut page
            // with the first long one or the first wide one.
            if ((smallList.Count == 1) || (smallList.Count == 2))
            {
                if ((longList.Count != 0) || (wideList.Count != 0))
                {
                    int id1 = smallList[0];
                    int id2 = -1;
                    if (smallList.Count == 2) id2 = smallList[1];

                    // The long list is used when the wide count is even. Long 1 and wide 0 uses a
                    // long one; long 2 and wide 1 uses a wide one; long 0 and wide 2 uses a wide
                    // one.
                    if ((longList.Count % 2 != 0 && wideList.Count % 2 == 0) || (longList.Count != 0 && longList.Count % 2 == 0 && wideList.Count % 2 == 0))
                    {
                        Draw_3Snips(L, o, f, pdf, id1, id2, longList[0], true, Edging);
                        for (int i1 = 0; i1 < smallList.Count; i1++) smallList.RemoveAt(0);
                        longList.RemoveAt(0);
                    }
                    else if ((wideList.Count % 2 != 0) || ((wideList.Count != 0) && (wideList.Count % 2 == 0)))
                    {

                        Draw_3Snips(L, o, f, pdf, id1, id2, wideList[0], false, Edging);
                        for (int i1 = 0; i1 < smallList.Count; i1++) smallList.RemoveAt(0);
                        wideList.RemoveAt(0);


                    }
                }
            }

            // Long copies go two per page in full-height columns, and an odd one left over gets a
            // page of its own.
            int pages = (int)Math.Truncate((float)(longList.Count / 2));
			if(longList.Count>=2)
			{
				for(int hh=0; hh<pages;hh++)
				{
					Draw_2Snips(L, o, f, pdf, longList[0], longList[1], true, Edging);
					for (int i1=0; i1<2; i1++) longList.RemoveAt(0);				
				}
			}
            
			if(longList.Count==1)
			{		
				Draw_1Snips(L, o, f, pdf, longList[0], Edging);
				longList.RemoveAt(0);
			}
			pages = (int)Math.Truncate((float)(wideList.Count / 2));
			if(wideList.Count>=2)
			{
				for(int hh=0; hh<pages;hh++)
				{
					Draw_2Snips(L, o, f, pdf, wideList[0], wideList[1], false, Edging);
					for (int i1=0; i1<2; i1++) wideList.RemoveAt(0);				
				}
			}
            
			if(wideList.Count==1)
			{
				Draw_1Snips(L, o, f, pdf, wideList[0], Edging);
				wideList.RemoveAt(0);
			}
			//largeList
			pages = largeList.Count;
			for(int hh=0; hh<pages;hh++)
			{
				Draw_1Snips(L, o, f, pdf, largeList[0], Edging);
				largeList.RemoveAt(0);
			}
		}
	}	
	
	//Отрисовка таблицы статистики
	static void Cut_Table(string[] L, Order o, Font f, PDFjet.NET.Page p)
	{		
		/*
		Отрисовка статистики
		*/		
		int text12S=9;
		float box1LineWidth=0.5f;
		float box1X=170, box2X=100;
		float box1Y=32, box1Y2=80;
		float box1H=16, box1W=540;
		int item1Color=gray;
		int TextColor = white;
		int LineColor=black;
		int item2Color=darkgray;
		
		int unit=o.parameters.Units;		
		string mm2, m2;
		// Millimetre orders use one pair of unit labels from L; any other unit uses the other
		// pair.
		if (unit==Constants.UNITS_MM)
		{			
			mm2=L[83];
			m2=L[81];
		}
		else
		{
			mm2=L[84];
			m2=L[82];
		}

		DrawRect(box1Y, box1Y2, box1W, box1H, box1LineWidth, item1Color, true, p);
		DrawRect(box1Y, box1Y2, box1W, box1H, box1LineWidth, LineColor, false, p);		
		DrawText(p, f, text12S+3, L[36], 300, box1Y2+box1H-4, 3,0,LineColor);				
		//Левая
		DrawRect(box1Y, box1Y2+box1H*1, box1X, box1H, box1LineWidth, item1Color, true, p);
		DrawRect(box1Y, box1Y2+box1H*1, box1X, box1H, box1LineWidth, LineColor, false, p);
		DrawText(p, f, text12S, L[66],	box1Y+4, box1Y2+box1H*2-4, 1);
		
		DrawRect(box1Y, box1Y2+box1H*2, box1X, box1H, box1LineWidth, item1Color, true, p);
		DrawRect(box1Y, box1Y2+box1H*2, box1X, box1H, box1LineWidth, LineColor, false, p);
		DrawText(p, f, text12S, L[132], box1Y+4, box1Y2+box1H*3-4, 1);
		
		DrawRect(box1Y, box1Y2+box1H*3, box1X, box1H, box1LineWidth, item1Color, true, p);
		DrawRect(box1Y, box1Y2+box1H*3, box1X, box1H, box1LineWidth, LineColor, false, p);
		DrawText(p, f, text12S, L[133], box1Y+4, box1Y2+box1H*4-4, 1);
		
		DrawRect(box1Y, box1Y2+box1H*4, box1X, 16, box1LineWidth, item1Color, true, p);
		DrawRect(box1Y, box1Y2+box1H*4, box1X, box1H, box1LineWidth, LineColor, false, p);
		DrawText(p, f, text12S, L[134], box1Y+4, box1Y2+box1H*5-4, 1);
		
		DrawRect(box1Y, box1Y2+box1H*5, box1X, box1H, box1LineWidth, item1Color, true, p);
		DrawRect(box1Y, box1Y2+box1H*5, box1X, box1H, box1LineWidth, LineColor, false, p);
		DrawText(p, f, text12S, L[135], box1Y+4, box1Y2+box1H*6-4, 1);
		
		DrawRect(box1Y, box1Y2+box1H*6, box1X, box1H, box1LineWidth, item1Color, true, p);
		DrawRect(box1Y, box1Y2+box1H*6, box1X, box1H, box1LineWidth, LineColor, false, p);
		DrawText(p, f, text12S, L[136], box1Y+4, box1Y2+box1H*7-4, 1);
		
		DrawRect(box1Y, box1Y2+box1H*7, box1X, box1H, box1LineWidth, item1Color, true, p);
		DrawRect(box1Y, box1Y2+box1H*7, box1X, box1H, box1LineWidth, LineColor, false, p);
		DrawText(p, f, text12S, L[137], box1Y+4, box1Y2+box1H*8-4, 1);
		/////////////////////////////////////////////////////
		//Средняя
		float MID=box1Y+box1X+box2X-5;
		DrawRect(box1Y+box1X, box1Y2+box1H*1, box2X, box1H, box1LineWidth, LineColor, false, p);
		DrawText(p, f, text12S, o.parameters._ListLength + " X " + o.parameters._ListWidth, MID, box1Y2+box1H*2-4, 2);
		DrawRect(box1Y+box1X, box1Y2+box1H*2, box2X, box1H, box1LineWidth, LineColor, false, p);
		DrawText(p, f, text12S, "" + o.SheetCount, MID, box1Y2+box1H*3-4, 2);
		DrawRect(box1Y+box1X, box1Y2+box1H*3, box2X, box1H, box1LineWidth, LineColor, false, p);
		DrawText(p, f, text12S, GetSqInUnits(o.SheetSq, unit) +" "+m2, MID, box1Y2+box1H*4-4, 2);
		DrawRect(box1Y+box1X, box1Y2+box1H*4, box2X, box1H, box1LineWidth, LineColor, false, p);
		DrawText(p, f, text12S, GetSqInUnits(o.Sheets_Sq, unit) +" "+  m2, MID, box1Y2+box1H*5-4, 2);
		DrawRect(box1Y+box1X, box1Y2+box1H*5, box2X, box1H, box1LineWidth, LineColor, false, p);
		DrawText(p, f, text12S, "" + o.UsedSnipsCount, MID, box1Y2+box1H*6-4, 2);
		DrawRect(box1Y+box1X, box1Y2+box1H*6, box2X, box1H, box1LineWidth, LineColor, false, p);
		DrawText(p, f, text12S, GetSqInUnits(o.UsedSnipsSq, unit) +" "+ m2, MID, box1Y2+box1H*7-4, 2);
		DrawRect(box1Y+box1X, box1Y2+box1H*7, box2X, box1H, box1LineWidth, LineColor, false, p);
		DrawText(p, f, text12S, GetLengthInUnits(o.L_Cuts, unit) +" "+ mm2, MID, box1Y2+box1H*8-4, 2);
		//////////////////////////////////////		
		//Правая
		MID=box1Y+box1X+box2X;
		int x10;
		x10=9;
		DrawRect(MID, box1Y2+box1H*1, box1X, box1H, box1LineWidth, item1Color, true, p);
		DrawRect(MID, box1Y2+box1H*1, box1X, box1H, box1LineWidth, LineColor, false, p);
		DrawText(p, f, x10, L[138],	MID+4, box1Y2+box1H*2-4, 1);
		
		DrawRect(MID, box1Y2+box1H*2, box1X, box1H, box1LineWidth, item1Color, true, p);
		DrawRect(MID, box1Y2+box1H*2, box1X, box1H, box1LineWidth, LineColor, false, p);
		DrawText(p, f, x10,	L[139], MID+4, box1Y2+box1H*3-4, 1);
		
		DrawRect(MID, box1Y2+box1H*3, box1X, box1H, box1LineWidth, item1Color, true, p);
		DrawRect(MID, box1Y2+box1H*3, box1X, box1H, box1LineWidth, LineColor, false, p);
		DrawText(p, f, x10,	L[140], MID+4, box1Y2+box1H*4-4, 1);
		
		DrawRect(MID, box1Y2+box1H*4, box1X, 16, box1LineWidth, item1Color, true, p);
		DrawRect(MID, box1Y2+box1H*4, box1X, box1H, box1LineWidth, LineColor, false, p);
		DrawText(p, f, x10,	L[141], MID+4, box1Y2+box1H*5-4, 1);		
		
		DrawRect(MID, box1Y2+box1H*5, box1X, box1H, box1LineWidth, item1Color, true, p);
		DrawRect(MID, box1Y2+box1H*5, box1X, box1H, box1LineWidth, LineColor, false, p);
		DrawText(p, f, x10,	L[40]+" "+o.parameters.Edging1Note+" "+o.parameters.Edging1, MID+4, box1Y2+box1H*6-4, 1);
		
		DrawRect(MID, box1Y2+box1H*6, box1X, box1H, box1LineWidth, item1Color, true, p);
		DrawRect(MID, box1Y2+box1H*6, box1X, box1H, box1LineWidth, LineColor, false, p);
		DrawText(p, f, x10,	L[40]+" "+o.parameters.Edging2Note+" "+o.parameters.Edging2, MID+4, box1Y2+box1H*7-4, 1);
		
		DrawRect(MID, box1Y2+box1H*7, box1X, box1H, box1LineWidth, item1Color, true, p);
		DrawRect(MID, box1Y2+box1H*7, box1X, box1H, box1LineWidth, LineColor, false, p);
		DrawText(p, f, x10,	L[143], MID+4, box1Y2+box1H*8-4, 1);
		//////////////////////////////////////
		//Правая2
		MID=box1Y+box1X*2+box2X;
		DrawRect(MID, box1Y2+box1H*1, box2X, box1H, box1LineWidth, LineColor, false, p);
		DrawText(p, f, x10,	""+o.PartsCount, MID+box2X-5, box1Y2+box1H*2-4, 2);
		DrawRect(MID, box1Y2+box1H*2, box2X, box1H, box1LineWidth, LineColor, false, p);
		DrawText(p, f, x10,	GetSqInUnits(o.PartsSq, unit)+" "+m2, MID+box2X-5, box1Y2+box1H*3-4, 2);
		DrawRect(MID, box1Y2+box1H*3, box2X, box1H, box1LineWidth, LineColor, false, p);
		DrawText(p, f, x10,	GetSqInUnits(o.NSnips_Sq, unit)+" "+m2, MID+box2X-5, box1Y2+box1H*4-4, 2);
		DrawRect(MID, box1Y2+box1H*4, box2X, box1H, box1LineWidth, LineColor, false, p);
		DrawText(p, f, x10,	GetSqInUnits(o.Waste_Sq, unit)+" "+m2, MID+box2X-5, box1Y2+box1H*5-4, 2);
		DrawRect(MID, box1Y2+box1H*5, box2X, box1H, box1LineWidth, LineColor, false, p);
		DrawText(p, f, x10,	GetLengthInUnits(o.L_Edging1, unit)+" "+mm2, MID+box2X-5, box1Y2+box1H*6-4, 2);
		DrawRect(MID, box1Y2+box1H*6, box2X, box1H, box1LineWidth, LineColor, false, p);
		DrawText(p, f, x10,	GetLengthInUnits(o.L_Edging2, unit)+" "+mm2, MID+box2X-5, box1Y2+box1H*7-4, 2);
		DrawRect(MID, box1Y2+box1H*7, box2X, box1H, box1LineWidth, LineColor, false, p);
		DrawText(p, f, x10,	GetLengthInUnits(o.L_Slots, unit)+" "+mm2, MID+box2X-5, box1Y2+box1H*8-4, 2);		
		//Доп. инфо		
		DrawRect(300, box1Y2+box1H*9, 270, box1H, box1LineWidth, item1Color, true, p);
		DrawRect(300, box1Y2+box1H*9, 270, box1H, box1LineWidth, LineColor, false, p);
		DrawText(p, f, text12S+3, L[65], 300+135, box1Y2+box1H*10-4, 3, 0, LineColor);

        PDFjet.NET.TextBox textbox = new PDFjet.NET.TextBox(f);
        f.SetSize(10);
        textbox.SetLocation(300, box1Y2+box1H*10);
        textbox.SetText(o.Info);
        textbox.SetWidth(270);        
        textbox.SetSpacing(0);        
        textbox.SetMargin(3);
        textbox.SetHeight(150);
        textbox.SetFont(f);
        textbox.DrawOn(p);

		//Бланк задания кромки и свесов
		text12S++;
		DrawRect(box1Y, box1Y2+box1H*9, 260, box1H, box1LineWidth, item1Color, true, p);
		DrawRect(box1Y, box1Y2+box1H*9, 260, box1H, box1LineWidth, LineColor, false, p);
		DrawText(p, f, text12S+2, L[74],  box1Y+130, box1Y2+box1H*10-4, 3,0,LineColor);		
		DrawRect(box1Y, box1Y2+box1H*10, 200, box1H, box1LineWidth, LineColor, false, p);
		DrawText(p, f, text12S, L[75]+" "+o.parameters.Edging1Note +" "+o.parameters.Edging1, box1Y+3, box1Y2+box1H*11-4, 1,0,LineColor);
		
		DrawRect(box1Y+200, box1Y2+box1H*10, 60, box1H, box1LineWidth, LineColor, false, p);
		// Legend samples: a solid 40 pt line for edging 1, and three 8 pt segments forming a
		// dashed line for edging 2, matching the marks on the diagrams.
		Draw_H_Line(box1Y+200+10, box1Y2+box1H*10+8, 40, 2, p);
		
		DrawRect(box1Y, box1Y2+box1H*11, 200, box1H, box1LineWidth, LineColor, false, p);
		DrawText(p, f, text12S, L[76]+" "+o.parameters.Edging2Note +" "+o.parameters.Edging2, box1Y+3, box1Y2+box1H*12-4, 1,0,LineColor);
		
		DrawRect(box1Y+200, box1Y2+box1H*11, 60, box1H, box1LineWidth, LineColor, false, p);
		Draw_H_Line(box1Y+200+10, box1Y2+box1H*11+8, 8, 2, p);
		Draw_H_Line(box1Y+200+10+16, box1Y2+box1H*11+8, 8, 2, p);
		Draw_H_Line(box1Y+200+10+32, box1Y2+box1H*11+8, 8, 2, p);
		//Бланк задания слотов
		DrawRect(box1Y, box1Y2+box1H*13, 260, box1H, box1LineWidth, item1Color, true, p);
		DrawRect(box1Y, box1Y2+box1H*13, 260, box1H, box1LineWidth, LineColor, false, p);
		DrawText(p, f, text12S+2, L[120],  box1Y+130, box1Y2+box1H*14-4, 3,0,LineColor);		
		DrawRect(box1Y, box1Y2+box1H*14, 150, box1H, box1LineWidth, LineColor, false, p);
		DrawText(p, f, text12S, L[121], box1Y+3, box1Y2+box1H*15-4, 1,0,LineColor);
		
		DrawRect(box1Y+150, box1Y2+box1H*14, 40, box1H, box1LineWidth, LineColor, false, p);
		DrawText(p, f, text12S, o.parameters.Slot_Offset, box1Y+150+20, box1Y2+box1H*15-4, 3,0,LineColor);
		
		DrawRect(box1Y, box1Y2+box1H*15, 150, box1H, box1LineWidth, LineColor, false, p);
		DrawText(p, f, text12S, L[122], box1Y+3, box1Y2+box1H*16-4, 1,0,LineColor);
		
		DrawRect(box1Y+150, box1Y2+box1H*15, 40, box1H, box1LineWidth, LineColor, false, p);
		DrawText(p, f, text12S, o.parameters.Slot_Deep,box1Y+150+20, box1Y2+box1H*16-4, 3,0,LineColor);
		
		DrawRect(box1Y, box1Y2+box1H*16, 150, box1H, box1LineWidth, LineColor, false, p);
		DrawText(p, f, text12S,L[41], box1Y+3, box1Y2+box1H*17-4, 1,0,LineColor);
		
		DrawRect(box1Y+150, box1Y2+box1H*16, 40, box1H, box1LineWidth, LineColor, false, p);
		DrawText(p, f, text12S, o.parameters.Slot_Width,box1Y+150+20,box1Y2+box1H*17-4, 3,0,LineColor);
		
		DrawRect(box1Y+190, box1Y2+box1H*14, 70, box1H*3, box1LineWidth, LineColor, false, p);
		float Xline1=box1Y+190+10;
		float Yline1=box1Y2+box1H*15+8;
		float Slength=50;
		float zeroX=0;
		float sizeX=10;
		while(zeroX<Slength)
		{
			if((zeroX+sizeX)>Slength) sizeX=Slength-zeroX;
			DrawLine(Xline1+zeroX, Yline1, Xline1+zeroX+sizeX, Yline1, 0.7f, p);
			DrawLine(Xline1+zeroX, Yline1+2, Xline1+zeroX+sizeX, Yline1+2, 0.7f, p);
			zeroX=zeroX+sizeX+5;
		}
		
	}
	
	//Отрисовка таблицы раскладки
	static void Parts_Table(string[] L, Order o , Font f, PDFjet.NET.PDF pdf, bool Edging)
	{
		float box1X=32;	//Начало таблицы по горизонтали
		float posY=85; //Начало таблицы по вертикали
		float text12S=10; //Размер шрифта
		float box1LineWidth=0.5f;   //Ширина линий рамок таблицы
		float box1X1=40;	//Колонка N
		float box1X2=70;    //Колонки длина ширина
		float box1X3=50;	//Колонка Выход
		float box1X4=200;	//Колонка Описание
		float box1H=25;	    //Высота строки

		
		PDFjet.NET.Page p=new PDFjet.NET.Page(pdf, PDFjet.NET.A4.PORTRAIT);
		PageNumber++;
		DrawText(p, f, 10f, string.Empty + PageNumber, 570, 820, 2);
		TitleTwoList(L, o, f, p);		   
		//Рисуем информацию о сортировке
		if (o.PartsPlased < o.PartsCount)
		{
			DrawText(p, f, text12S, L[148], 540, posY - 5, 2, 0, 16711680);
		}
		
		DrawText(p, f, text12S + 3, L[33], 300, posY - 5, 3, 0, black);
		Draw_H_Line(box1X, posY, 540, 1.5f, p);
		posY += 5;
		PartsTableHeader(L, o, f, p, posY, box1X);
		posY += 18;
		for (int i = 0; i < o.Parts.Count; i++)
		{			
			if (posY>limit) //Нужна новая страница
			{
				posY = 85;
				p = new PDFjet.NET.Page(pdf, PDFjet.NET.A4.PORTRAIT);
				PageNumber++;
				DrawText(p, f, 10f, string.Empty + PageNumber, 570,820, 2);
                TitleTwoList(L, o, f, p);
				//Рисуем пояснения
				DrawText(p, f, text12S+3, L[33], 300, posY-5, 3, 0, black);
				Draw_H_Line(box1X, posY, 540, 1.5f, p);
				posY += 5;
				PartsTableHeader(L, o, f, p, posY, box1X);
				posY += 18;
			}
			// Row text is 14 pt; text12S held the header size only until here.
			text12S = 14;
			//Рамка под номер
			DrawRect(box1X, posY, box1X1, box1H, box1LineWidth, gray, true, p);
			DrawRect(box1X, posY, box1X1, box1H, box1LineWidth, black, false, p);	
			DrawText(p, f, text12S, "" + (i + 1) + ".",	box1X + box1X1 / 2, posY + box1H - 6, 3, 0, black);			
			//Рамка под длину
			DrawRect(box1X + box1X1, posY, box1X2, box1H, box1LineWidth, black, false, p);
			DrawText(p, f, text12S, o.Parts[i]._length, box1X + box1X1 + box1X2 / 2, posY + box1H - 10, 3, 0, black);			
			// Edging marks use the same codes as the diagrams, solid for edging 1 and dashed for
			// edging 2. They are drawn under the size, and only when Edging is set.
			int KK = Edging ? o.Parts[i].ELength : 0;
			switch (KK)
			{
				case 0: break;
				case 1: Draw_H_Line(box1X + box1X1+15, posY + box1H - 6, 40, 1.2f, p); break;
				case 2: Draw_H_Line(box1X + box1X1 + 15, posY + box1H - 6, 40, 1.2f, p);
				        Draw_H_Line(box1X + box1X1 + 15, posY + box1H - 3, 40, 1.2f, p);
					    break;
				case 3: Draw_H_Line(box1X + box1X1 + 15, posY + box1H - 6, 9, 1.2f, p);
						Draw_H_Line(box1X + box1X1 + 30.5f, posY + box1H - 6, 9, 1.2f, p);
						Draw_H_Line(box1X + box1X1 + 46f, posY + box1H - 6, 9, 1.2f, p);
						break;
				case 4: Draw_H_Line(box1X + box1X1 + 15, posY + box1H - 6, 9, 1.2f, p);
						Draw_H_Line(box1X + box1X1 + 30.5f, posY + box1H - 6, 9, 1.2f, p);
						Draw_H_Line(box1X + box1X1 + 46f, posY + box1H - 6, 9, 1.2f, p);
                        Draw_H_Line(box1X + box1X1 + 15, posY + box1H - 3, 9, 1.2f, p);
                        Draw_H_Line(box1X + box1X1 + 30.5f, posY + box1H - 3, 9, 1.2f, p);
                        Draw_H_Line(box1X + box1X1 + 46f, posY + box1H - 3, 9, 1.2f, p);
						break;
				case 5: Draw_H_Line(box1X + box1X1+15, posY + box1H - 6, 40, 1.2f, p);
						Draw_H_Line(box1X + box1X1 + 15, posY + box1H - 3, 9, 1.2f, p);
						Draw_H_Line(box1X + box1X1 + 30.5f, posY + box1H - 3, 9, 1.2f, p);
						Draw_H_Line(box1X + box1X1 + 46f, posY + box1H - 3, 9, 1.2f, p);
						break;
			}			
			//Рамка под ширину
			DrawRect(box1X+box1X1+box1X2, posY, box1X2, box1H, box1LineWidth, black, false, p);
			DrawText(p, f, text12S, o.Parts[i]._width, box1X+box1X1+box1X2+box1X2/2, posY+box1H-10, 3,0,black);		
			KK=Edging ? o.Parts[i].EWidth : 0;
			switch (KK)
			{
				case 0: break;
				case 1: Draw_H_Line(box1X + box1X1+box1X2 + 15, posY + box1H - 6, 40, 1.2f, p); break;
				case 2: Draw_H_Line(box1X+box1X1+box1X2 + 15, posY + box1H - 6, 40, 1.2f, p);
				        Draw_H_Line(box1X+box1X1 + box1X2 + 15, posY + box1H - 3, 40, 1.2f, p);
					    break;
				case 3: Draw_H_Line(box1X + box1X1 + box1X2 + 15, posY + box1H - 6, 9, 1.2f, p);
						Draw_H_Line(box1X + box1X1 + box1X2 + 30.5f, posY + box1H - 6, 9, 1.2f, p);
						Draw_H_Line(box1X + box1X1 + box1X2 + 46f, posY + box1H - 6, 9, 1.2f, p);
						break;
				case 4: Draw_H_Line(box1X + box1X1 + box1X2 + 15, posY + box1H - 6, 9, 1.2f, p);
						Draw_H_Line(box1X + box1X1 + box1X2 + 30.5f, posY + box1H - 6, 9, 1.2f, p);
						Draw_H_Line(box1X + box1X1 + box1X2 + 46f, posY + box1H - 6, 9, 1.2f, p);
                        Draw_H_Line(box1X + box1X1 + box1X2 + 15, posY + box1H - 3, 9, 1.2f, p);
                        Draw_H_Line(box1X + box1X1 + box1X2 + 30.5f, posY + box1H - 3, 9, 1.2f, p);
                        Draw_H_Line(box1X + box1X1 + box1X2 + 46f, posY + box1H - 3, 9, 1.2f, p);
						break;
				case 5: Draw_H_Line(box1X + box1X1+ box1X2 + 15, posY + box1H - 6, 40, 1.2f, p);
						Draw_H_Line(box1X + box1X1+box1X2 + 15, posY + box1H - 3, 9, 1.2f, p);
						Draw_H_Line(box1X + box1X1 + box1X2 + 30.5f, posY + box1H - 3, 9, 1.2f, p);
						Draw_H_Line(box1X + box1X1 + box1X2 + 46f, posY + box1H - 3, 9, 1.2f, p);
						break;
			}
			//Рамка под выход
			DrawRect(box1X+box1X1+box1X2*2, posY, box1X2, box1H, box1LineWidth, black, false, p);
			string amount=string.Empty+o.Parts[i].Amount;
			int cc=black;
			// Partly placed parts show placed (ordered), for example 3 (5), in the same color as
			// the shortfall note.
			if(o.Parts[i].Amount>o.Parts[i].nPlased)
			{
				amount=string.Empty+o.Parts[i].nPlased+" ("+o.Parts[i].Amount+")";
				cc=16711680;
			}
			DrawText(p, f, text12S, amount, box1X+box1X1+box1X2*2+box1X2/2, posY+box1H-10, 3,0,cc);			
			//Рамка под Поворот
			DrawRect(box1X+box1X1+box1X2*3, posY, box1X3, box1H, box1LineWidth, gray, true, p);			
			DrawRect(box1X+box1X1+box1X2*3, posY, box1X3, box1H, box1LineWidth, black, false, p);	
			if(o.Parts[i].Turn)
			{
				DrawText(p, f, 12f, L[11], box1X+box1X1+box1X2*3+box1X3/2, posY+box1H-6, 3,0,black);
			}
			else
			{
				DrawText(p, f, 12f, L[12], box1X+box1X1+box1X2*3+box1X3/2, posY+box1H-6, 3,0,black);
			}
			//Рамка под описание
			DrawRect(box1X+box1X1+box1X2*3+box1X3, posY, box1X4, box1H, box1LineWidth, black, false, p);	
			DrawText(p, f, text12S, o.Parts[i].Name, box1X+box1X1+box1X2*3+box1X3+box1X4/2, posY+box1H-6, 3,0,black);		
			//Рамка под чекбокс	и текст PP	
			DrawRect(box1X+box1X1+box1X2*3+box1X3+box1X4, posY, box1X1, box1H, box1LineWidth, gray, true, p);			
			DrawRect(box1X+box1X1+box1X2*3+box1X3+box1X4, posY, box1X1, box1H, box1LineWidth, black, false, p);			
			PDFjet.NET.CheckBox checkbox=new PDFjet.NET.CheckBox(f, string.Empty);
			checkbox.SetLocation(box1X+box1X1+box1X2*3+box1X3+box1X4+12, posY+box1H-5);
			checkbox.SetCheckmark(black);
			if(o.Parts[i].PP) checkbox.Check(1); else checkbox.Check(0);
			checkbox.DrawOn(p);	
			posY = posY + box1H;						
		}
	}
	
	//Draw LOGO
	static void DrawLOGOPDF(PDFjet.NET.Page p, float X, float Y, bool dir)
	{
		p.SetBrushColor(8421504);				
        p.FillRect(X, Y, 15, 15);
		p.SetBrushColor(white);				
		p.FillRect(X + 0.75, Y + 0.75, 13.5, 13.5);
		p.SetBrushColor(8421504); 
		p.FillRect(X + 1.25f, Y + 1.25f, 12.5, 12.5);
		p.SetBrushColor(white);				
		if(dir)
		{
			p.FillRect(X + 2, Y + 2, 5, 7);
			p.FillRect(X + 8, Y + 9.8f, 5, 3.2);
		}
		else
		{
			p.FillRect (X + 2, Y + 8, 7, 5);
			p.FillRect (X + 9.8f, Y + 2, 3.2, 5);
		}
	}
	//Рисуем шапку таблицы
	static void PartsTableHeader(string[] L, Order o, Font f, PDFjet.NET.Page p, float posY, float sX)
	{
		float text12S = 11; //Размер шрифта
        float box1H = 18; //Высота строки
		float box1LineWidth = 0.5f; //Ширина линий рамок таблицы
		float box1X1 = 40;	//Колонка N
		float box1X2 = 70;  //Колонки длина ширина
		float box1X3 = 50;	//Колонка Выход
		float box1X4 = 200;	//Колонка Описание
		
		//Рамка под номер
		DrawRect(sX, posY, box1X1, box1H, box1LineWidth, gray, true, p);
		DrawRect(sX, posY, box1X1, box1H, box1LineWidth, black, false, p);	
		DrawText(p, f, text12S, "N", sX+box1X1/2, posY + box1H - 4, 3, 0, black);		
		//Рамка под длину
		DrawRect(sX+box1X1, posY, box1X2, box1H, box1LineWidth, gray, true, p);
		DrawRect(sX+box1X1, posY, box1X2, box1H, box1LineWidth, black, false, p);	
		DrawText(p, f, text12S, L[40], sX + box1X1 + box1X2/2, posY + box1H - 4, 3, 0, black);		
		//Рамка под ширину
		DrawRect(sX+box1X1+box1X2, posY, box1X2, box1H, box1LineWidth, gray, true, p);
		DrawRect(sX+box1X1+box1X2, posY, box1X2, box1H, box1LineWidth, black, false, p);	
		DrawText(p, f, text12S, L[41], sX+box1X1+box1X2+box1X2/2, posY + box1H - 4, 3, 0, black);
		//Рамка под выход
		DrawRect(sX+box1X1+box1X2*2, posY, box1X2, box1H, box1LineWidth, gray, true, p);
		DrawRect(sX+box1X1+box1X2*2, posY, box1X2, box1H, box1LineWidth, black, false, p);	
		DrawText(p, f, text12S, L[43], sX+box1X1+box1X2*2+box1X2/2, posY + box1H - 4, 3, 0, black);
		//Рамка под Поворот
		DrawRect(sX+box1X1+box1X2*3, posY, box1X3, box1H, box1LineWidth, gray, true, p);			
		DrawRect(sX+box1X1+box1X2*3, posY, box1X3, box1H, box1LineWidth, black, false, p);	
		DrawText(p, f, text12S, L[119], sX+box1X1+box1X2*3+box1X3/2,posY+box1H-4, 3,0,black);
		//Рамка под описание
		DrawRect(sX+box1X1+box1X2*3+box1X3, posY, box1X4, box1H, box1LineWidth, gray, true, p);			
		DrawRect(sX+box1X1+box1X2*3+box1X3, posY, box1X4, box1H, box1LineWidth, black, false, p);	
		DrawText(p, f, text12S, L[44],  sX+box1X1+box1X2*3+box1X3+box1X4/2, posY + box1H - 4, 3, 0, black);
		//Рамка под чекбокс	и текст PP	
		DrawRect(sX+box1X1+box1X2*3+box1X3+box1X4, posY, box1X1, box1H, box1LineWidth, gray, true, p);			
		DrawRect(sX+box1X1+box1X2*3+box1X3+box1X4, posY, box1X1, box1H, box1LineWidth, black, false, p);	
		DrawText(p, f, text12S, L[105],
		sX+box1X1+box1X2*3+box1X3+box1X4+box1X1/2, posY + box1H -4, 3, 0, black);		
	}

    //Рисуем шапку таблицы обрезков
    static void SnipTableHeader(string[] L, Order o, Font f, PDFjet.NET.Page p, float posY, float sX)
    {
        float text12S= 10; //Размер шрифта        
        float box1LineWidth = 0.5f; //Ширина линий рамок таблицы
        float box1X1 = 35;	//Колонка N
        float box1X2 = 60;  //Колонки длина ширина
        float box1X3 = 50;	//Колонка Выход
        float box1H = 18;	//Высота строки
        posY = posY + box1H + 5;
        //Рамка под номер
        DrawRect(sX, posY, box1X1, box1H, box1LineWidth, gray, true, p);
        DrawRect(sX, posY, box1X1, box1H, box1LineWidth, black, false, p);
        DrawText(p, f, text12S, "N", sX + box1X1 / 2, posY + box1H - 4, 3, 0, black);
        //Рамка под длину
        DrawRect(sX + box1X1, posY, box1X2, box1H, box1LineWidth, gray, true, p);
        DrawRect(sX + box1X1, posY, box1X2, box1H, box1LineWidth, black, false, p);
        DrawText(p, f, text12S, L[40], sX + box1X1 + box1X2 / 2, posY + box1H - 4, 3, 0, black);
        //Рамка под ширину
        DrawRect(sX + box1X1 + box1X2, posY, box1X2, box1H, box1LineWidth, gray, true, p);
        DrawRect(sX + box1X1 + box1X2, posY, box1X2, box1H, box1LineWidth, black, false, p);
        DrawText(p, f, text12S, L[41], sX + box1X1 + box1X2 + box1X2 / 2, posY + box1H - 4, 3, 0, black);
        //Рамка под выход
        DrawRect(sX + box1X1 + box1X2 * 2, posY, box1X3, box1H, box1LineWidth, gray, true, p);
        DrawRect(sX + box1X1 + box1X2 * 2, posY, box1X3, box1H, box1LineWidth, black, false, p);
        DrawText(p, f, text12S, L[43], sX + box1X1 + box1X2 * 2 + box1X3 / 2, posY + box1H - 4, 3, 0, black);
        //Рамка под Поворот
        DrawRect(sX + box1X1 + box1X2 * 2 + box1X3, posY, box1X3, box1H, box1LineWidth, gray, true, p);
        DrawRect(sX + box1X1 + box1X2 * 2 + box1X3, posY, box1X3, box1H, box1LineWidth, black, false, p);
        DrawText(p, f, text12S, L[107], sX + box1X1 + box1X2 * 2 + box1X3 + box1X3 / 2, posY + box1H - 4, 3, 0, black);        
    }

    //Отрисовка таблицы использованных обрезков
    static void Snips_Table(string[] L, Order o, Font f, PDFjet.NET.Page p, float posY, PDFjet.NET.PDF pdf)
    {
        float box1X = 32;	//Начало таблицы по горизонтали
        float text12S = 9; //Размер шрифта
        float box1LineWidth = 0.5f; //Ширина линий рамок таблицы
        float box1X1 = 35;	//Колонка N
        float box1X2 = 60;  //Колонки длина ширина
        float box1X3 = 50;	//Колонка Выход
        float box1H = 18;	//Высота строки
        float posY_first = posY;

        f.SetSize(text12S);
        DrawText(p, f, text12S + 3, L[34], 300, posY + box1H - 4, 3, 0, black);
        Draw_H_Line(box1X, posY + box1H, 540, 1.5f, p);
        
        // From posY 400, (780 - 400) / 18 = 21.1, so up to 21 offcuts stay in one centered table.
        if ((int)(limit - posY) / box1H > o.Snips.Count) box1X = 170; else box1X = 32;

        SnipTableHeader(L, o, f, p, posY, box1X);
        posY = posY + box1H + 5;
        text12S = 11;
        for (int i = 0; i < o.Snips.Count; i++)
        {		
			if ((int)posY > limit) //Нужна новая страница
			{
                if (box1X == 32)
                {
                    box1X = 305;
                    posY = posY_first;
                    SnipTableHeader(L, o, f, p, posY, box1X);
                    posY = posY + box1H + 5;
                }
                else  
                {
                    p = new PDFjet.NET.Page(pdf, PDFjet.NET.A4.PORTRAIT);
                    PageNumber++;
                    DrawText(p, f, 10f, string.Empty + PageNumber, 570, 820, 2);
                    TitleTwoList(L, o, f, p);
                    box1X = 32;
                    // New pages restart the table at y 45 with a fresh header.
                    posY = 45;
                    posY_first = posY;
                    SnipTableHeader(L, o, f, p, posY, box1X);
                    posY = posY + box1H + 5;
                }                
            }
			// Each row is drawn one row height below posY, so the first one sits directly under
			// the header.
			posY = posY + box1H;
            //Рамка под номер            
            DrawRect(box1X, posY, box1X1, box1H, box1LineWidth, black, false, p);
            DrawText(p, f, text12S, (i + 1) + ".", box1X + box1X1 / 2, posY + box1H - 3, 3, 0, black);
            //Рамка под длину
            DrawRect(box1X+box1X1, posY, box1X2, box1H, box1LineWidth, black, false, p);
            DrawText(p, f, text12S, o.Snips[i]._length, box1X + box1X1 + box1X2 / 2, posY + box1H - 3, 3, 0, black);
            //Рамка под ширину
            DrawRect(box1X+box1X1+box1X2, posY, box1X2, box1H, box1LineWidth, black, false, p);
            DrawText(p, f, text12S, o.Snips[i]._width, box1X + box1X1 + box1X2 + box1X2 / 2, posY + box1H - 3, 3, 0, black);
            //Рамка под выход
            DrawRect(box1X+box1X1+box1X2*2, posY, box1X3, box1H, box1LineWidth, black, false, p);
            DrawText(p, f, text12S, "" + o.Snips[i].nCutted + " (" + o.Snips[i].Amount + ")", box1X + box1X1 + box1X2 * 2 + box1X3 / 2, posY + box1H - 4, 3, 0, black);
            //Рамка под отметку обрезка
            DrawRect(box1X + box1X1 + box1X2 * 2 + box1X3, posY, box1X3, box1H, box1LineWidth, black, false, p);
            PDFjet.NET.CheckBox checkbox = new PDFjet.NET.CheckBox(f, string.Empty);
            checkbox.SetLocation(box1X + box1X1 + box1X2 * 2 + box1X3 + box1X3 / 2 - 3, posY + box1H - 3);
            checkbox.SetCheckmark(black);
            if (o.Snips[i].offcut) checkbox.Check(1); else checkbox.Check(0);
            checkbox.DrawOn(p);
        }
    }
	
	//Рисуем заголовок альбомной таблицы
	static void TitleTwoList(string[] L, Order o, Font f, PDFjet.NET.Page p)
	{		
		float sizeT = 10;		
		DrawText(p, f, 12f, "SketchCut PRO", 490, 28, 1);
		DrawLOGOPDF(p, 465, 16, true);
		DrawText(p, f, sizeT, L[60], 32 + f.StringWidth(L[60]), 43, 2);
		DrawText(p, f, sizeT, o._Order, 42 + f.StringWidth(L[60]), 43, 1);
		DrawText(p, f, sizeT, L[63], 250, 43, 2);
		DrawText(p, f, sizeT, o.Date, 255, 43, 1);
		DrawText(p, f, sizeT, L[64], 430, 43, 2);
		DrawText(p, f, sizeT, o.ReadyDate, 440, 43, 1);
		Draw_H_Line(32, 46, 540, 1, p);
		DrawText(p, f, sizeT, L[61], 35 + f.StringWidth(L[61]), 57, 2);
		DrawText(p, f, sizeT, o.Material, 42 + f.StringWidth(L[61]), 57, 1);
		DrawText(p, f, sizeT, L[62], 500, 57, 2);
		DrawText(p, f, sizeT, o.Thickness, 510, 57, 1);
		Draw_H_Line(32, 60, 540, 1, p);
	}
	
	//Рисуем заголовок для раскладки + статистику
	static void TitleOneList(string[] L, Order o, Font f, PDFjet.NET.Page p)
	{		
		float sizeS= 10;
		DrawText(p, f, 12f, "SketchCut PRO", 28, 120, 1, 90);
		DrawLOGOPDF(p, 16, 135, false);
		DrawText(p, f, sizeS, L[60], 43, 800, 1, 90);
		DrawText(p, f, sizeS, o._Order, 43, 750, 1,90);
		DrawText(p, f, sizeS, L[63], 43, 550, 1, 90);
		DrawText(p, f, sizeS, o.Date, 43, 500, 1,90);
		DrawText(p, f, sizeS, L[64], 43, 350, 1, 90);
		DrawText(p, f, sizeS, o.ReadyDate, 43, 250, 1,90);
		Draw_V_Line(46, 32, 780, 1, p);
		DrawText(p, f, sizeS, L[61], 57, 800, 1, 90);
		DrawText(p, f, sizeS, o.Material, 57, 700, 1, 90);
		DrawText(p, f, sizeS, L[62], 57, 400, 1, 90);
		DrawText(p, f, sizeS, o.Thickness, 57, 300, 1, 90);
		Draw_V_Line(60, 32, 780, 1, p);		
	}
	//Рисуем прямоугольник
	static void DrawRect(float X, float Y, float W, float H, float LineWidth, int color, bool fill, PDFjet.NET.Page p)
	{
		PDFjet.NET.Box box=new PDFjet.NET.Box(X, Y, W, H);
		box.SetLineWidth(LineWidth);
		box.SetColor(color);
		box.SetFillShape(fill);
		box.DrawOn(p);
	}
	//Рисуем прямую горизонтальную линию
	static void Draw_H_Line(float X, float Y, float length, float Size, PDFjet.NET.Page p)
	{
		PDFjet.NET.Line l=new PDFjet.NET.Line(X, Y, X+length, Y);
		l.SetWidth(Size);
		l.DrawOn(p);
	}
	//Рисуем прямую вертикальную линию
	static void Draw_V_Line(float X, float Y, float length, float Size, PDFjet.NET.Page p)
	{
		PDFjet.NET.Line l=new PDFjet.NET.Line(X, Y, X, Y+length);
		l.SetWidth(Size);
		l.DrawOn(p);
	}
	//Рисуем линию
	static void DrawLine(float X1, float Y1, float X2, float Y2, float Size, PDFjet.NET.Page p)
	{
		PDFjet.NET.Line l=new PDFjet.NET.Line(X1, Y1, X2, Y2);
		l.SetWidth(Size);
		l.DrawOn(p);
	}
	
	static void DrawLine(int X1, int Y1, int X2, int Y2, float Size, int color, PDFjet.NET.Page p)
	{
		PDFjet.NET.Line l=new PDFjet.NET.Line(X1, Y1, X2, Y2);
		l.SetColor(color);
		l.SetWidth(Size);
		l.DrawOn(p);
	}
	//Выводим текст
	static void DrawText(PDFjet.NET.Page page, PDFjet.NET.Font font, float fontSize, string s,
		float X, float Y, int alignt)
	{
		font.SetSize(fontSize);
		PDFjet.NET.TextLine text=new PDFjet.NET.TextLine(font, s);		
		switch (alignt)
		{
			case Constants.ALIGNT_LEFT: text.SetLocation(X, Y); break;
			case Constants.ALIGNT_RIGHT: text.SetLocation(X-font.StringWidth(s), Y); break;
			case Constants.ALIGNT_CENTER: text.SetLocation(X-font.StringWidth(s)/ 2, Y); break;
		}
		text.DrawOn(page);
	}
	
	/// <summary>
	/// Adds a text direction in degrees, 90 for the rotated headers.
	/// </summary>
	static void DrawText(PDFjet.NET.Page page, PDFjet.NET.Font font, float fontSize, string s,
		float X, float Y, int alignt, int dir)
	{
		font.SetSize(fontSize);
		PDFjet.NET.TextLine text=new PDFjet.NET.TextLine(font, s);
		switch (alignt)
		{
			case Constants.ALIGNT_LEFT: text.SetLocation(X, Y); break;
			case Constants.ALIGNT_RIGHT: text.SetLocation(X-font.StringWidth(s), Y); break;
			case Constants.ALIGNT_CENTER: text.SetLocation(X-font.StringWidth(s)/ 2, Y); break;
		}
		text.SetTextDirection(dir);
		text.DrawOn(page);
	}
	
	/// <summary>
	/// Adds a text color as well as a direction.
	/// </summary>
	static void DrawText(PDFjet.NET.Page page, PDFjet.NET.Font font, float fontSize, string s,
		float X, float Y, int alignt, int dir, int color)
	{
		font.SetSize(fontSize);
		PDFjet.NET.TextLine text=new PDFjet.NET.TextLine(font, s);
		switch (alignt)
		{
			case Constants.ALIGNT_LEFT: text.SetLocation(X, Y); break;
			case Constants.ALIGNT_RIGHT: text.SetLocation(X-font.StringWidth(s), Y); break;
			case Constants.ALIGNT_CENTER: text.SetLocation(X-font.StringWidth(s)/ 2, Y); break;
		}
		text.SetTextDirection(dir);
		text.SetColor(color);
		text.DrawOn(page);
	}
	
	/// <summary>
	/// Left-aligned text at (X, Y) with no alignment choice.
	/// </summary>
	static void DrawText(PDFjet.NET.Page page, PDFjet.NET.Font font, float fontSize, string s,
		float X, float Y)
	{
		font.SetSize(fontSize);
		PDFjet.NET.TextLine text=new PDFjet.NET.TextLine(font, s);
		text.SetLocation(X, Y);
		text.DrawOn(page);
	}
	
	//Вертикальная текст
	static void W_Size(PDFjet.NET.Page page, PDFjet.NET.Font font, float fontSize, string s,
		float X, float Y)
	{
		font.SetSize(fontSize);
		PDFjet.NET.TextLine text=new PDFjet.NET.TextLine(font, s);
		text.SetTextDirection(180);
		text.SetLocation(X+font.StringWidth(s)/ 2, Y);
		text.DrawOn(page);
	}
	
	//Горизонтальный текст
	static void L_Size(PDFjet.NET.Page page, PDFjet.NET.Font font, float fontSize, string s,
		float X, float Y)
	{
		font.SetSize(fontSize);
		PDFjet.NET.TextLine text=new PDFjet.NET.TextLine(font, s);
		text.SetTextDirection(90);
		text.SetLocation(X, Y+font.StringWidth(s)/ 2);
		text.DrawOn(page);
	}

    /// <summary>
    /// Logs every part instance with its list and nlist, every free area with its full flag, and
    /// every stock offcut with its copies used, for tracing a layout.
    /// </summary>
    public static void PrintParts_NSnips(Order o)
    {
        Debug.Log("\n---------------- PARTS--------------------------- Count = " + o.Parts.Count);
        for (int k = 0; k < o.Parts.Count; k++)
        {
            for (int i = 0; i < o.Parts[k].Amount; i++)
                Debug.Log("->Part " + k + " " + o.Parts[k].Length_mm + "X" + o.Parts[k].Width_mm + " list " + o.Parts[k].Coords[i].list + " nlist " + o.Parts[k].Coords[i].nlist);
        }
        Debug.Log("\n---------------- NSNIPS------------------------- Count = " + o.NSnips.Count);
        for (int i = 0; i < o.NSnips.Count; i++)
            Debug.Log("-->>NSnip " + i + " " + o.NSnips[i].Length_mm + "X" + o.NSnips[i].Width_mm + " list = " + o.NSnips[i].list + " nlist = " + o.NSnips[i].nlist + " full = " + o.NSnips[i].full);
        Debug.Log("\n---------------- USED SNIPS------------------------- Count = " + o.Snips.Count);
        for (int i = 0; i < o.Snips.Count; i++)
            Debug.Log("-->>Snip " + i + " " + o.Snips[i].Length_mm + "X" + o.Snips[i].Width_mm + " - " + o.Snips[i].Amount + " nCutted = " + o.Snips[i].nCutted);
    }

    //----------------------
    public static Order GetResultsOrder(Order o)
    {
        o.SheetSq = o.parameters.ListLength_mm * o.parameters.ListWidth_mm;
        o.Sheets_Sq = o.SheetSq * o.SheetCount;
        o.UsedSnipsSq = 0;
        o.L_Cuts = 0;
        o.PartsCount = 0;
        o.PartsSq = 0;
        o.NSnips_Sq = 0;
        o.Waste_Sq = 0;
        o.L_Edging1 = 0;
        o.L_Edging2 = 0;
        o.L_Slots = 0;
        for (int i = 0; i < o.Snips.Count; i++)
        {
            int kk = o.Snips[i].nCutted;
            // Counts only opened copies: two copies of 1000 x 500 add 1000000 mm².
            o.UsedSnipsSq = o.UsedSnipsSq + kk * o.Snips[i].Length_mm * o.Snips[i].Width_mm;
        }
        for (int i = 0; i < o.Parts.Count; i++) //Считаем площади деталей
        {
            // Cut length adds half a perimeter per instance, so 2 parts of 600 x 300 add 1800 mm.
            // Each free area adds its length plus width further below.
            o.L_Cuts = o.L_Cuts + (o.Parts[i].Length_mm + o.Parts[i].Width_mm) * o.Parts[i].Amount; //Периметры на резку
            o.PartsSq = o.PartsSq + o.Parts[i].Length_mm * o.Parts[i].Width_mm * o.Parts[i].Amount;
            o.PartsCount = o.PartsCount + o.Parts[i].Amount;
            int h = o.Parts[i].ELength;
            // Edging codes along the length: 1 and 2 add one or two lengths to edging 1, 3 and 4
            // add them to edging 2, and 5 adds one to each.
            switch (h)
            {
                case 0: break;
                case 1: o.L_Edging1 = o.L_Edging1 + o.Parts[i].Length_mm * o.Parts[i].Amount; break;
                case 2: o.L_Edging1 = o.L_Edging1 + 2 * o.Parts[i].Length_mm * o.Parts[i].Amount; break;
                case 3: o.L_Edging2 = o.L_Edging2 + o.Parts[i].Length_mm * o.Parts[i].Amount; break;
                case 4: o.L_Edging2 = o.L_Edging2 + 2 * o.Parts[i].Length_mm * o.Parts[i].Amount; break;
                case 5: o.L_Edging1 = o.L_Edging1 + o.Parts[i].Length_mm * o.Parts[i].Amount;
                        o.L_Edging2 = o.L_Edging2 + o.Parts[i].Length_mm * o.Parts[i].Amount; break;
            }
            // ESlotsLength is the number of slot lines along the length, each as long as the part.
            o.L_Slots = o.L_Slots + o.Parts[i].Length_mm * o.Parts[i].Amount * o.Parts[i].ESlotsLength;
            h = o.Parts[i].EWidth;
            switch (h)
            {
                case 0: break;
                case 1: o.L_Edging1 = o.L_Edging1 + o.Parts[i].Width_mm * o.Parts[i].Amount; break;
                case 2: o.L_Edging1 = o.L_Edging1 + 2 * o.Parts[i].Width_mm * o.Parts[i].Amount; break;
                case 3: o.L_Edging2 = o.L_Edging2 + o.Parts[i].Width_mm * o.Parts[i].Amount; break;
                case 4: o.L_Edging2 = o.L_Edging2 + 2 * o.Parts[i].Width_mm * o.Parts[i].Amount; break;
                case 5: o.L_Edging1 = o.L_Edging1 + o.Parts[i].Width_mm * o.Parts[i].Amount;
                        o.L_Edging2 = o.L_Edging2 + o.Parts[i].Width_mm * o.Parts[i].Amount; break;
            }
            o.L_Slots = o.L_Slots + o.Parts[i].Width_mm * o.Parts[i].Amount * o.Parts[i].ESlotsWidth;
        }
        for (int i = 0; i < o.NSnips.Count; i++)
        {
            long ll = o.NSnips[i].Length_mm * o.NSnips[i].Width_mm;
            // Only free areas above 50000 mm² count as kept leftover. A 250 x 200 piece is exactly
            // 50000 and ends up in waste.
            if (ll > 50000) o.NSnips_Sq = o.NSnips_Sq + ll; //Площади обрезков
            o.L_Cuts = o.L_Cuts + o.NSnips[i].Length_mm + o.NSnips[i].Width_mm; //Длины разрезов остаточных обрезков            
        }
        // Waste is the material used minus parts and kept leftover. One 2800 x 2070 sheet
        // (5796000) with 3000000 of parts and 2000000 kept gives 796000 mm².
        o.Waste_Sq = o.Sheets_Sq + o.UsedSnipsSq - o.PartsSq - o.NSnips_Sq;
        return o;
    }
    //----------------------
    static string GetSqInUnits(long Sq, int Units)
    {
        float result = (float)Math.Round((Sq / 1000000f), 3);
        if (Units == Constants.UNITS_MM) return result.ToString();
        result = (float)Math.Round((result * 10.763f), 3);
        return result.ToString();
    }
    //----------------------
    static string GetLengthInUnits(int L, int Units)
    {
        float result = (float)Math.Round((L/1000f), 2);
        if (Units == Constants.UNITS_MM) return result.ToString();
        result = (float)Math.Round((result*Constants.Feet), 2);
        return result.ToString();
    }
}
