// The host's part, not the game's: builds in code the scene that Unity would load, with the
// Inspector values that the scripts leave to it, plays typed lines as presses of Space, and reads
// what the screen shows. The start and the tests both use it.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the scene inside SceneManager.LoadScene from stub objects, wired the way the game's
/// scripts expect. It keeps the objects to report in a list, in the order they were added. Type
/// turns a line of dots and dashes into timed press and release events on this object's own clock,
/// each queued after the one before. Frame applies the events now due, then runs one engine frame.
/// Screen and Seen read back each reported object's text, slider value or sprite names, so the
/// order of the Shown calls in Build fixes the order of Screen's lines.
/// </summary>
public class Game
{
    public GameController controller;
    public GameObject button;
    /// <summary>
    /// The objects Screen reports, in the order they were added. The start compares screens line by
    /// line by index, so it relies on this order staying fixed.
    /// </summary>
    readonly List<GameObject> screen = new List<GameObject>();
    /// <summary>
    /// Pending key events, each stamped with a time on this object's clock. Frame removes them once
    /// due, and Typing stays true while any remain.
    /// </summary>
    readonly List<(float time, KeyCode key, bool down)> presses = new List<(float, KeyCode, bool)>();
    /// <summary>
    /// The sum of the deltaTime values passed to Frame, starting from 0.
    /// </summary>
    float time;
    /// <summary>
    /// The end of the last queued press plus a 0.2 s gap. No later press starts before it.
    /// </summary>
    float typedUntil;

    public static Game Load()
    {
        Game game = new Game();
        // The stub's LoadScene clears the scene before calling Build, so objects made outside this
        // call would be lost. Awake reaches the behaviours only after Build has set every field.
        SceneManager.LoadScene(game.Build);
        return game;
    }

