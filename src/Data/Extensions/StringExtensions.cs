using System;
using FendeTia.Data.Entities;

namespace FendeTia.Data.Extensions;

public static class StringExtensions
{
    //Determine if a string is a decimal number 
    public static TypeCheckReturn IsDecimal(this string  str)
    {
        // Thousands separators and "$" are dropped, and accounting-style "(5)" becomes "-5" before
        // the character scan.
        str = str.Replace(",", "").Replace("$","").Replace("(", "-").Replace(")", "");
        var i = 0;
        var flagFrac = false;

        // An empty string counts as Valid so a field being typed into is not rejected.
        if (str.Length <= 0)
            return TypeCheckReturn.Valid;

        // The limit is checked after stripping, so "1,234,567" is measured as seven characters.
        if (str.Length > 15)
            return TypeCheckReturn.Invalid;

        if (str[0] == '-')
        {
            if (str.Length == 1)
                return TypeCheckReturn.Incomplete;
            i += 1;
        }
        // A leading "." gets a "0" in front, so ".5" is checked as "0.5"; "-.5" keeps its sign
        // first and becomes Incomplete below.
        if (str[0] == '.')
        {
            str = "0" + str;
        }
        while (i< str.Length)
        {
            if (str[i] == '.')
            {
                if (flagFrac)
                    return TypeCheckReturn.Invalid;
                flagFrac = true;
            }
            else if (str[i] < '0' || str[i] > '9')
                return TypeCheckReturn.Invalid;
            i += 1;
        }
        // A "." straight after the sign or at the end, as in "-." or "12.", means typing is still
        // in progress, not an error.
        i = str[0] == '-' ? 1 : 0;
        if (str[i] == '.' || str[^1] == '.')
            return TypeCheckReturn.Incomplete;

        return TypeCheckReturn.Valid;
    }

    /// <summary>
    /// Determine if a string is an integer number
    /// </summary>
    /// <param name="str"></param>
    /// <returns>Valid, Incomplete or Invalid</returns>
    public static TypeCheckReturn IsInteger(this string  str)
    {
        var i = 0;
        // Empty input counts as Valid, matching IsDecimal.
        if (str.Length <= 0)
            return TypeCheckReturn.Valid;

        if (str[0] == '-')
        {
            if (str.Length == 1)
                return TypeCheckReturn.Incomplete;
            i += 1;
        }


        while (i< str.Length)
        {
            if (str[i] < '0' || str[i] > '9') return TypeCheckReturn.Invalid;
            i += 1;
        }
        // The digit scan cannot catch overflow, so "99999999999" passes it and is rejected here by
        // the Int32 conversion.
        try
        {
            _ = Convert.ToInt32(str);
        }
        catch
        {
            return TypeCheckReturn.Invalid;
        }

        return TypeCheckReturn.Valid;
    }
    /// <summary>
    /// Turns a partly typed number into a usable one: "" , "-" and "." become "0", and "-12."
    /// becomes "-12". Anything that still fails to parse becomes "0".
    /// </summary>
    public static string FixIncompleteValue(this string str)
    {
        var flagSign = false;

        if (str.Length <= 0)
            return "0";

        if (str[0] == '-')
        {
            flagSign = true;
            str = str.Remove(0, 1);
        }

        if (str.Length <= 0)
            return "0";
        if (str.Length == 1 && str[0] == '.')
            return "0";

        try
        {
            str = Convert.ToDecimal(str).ToString();
            if (flagSign)
                str = "-" + str;
            return str;
        }
        catch
        {
            return "0";
        }
    }

