/*
 * Tests size parsing and conversion between millimetres, decimal inches and fractional (imperial)
 * inches. Input comes from one InputField and results go into three Text labels. ConvertSize turns
 * a size string from one unit system into another. CheckString parses a string in a given system,
 * converts it to millimetres through ConvertSize and compares the result with a limit. Each public
 * method pairs a source unit with either a check, which writes ok, big or error, or a conversion,
 * as its body shows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class TempScript : MonoBehaviour
{
    public Text mm;
    public Text di;
    public Text ii;
    public InputField _if;
    /// <summary>
    /// Short aliases for the three unit constants used by the public methods.
    /// </summary>
    private int m=Constants.UNITS_MM, d=Constants.UNITS_DECIMAL_INCHES, i=Constants.UNITS_IMPERIAL_INCHES;
    void Start()
    {
    }

    /// <summary>
    /// Checks the field as millimetres against a 2000 limit and writes the verdict into mm; no
    /// conversion happens here.
    /// </summary>
    public void MMtoDI()
    {
        int check = CheckString(_if.text, m, 2000, m);
        if (check == Constants.SIZE_OK) mm.text = "ok";
        else if (check == Constants.SIZE_BIG) mm.text = "big";
        else if (check == Constants.SIZE_ERROR) mm.text = "error";
    }

    /// <summary>
    /// Converts the field from millimetres to imperial inches. Arguments go in the order text,
    /// target, source.
    /// </summary>
    public void MMtoII()
    {
        ii.text = ConvertSize(_if.text, i, m);
    }

    public void DItoII()
    {
        ii.text = ConvertSize(_if.text, i, d);
    }


    public void DItoMM()
    {
        int check = CheckString(_if.text, d, 2000, d);
        if (check == Constants.SIZE_OK) di.text = "ok";
        else if (check == Constants.SIZE_BIG) di.text = "big";
        else if (check == Constants.SIZE_ERROR) di.text = "error";
    }

    public void IItoDI()
    {
        di.text = ConvertSize(_if.text, d, i);
    }

    public void IItoMM()
    {
        int check = CheckString(_if.text, i, 2000, i);
        if (check == Constants.SIZE_OK) ii.text = "ok";
        else if (check == Constants.SIZE_BIG) ii.text = "big";
        else if (check == Constants.SIZE_ERROR) ii.text = "error";
    }

    /// <summary>
    /// Size is in Units and the result is in newunits; an unknown Units or newunits gives an empty
    /// string. Parse errors propagate as exceptions. float.Parse and number-to-text both use the
    /// current culture's decimal separator.
    /// </summary>
    public string ConvertSize(string Size, int newunits, int Units)
    {
        string _Size = string.Empty;
        switch (Units)
        {
            case Constants.UNITS_MM:
                switch (newunits)
                {
                    case Constants.UNITS_MM:
                        _Size = Size;
                        break;
                    case Constants.UNITS_DECIMAL_INCHES:
            		    // Example: 100 gives 100 / 25.4 = 3.937, rounded to 3.94, so the text is
            		    // 3.94".
            		    _Size = String.Empty + (Math.Round((int.Parse(Size)/25.4f),2))+"\"";						
						break;
                    case Constants.UNITS_IMPERIAL_INCHES:
            		// Both the whole inches and the 64ths are truncated, not rounded. 100 mm gives
            		// 3 inches with 23.8 mm left, which is 0.937 in or 59.97/64, so the text is 3"
            		// 59/64. Even numerators halve along with the denominator, so 32/64 reduces to
            		// 1/2. A zero numerator skips the loop and stays 0/64.
            		int millimetres = (int.Parse(Size));
					int denominator = 64;
					int Integer = (int)(millimetres/25.4f);
					int Numerator = (int)(((millimetres - (Integer*25.4f))/25.4f)*denominator);
					bool not = true;
					while (not && Numerator != 0)
					{
						if(Numerator%2==0)
						{						
                            Numerator = (Numerator / 2); 	
							denominator = (denominator / 2);  
                        
						}
						else not = false;
					}
					_Size = String.Empty  + Integer + "\" " + Numerator + "/" + denominator;
                        break;
                }
                break;
            case Constants.UNITS_DECIMAL_INCHES:
                switch (newunits)
                {
                    case Constants.UNITS_MM:
						// Removes the first inch mark, then rounds: 3.94" gives 100.08, so 100.
						if(Size.IndexOf("\"")!=-1) Size = Size.Remove(Size.IndexOf("\""), 1);
						_Size = String.Empty + ((int)(Math.Round((float.Parse(Size)*25.4f))));
                        break;
                    case Constants.UNITS_DECIMAL_INCHES:
				      if(Size.IndexOf("\"")==-1) Size = Size + "\"";
            		    _Size = Size;
						break;
                    case Constants.UNITS_IMPERIAL_INCHES:
						if(Size.IndexOf("\"")!=-1) Size = Size.Remove(Size.IndexOf("\""), 1);
						float sFloat = float.Parse(Size);
						int denominator = 64;
						int Integer2 = ((int)Math.Truncate(sFloat));
					// Rounds to the nearest 64th; Math.Round defaults to banker's rounding at
					// exact halves. A result of 64/64 carries into the whole inches, so 2.999
					// gives 3". 2.5 gives 32/64, reduced to 2" 1/2.
					int Numerator2 = ((int)Math.Round(((sFloat - Integer2)*denominator)));
					if(Numerator2 == denominator) { Integer2++; Numerator2 = 0; }
					if(Numerator2 == 0) _Size = Integer2+"\"";
					else {
					bool not2 = true;
						while (not2)
						{
							if(Numerator2%2==0)
							{						
								Numerator2 = (Numerator2 / 2); 	
								denominator = (denominator / 2);  

							}
							else not2 = false;
						}
						_Size =  Integer2 + "\" " + Numerator2 + "/" + denominator;
					}
                        break;
                }
                break;
            case Constants.UNITS_IMPERIAL_INCHES:
                switch (newunits)
                {
                    case Constants.UNITS_MM:
					    // Expects the form W" N/D. The whole part is the text before the quote,
					    // the numerator lies between the first space and the slash, and the
					    // denominator runs to the end. Without a space the numerator starts at
					    // index 0, so 1/2 also parses. Each part is rounded to mm separately: 3"
					    // 59/64 gives 76 + 23 = 99. With neither quote nor slash the result is 0.
					    int wholeMM = 0;
					    int millimetres = 0;
						if(Size.IndexOf("\"")!=-1) 
						{						
							string wholeText = Size.Substring(0,Size.IndexOf("\""));
							float inches = float.Parse(wholeText);
							wholeMM = (int)(Math.Round((inches*25.4f)));
						}						
						if(Size.IndexOf("/")!=-1) 
						{
							string numeratorText = Size.Substring(Size.IndexOf(" ")+1,(Size.IndexOf("/")-Size.IndexOf(" ")-1));
							int numerator = int.Parse(numeratorText);
							string denominatorText = Size.Substring(Size.IndexOf("/")+1,(Size.Length-Size.IndexOf("/")-1));
							int denominator = int.Parse(denominatorText);
							millimetres = (int)(Math.Round((((float)numerator/(float)denominator)*25.4f)));
						}
						millimetres = millimetres + wholeMM;
						_Size = String.Empty + millimetres;
                        break;
                    case Constants.UNITS_DECIMAL_INCHES:
					    int wholeInches = 0;
					    int hundredths = 0;
						if(Size.IndexOf("\"")!=-1) 
						{						
							string wholeText = Size.Substring(0,Size.IndexOf("\""));
							// Whole inches are rounded to an integer, so 3.7" counts as 4. A bare
							// number with neither quote nor slash is read the same way.
							wholeInches = (int)(Math.Round(float.Parse(wholeText)));
						} else if(Size.IndexOf("/")==-1) wholeInches = (int)(Math.Round(float.Parse(Size)));						
						if(Size.IndexOf("/")!=-1) 
						{
							string numeratorText = Size.Substring(Size.IndexOf(" ")+1,(Size.IndexOf("/")-Size.IndexOf(" ")-1));
							int numerator = int.Parse(numeratorText);
							string denominatorText = Size.Substring(Size.IndexOf("/")+1,(Size.Length-Size.IndexOf("/")-1));
							int denominator = int.Parse(denominatorText);
							// The fraction becomes hundredths, so 3" 1/2 gives 50 and the text
							// 3.50". A zero fraction yields just the whole inches and a quote.
							hundredths = (int)(Math.Round((((float)numerator/(float)denominator)*100)));
						}

						if(hundredths>0)_Size = String.Empty + wholeInches + "."+hundredths.ToString("00") +"\"";
						else _Size = String.Empty + wholeInches + "\"";
						
						break;
                    case Constants.UNITS_IMPERIAL_INCHES:
						_Size = Size;
						break;
                }
                break;

        }
        return _Size;
    }

    /// <summary>
    /// units picks the branch, and UNITS is passed to ConvertSize as the source. limit is in
    /// millimetres for every branch. Empty input counts as zero, and any exception from parsing or
    /// from ConvertSize becomes SIZE_ERROR.
    /// </summary>
    public int CheckString(string Size, int units, int limit, int UNITS)
    {
        int result = Constants.SIZE_OK;
        switch (units)
        {
            case Constants.UNITS_MM:
                if (Size.Length == 0) Size = "0";
				try
				{
					if (int.Parse(Size) <= limit) result = Constants.SIZE_OK;
					else result = Constants.SIZE_BIG;
				}
				catch {result = Constants.SIZE_ERROR;}
                break;
            case Constants.UNITS_DECIMAL_INCHES:if (Size.Length == 0) Size = "0\"";
				// ConvertSize strips this quote again before parsing. Example: 80 becomes 80",
				// which is 2032 mm, above 2000, so SIZE_BIG.
				if(Size.IndexOf("\"")==-1) Size = Size+"\"";
				try
				{
					if (int.Parse(ConvertSize(Size,Constants.UNITS_MM,UNITS)) <= limit) result = Constants.SIZE_OK;
					else result = Constants.SIZE_BIG;
				}
				catch {result = Constants.SIZE_ERROR;}
                break;
            case Constants.UNITS_IMPERIAL_INCHES:
                if (Size.Length == 0) Size = "0\"";
				// A bare number gets an inch mark so ConvertSize reads it as whole inches instead
				// of returning 0. Example: 78" 3/4 gives 1981 + 19 = 2000 mm, equal to the limit,
				// so SIZE_OK.
				if(Size.IndexOf("/")==-1 && Size.IndexOf("\"")==-1 ) Size = Size+"\"";
				try
				{
					if (int.Parse(ConvertSize(Size,Constants.UNITS_MM,UNITS)) <= limit) result = Constants.SIZE_OK;
					else result = Constants.SIZE_BIG;
				}
				catch {result = Constants.SIZE_ERROR;}
                break;
        }
        return result;
    }
}
