/*
 * Turns numbers into strings and back by mapping each decimal digit to a fixed six-character code:
 * 0 to 9 become one code, and two-digit numbers become two codes joined together. The static
 * constructor builds the reverse lookup from the same table.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class CryptManager 
{
    private static readonly string[] Codes =  { "jhehdg", "0jjjhu", "fgg878", "kfi8ui", "ldioi9", "99dgi0", "0p45fh", "jfkjj7", "2lafg8", "8itkj0" };
    public static Dictionary<String, int> CodesDict = new Dictionary<String, int>();
    public static char Separator = 'z';

    static CryptManager() 
    {
        for (int i = 0; i < Codes.Length; i++) 
        {
            CodesDict.Add(Codes[i], i);
        }
    }

    public static int Decode(string str) 
    {
        if (str.Length <= 6) 
        { 
            // A short string is a single digit's code; an unknown string throws
            // KeyNotFoundException.
            return CodesDict[str];
        }

        int first = CodesDict[str.Substring(0, 6)];
        int second = CodesDict[str.Substring(6, 6)];
        // The two digits are joined as text, so the codes for 4 and 7 give "4" + "7", parsed as
        // 47.
        return int.Parse(first.ToString() + second.ToString());
    }

    public static int DecodeWithExceptionHandler(string str, int fallbackValue = -1) 
    {
        try {
            return Decode(str);
        }
        catch (Exception) 
        {
            // Any failure, such as an unknown code or a string that is too short for the second
            // part, returns the fallback, which is -1 by default.
            return fallbackValue;
        }
    }

    public static string Encode(int number) 
    {
        if (number < 10) 
        {
            return Codes[number];
        }

        string str = number.ToString();
        // Each of the first two digits indexes the table, so 47 gives Codes[4] followed by
        // Codes[7].
        return Codes[int.Parse(str[0].ToString())] + Codes[int.Parse(str[1].ToString())];
    }
}
