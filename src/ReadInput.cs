/*
 * The gameplay version of the menu reader, driven by GameController calling UpdateRead instead of
 * Unity's Update. PressTimer times each press, and on release '.', '-' or 'X' is added to
 * morseCodeString, which is shown in CodeString every frame while input is enabled. Holding past
 * dashLength mutes the button sound and plays the error clip. InitializeRead clears the display
 * but not morseCodeString, so the next UpdateRead shows the string again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ReadInput : MonoBehaviour
{
    // The upper limit to a dot and the lowerlimit of a dash
    public float dotLength;

    // The upper-limit to a dash
    public float dashLength;

    // The length the key has been pressed
    public float pressLength;

    public Text CodeString;

    public GameObject buttonUp;
    public GameObject buttonDown;

    public AudioClip dot;
    public AudioClip dash;
    public AudioClip buttonClick;
    public AudioClip error;

    public AudioClip indicator;

    /// <summary>
    /// Grows by one character per release and is never trimmed in this class.
    /// </summary>
    public string morseCodeString = string.Empty;

    public void InitializeRead()
    {
        pressLength = 0.0f;
        stop = false;
        disableInput = false;
        CodeString.text = "";
    }

    // If the button has been pressed
    public bool disableInput;
    private bool stop;
    /// <summary>
    /// Must be called every frame, because key and mouse down or up events last only one frame.
    /// </summary>
    public void UpdateRead()
    {
        if (!disableInput)
        {
            if (Input.GetKeyDown(KeyCode.Space) || (Input.GetMouseButtonDown(0) && buttonUp.GetComponent<OnHover>().Hover))
            {
                stop = false;
                StartCoroutine(PressTimer());
                buttonDown.GetComponent<SpriteRenderer>().enabled = true;
                buttonUp.GetComponent<SpriteRenderer>().enabled = false;
                GetComponent<AudioSource>().PlayOneShot(buttonClick);
                buttonUp.GetComponent<AudioSource>().volume = 0.75f;
                buttonUp.GetComponent<AudioSource>().pitch = 0.75f;
            }

            if (Input.GetKeyUp(KeyCode.Space) || (Input.GetMouseButtonUp(0) && buttonDown.GetComponent<SpriteRenderer>().enabled))
            {
                buttonUp.GetComponent<AudioSource>().volume = 0.0f;
                buttonDown.GetComponent<SpriteRenderer>().enabled = false;
                buttonUp.GetComponent<SpriteRenderer>().enabled = true;
                stop = true;
                // Example with limits of 0.25 and 0.5: a 0.3 s press adds '-' and a 0.7 s press
                // adds 'X'.
                if (pressLength <= dotLength)
                {
                    morseCodeString += ".";
                    pressLength = 0.0f;
                }
                else if (pressLength <= dashLength)
                {
                    morseCodeString += "-";
                    pressLength = 0.0f;
                }
                else
                {
                    morseCodeString += "X";
                    pressLength = 0.0f;
                }
            }

            CodeString.text = morseCodeString;
        }
    }

    // Counts the amount of time the button has been pressed on the keyboard
    public IEnumerator PressTimer()
    {
        // Each press has its own flag, so the error clip plays at most once per press.
        bool playError = false;
        while (!stop)
        {
            // Add how long the frame took to update
            pressLength += Time.deltaTime;

            // Debug messages
            Debug.Log(pressLength);
            Debug.Log("dashLength: " + dashLength);

            if (pressLength > dashLength)
            {
                Debug.Log("uh");
                buttonUp.GetComponent<AudioSource>().volume = 0.0f;

                // If the audio source is still busy, for example with the click, the error is
                // tried again each frame while the key is held.
                if (!GetComponent<AudioSource>().isPlaying && !playError)
                {
                    GetComponent<AudioSource>().PlayOneShot(error, 0.75f);
                    playError = true;
                }
            }
            yield return null;
        }
    }
}