    /// <summary>
    /// Convert a 6 digit UPC-E to 11 digit UPC-A
    /// </summary>
    public static string UpceToUpca(this string  upce)
    {
        // Expects only the six body digits, with no leading number-system digit and no check
        // digit.
        if (upce.Length != 6)
            throw new ApplicationException("Cannot convert UpcE to UpcA. Invalid UpcE " + upce);

        string partOne;
        string partTwo;

        // The last digit decides where the zeros go. For example "123453" gives "0" + "12300" +
        // "00045" = "01230000045".
        switch (upce.Substring(5, 1))
        {
            case "0":
            case "1":
            case "2":
                partOne = upce.Substring(0, 2) + upce.Substring(5, 1) + "00";
                partTwo = "00" + upce.Substring(2, 3);
                break;
            case "3":
                partOne = upce.Substring(0, 3) + "00";
                partTwo = "000" + upce.Substring(3, 2);
                break;
            case "4":
                partOne = upce.Substring(0, 4) + "0";
                partTwo = "0000" + upce.Substring(4, 1);
                break;
            default:
                partOne = upce.Substring(0, 5);
                partTwo = "0000" + upce.Substring(5, 1);
                break;
        }

        return "0" + partOne + partTwo;
    }
    /// <summary>
    /// This function will calculate and return the UPC-A Check Digit
    /// </summary>
    public static string GetUpcCheckDigit(this string upca)
    {
        // Weights run from the rightmost digit: 3, 1, 3, ... This matches UPC-A and EAN-13 when
        // the check digit is left out of the input.
        var dcSum = 0;
        var flag = true;
        for (var i = 0; i < upca.Length; i++)
        {
            // This throws on a non-digit character, so callers check digits first.
            var dc = Convert.ToInt16(upca.Substring(upca.Length - i -1, 1));

            if (flag)
                dcSum = dcSum + (3*dc);
            else
                dcSum += dc;

            flag = !flag;
        }
        // A sum of 40 gives 10, which wraps to 0.
        var dig = 10 - (dcSum % 10);
        if (dig == 10)
            dig = 0;
        return dig.ToString();
    }
    /// <summary>
    /// This function validate an UPC-E code
    /// </summary>
    public static bool IsUpce(this string  str)
    {

        // Only number system 0 is accepted.
        if (!str.StartsWith("0"))
            return false;

        //length must be 8
        if (str.Length != 8) return false;

        //all characters must be an integer
        if (IsInteger(str) != TypeCheckReturn.Valid) return false;

        //validation code (check digit) must be valid
        if ("0" + str.Substring(1, 6) + GetUpcCheckDigit(UpceToUpca(str.Substring(1, 6))) != str) return false;

        return true;
    }
    /// <summary>
    /// This function validates strings containing UPC-A codes
    /// </summary>
    public static bool IsUpca(this string  upca)
    {
        if (upca.Length != 12) return false;
        // The twelve digits are checked in two halves because twelve digits can overflow the Int32
        // conversion in IsInteger. IsInteger lets a minus sign lead each half, and the check-digit
        // step takes digits only, so a sign there is refused first.
        if (upca[0] == '-' || upca[6] == '-') return false;
        if (IsInteger(upca.Substring(0, 6)) != TypeCheckReturn.Valid) return false;
        if (IsInteger(upca.Substring(6, 6)) != TypeCheckReturn.Valid) return false;
        if (upca.Substring(0, 11) + GetUpcCheckDigit(upca.Substring(0, 11)) != upca) return false;
        return true;
    }
    /// <summary>
    /// This function validates strings containing EAN-13 codes
    /// </summary>
    public static bool IsEan13(this string  ean)
    {
        if (ean.Length != 13) return false;
        // This is split for the same overflow reason as IsUpca, with a six-digit half and a
        // seven-digit half, and a minus sign leading either half is refused as in IsUpca.
        if (ean[0] == '-' || ean[6] == '-') return false;
        if (IsInteger(ean.Substring(0, 6)) != TypeCheckReturn.Valid) return false;
        if (IsInteger(ean.Substring(6, 7)) != TypeCheckReturn.Valid) return false;
        if (ean.Substring(0, 12) + GetUpcCheckDigit(ean.Substring(0, 12)) != ean) return false;
        return true;
    }
}
