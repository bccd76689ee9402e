/*
 * Turns loosely formatted values such as currency text into numbers.
 */
using System;

namespace FendeTia.Data.Extensions;

public static class ObjectExtensions
{
    /// <summary>
    /// Any conversion failure yields 0.
    /// </summary>
    public static int ConvertToInt(this object value){try{return Convert.ToInt32(ConvertToDecimal(value));} catch{return 0;}}
    public static decimal ConvertToDecimal(this object Money)
    {
        if (Money == null) return 0;
        // "$ (1,234.50)" becomes "-1234.50": the currency sign and commas go and the parentheses
        // mark a negative.
        string output = Money.ToString().Replace("$ ", "").Replace("$", "").Replace("(", "-").Replace(")", "").Replace(",", "");
        // A boolean true prints as "True" and counts as 1.
        if (output == "True") return 1;
        output = output.FixIncompleteValue();
        if (output == "") output = "0";
        return Convert.ToDecimal(output);
    }
}
