/*
 * Turns the first character of an input code into a shifted letter, as a Caesar-style
 * substitution. Start fills the shift tables and a 27-slot alphabet whose index 0 is padding, so
 * each letter sits at its 1-based position. GetUnlockCode ranks the first character with
 * GetAlphabetPlacement, picks the first entry of table A for ranks below 12 or of table B
 * otherwise, and passes the letter and that shift to GetShiftedLetter. Start must run before
 * GetUnlockCode, because it writes both the tables and the alphabet strings and replaces whatever
 * the Inspector held.
 */
using UnityEngine;

public class AbstractionAnthologyLinker : MonoBehaviour
{
    public int[] nativeCypherInstructionA = new int[5]; // Used for lookup table start letter A-K
    public int[] nativeCypherInstructionB = new int[5]; // Used for lookup table start letter L-Z

    public string[] alphabet = new string[26];

    //Below are the final cypher instructions for each platform in the anthology
    //These include the values above and any necessary alterations
    public int[] cypherInstructionA3DS = new int[5];
    public int[] cypherInstructionB3DS = new int[5];

    public int[] cypherInstructionA3DSHD = new int[5];
    public int[] cypherInstructionB3DSHD = new int[5];

    public int[] cypherInstructionARPG = new int[5];
    public int[] cypherInstructionBRPG = new int[5];

    public int[] cypherInstructionAIOS = new int[5];
    public int[] cypherInstructionBIOS = new int[5];

    public int[] cypherInstructionAANDROID = new int[5];
    public int[] cypherInstructionBANDROID = new int[5];

    public int[] cypherInstructionASWITCH = new int[5];
    public int[] cypherInstructionBSWITCH = new int[5];

    public int[] cypherInstructionAVITA = new int[5];
    public int[] cypherInstructionBVITA = new int[5];

    public int[] cypherInstructionAWIIU = new int[5];
    public int[] cypherInstructionBWIIU = new int[5];

