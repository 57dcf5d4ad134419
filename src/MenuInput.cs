/*
 * Reads one timed press on the menu button, from Space or a click on the hovered button sprite.
 * PressTimer adds up how long the press lasts; on release, a press up to dotLength sets startgame,
 * which GameController.MainMenu polls. A press up to dashLength quits after 1 s, and anything
 * longer shows an error and leaves input enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MenuInput : MonoBehaviour
{

    /// <summary>
    /// With these defaults, a 0.2 s press starts the game and a 0.4 s press quits.
    /// </summary>
    public float dotLength = 0.25f;
    public float dashLength = 0.5f;

    // The length the key has been pressed
    public float pressLength;

    public GameObject buttonUp;
    public GameObject buttonDown;
    public UnityEngine.UI.Text Output;

    public AudioClip buttonClick;

    public string morseCodeString = string.Empty;

    public bool startgame;
    public bool inputStart;

    /// <summary>
    /// Called before each menu appears, so no leftover press length or disabled state carries over.
    /// </summary>
    public void InitializeRead()
    {
        startgame = false;
        pressLength = 0.0f;
        stop = false;
        disableInput = false;
        Output.text = "";
    }

    // If the button has been pressed
    public bool disableInput;
    private bool stop;
    public void Update()
    {
        if (!disableInput)
        {
            if (Input.GetKeyDown(KeyCode.Space) || (Input.GetMouseButtonDown(0) && buttonUp.GetComponent<OnHover>().Hover))
            {
                // stop must be cleared before the timer starts, or PressTimer would exit on its
                // first check.
                stop = false;
                StartCoroutine(PressTimer());
                buttonDown.GetComponent<SpriteRenderer>().enabled  = true;
                buttonUp.GetComponent<SpriteRenderer>().enabled = false;
                GetComponent<AudioSource>().PlayOneShot(buttonClick);
                buttonUp.GetComponent<AudioSource>().volume = 0.75f;
                buttonUp.GetComponent<AudioSource>().pitch = 0.75f;
            }

            if (Input.GetKeyUp(KeyCode.Space) || (Input.GetMouseButtonUp(0) && buttonDown.GetComponent<SpriteRenderer>().enabled))
            {
                buttonDown.GetComponent<SpriteRenderer>().enabled = false;
                buttonUp.GetComponent<SpriteRenderer>().enabled = true;
                buttonUp.GetComponent<AudioSource>().volume = 0.0f;
                // PressTimer sees stop on its next step and ends, leaving pressLength holding the
                // total.
                stop = true;
                if (pressLength <= dotLength)
                {
                    morseCodeString += ".";
                    pressLength = 0.0f;
                    Output.text = "Starting Game...";
                    startgame = true;
                    disableInput = true;
                }
                else if (pressLength <= dashLength)
                {
                    morseCodeString += "-";
                    pressLength = 0.0f;
                    Output.text = "Quiting...";
                    disableInput = true;
                    StartCoroutine(QuitGame());
                }
                else
                {
                    morseCodeString += "X";
                    pressLength = 0.0f;
                    Output.text = "ERROR: Dash too long";
                }
            }
        }
    }

    public IEnumerator QuitGame()
    {
        yield return new WaitForSeconds(1.0f);
        print("QUIT");
        Application.Quit();
    }

    /// <summary>
    /// The first step runs at once inside StartCoroutine, so even a very short press counts at
    /// least one frame's deltaTime.
    /// </summary>
    public IEnumerator PressTimer()
    {
        while (!stop)
        {
            // Add how long the frame took to update
            pressLength += Time.deltaTime;
            yield return null;
        }
    }
}
