/*
 * Checks MyUtils size validation and unit conversion, plus TempScript's converter, with xUnit
 * theories whose rows use units 1 (millimetres), 2 (decimal inches) and 3 (fractional inches).
 * Every row stands alone; no state is shared.
 */
using UnityEngine;
using Xunit;

public class UnitsTests
{
    // Sizes as typed in millimetres (1), decimal inches (2) and fractional inches (3).
    [Theory]
    [InlineData(1, "2800", Constants.SIZE_OK)]
    [InlineData(1, "", Constants.SIZE_EMPTY)]
    [InlineData(1, "0", Constants.SIZE_NULL)]
    [InlineData(1, "30000", Constants.SIZE_BIG)]
    [InlineData(1, "28o0", Constants.SIZE_ERROR)]
    [InlineData(2, "12.5\"", Constants.SIZE_OK)]
    [InlineData(2, "\"", Constants.SIZE_EMPTY)]
    [InlineData(2, "0.\"", Constants.SIZE_NULL)]
    [InlineData(2, "1000\"", Constants.SIZE_BIG)]
    [InlineData(2, "1.2.5\"", Constants.SIZE_ERROR)]
    [InlineData(3, "12 1/2\"", Constants.SIZE_OK)]
    [InlineData(3, "\"", Constants.SIZE_EMPTY)]
    [InlineData(3, "0\"", Constants.SIZE_NULL)]
    [InlineData(3, "999\"", Constants.SIZE_BIG)]
    [InlineData(3, "12 1/x\"", Constants.SIZE_ERROR)]
    public void CheckStringSortsSizesByItsCodes(int units, string size, int code)
    {
        // Each row checks against Constants.MAX_LENGTH_LIMIT, so the SIZE_BIG rows rely on that
        // limit.
        Assert.Equal(code, MyUtils.CheckString(size, units, Constants.MAX_LENGTH_LIMIT));
    }

    [Theory]
    [InlineData("100", 1, 2, "3.94\"")]
    [InlineData("100", 1, 3, "3 29/32\"")]
    [InlineData("2.5\"", 2, 1, "64")]
    [InlineData("2.5\"", 2, 3, "2 1/2\"")]
    [InlineData("12.0\"", 2, 3, "12\"")]
    [InlineData("1 1/2\"", 3, 1, "38")]
    [InlineData("2 3/8\"", 3, 2, "2.38\"")]
    [InlineData("1/8\"", 3, 2, "0.12\"")]
    public void ConvertSizeBetweenUnits(string size, int units, int newunits, string converted)
    {
        // Inch-to-millimetre rows round to whole millimetres: 2.5 × 25.4 = 63.5 gives "64", and
        // 1.5 × 25.4 = 38.1 gives "38"; a zero fraction is dropped, so "12.0\"" becomes "12\"".
        Assert.Equal(converted, MyUtils.ConvertSize(size, units, newunits));
        // Each converted string must also pass CheckString in its new units.
        Assert.Equal(Constants.SIZE_OK, MyUtils.CheckString(converted, newunits, Constants.MAX_LENGTH_LIMIT));
    }

    // The sandbox converter reads whole inches before the mark and the fraction after it.
    [Theory]
    [InlineData("2\" 1/16", "2.06\"")]
    [InlineData("3/8", "0.38\"")]
    public void TempScriptConvertsFractionalToDecimalInches(string size, string converted)
    {
        // TempScript is a component, so it is added to a new GameObject; 2 + 1/16 = 2.0625 shows
        // as "2.06\"".
        Assert.Equal(converted, new GameObject().AddComponent<TempScript>().ConvertSize(size, 2, 3));
    }
}
