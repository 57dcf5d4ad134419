/*
 * Runs the cycle of menu, round and restart, using the DNAStringClass, CompareLetterAndCode,
 * ReadInput and MenuInput on the same object. MainLoop waits for play, which MainMenu sets. It
 * then runs StartGame, which builds the helix, waits for compare.isDone, plays the teleport effect
 * and sets gameComplete. Update drives the per-frame DNA, input and comparison only while play is
 * true, no restart is pending and initialized is set. After a round the accuracy is shown and the
 * menu reopens; starting again sets RESTART, and Update then calls Restart and begins a new
 * MainLoop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{
    public GetSets characterSets;
    public GameObject mainMenu;

    public GameObject animatedTeleportLeft;
    public GameObject anmatedTeleportRight;

    public Slider percentCompleteSlider;
    public Text percentCompleteText;

    private GameObject screen1;
    private GameObject screen2;

    public bool play;
    private DNAStringClass dnaClass;
    public CompareLetterAndCode compare;
    private ReadInput read;
    private MenuInput menuRead;

    public AudioClip teleport;
    public AudioClip pop;

    public bool gameComplete;

    private bool waitForRestart = false;

    private bool RESTART = false;

    private bool initialized = false;


    // Use this for initialization
    void Awake()
    {
        // Runs in Awake so the starter character exists before any Start method runs.
        characterSets.GenerateStarterCharacter();

        // All four components are looked up on this object, so each must be attached here.
        dnaClass = GetComponent<DNAStringClass>();
        compare = GetComponent<CompareLetterAndCode>();
        read = GetComponent<ReadInput>();
        menuRead = GetComponent<MenuInput>();
    }
    void Start()
    {
        // Animators are frozen at speed 0 until a round finishes.
        animatedTeleportLeft.GetComponent<Animator>().speed = 0.0f;
        anmatedTeleportRight.GetComponent<Animator>().speed = 0.0f;

        // Objects tagged Screen1 and Screen2 must exist when Start runs, since ToggleCams uses
        // them directly.
        screen1 = GameObject.FindGameObjectWithTag("Screen1");
        screen2 = GameObject.FindGameObjectWithTag("Screen2");


        menuRead.InitializeRead();

        StartCoroutine(MainLoop());
    }

    IEnumerator MainLoop()
    {

        play = false;
        gameComplete = false;

        ToggleCams(false);
        menuRead.disableInput = false;
        StartCoroutine(MainMenu());
        // Polls once per frame until MainMenu sets play.
        while (!play)
            yield return new WaitForEndOfFrame();

        StartCoroutine(StartGame());
        while (!gameComplete)
            yield return new WaitForEndOfFrame();


        // Clearing play, together with waitForRestart, stops Update from driving gameplay while
        // the results are shown.
        play = false;
        print("COMPLETE");
        // Rounds to two decimals, for example 87.456 becomes "Accuracy: 87.46%".
        read.CodeString.text = "Accuracy: " + System.Math.Round(compare.finalPercent, 2) + "%";
        waitForRestart = true;
        menuRead.InitializeRead();
        StartCoroutine(MainMenu());
        while (!play)
            yield return new WaitForEndOfFrame();

        // The loop only exits with play true, so RESTART is always set here; Update acts on it
        // next frame.
        if (play)
            RESTART = true;
    }

    /// <summary>
    /// Clears startgame straight after reading it so that one press is not counted twice, then
    /// waits 1 s before hiding the menu.
    /// </summary>
    IEnumerator MainMenu()
    {
        animatedTeleportLeft.GetComponent<SpriteRenderer>().enabled = false;
        anmatedTeleportRight.GetComponent<SpriteRenderer>().enabled = false;

        print("This is the main menu");
        while (!menuRead.startgame)
            yield return new WaitForEndOfFrame();

        menuRead.startgame = false;
        yield return new WaitForSeconds(1);

        print("Start Game");
        play = true;
        mainMenu.SetActive(false);

        yield break;
    }

    /// <summary>
    /// Puts state back for a new round: helix clones are destroyed, feedback sprites hidden, flags
    /// cleared and DNASequence emptied so that CreateHelix starts from nothing.
    /// </summary>
    private void Restart()
    {
        mainMenu.SetActive(true);
        characterSets.ResetStarter();
        characterSets.SetNULL();
        dnaClass.Reset();

        compare.correct.GetComponent<SpriteRenderer>().enabled = false;
        compare.fail.GetComponent<SpriteRenderer>().enabled = false;

        ToggleCams(false);

        menuRead.InitializeRead();

        read.InitializeRead();

        waitForRestart = false;
        RESTART = false;
        initialized = false;
        compare.currentNumLettersComplete = 0;
        compare.ClearCodeString();
        dnaClass.DNASequence = string.Empty;
    }

    IEnumerator StartGame()
    {
        ToggleCams(true);
        dnaClass.InitializeHelix();
        dnaClass.CreateHelix();
        // DNA.Count equals DNAPairs once CreateHelix has run, so the order of these two calls
        // matters.
        compare.CalculatePercentLoss(dnaClass.DNA.Count);
        characterSets.SetStarter();

        // initialized stays false for 2.5 s, so Update does not drive input or scrolling while the
        // first pairs animate.
        yield return new WaitForSeconds(2.5f);
        initialized = true;

        read.InitializeRead();
        compare.InitializeCompare();

        play = true;
        while (!compare.isDone)
            yield return new WaitForEndOfFrame();

        animatedTeleportLeft.GetComponent<SpriteRenderer>().enabled = true;
        anmatedTeleportRight.GetComponent<SpriteRenderer>().enabled = true;

        animatedTeleportLeft.GetComponent<Animator>().speed = 0.75f;
        anmatedTeleportRight.GetComponent<Animator>().speed = 0.75f;

        GetComponent<AudioSource>().PlayOneShot(teleport);

        yield return new WaitForSeconds(3.0f);


        // The pop plays only if the teleport sound has already finished.
        if (!GetComponent<AudioSource>().isPlaying)
            GetComponent<AudioSource>().PlayOneShot(pop);

        // The cast truncates the percentage, so 87.9 becomes 87.
        characterSets.ChangePieces((int)compare.finalPercent);
        characterSets.ResetStarter();

        animatedTeleportLeft.GetComponent<Animator>().speed = 0.0f;
        anmatedTeleportRight.GetComponent<Animator>().speed = 0.0f;

        animatedTeleportLeft.GetComponent<SpriteRenderer>().enabled = false;
        anmatedTeleportRight.GetComponent<SpriteRenderer>().enabled = false;

        gameComplete = true;

        percentCompleteSlider.value = 0.0f;
        percentCompleteText.text = string.Empty;
        yield break;
    }

    public void Update() {
        if (play && !waitForRestart && initialized)
        {
            dnaClass.UpdateDNA();
            read.UpdateRead();
            compare.UpdateCompare();
        }

        // Restart clears RESTART, so only one new MainLoop starts.
        if (RESTART)
        {
            Restart();
            StartCoroutine(MainLoop());
        }
        if (Input.GetKey(KeyCode.Escape))
            Application.Quit();
    }

    private void ToggleCams(bool isOn)
    {
        screen1.SetActive(isOn);
        screen2.SetActive(isOn);
    }

}
