/*
 * Compares two version strings by mapping each character to a number: digits become 0–9, letters
 * become 10–35 regardless of case, the main separator becomes -1 and any other character becomes
 * -2. Segments between separators are padded with leading zeros to equal length and compared from
 * left to right. As a result, numeric segments compare by value and a missing trailing segment
 * acts like zeros.
 */
using System;
using System.Collections.Generic;

public class Version
{
    #region Variables

    //Indexes of characters
    static int iCharsAboveNumbers = 10;
    static int i0 = Convert.ToInt32('0');
    static int i9 = Convert.ToInt32('9');
    static int iA = Convert.ToInt32('A');
    static int iZ = Convert.ToInt32('Z');
    static int ia = Convert.ToInt32('a');
    static int iz = Convert.ToInt32('z');

    //Indexes of separators
    static int iSeparator1 = -1;
    static int iSeparator2 = -2;

    #endregion

    /// <summary>
    /// Returns true only when version_less is strictly lower; null, empty or identical input gives
    /// false. Example: for "1.9" against "1.10", the 9 is padded to 09 and 0 &lt; 1 decides, giving
    /// true.
    /// </summary>
    public bool Compare(string version_less, string version_increase) //Return: version_less < version_increase
    {
        //Get Versions NULL Check
        if (version_less == null || version_less == "")
        {
            return false;
        }
        if (version_increase == null || version_increase == "")
        {
            return false;
        }

        //An Easy Way
        if (version_less == version_increase)
        {
            return false;
        }

        //Convert versions to lists
        List<int> Versions_less = new List<int>();
        List<int> Versions_increase = new List<int>();

        //Get main separator
        char cMainSep = '.';
        // The main separator is the last non-alphanumeric character of version_less, or '.' if
        // there is none; '0' is passed so that no character can match as the separator here.
        foreach (char c in version_less)
        {
            if (CharToInt(c, '0') < 0)
            {
                cMainSep = c;
            }
        }

        //Convert versions
        foreach (char c in version_less) Versions_less.Add(CharToInt(c, cMainSep));
        foreach (char c in version_increase) Versions_increase.Add(CharToInt(c, cMainSep));

        //Compare versions
        int iPointer = 0;
        int i1 = 0, i1test = 0;
        int i2 = 0, i2test = 0;

        //Search Loop
        while (i1test < Versions_less.Count || i2test < Versions_increase.Count)
        {
            //Calculate l1 (Start1 End1)
            while (i1test < Versions_less.Count && Versions_less[i1test] > iSeparator1) i1test++;

            //Calculate l2 (Start2 End2)
            while (i2test < Versions_increase.Count && Versions_increase[i2test] > iSeparator1) i2test++;

            // When one version has no characters left, a -1 is appended so that the next round's
            // insert index i1test + 1 stays within the list. Later rounds then compare zeros
            // against the other version's segments: "1.2" < "1.2.1" is true, while "1.2" against
            // "1.2.0" gives false.
            if (i1test == Versions_less.Count && i2test != Versions_increase.Count) Versions_less.Add(iSeparator1);
            if (i1test != Versions_less.Count && i2test == Versions_increase.Count) Versions_increase.Add(iSeparator1);

            //Adjust to same length
            while (i1test != i2test)
            {
                // Prepends zeros to the shorter segment until both segments end at the same index;
                // both segments start at the same index because i1 and i2 are advanced together.
                if (i1test - i1 > i2test - i2)
                {
                    Versions_increase.Insert(i2, 0);
                    i2test++;
                }
                else
                {
                    Versions_less.Insert(i1, 0);
                    i1test++;
                }
            }

            //Compare
            for (int i = iPointer; i < i1test; i++)
            {
                if (Versions_less[i] < Versions_increase[i]) return true;
                if (Versions_less[i] > Versions_increase[i]) return false;
            }

            //Prepare next scan
            iPointer = i1 = i1test = i1test + 1;
            i2 = i2test = i2test + 1;
        }

        return false;
    }


    #region CharToInt

    int CharToInt(char c, char mainSeparator)
    {
        int i = Convert.ToInt32(c);

        if (i >= i0 && i <= i9)
        {
            //Number
            i -= i0;
        }
        else if (i >= iA && i <= iZ)
        {
            //Upper Chars
            i = (i - iA) + iCharsAboveNumbers;
        }
        else if (i >= ia && i <= iz)
        {
            //Lower Chars
            i = (i - ia) + iCharsAboveNumbers;
        }
        else if (c == mainSeparator)
        {
            //Main Separator
            i = iSeparator1;
        }
        else
        {
            //Other Separator
            i = iSeparator2;
        }

        return i;
    }

    #endregion

}
