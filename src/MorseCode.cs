/*
 * Holds Morse patterns for T, A, G and C, and in the constructor works out each pattern's duration
 * as its symbol count times characterLength. For example, C is "-.-." with 4 symbols, giving 1.0,
 * and A gives 0.5.
 */
using UnityEngine;

public class MorseCode
{
    private float tLength;
    private float aLength;
    private float gLength;
    private float cLength;

    private string t = "-";
    private string a = ".-";
    private string g = "--.";
    private string c = "-.-.";

    /// <summary>
    /// Read only in the constructor, so changing it later does not update the stored lengths.
    /// </summary>
    public float characterLength;

    public MorseCode()
    {
        characterLength = 0.25f;
        tLength = t.Length * characterLength;
        aLength = a.Length * characterLength;
        gLength = g.Length * characterLength;
        cLength = c.Length * characterLength;
    }

    public string T
    {
        get { return t; }
    }

    public float TLength
    {
        get { return tLength; }
    }

    public string A
    {
        get { return a; }
    }

    public float ALength
    {
        get { return aLength; }
    }

    public string G
    {
        get { return g; }
    }

    public float GLength
    {
        get { return gLength; }
    }

    public string C
    {
        get { return c; }
    }

    public float CLength
    {
        get { return cLength; }
    }

}
