/*
 * Builds a single line at Start from the MorseCode patterns, in the pairs A C, T G, C G, T T and A
 * A, separated by tabs and pipes.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestDNACode : MonoBehaviour
{

    public Text codeString;


    MorseCode codeLetters = new MorseCode();

    // Use this for initialization
    void Start()
    {
        // The expression starts with a string, so each char literal is appended as a character
        // rather than added as a number.
        codeString.text =
            codeLetters.A + '\t' +
            codeLetters.C + '\t' + '|' + '\t' +
            codeLetters.T + '\t' +
            codeLetters.G + '\t' + '|' + '\t' +
            codeLetters.C + '\t' +
            codeLetters.G + '\t' + '|' + '\t' +
            codeLetters.T + '\t' +
            codeLetters.T + '\t' + '|' + '\t' +
            codeLetters.A + '\t' +
            codeLetters.A;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
