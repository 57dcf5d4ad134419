/*
 * Runs the timed letter check. InitializeCompare reads the sequence from DNAStringClass and starts
 * LetterTimer, which counts the slider down, locks input and calls CheckLetter. CheckLetter
 * compares ReadInput's Morse string with the MorseCode pattern for the current letter and shows
 * the correct or fail marker. On a miss it takes subPcnt off finalPercent. It then clears input
 * and starts the next timer while letters remain. UpdateCompare, called each frame from elsewhere,
 * blinks the current DNA object. CalculatePercentLoss must run before any miss so subPcnt is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using System;
public class CompareLetterAndCode : MonoBehaviour
{
    string codeString = string.Empty;
    /// <summary>
    /// counter indexes codeString for checking and iterator indexes DNAGameObjectList for blinking.
    /// Both advance once per CheckLetter.
    /// </summary>
    int counter = 0;
    public int iterator = 0;
    public Text DNAStrikeOut;
    public Text YourDNA;
    MorseCode mc;
    ReadInput readInput;
    float timer = 0;
    public Slider timerSlider;
    public Image timerSliderFill;
    /// <summary>
    /// These are the seconds left for the current letter. LetterTimer sets this back to 3.3 after
    /// each letter, so the first letter uses whatever value it held at start.
    /// </summary>
    public float letterTimer;
    bool letterDone;
    public int letterCounter;
    public GameObject letterIndicator;

    public Slider percentCompleteSlider;
    public Text percentCompleteText;

    public GameObject correct;
    public GameObject fail;
    public Transform indicatorPosition;
    private float successPercent = 100;
    public float currentNumLettersComplete = 0;
    public bool isDone;
    public AudioClip indicator;

    private float subPcnt;
    public float finalPercent;
    public void CalculatePercentLoss(int totalPairs){
        // The total deduction is split across both letters of every pair. For example, with 5
        // pairs each miss costs 10, so ten misses take finalPercent from 100 to 0. With 0 pairs,
        // float division gives infinity.
        subPcnt = 100f/(2*totalPairs);
    }
    public void InitializeCompare()
    {
        isDone = false;
        // counter and codeString are not reset here. ClearCodeString does that.
        finalPercent = 100;
        iterator = 0;
        mc = new MorseCode();
        readInput = gameObject.GetComponent<ReadInput>();
        letterDone = true;
        letterIndicator.GetComponentInChildren<ParticleSystem>().Play();
        letterCounter = 0;
        // Starts the first countdown. Each CheckLetter starts the next one, so a single chain of
        // timers runs through the sequence.
        StartCoroutine(LetterTimer()); // Running animation timer every loop
        // DNASequence must already be filled in before this call.
        codeString = gameObject.GetComponent<DNAStringClass>().DNASequence;
        Debug.Log(codeString);
    }

    public void UpdateCompare()
    {
        if (!isDone)
        {
            // When iterator equals the list count, every object has been checked. The last object
            // is shown again so it is not left hidden. The iterator-1 index needs a non-empty
            // list.
            if (iterator ==
            gameObject.GetComponent<DNAStringClass>().DNAGameObjectList.Count) {
                isDone = true;
                gameObject.GetComponent<DNAStringClass>().DNAGameObjectList[iterator-1].GetComponent<SpriteRenderer>().enabled = true;
                //isDone=true should be take care of at the end of the game. AKA we are done with the comparison.
            }else
            {
                gameObject.GetComponent<DNAStringClass>().DNAGameObjectList[iterator].GetComponent<SpriteRenderer>().enabled = false;
                // Shows the previous object again so that only the current one blinks.
                if (iterator - 1 != -1)
                {

                    gameObject.GetComponent<DNAStringClass>().DNAGameObjectList[iterator-1].GetComponent<SpriteRenderer>().enabled = true;
                }
                timer += Time.deltaTime;
                // Each blink cycle hides the object for 0.2s, then shows it (this.enabled is true
                // while the component runs) until 0.7s, and then restarts.
                if (timer > 0.2f)
                {
                    gameObject.GetComponent<DNAStringClass>().DNAGameObjectList[iterator].GetComponent<SpriteRenderer>().enabled = this.enabled;
                    if (timer > 0.7f)
                        timer = 0;
                }
            }
            
        }       
    } 

    public void CheckLetter()
    {   
        UpdatePercentComplete();
        
        // A letter other than T, A, G or C gets no check and no deduction, but still advances
        // below.
        if (codeString[counter] == 'T')
        {
            if (readInput.morseCodeString == mc.T)
            {
                correct.transform.position = indicatorPosition.transform.position;
                correct.GetComponent<SpriteRenderer>().enabled = true;
                fail.GetComponent<SpriteRenderer>().enabled = false;
            }
            else
            {
                finalPercent -= subPcnt;
                fail.transform.position = indicatorPosition.transform.position;
                fail.GetComponent<SpriteRenderer>().enabled = true;
                correct.GetComponent<SpriteRenderer>().enabled = false;
            }
        }
        else if (codeString[counter] == 'A')
        {
            if (readInput.morseCodeString == mc.A)
            {
                correct.transform.position = indicatorPosition.transform.position;
                correct.GetComponent<SpriteRenderer>().enabled = true;
                fail.GetComponent<SpriteRenderer>().enabled = false;
            }
            else
            {
                fail.transform.position = indicatorPosition.transform.position;
                fail.GetComponent<SpriteRenderer>().enabled = true;
                correct.GetComponent<SpriteRenderer>().enabled = false;
                finalPercent -= subPcnt;
            }
        }
        else if (codeString[counter] == 'G')
        {
            if (readInput.morseCodeString == mc.G)
            {
                correct.transform.position = indicatorPosition.transform.position;
                correct.GetComponent<SpriteRenderer>().enabled = true;
                fail.GetComponent<SpriteRenderer>().enabled = false;
            }
            else
            {
                finalPercent -= subPcnt;
                fail.transform.position = indicatorPosition.transform.position;
                fail.GetComponent<SpriteRenderer>().enabled = true;
                correct.GetComponent<SpriteRenderer>().enabled = false;
            }
        }
        else if (codeString[counter] == 'C')
        {
            if (readInput.morseCodeString == mc.C)
            {
                correct.transform.position = indicatorPosition.transform.position;
                correct.GetComponent<SpriteRenderer>().enabled = true;
                fail.GetComponent<SpriteRenderer>().enabled = false;
            }
            else
            {
                fail.transform.position = indicatorPosition.transform.position;
                fail.GetComponent<SpriteRenderer>().enabled = true;
                correct.GetComponent<SpriteRenderer>().enabled = false;
                finalPercent -= subPcnt;
            }
        }
        DNAStrikeOut.text += codeString[counter];
        counter++;
        // Clearing the Morse string and re-enabling input lets ReadInput take the next letter
        // fresh.
        readInput.morseCodeString = string.Empty;
        letterDone = true;
        readInput.disableInput = false;
        readInput.morseCodeString = string.Empty;
        // The next timer starts only while letters remain, so the chain ends after the last
        // letter.
        if (counter < codeString.Length)
        {
            StartCoroutine(LetterTimer());
        }
        iterator++;
        currentNumLettersComplete++;
     
        UpdatePercentComplete();
        // The indicator clip plays only if the source is idle, so checks that arrive close
        // together do not stack sounds.
        if(!gameObject.GetComponent<AudioSource>().isPlaying)
             gameObject.GetComponent<AudioSource>().PlayOneShot(indicator);

    }
    public void ClearCodeString()
    {
        codeString = string.Empty;
        counter = 0;
    }

    /// <summary>
    /// The first wait keeps the last marker visible for 0.25s. The countdown then steps 0.25 at a
    /// time. From 3.3 it takes 14 steps to drop below zero, so a letter lasts about 3.75s in all.
    /// </summary>
    public IEnumerator LetterTimer()
    {
        yield return new WaitForSeconds(.25f);
        correct.GetComponent<SpriteRenderer>().enabled = false;
        fail.GetComponent<SpriteRenderer>().enabled = false;
        while (letterTimer > 0)
        {
            yield return new WaitForSeconds(.25f);
            letterTimer -= .25f;
            SliderChangeValueAndColour();
        }
        letterTimer = 0;
        SliderChangeValueAndColour();
        // Input is locked before the check, so a press between time-out and CheckLetter is ignored
        // until CheckLetter unlocks it.
        readInput.disableInput = true;
        letterTimer = 3.3f;
        letterCounter++;
        CheckLetter();
    }
    public void SliderChangeValueAndColour()
    {
        timerSlider.value = letterTimer;
    }

    public void UpdatePercentComplete()
    {
        float percentComplete = 0;
        if (currentNumLettersComplete != 0)
        {
            // currentNumLettersComplete is a float, so this is real division. For example, 3 of 12
            // gives 0.25, shown as "25%" with the slider at 0.25. The value is rounded to four
            // decimals before it is scaled by 100.
            percentComplete = currentNumLettersComplete / codeString.Length;
            print(codeString.Length + " " + codeString);
        }
        percentCompleteText.text = "Percent Complete: ";
        percentCompleteText.text += (System.Math.Round(percentComplete, 4) * 100).ToString() + "%";
        percentCompleteSlider.value = percentComplete;
    }
}
