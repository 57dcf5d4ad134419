/*
 * Types a scripted message into a UI Text one character at a time, and treats some characters as
 * markers for pauses, clicks and screen clears. Start builds the intro transmission and launches
 * the AnimateText coroutine. Update watches the shared GameController. While play is true it
 * clears the text and stops the coroutine. Once gameComplete is true it picks a closing line from
 * compare.finalPercent and starts the coroutine again. The alreadyPlayed flag lets only one run
 * type anything until play resets it, so the repeated starts from Update add nothing after the
 * first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class AnimatedTex : MonoBehaviour
{
    public Text textToShow;
    public string TextToAnimate;
    float timeToWait;
    public AudioSource audio;
    public AudioClip dialogue;
    public AudioClip confirm;
    public GameController gameController;
    /// <summary>
    /// Checked and set at the start of AnimateText and cleared only in Update while play is true,
    /// so each reset allows exactly one more typed message.
    /// </summary>
    bool alreadyPlayed = false;
    void Start()
    {
        audio.clip = confirm;
        timeToWait = .01f;
        // ^ = click sound
        // | = .2 second pause
        // } = reset
        TextToAnimate =
        "C:\\> Incoming Transmision from:" +
        "||" +
        " ^THE" +
        "|" +
        "_" +
        "|" +
        "BOSS" +
        "^  " +
        "|" +
        "^." +
        "|" +
        "^." +
        "|" +
        "^." +
        "|" +
        " Received!" +
        "|||" +
        "}" +

        "C:\\> Hey, newbie. Welcome to your first day on the job. Due to budget cuts we can't afford real training, so I'll give you the crash course via instant messages. " +
        "|||||" +
        "}" +

        "C:\\> As I'm sure you're aware, you are now a certified Teleport Technician! It's your job to get people from point A to point B, genes in tact." +
        "||||||||||" +
        "}" +

        "C:\\> On the middle screen is the customer's DNA sequence. Colourful proteins will appear, represented by the letters C" +
        "|" +
        " A" +
        "|" +
        " T" +
        "|" +
        " or " +
        "|" +
        "G ." +
        "||||||||||" +
        "||" +
        "||" +
        "}" +

        "C:\\> I taped a notepad on your monitor with the Morse Code conversions for those letters." +
        "||||||||||" +
        "||" +
        "||" +
        "}" +

        "C:\\> You remember Morse Code, right? It's the only type of input our computer accepts. Simply Tap the button for dot, and hold briefly for dash. Easy." +
        "||||||||||" +
        "||" +
        "||" +
        "}" +

        "C:\\> Your job is to match the letter to the colour of the flashing DNA protein." +
        "||||||||||" +
        "}" +

        "C:\\> Do this right, and we should have perfectly sequenced DNA to transport." +
        "||||||||" +
        "}" +

        "C:\\>Just don't screw it up." +
        "^." +
        "^." +
        "^" +
        " Like not even a little bit. You could rea" +
        "|" +
        "^" +
        "l" +
        "|" +
        "^" +
        "l" +
        "|" +
        "y wreck someone's DNA. Anyway, good luck!"+
        "\n\nInput . to start\nInput _ to quit";

        // From here on, the PlayOneShot calls in AnimateText use the AudioSource found on this
        // GameObject.
        audio = gameObject.GetComponent<AudioSource>();
        StartCoroutine(AnimateText());
    }
    void Update(){
        // This runs every frame that play is true: it wipes the shown text, stops any typing in
        // progress, and rearms alreadyPlayed so the end-of-game message can type later.
        if(gameController.play){
            TextToAnimate = "";
            textToShow.text = TextToAnimate;
            StopAllCoroutines();
            alreadyPlayed = false;
        }
        if (gameController.gameComplete){
            // Only exactly 100 gets the top line. After that come 10-point bands from [90,100)
            // down to [30,40), and anything else falls to the last branch, including values under
            // 30 or over 100. For example, 85 gives "That's sloppy".
            if (gameController.compare.finalPercent == 100f)
            {
                TextToAnimate = "C:\\> Wow, nice job! Looks like they came out the other side in one piece. \n\nPress the button to start over.";
            }else if (gameController.compare.finalPercent < 100f && gameController.compare.finalPercent >= 90f)
            {
                TextToAnimate = "C:\\> I mean... they're mostly in tact. Although, I'd be upset if I were them. \n\nPress the button to start over.";
            }
            else if (gameController.compare.finalPercent < 90f && gameController.compare.finalPercent >= 80f)
            {
                TextToAnimate = "C:\\> That's sloppy. You can do better. \n\nPress the button to start over.";
            }
            else if (gameController.compare.finalPercent < 80f && gameController.compare.finalPercent >= 70f)
            {
                TextToAnimate = "C:\\> I should fire you for this.  \n\nPress the button to start over.";
            }
            else if (gameController.compare.finalPercent < 70f && gameController.compare.finalPercent >= 60f)
            {
                TextToAnimate = "C:\\> I would expect a lawsuit soon.  \n\nPress the button to start over.";
            }
            else if (gameController.compare.finalPercent < 60f && gameController.compare.finalPercent >= 50f)
            {
                // The ^ and | inside this string are turned into clicks and pauses by AnimateText,
                // as in the intro text.
                TextToAnimate = "C:\\> .^|^.|^.| I regret ever hiring you. Please leave.  \n\nPress the button to start over.";
            }
            else if (gameController.compare.finalPercent < 50f && gameController.compare.finalPercent >= 40f)
            {
                TextToAnimate = "C:\\> WHAT HAVE YOU DONE TO THEM?!? \n\nPress the button to start over.";
            }
            else if (gameController.compare.finalPercent < 40f && gameController.compare.finalPercent >= 30f)
            {
                TextToAnimate = "C:\\> YOU'RE A MONSTER! \n\nPress the button to start over.";
            }
            else
            {
                TextToAnimate = "C:\\> You've mangled their DNA beyond repair. I hope you're proud of yourself. \n\nPress the button to start over.";
            }
            // This is called on every frame where gameComplete is true, but only the first call
            // after a reset types, because of alreadyPlayed.
            StartCoroutine(AnimateText());
        }
    }

    IEnumerator AnimateText()
    {
        if (alreadyPlayed)
            yield break;
        alreadyPlayed = true;
        // foreach walks the string that TextToAnimate held when the run began, so reassigning
        // TextToAnimate in Update does not change a run in progress.
        foreach (char character in TextToAnimate)
        {
            // Punctuation and '|' wait 0.2s and other characters wait 0.03s. '}' overrides this to
            // 0.4s and clears the screen. For example, "^." is a click shown as nothing for 0.03s,
            // then a '.' shown for 0.2s.
            if (character == '.' || character == '!' || character == ',' || character == '|')
                timeToWait = .2f;
            else
                timeToWait = .03f;
            if (character == '}')
            {
                timeToWait = .4f;
                textToShow.text = "";
            }
            // A space both clicks and is shown. A '^' only clicks.
            if(character == '^' || character == ' ')
                audio.PlayOneShot(dialogue);
            // The marker characters '|', '}' and '^' are never written to the screen.
            if(character != '|' && character != '}' && character != '^')
                textToShow.text += character;
            yield return new WaitForSeconds(timeToWait);

        }
    }
}