    void Build()
    {
        Text monitor = Shown(Add<Text>("Monitor"));
        Text menuOutput = Shown(Add<Text>("MenuOutput"));
        Text codeString = Shown(Add<Text>("CodeString"));
        Text strikeOut = Shown(Add<Text>("DNAStrikeOut"));
        Text percentText = Shown(Add<Text>("PercentComplete"));
        Slider percentSlider = Shown(Add<Slider>("PercentCompleteSlider"));
        Slider timerSlider = Shown(Add<Slider>("TimerSlider"));
        Text notepad = Shown(Add<Text>("Notepad"));
        // The notepad's script is pointed at the notepad's own Text.
        notepad.gameObject.AddComponent<TestDNACode>().codeString = notepad;
        Text liveFeed = Shown(Add<Text>("LiveFeed"));
        liveFeed.text = "LIVE FEED";
        liveFeed.gameObject.AddComponent<LiveFeedScript>();
        Add<Renderer>("ShaderQuad").gameObject.AddComponent<ShaderFloatAnimator>();

        // Both letters carry an Image and a SpriteRenderer. Seen takes the Image's sprite but
        // still needs the renderer enabled.
        GameObject topDNA = Shown(DNA("TopDNA")), bottomDNA = Shown(DNA("BottomDNA"));
        GameObject helix = new GameObject("Helix");
        // The stub's Renderer holds only what it is given, so the helix's bounds are set here. The
        // helix has no sprites, so Screen shows it as empty.
        helix.AddComponent<Renderer>().bounds = new Bounds { size = new Vector3(12f, 2f, 0f) };
        screen.Add(helix);
        Transform indicator = new GameObject("Indicator").transform;
        indicator.position = new Vector3(-5.5f, 0f, 0f);
        GameObject letterIndicator = new GameObject("LetterIndicator");
        Add<ParticleSystem>("Sparkle").transform.parent = letterIndicator.transform;
        // Mark leaves both hidden, so they read "_" until a script enables their renderer.
        SpriteRenderer correct = Shown(Mark("Correct")), fail = Shown(Mark("Fail"));

        // The tags let the stub's FindGameObjectWithTag find the screens. Hiding a screen also
        // hides its teleport and character in Screen, since Seen checks activeInHierarchy.
        GameObject screen1 = new GameObject("Screen1") { tag = "Screen1" };
        GameObject screen2 = new GameObject("Screen2") { tag = "Screen2" };
        GameObject teleportLeft = Teleport("TeleportLeft", screen1), teleportRight = Teleport("TeleportRight", screen2);
        GetSets sets = Add<GetSets>("GetSets");
        sets.startCharacter = Character("StartCharacter", screen1);
        sets.endCharacter = Character("EndCharacter", screen2);
        Set(sets, "Normal1", SpriteSetClass.Set.NORMAL);
        Set(sets, "Normal2", SpriteSetClass.Set.NORMAL);
        Set(sets, "Chimera", SpriteSetClass.Set.CHIMERA);
        Set(sets, "Weird", SpriteSetClass.Set.WEIRD);
        Set(sets, "Incomplete", SpriteSetClass.Set.INCOMPLETE);
        Set(sets, "Failure", SpriteSetClass.Set.FAILURE);

        // The same Button object is buttonUp for both ReadInput and MenuInput.
        button = new GameObject("Button");
        button.AddComponent<OnHover>();
        button.AddComponent<SpriteRenderer>();
        button.AddComponent<AudioSource>();
        GameObject buttonPressed = new GameObject("ButtonPressed");
        buttonPressed.AddComponent<SpriteRenderer>().enabled = false;

        controller = Add<GameController>("GameController");
        // DNAStringClass, CompareLetterAndCode, ReadInput, MenuInput and an AudioSource all go on
        // this one object, beside GameController.
        GameObject host = controller.gameObject;
        controller.characterSets = sets;
        controller.mainMenu = new GameObject("MainMenu");
        controller.animatedTeleportLeft = teleportLeft;
        controller.anmatedTeleportRight = teleportRight;
        controller.percentCompleteSlider = percentSlider;
        controller.percentCompleteText = percentText;

        DNAStringClass dna = host.AddComponent<DNAStringClass>();
        dna.topDNA = topDNA;
        dna.bottomDNA = bottomDNA;
        dna.helix1 = helix;
        dna.startingTopDNAPos = new GameObject("TopDNAStart").transform;
        dna.startingBottomDNAPos = new GameObject("BottomDNAStart").transform;
        dna.startingSmallTopDNAPos = new GameObject("TopDNASmall").transform;
        dna.startingSmallBottomDNAPos = new GameObject("BottomDNASmall").transform;
        dna.Indicator = indicator.gameObject;

        CompareLetterAndCode compare = host.AddComponent<CompareLetterAndCode>();
        compare.DNAStrikeOut = strikeOut;
        compare.timerSlider = timerSlider;
        compare.letterTimer = 3.3f;
        compare.letterIndicator = letterIndicator;
        compare.percentCompleteSlider = percentSlider;
        compare.percentCompleteText = percentText;
        compare.correct = correct.gameObject;
        compare.fail = fail.gameObject;
        compare.indicatorPosition = indicator;

        ReadInput read = host.AddComponent<ReadInput>();
        // Type holds a tap for 0.1 s, under dotLength, and a dash for 0.4 s, between dotLength and
        // dashLength. A too-long press lasts 0.8 s, past dashLength.
        read.dotLength = 0.25f;
        read.dashLength = 0.5f;
        read.CodeString = codeString;
        read.buttonUp = button;
        read.buttonDown = buttonPressed;

        MenuInput menu = host.AddComponent<MenuInput>();
        menu.buttonUp = button;
        menu.buttonDown = buttonPressed;
        menu.Output = menuOutput;
        host.AddComponent<AudioSource>();

        AnimatedTex boss = monitor.gameObject.AddComponent<AnimatedTex>();
        boss.textToShow = monitor;
        boss.audio = monitor.gameObject.AddComponent<AudioSource>();
        boss.gameController = controller;
    }

    /// <summary>
    /// Each call makes a new object, which joins the scene at once and carries one component
    /// besides its Transform.
    /// </summary>
    static T Add<T>(string name) where T : Component, new()
    {
        return new GameObject(name).AddComponent<T>();
    }

    T Shown<T>(T shown) where T : Component
    {
        screen.Add(shown.gameObject);
        return shown;
    }

    GameObject Shown(GameObject shown)
    {
        screen.Add(shown);
        return shown;
    }

    static GameObject DNA(string name)
    {
        GameObject letter = new GameObject(name);
        letter.AddComponent<Image>();
        letter.AddComponent<SpriteRenderer>();
        return letter;
    }

    /// <summary>
    /// The sprite is named after the mark, and that name is what Seen prints once the renderer is
    /// enabled.
    /// </summary>
    static SpriteRenderer Mark(string name)
    {
        SpriteRenderer mark = Add<SpriteRenderer>(name);
        mark.sprite = new Sprite { name = name };
        mark.enabled = false;
        return mark;
    }

    /// <summary>
    /// The flash is parented under its screen, so it leaves Screen whenever that screen is
    /// inactive.
    /// </summary>
    GameObject Teleport(string name, GameObject parent)
    {
        SpriteRenderer flash = Shown(Add<SpriteRenderer>(name));
        flash.sprite = new Sprite { name = name };
        flash.gameObject.AddComponent<Animator>();
        flash.transform.parent = parent.transform;
        return flash.gameObject;
    }

