// The tests play the game through the scene that the start builds and the engine stand-in's frame
// loop with a fixed time step. The stand-in's state is shared, so the tests run one at a time.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// Seconds per frame, so Run(4f) plays about 200 frames. The float sum can add one frame more
    /// or less.
    /// </summary>
    const float Step = 0.02f;
    /// <summary>
    /// xUnit makes a new instance for each test, so every test starts from its own freshly loaded
    /// game.
    /// </summary>
    readonly Game game = Game.Load();

    CompareLetterAndCode Compare
    {
        get { return game.controller.compare; }
    }

    DNAStringClass Helix
    {
        get { return game.controller.GetComponent<DNAStringClass>(); }
    }

    /// <summary>False once the game quit.</summary>
    bool Run(float seconds)
    {
        // Stops early on the first frame that reports the game quit, so the time played can be
        // shorter than asked.
        for (float t = 0f; t < seconds; t += Step)
            if (!game.Frame(Step))
                return false;
        return true;
    }

    /// <summary>
    /// Caps the wait at 10000 frames, 200 seconds of game time, and then asserts. A condition that
    /// never comes true fails the test instead of hanging it.
    /// </summary>
    void RunUntil(Func<bool> done)
    {
        for (int frame = 0; frame < 10000 && !done(); frame++)
            game.Frame(Step);
        Assert.True(done());
    }

    /// <summary>Taps on the menu and waits until the round takes input.</summary>
    void StartRound()
    {
        game.Type(".");
        Run(4f);
    }

    void NextLetter()
    {
        // Remembers the letter being scored now and plays until the comparer's iterator moves past
        // it, whatever that takes.
        int letter = Compare.iterator;
        RunUntil(() => Compare.iterator > letter);
    }

    /// <summary>The letter of the DNA object at that place on the helix.</summary>
    string Letter(int place)
    {
        // The test compares this sprite name with a pair's letter as a string, so the sprite is
        // named after its letter.
        return Helix.DNAGameObjectList[place].GetComponent<Image>().sprite.name;
    }

    static string Code(string letter)
    {
        // A, C and G each pick their own field. Any other letter gets T's code.
        MorseCode codes = new MorseCode();
        return letter == "A" ? codes.A : letter == "C" ? codes.C : letter == "G" ? codes.G : codes.T;
    }

    static string[] Sprites(CharacterClass character)
    {
        // A piece with no sprite gives a null entry, so empty pieces can be compared with null in
        // an expected array.
        return character.pieces.Select(piece => piece.sprite == null ? null : piece.sprite.name).ToArray();
    }

    [Fact]
    public void IntroIsTypedLetterByLetterWithoutItsMarkers()
    {
        List<string> shown = new List<string>();
        for (int frame = 0; frame < 500; frame++)
        {
            game.Frame(Step);
            shown.Add(game.Seen("Monitor"));
        }
        // After one frame of 0.02 s, only the first character has been typed.
        Assert.Equal("C", shown[0]);
        Assert.Contains(@"C:\> Incoming Transmision from: THE_BOSS  ... Received!", shown);
        Assert.StartsWith(@"C:\> Hey, newbie.", shown.Last());
        Assert.DoesNotContain(shown, text => text.IndexOfAny(new[] { '^', '|', '}' }) >= 0);
    }

    [Fact]
    public void MenuTapStartsTheGameAndAPressTooLongIsAnError()
    {
        // A press held too long gives an error on the menu and the round does not start. The tap
        // that follows does start it.
        game.Type("~");
        Run(1.5f);
        Assert.Equal("ERROR: Dash too long", game.Seen("MenuOutput"));
        Assert.False(game.controller.play);
        game.Type(".");
        Run(1.5f);
        Assert.Equal("Starting Game...", game.Seen("MenuOutput"));
        Assert.True(game.controller.play);
    }

    [Theory]
    [InlineData("-")]
    [InlineData("esc")]
    public void DashOnTheMenuOrEscapeQuits(string line)
    {
        // Half a second first, so the game is known to be running before the quitting input
        // arrives.
        Assert.True(Run(0.5f));
        game.Type(line);
        Assert.False(Run(2f));
    }

    [Fact]
    public void PairsAreShownOneByOneThenAddedToTheHelixWhichScrollsToTheIndicator()
    {
        // A tap starts the game. Each pair adds two objects: the bottom letter at the even index,
        // then the top letter at the odd one.
        game.Type(".");
        for (int added = 0; added < 2 * Helix.DNAPairs; added += 2)
        {
            RunUntil(() => Helix.DNAGameObjectList.Count > added);
            DNAPairGeneratorClass pair = Helix.DNA[added / 2];
            Assert.Equal(pair.Letter02.ToString(), game.Seen("BottomDNA"));
            Assert.Equal(pair.Letter01.ToString(), game.Seen("TopDNA"));
            Assert.Equal(pair.Letter02.ToString(), Letter(added));
            Assert.Equal(pair.Letter01.ToString(), Letter(added + 1));
            // Both letters of a pair sit at the same x.
            Assert.Equal(Helix.DNAGameObjectList[added].transform.position.x, Helix.DNAGameObjectList[added + 1].transform.position.x);
        }
        // The helix text has one space-separated entry for each object, so twice the pair count.
        Assert.Equal(2 * Helix.DNAPairs, game.Seen("Helix").Split(' ').Length);
        // Once all pairs are in, the helix has moved to the left of the origin.
        Assert.True(Helix.helix1.transform.position.x < 0f);
    }

    [Fact]
    public void PressesInARoundBecomeDotDashOrX()
    {
        StartRound();
        // A dot, a dash and a press held too long, in that order, give ".-X".
        game.Type(".-~");
        Run(2f);
        Assert.Equal(".-X", game.Seen("CodeString"));
    }

    [Fact]
    public void TheFlashingLetterIsScoredRightOrWrongAndStruckOut()
    {
        StartRound();
        // A pair of two different letters shows whether the letter scored is the one that flashes.
        while (Letter(Compare.iterator) == Letter(Compare.iterator ^ 1))
            NextLetter();
        // The index of the letter being scored. Its partner is first ^ 1, the other index of the
        // same pair.
        int first = Compare.iterator;
        float before = Compare.finalPercent;
        // Waits until that letter's entry in the helix text reads "_" before typing its code.
        RunUntil(() => game.Seen("Helix").Split(' ')[first] == "_");
        game.Type(Code(Letter(first)));
        NextLetter();
        Assert.Equal("Correct", game.Seen("Correct"));
        Assert.Equal("_", game.Seen("Fail"));
        // A right letter leaves finalPercent where it was.
        Assert.Equal(before, Compare.finalPercent);

        game.Type("~");
        NextLetter();
        Assert.Equal("Fail", game.Seen("Fail"));
        Assert.Equal("_", game.Seen("Correct"));
        // A wrong letter takes 100/24, about 4.167, off the score. This matches a round of 24
        // letters.
        Assert.Equal(before - 100f / 24f, Compare.finalPercent, 3);
        Assert.EndsWith(Letter(first) + Letter(first + 1), game.Seen("DNAStrikeOut"));
        // Two letters have now been scored past first. For example, first = 0 puts the slider at
        // 2/24, about 0.083.
        Assert.Equal((first + 2) / 24f, Compare.percentCompleteSlider.value, 3);
        Assert.StartsWith("Percent Complete: ", game.Seen("PercentComplete"));
    }

    [Fact]
    public void EndCharacterKeepsEveryPieceAtFullScoreAndFailsAtTwentyOrLess()
    {
        GetSets sets = game.controller.characterSets;
        sets.SetStarter();
        string[] starter = Sprites(sets.startCharacter);
        Assert.All(starter, sprite => Assert.StartsWith("Normal", sprite));
        // At 100 the end character takes the starter's sprites unchanged.
        sets.ChangePieces(100f);
        Assert.Equal(starter, Sprites(sets.endCharacter));
        sets.ChangePieces(20f);
        // Ten piece slots, all null except the torso slot, which holds "Failure.HEAD".
        string[] failed = new string[10];
        failed[(int)CharacterClass.Pieces.TORSO] = "Failure.HEAD";
        Assert.Equal(failed, Sprites(sets.endCharacter));
    }

    [Fact]
    public void StarterNeverComesTwiceInARowWhereTheNormalSetsAreNotFirst()
    {
        GetSets scene = game.controller.characterSets;
        // A second GetSets whose sets are re-parented with Chimera first, so the Normal sets are
        // not its first children.
        GetSets sets = new GameObject("Sets").AddComponent<GetSets>();
        sets.startCharacter = scene.startCharacter;
        sets.endCharacter = scene.endCharacter;
        foreach (string set in new[] { "Chimera", "Normal1", "Normal2", "Weird", "Incomplete", "Failure" })
            GameObject.Find(set).transform.parent = sets.transform;
        sets.GenerateStarterCharacter();
        string last = null;
        // Over 20 draws, each starter's head sprite differs from the one drawn just before.
        for (int i = 0; i < 20; i++)
        {
            sets.SetStarter();
            Assert.NotEqual(last, sets.startCharacter.pieces[0].sprite.name);
            last = sets.startCharacter.pieces[0].sprite.name;
        }
    }

    [Fact]
    public void RoundEndsWithTeleportAccuracyAndVerdictThenATapStartsOver()
    {
        // Five pairs make a round of ten letters.
        Helix.DNAPairs = 5;
        StartRound();
        // One wrong letter of ten leaves 90%, the lower bound of the second band.
        while (Compare.iterator < 10)
        {
            // Letter 3 gets a press held too long. All the others get their right code.
            game.Type(Compare.iterator == 3 ? "~" : Code(Letter(Compare.iterator)));
            NextLetter();
        }
        RunUntil(() => game.Seen("CodeString").StartsWith("Accuracy"));
        Assert.Equal("Accuracy: 90%", game.Seen("CodeString"));
        // The end character shows every piece, and the start character shows all ten as blank.
        Assert.DoesNotContain("_", game.Seen("EndCharacter").Split(' '));
        Assert.Equal(string.Join(" ", Enumerable.Repeat("_", 10)), game.Seen("StartCharacter"));
        // Eight seconds lets the monitor type out the verdict in full.
        Run(8f);
        Assert.Equal(@"C:\> I mean... they're mostly in tact. Although, I'd be upset if I were them.  /  / Press the button to start over.",
            game.Seen("Monitor"));

        // A tap after the verdict clears the helix and stops play. The next round then starts as
        // usual.
        game.Type(".");
        Run(2f);
        Assert.Equal("", game.Seen("Helix"));
        Assert.False(game.controller.play);
        StartRound();
        Assert.True(game.controller.play);
        Assert.NotEqual("", game.Seen("Helix"));
    }

    [Fact]
    public void CharacterPiecesSwayToTheirOffsetsAndBack()
    {
        StartRound();
        CharacterClass character = game.controller.characterSets.startCharacter;
        Transform head = character.pieces[(int)CharacterClass.Pieces.HEAD].transform;
        Transform torso = character.pieces[(int)CharacterClass.Pieces.TORSO].transform;
        float widest = 0f;
        bool back = false;
        for (int frame = 0; frame < 1000; frame++)
        {
            game.Frame(Step);
            // The angle from identity to the head's world rotation, in degrees.
            float angle = Quaternion.Angle(Quaternion.identity, head.rotation);
            widest = Math.Max(widest, angle);
            // Counts as back only after a sway of over 14 degrees, followed by a return to under 1
            // degree.
            back |= widest > 14f && angle < 1f;
        }
        Assert.InRange(widest, 14f, 15f);
        Assert.True(back);
        // The torso never rotates.
        Assert.Equal(0f, Quaternion.Angle(Quaternion.identity, torso.rotation));
    }

    [Fact]
    public void LiveFeedBlinksAtRandomIntervals()
    {
        List<int> changes = new List<int>();
        string shown = game.Seen("LiveFeed");
        for (int frame = 0; frame < 500; frame++)
        {
            game.Frame(Step);
            if (game.Seen("LiveFeed") != shown)
                changes.Add(frame);
            shown = game.Seen("LiveFeed");
        }
        // The time between consecutive changes, in seconds: the frame gap times Step.
        List<float> gaps = changes.Zip(changes.Skip(1), (a, b) => (b - a) * Step).ToList();
        Assert.True(gaps.Count >= 5);
        Assert.All(gaps, gap => Assert.InRange(gap, 0.49f, 1.53f));
        // The gaps are not all equal, so the interval varies.
        Assert.True(gaps.Distinct().Count() > 1);
    }

    [Fact]
    public void ClickingTheButtonWithThePointerOverItPressesLikeSpace()
    {
        Input.PointAt(game.button);
        // Hovering for a moment and then clicking with the pointer away shows nothing on the menu.
        Run(0.1f);
        Input.PointAt(null);
        Click();
        Assert.Equal("", game.Seen("MenuOutput"));
        Input.PointAt(game.button);
        Click();
        Assert.Equal("Starting Game...", game.Seen("MenuOutput"));

        // In a round, a press on the button ends where the pointer is released, off the button too.
        Run(4f);
        Click(() => Input.PointAt(null));
        Assert.Equal(".", game.Seen("CodeString"));
        // The button's sprite renderer is enabled again after the press.
        Assert.True(game.button.GetComponent<SpriteRenderer>().enabled);
    }

    void Click(Action whileHeld = null)
    {
        // The press is held for 0.1 s, about five frames. The optional action runs while it is
        // held, and the release gets another 0.1 s.
        Input.Press(KeyCode.Mouse0);
        Run(0.1f);
        whileHeld?.Invoke();
        Input.Release(KeyCode.Mouse0);
        Run(0.1f);
    }

    [Fact]
    public void ShaderFloatFollowsTheValueEveryFrame()
    {
        ShaderFloatAnimator animator = GameObject.Find("ShaderQuad").GetComponent<ShaderFloatAnimator>();
        Material material = animator.GetComponent<Renderer>().material;
        int id = Shader.PropertyToID(animator._shaderVariable);
        // Each value is checked after one frame, so the material must take it in the frame it is
        // set.
        animator._value = 0.25f;
        Run(Step);
        Assert.Equal(0.25f, material.GetFloat(id));
        animator._value = 0.75f;
        Run(Step);
        Assert.Equal(0.75f, material.GetFloat(id));
    }

    [Fact]
    public void NotepadShowsTheSampleStrandInMorse()
    {
        Run(Step);
        // The codes are separated by tabs, and groups of codes by "|".
        Assert.Equal(".-\t-.-.\t|\t-\t--.\t|\t-.-.\t--.\t|\t-\t-\t|\t.-\t.-", game.Seen("Notepad"));
    }
}