    // Use this for initialization
    void Start ()
    {
        // Both tables are reassigned here, so values set in the Inspector are replaced at startup.
        // GetUnlockCode reads only index 0 of each.
        nativeCypherInstructionA = new int[] { 4, -3, -8, 9, 2 };
        nativeCypherInstructionB = new int[] { -2, -7, 5, 6, -11 };

        // These fields get the same array objects, not copies, so a later change through either
        // the native or the 3DS field is seen through the other.
        cypherInstructionA3DS = nativeCypherInstructionA;
        cypherInstructionB3DS = nativeCypherInstructionB;

        cypherInstructionA3DSHD = new int[] { 7, -7, -10, 6, -5 };
        cypherInstructionB3DSHD = new int[] { 12, -8, 12, -3, -14 };

        // Grows the alphabet to 27 slots so that index 26 ("Z") is valid. The declared size of 26
        // would fail on the last assignment below.
        if (alphabet == null || alphabet.Length < 27)
        {
            alphabet = new string[27];
        }

        // Slot 0 repeats "A" as padding, and A–Z fill slots 1–26 to match the ranks
        // GetAlphabetPlacement returns.
        alphabet[0] = "A";
        alphabet[1] = "A";
        alphabet[2] = "B";
        alphabet[3] = "C";
        alphabet[4] = "D";
        alphabet[5] = "E";
        alphabet[6] = "F";
        alphabet[7] = "G";
        alphabet[8] = "H";
        alphabet[9] = "I";
        alphabet[10] = "J";
        alphabet[11] = "K";
        alphabet[12] = "L";
        alphabet[13] = "M";
        alphabet[14] = "N";
        alphabet[15] = "O";
        alphabet[16] = "P";
        alphabet[17] = "Q";
        alphabet[18] = "R";
        alphabet[19] = "S";
        alphabet[20] = "T";
        alphabet[21] = "U";
        alphabet[22] = "V";
        alphabet[23] = "W";
        alphabet[24] = "X";
        alphabet[25] = "Y";
        alphabet[26] = "Z";
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    /// <summary>
    /// Only the first character of inputCode is used, and a single letter comes back. An empty
    /// string makes Substring throw, and null throws on the call. Example: "c" ranks 3, which is
    /// below 12, so the A shift of 4 gives rank 7 and the result is "G". "Z" ranks 26, takes the B
    /// shift of -2, reaches rank 24 and gives "X".
    /// </summary>
    public string GetUnlockCode(string inputCode)
    {
        string returnValue = string.Empty;

        // Ranks 1–11 are A–K. A non-letter ranks 0 and also takes this branch.
        if (GetAlphabetPlacement(inputCode.Substring(0,1)) < 12)
        {
            returnValue = GetShiftedLetter(inputCode.Substring(0, 1), nativeCypherInstructionA[0]);
        }
        else
        {
            returnValue = GetShiftedLetter(inputCode.Substring(0, 1), nativeCypherInstructionB[0]);
        }

        return returnValue;
    }

    /// <summary>
    /// Returns the 1-based position of a one-letter string, compared after ToUpper so case does not
    /// matter. It returns 0 when the string is anything other than a single letter A–Z. Every check
    /// runs even after a match, but at most one can match.
    /// </summary>
    int GetAlphabetPlacement(string inputCode)
    {
        int returnValue = 0;

        if (inputCode.ToUpper() == "A")
        {
            returnValue = 1;
        }

        if (inputCode.ToUpper() == "B")
        {
            returnValue = 2;
        }

        if (inputCode.ToUpper() == "C")
        {
            returnValue = 3;
        }

        if (inputCode.ToUpper() == "D")
        {
            returnValue = 4;
        }

        if (inputCode.ToUpper() == "E")
        {
            returnValue = 5;
        }

        if (inputCode.ToUpper() == "F")
        {
            returnValue = 6;
        }

        if (inputCode.ToUpper() == "G")
        {
            returnValue = 7;
        }

        if (inputCode.ToUpper() == "H")
        {
            returnValue = 8;
        }

        if (inputCode.ToUpper() == "I")
        {
            returnValue = 9;
        }

        if (inputCode.ToUpper() == "J")
        {
            returnValue = 10;
        }

        if (inputCode.ToUpper() == "K")
        {
            returnValue = 11;
        }

        if (inputCode.ToUpper() == "L")
        {
            returnValue = 12;
        }

        if (inputCode.ToUpper() == "M")
        {
            returnValue = 13;
        }

        if (inputCode.ToUpper() == "N")
        {
            returnValue = 14;
        }

        if (inputCode.ToUpper() == "O")
        {
            returnValue = 15;
        }

        if (inputCode.ToUpper() == "P")
        {
            returnValue = 16;
        }

        if (inputCode.ToUpper() == "Q")
        {
            returnValue = 17;
        }

        if (inputCode.ToUpper() == "R")
        {
            returnValue = 18;
        }

        if (inputCode.ToUpper() == "S")
        {
            returnValue = 19;
        }

        if (inputCode.ToUpper() == "T")
        {
            returnValue = 20;
        }

        if (inputCode.ToUpper() == "U")
        {
            returnValue = 21;
        }

        if (inputCode.ToUpper() == "V")
        {
            returnValue = 22;
        }

        if (inputCode.ToUpper() == "W")
        {
            returnValue = 23;
        }

        if (inputCode.ToUpper() == "X")
        {
            returnValue = 24;
        }

        if (inputCode.ToUpper() == "Y")
        {
            returnValue = 25;
        }

        if (inputCode.ToUpper() == "Z")
        {
            returnValue = 26;
        }

        return returnValue;
    }

    /// <summary>
    /// Adds the shift to the letter's rank and wraps once by 26. The result stays inside the
    /// alphabet while the shift is between -26 and 26. Example: "Y" (25) shifted by 9 gives 34,
    /// which wraps to 8, "H". "B" (2) shifted by -8 gives -6, which wraps to 20, "T".
    /// </summary>
    string GetShiftedLetter(string inLetter, int amountToShift)
    {
        string returnValue = "A";
        int alphabetPlacement = GetAlphabetPlacement(inLetter);

        alphabetPlacement += (amountToShift);

        if (alphabetPlacement > 26)
        {
            alphabetPlacement = alphabetPlacement - 26;
        }

        if (alphabetPlacement < 1)
        {
            alphabetPlacement = alphabetPlacement + 26;
        }

        returnValue = alphabet[alphabetPlacement];

        return returnValue;
    }
}