    /// <summary>
    /// Needs pieces and moveablePieces to be allocated already, with moveablePieces at least as
    /// long as pieces. Each piece becomes a child named after its Pieces value, and the mover gets
    /// that same transform.
    /// </summary>
    CharacterClass Character(string name, GameObject parent)
    {
        CharacterClass body = Shown(Add<CharacterClass>(name));
        body.transform.parent = parent.transform;
        CharacterMover mover = body.gameObject.AddComponent<CharacterMover>();
        for (int i = 0; i < body.pieces.Length; i++)
        {
            body.pieces[i] = Add<SpriteRenderer>(((CharacterClass.Pieces)i).ToString());
            body.pieces[i].transform.parent = body.transform;
            mover.moveablePieces[i] = body.pieces[i].transform;
        }
        return body;
    }

    /// <summary>
    /// Each sprite is named after the set, a dot, then the piece's enum name. A character showing
    /// this set therefore reads as those names in Screen.
    /// </summary>
    static void Set(GetSets sets, string name, SpriteSetClass.Set type)
    {
        SpriteSetClass set = Add<SpriteSetClass>(name);
        set.transform.parent = sets.transform;
        set.type = type;
        for (int i = 0; i < set.pieces.Length; i++)
            set.pieces[i] = new Sprite { name = name + "." + (CharacterClass.Pieces)i };
    }

    /// <summary>
    /// Plays a line as presses of Space after those already typed: '.' a tap, '-' or '_' a dash,
    /// '~' a press too long; the line "esc" presses Escape.
    /// </summary>
    public void Type(string line)
    {
        // A line that trims to esc still runs the loop below, but none of its letters press
        // anything. Every character other than . - _ ~ is skipped.
        if (line.Trim() == "esc")
            Press(KeyCode.Escape, 0.1f);
        foreach (char c in line)
        {
            if (c == '.')
                Press(KeyCode.Space, 0.1f);
            else if (c == '-' || c == '_')
                Press(KeyCode.Space, 0.4f);
            else if (c == '~')
                Press(KeyCode.Space, 0.8f);
        }
    }

    void Press(KeyCode key, float hold)
    {
        // Example: idle at time 2, a tap runs from 2 to 2.1 and typedUntil becomes 2.3. A dash
        // typed right after runs from 2.3 to 2.7.
        float at = Math.Max(time, typedUntil);
        presses.Add((at, key, true));
        presses.Add((at + hold, key, false));
        typedUntil = at + hold + 0.2f;
    }

    public bool Typing
    {
        // Stays true until every queued release has been applied. The start waits for this before
        // stopping after input ends.
        get { return presses.Count > 0; }
    }

    /// <summary>Presses or releases what is due, then runs one frame; false once the game quit.</summary>
    public bool Frame(float deltaTime)
    {
        // The clock moves first, so events falling within this frame's span are applied before the
        // frame runs.
        time += deltaTime;
        // ToList copies the due events so the list can change while looping. If deltaTime exceeds
        // a hold, a press and its release land in one frame and the key is never seen held.
        foreach (var press in presses.Where(p => p.time <= time).ToList())
        {
            if (press.down)
                Input.Press(press.key);
            else
                Input.Release(press.key);
            presses.Remove(press);
        }
        return SceneManager.Frame(deltaTime);
    }

    /// <summary>One line per object on the screen, "Name: what it shows".</summary>
    public List<string> Screen()
    {
        return screen.Select(shown => shown.name + ": " + Seen(shown)).ToList();
    }

    public string Seen(string name)
    {
        // First throws if no reported object has that name, so only objects added through Shown
        // can be read this way.
        return Seen(screen.First(shown => shown.name == name));
    }

    /// <summary>
    /// A text on one line, a slider's value, the sprite shown or "_" for none, or for an object
    /// whose children show sprites, theirs in order.
    /// </summary>
    static string Seen(GameObject shown)
    {
        Text text = shown.GetComponent<Text>();
        Slider slider = shown.GetComponent<Slider>();
        // A hidden text or slider reads as empty, whereas a hidden sprite reads "_".
        if (text != null)
            return shown.activeInHierarchy ? text.text.Replace("\n", " / ") : "";
        if (slider != null)
            return shown.activeInHierarchy ? slider.value.ToString("0.##") : "";
        SpriteRenderer renderer = shown.GetComponent<SpriteRenderer>();
        // An object with no renderer of its own, such as a character, lists each descendant's
        // sprite depth first, joined by spaces. With no descendants, as for the helix, the result
        // is empty.
        if (renderer == null)
            return string.Join(" ", shown.GetComponentsInChildren<SpriteRenderer>().Select(piece => Seen(piece.gameObject)));
        Image image = shown.GetComponent<Image>();
        // An Image's sprite wins even when it is null, but the renderer's enabled flag still
        // decides.
        Sprite sprite = image != null ? image.sprite : renderer.sprite;
        return shown.activeInHierarchy && renderer.enabled && sprite != null ? sprite.name : "_";
    }
}
