/*
 * Decides whether one version string is strictly lower than another. Each character becomes a
 * number: digits map to 0-9, letters to 10-35 regardless of case, and any other character to a
 * separator. Both strings are then compared segment by segment between separators. The shorter
 * segment is padded with leading zeros, so 9 and 10 compare as 09 and 10, and a string with fewer
 * segments gets extra segments that count as zero. The first position that differs decides the
 * result; if none differs, the result is false.
 */
using System.Collections.Generic;

public class Version {
    /// <summary>
    /// Letters are placed after the ten digits, so 'A' and 'a' map to 10, and 'Z' and 'z' to 35.
    /// </summary>
    private static int iCharsAboveNumbers = 10;
    private static int i0 = (int)'0';
    private static int i9 = (int)'9';
    private static int iA = (int)'A';
    private static int iZ = (int)'Z';
    private static int ia = (int)'a';
    private static int iz = (int)'z';
    /// <summary>
    /// Separator codes lie below every character code, and the segment scans treat either one as a
    /// boundary.
    /// </summary>
    private static int iSeparator1 = -1;
    private static int iSeparator2 = -2;

    /// <summary>
    /// Returns true only when version_less is lower than version_increase; equal, null or empty
    /// input gives false. Example: "1.9" against "1.10" gives true, and "1.0" against "1.0.0" gives
    /// false.
    /// </summary>
    public bool Compare(string version_less, string version_increase) {
        if ( (version_less == null) || (version_less == "") )
            return false;
        if ( (version_increase == null) || (version_increase == "") )
            return false;
        //Test ob sie gleich sind, bevor Zeit verschwendet wird
        if (version_less == version_increase)
            return false;
        //Bestimmung des Trennzeichens anhand der Version_less
        List<int> intArray_version_less = new List<int>();
        List<int> intArray_version_increase = new List<int>();
        char mainSeparator = '.';
        // Takes the last non-alphanumeric character of version_less as the main separator, for
        // example '_' for "2_1"; if there is none, '.' stays. Passing '0' as the separator here
        // can never match, because '0' is handled as a digit first.
        foreach (char c in version_less) {
            if (CharToInt(c, '0') < 0)
                mainSeparator = c;
        }
        foreach (char c in version_less) {
            intArray_version_less.Add(CharToInt(c, mainSeparator));
        }
        foreach (char c in version_increase) {
            intArray_version_increase.Add(CharToInt(c, mainSeparator));
        }

        int posArrayLess0 = 0;
        int posArrayLess1 = 0;
        int posArrayInc0 = 0;
        int posArrayInc1 = 0;


        while ((posArrayLess1 < intArray_version_less.Count) || (posArrayInc1 < intArray_version_increase.Count)) {
            while ((posArrayLess1 < (intArray_version_less.Count)) && (intArray_version_less[posArrayLess1] > iSeparator1))
                posArrayLess1++;
            while ((posArrayInc1 < (intArray_version_increase.Count)) && (intArray_version_increase[posArrayInc1] > iSeparator1))
                posArrayInc1++;
            // When one string has no separator left but the other does, a separator is appended to
            // the exhausted one. The next round then finds an empty segment there, which gets
            // zero-padded. Example: "1.0" against "1.0.1" compares 0 with 1 in the third round and
            // returns true.
            if ((posArrayLess1 == intArray_version_less.Count) && (posArrayInc1 != intArray_version_increase.Count)) {
                intArray_version_less.Add(iSeparator1);
            }
            if ((posArrayLess1 != intArray_version_less.Count) && (posArrayInc1 == intArray_version_increase.Count)) {
                intArray_version_increase.Add(iSeparator1);
            }

            // Inserts zeros at the start of the shorter segment until both segments end at the
            // same index. Example: segments 9 and 10 become [0,9] and [1,0], and 0 < 1 decides.
            while (posArrayInc1 != posArrayLess1) {
                if ((posArrayLess1 - posArrayLess0) > (posArrayInc1 - posArrayInc0)) {
                    intArray_version_increase.Insert(posArrayInc0, 0);
                    posArrayInc1++;
                } else {
                    intArray_version_less.Insert(posArrayLess0, 0);
                    posArrayLess1++;
                }
            }

            for (int i = posArrayLess0; i < posArrayLess1; i++) {
                if (intArray_version_less[i] < intArray_version_increase[i])
                    return true;
                if (intArray_version_less[i] > intArray_version_increase[i])
                    return false;
            }

            // Both next segments start just past the separator. After padding, the two end indices
            // are equal, so the start indices stay equal as well.
            posArrayLess0 = posArrayLess1 = posArrayLess1 + 1;
            posArrayInc0 = posArrayInc1 = posArrayInc1 + 1;

        }


        return false;
    }


    /// <summary>
    /// Returns the character's code: 0-9 for digits, 10-35 for letters in either case, -1 for the
    /// given main separator and -2 for anything else.
    /// </summary>
    private int CharToInt(char c, char mainSeparator) {
        int ic = (int)c;
        if ((ic >= Version.i0) && (ic <= Version.i9))
            ic -= Version.i0;
        else if ((ic >= Version.iA) && (ic <= Version.iZ))
            ic = ic - Version.iA + Version.iCharsAboveNumbers;
        else if ((ic >= Version.ia) && (ic <= Version.iz))
            ic = ic - Version.ia + Version.iCharsAboveNumbers;
        else if (c == mainSeparator)
            ic = Version.iSeparator1;
        else
            ic = Version.iSeparator2;

        return ic;
    }
}
