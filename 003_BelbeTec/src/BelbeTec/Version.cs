/*
 * Compares two version strings segment by segment and reports whether the first is lower than the
 * second. CharToInt maps each character to a number: digits and letters become values, and
 * separators become negative markers. Compare walks both lists one segment at a time, left-padding
 * the shorter segment with zeros so the segments line up by place value. The first differing
 * position decides the result.
 */
using System;
using System.Linq;
using System.Collections.Generic;

public class Version
{
    /// <summary>
    /// Returns false for null or empty input, identical strings, and versions that compare equal.
    /// Example: 1.9 vs 1.10 gives [1,-1,9] and [1,-1,1,0]; the second segment 9 is padded to 0,9,
    /// and 0 &lt; 1 yields true.
    /// </summary>
    public bool Compare(string version_less, string version_increase)
    {
        if (version_less == null || version_less == "")
        {
            return false;
        }
        if (version_increase == null || version_increase == "")
        {
            return false;
        }
        if (version_less == version_increase)
        {
            return false;
        }

        List<int> lVersionLess = new List<int>();
        List<int> lVersionIncrease = new List<int>();

        char mainSeparator = '.';
        // The separator is the last non-alphanumeric character of version_less, or '.' if it has
        // none; passing '0' makes every such character map to -2, which is below zero.
        foreach (char c in version_less)
        {
            if (CharToInt(c, '0') < 0)
            {
                mainSeparator = c;
            }
        }
        foreach (char c in version_less)
        {
            lVersionLess.Add(CharToInt(c, mainSeparator));
        }
        foreach (char c in version_increase)
        {
            lVersionIncrease.Add(CharToInt(c, mainSeparator));
        }

        // i and m mark the start of the current segment, j and n its end; after padding j equals
        // n, so i and m always stay equal too.
        int i = 0, j = 0, m = 0, n = 0;
        while (j < lVersionLess.Count || n < lVersionIncrease.Count)
        {
            // Stops at either separator marker, since both are below zero.
            while (j < lVersionLess.Count && lVersionLess[j] > iSeparator1)
                j++;
            while (n < lVersionIncrease.Count && lVersionIncrease[n] > iSeparator1)
                n++;

            // When one string runs out of segments, a separator is appended so the missing segment
            // is compared as zeros after padding; 1.2 vs 1.2.1 compares 0 with 1 and returns true.
            if (j == lVersionLess.Count && n != lVersionIncrease.Count)
                lVersionLess.Add(iSeparator1);
            if (j != lVersionLess.Count && n == lVersionIncrease.Count)
                lVersionIncrease.Add(iSeparator1);

            // j - i and n - m are the segment lengths; zeros go at the segment start, so 9 against
            // 10 becomes 09 against 10.
            while (j != n)
            {
                if (j - i > n - m)
                {
                    lVersionIncrease.Insert(m, 0);
                    n++;
                }
                else
                {
                    lVersionLess.Insert(i, 0);
                    j++;
                }
            }

            for (int k = i; k < j; k++)
            {
                if (lVersionLess[k] < lVersionIncrease[k])
                {
                    return true;
                }
                if (lVersionLess[k] > lVersionIncrease[k])
                {
                    return false;
                }
            }

            // Moves both cursors past the separator to the start of the next segment.
            j = i = j + 1;
            n = m = n + 1;
        }

        return false;
    }
    /// <summary>
    /// Letters map after the digits, upper and lower case alike: A and a give 10, Z and z give 35.
    /// </summary>
    private static int iCharsAboveNumbers = 10;
    private static int i0 = Convert.ToInt32('0');
    private static int i9 = Convert.ToInt32('9');
    private static int iA = Convert.ToInt32('A');
    private static int iZ = Convert.ToInt32('Z');
    private static int ia = Convert.ToInt32('a');
    private static int iz = Convert.ToInt32('z');
    /// <summary>
    /// Marker for the chosen main separator; any other non-alphanumeric character becomes
    /// iSeparator2.
    /// </summary>
    private static int iSeparator1 = -1;
    private static int iSeparator2 = -2;
    private int CharToInt(char c, char mainSeparator)
    {
        int i = Convert.ToInt32(c);
        if (i >= i0 && i <= i9)
        {
            //0 - 9
            i -= i0;
        }
        else if (i >= iA && i <= iZ)
        {
            //A - Z
            i = i - iA + iCharsAboveNumbers;

        }
        else if (i >= ia && i <= iz)
        {
            //a - z
            i = i - ia + iCharsAboveNumbers;
        }
        else
        if (c == mainSeparator)
        {
            i = iSeparator1;
        }
        else
        {
            i = iSeparator2;
        }
        return i;
    }
}
