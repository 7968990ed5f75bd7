using System.Collections.Generic;
using System.Reflection;
using AppodealAds.Unity.Api;
using GAF.Core;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static: one test at a time, each from an empty scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    const float Step = 0.1f;
    /// <summary>
    /// Shared scene parts, rebuilt for each test, since xUnit makes a new instance of the class per
    /// test.
    /// </summary>
    private readonly GameObject _camera;
    private readonly IManager _manager;
    private readonly GameObject _flash;
    private readonly GameObject _turboBar;

    public GameTests()
    {
        // The engine and the Appodeal log are static and keep the previous test's objects,
        // routines and requests, so both are emptied before building.
        Engine.Clear();
        Appodeal.asked.Clear();
        _camera = Make("Main Camera", "MainCamera", 0f, 0f);
        _camera.AddComponent<Camera>();
        _camera.AddComponent<Animator>();
        _camera.AddComponent<AudioSource>();
        _manager = _camera.AddComponent<IManager>();
        _flash = Make("flash", "Untagged", 0f, 0f);
        _flash.SetActive(false);
        // _flash is private and serialized, so it is wired by reflection, as the scene loader
        // would.
        Engine.SetField(_manager, "_flash", _flash);
        // The "TurboBar" tag is what IManager.StopTurbo looks up with FindWithTag. The tests read
        // its Animator's triggers to see "TurboOff".
        _turboBar = Make("TurboBar", "TurboBar", 0f, 4f);
        _turboBar.AddComponent<Animator>();
    }

    static GameObject Make(string name, string tag, float x, float y)
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        go.transform.position = new Vector3(x, y, 0f);
        return go;
    }

    /// <summary>
    /// Runs frames while the summed float time is below seconds. Run(0.5f) gives about five frames,
    /// and rounding in the sum can add one at exact multiples of Step.
    /// </summary>
    static void Run(float seconds)
    {
        for (float t = 0f; t < seconds; t += Step)
        {
            Engine.Frame(Step);
        }
    }

    static void Point(float x, float y)
    {
        // The same mapping as Camera.ScreenToWorldPoint for a camera at the origin. For example,
        // world (2, 1) becomes pixel (840, 460).
        Input.mousePosition = new Vector3(x * 100f + 640f, y * 100f + 360f, 0f);
    }

    static void Tap(float x, float y)
    {
        // The pointer is placed before the pressed frame, so that frame's pointer pass sends
        // OnMouseDown to the box under it.
        Point(x, y);
        Engine.Frame(Step, true);
    }

    /// <summary>
    /// The button sits at the origin with a collider, so Point(0, 0) and Tap(0, 0) hit it. The
    /// character above it is found later by its name, "character". Both voice clips are set so the
    /// test can tell which one was played.
    /// </summary>
    Buttons MakeButton(Buttons.SelBtn kind, bool female)
    {
        GameObject button = Make("button", "Untagged", 0f, 0f);
        button.AddComponent<SpriteRenderer>();
        button.AddComponent<BoxCollider2D>();
        Buttons buttons = button.AddComponent<Buttons>();
        buttons._selBtn = kind;
        buttons.female = female;
        buttons._sndMale = new AudioClip();
        buttons._sndFemale = new AudioClip();
        GameObject character = Make("character", "Untagged", 0f, 3f);
        character.AddComponent<SpriteRenderer>();
        Engine.SetField(buttons, "obj", character);
        // One frame so the button's Start runs before any pointer input.
        Engine.Frame(Step);
        return buttons;
    }

    /// <summary>
    /// Builds the "GameController" object with an AudioSource, because the tests count the bonus
    /// sound there. The prop goes at (2, 1) with its clip already on "idle", and the icon named
    /// "icon" goes at (2, 2). Run(0.2f) lets Start run and settle before the test taps.
    /// </summary>
    Objects MakeProp(int mode, bool male, bool single)
    {
        GameObject controller = Make("Audio", "GameController", 0f, 0f);
        controller.AddComponent<AudioSource>();
        controller.AddComponent<AudioManager>()._sndBonus = new AudioClip();
        GameObject prop = Make("prop", "Untagged", 2f, 1f);
        prop.AddComponent<BoxCollider2D>();
        prop.AddComponent<GAFMovieClip>().setSequence("idle", false);
        Objects objects = prop.AddComponent<Objects>();
        objects._mode = mode;
        objects.Male = male;
        objects.onTimer = 3f;
        objects.singleAnimation = single;
        objects.LoopRepeat = 2;
        objects._anim1 = "idle";
        objects._anim2 = "shake";
        objects._anim3 = "end";
        Engine.SetField(objects, "icoBonus", Make("icon", "Untagged", 2f, 2f));
        Run(0.2f);
        return objects;
    }

    [Theory]
    [InlineData(Buttons.SelBtn.runMale, false, "Loader")]
    [InlineData(Buttons.SelBtn.runFemale, true, "Loader2")]
    public void CharacterButtonTintsPlaysVoiceBlinksAndLoadsTheLoader(Buttons.SelBtn kind, bool female, string scene)
    {
        Buttons buttons = MakeButton(kind, female);
        SpriteRenderer sprite = buttons.GetComponent<SpriteRenderer>();
        SpriteRenderer character = GameObject.Find("character").GetComponent<SpriteRenderer>();
        // Hovering without a press: the button's red channel drops to 0.75. Moving to (3, -3), off
        // the one-unit box, restores 1 through OnMouseExit.
        Point(0f, 0f);
        Engine.Frame(Step);
        Assert.Equal(0.75f, sprite.color.r);
        Point(3f, -3f);
        Engine.Frame(Step);
        Assert.Equal(1f, sprite.color.r);

        // The click plays exactly one clip on the camera's AudioSource, the female or male voice
        // chosen by the female flag.
        Tap(0f, 0f);
        Assert.Equal(new List<AudioClip> { female ? buttons._sndFemale : buttons._sndMale }, _camera.GetComponent<AudioSource>().played);
        HashSet<float> shades = new HashSet<float>();
        // About 25 frames after the click: the character's red channel must take only the values
        // 0.75 and 1, and no scene may be asked for yet.
        for (float t = 0f; t < 2.5f; t += Step)
        {
            Engine.Frame(Step);
            shades.Add(character.color.r);
        }
        Assert.Null(SceneManager.requested);
        Assert.Equal(new HashSet<float> { 0.75f, 1f }, shades);
        // Within about a further second the matching loader scene is requested, by name.
        Run(1f);
        Assert.Equal(scene, SceneManager.requested);
    }

    [Fact]
    public void OtherButtonKindsDoNothingOnAClick()
    {
        // runOptions: the click neither plays a sound nor asks for a scene. The tint stays 0.75
        // because the pointer is left over the button.
        Buttons buttons = MakeButton(Buttons.SelBtn.runOptions, false);
        Tap(0f, 0f);
        Run(5f);
        Assert.Empty(_camera.GetComponent<AudioSource>().played);
        Assert.Null(SceneManager.requested);
        Assert.Equal(0.75f, buttons.GetComponent<SpriteRenderer>().color.r);
    }

    [Fact]
    public void MainMenuHooksLoadTheirScenes()
    {
        MainMenu menu = Make("menu", "Untagged", 0f, 0f).AddComponent<MainMenu>();
        // StartFemale asks for build index 1, an int, while StartMale asks for "Loader" by name,
        // so the asserts compare against different types.
        menu.StartFemale();
        Assert.Equal(1, SceneManager.requested);
        menu.StartMale();
        Assert.Equal("Loader", SceneManager.requested);
    }

    [Fact]
    public void PromoPanelShowsAfterFourSecondsClosesAndOpensTheStore()
    {
        AdsSWar ads = Make("ads", "Untagged", 0f, 0f).AddComponent<AdsSWar>();
        ads._ads = Make("panel", "Untagged", 0f, 0f);
        ads._ads.SetActive(false);
        // After about 3.8 s the panel is still hidden, and by about 4.2 s it is shown.
        Run(3.8f);
        Assert.False(ads._ads.activeSelf);
        Run(0.4f);
        Assert.True(ads._ads.activeSelf);
        ads.ExitAds();
        Assert.False(ads._ads.activeSelf);
        ads.OpenAds();
        // The stub only records the URL, so the test compares against the recorded string.
        Assert.Equal("market://details?id=com.example.promo", Application.openedURL);
    }

    [Fact]
    public void GlowFallsAndRisesByAStepAFrameBetweenZeroAndOne()
    {
        GameObject glow = Make("glow", "Untagged", 0f, 0f);
        Image image = glow.AddComponent<Image>();
        glow.AddComponent<ButtonGlow>();
        List<float> alphas = new List<float>();
        for (int i = 0; i < 50; i++)
        {
            Engine.Frame(Step);
            alphas.Add(image.color.a);
        }
        // The first recorded alpha is about -0.05, one step below zero.
        Assert.InRange(alphas[0], -0.051f, -0.049f);
        for (int i = 1; i < alphas.Count; i++)
        {
            // Every frame moves alpha by 0.05 and keeps it within about one step of the 0 to 1
            // range.
            Assert.InRange(System.Math.Abs(alphas[i] - alphas[i - 1]), 0.049f, 0.051f);
            Assert.InRange(alphas[i], -0.06f, 1.06f);
            // Alpha rises after any frame at or below 0, and keeps rising while it is below 1 and
            // rose on the previous frame. Otherwise it falls.
            bool rising = alphas[i - 1] <= 0f || i > 1 && alphas[i - 1] < 1f && alphas[i - 1] > alphas[i - 2];
            Assert.Equal(rising, alphas[i] > alphas[i - 1]);
        }
    }

    /// <summary>
    /// A single-animation prop stays on "idle" and its clip advances 17 times in 60 frames.
    /// Otherwise the clip cycles idle, shake, end and back to idle, advancing 35 times.
    /// </summary>
    [Theory]
    [InlineData(true, new[] { "idle" }, 17)]
    [InlineData(false, new[] { "idle", "shake", "end", "idle" }, 35)]
    public void TappingAPropPlaysItsAnimationSoundEffectsAndBonus(bool single, string[] sequences, int frames)
    {
        GameObject hand = Make("hand_helper", "Untagged", 0f, 0f);
        hand.AddComponent<Animator>();
        hand.AddComponent<HandHelper>();
        Objects prop = MakeProp(0, true, single);
        GAFMovieClip clip = prop.GetComponent<GAFMovieClip>();
        GameObject icon = GameObject.Find("icon");
        Assert.True(icon.activeSelf);

        // One tap on a mode-0 male prop with no upgrade gives 500 points. It hides the icon, fires
        // "Trigger2" once on the hand helper and plays one bonus sound.
        Tap(2f, 1f);
        Assert.Equal(500, _manager.score);
        Assert.False(icon.activeSelf);
        Assert.Equal(new List<string> { "Trigger2" }, hand.GetComponent<Animator>().triggers);
        Assert.Single(GameObject.FindWithTag("GameController").GetComponent<AudioSource>().played);
        // The effects come from Instantiate, which names copies with "(Clone)". That name is how
        // the test finds them and later checks they are gone.
        Assert.Equal(2.2f, GameObject.Find("Effect_money(Clone)").transform.position.y, 3);
        Assert.Equal(2.2f, GameObject.Find("bonus_0(Clone)").transform.position.y, 3);

        List<string> seen = new List<string> { clip.currentSequence.name };
        int played = 0;
        // Counts the frames in which the clip's frame number changed, and records each change of
        // sequence.
        for (int i = 0; i < 60; i++)
        {
            int before = clip.currentFrameNumber;
            Engine.Frame(Step);
            played += clip.currentFrameNumber != before ? 1 : 0;
            if (seen[seen.Count - 1] != clip.currentSequence.name)
            {
                seen.Add(clip.currentSequence.name);
            }
        }
        Assert.Equal(sequences, seen);
        Assert.Equal(frames, played);
        Assert.Null(GameObject.Find("Effect_money(Clone)"));
        Assert.Null(GameObject.Find("bonus_0(Clone)"));
        // After the 6 s of frames the effects are destroyed and the icon is back, past the 3 s
        // onTimer set in MakeProp.
        Assert.True(icon.activeSelf);
    }

    [Theory]
    [InlineData(0, "sku_upgrade_dog", true, 500, 3000)]
    [InlineData(0, "sku_upgrade_red_heel", false, 500, 3000)]
    [InlineData(1, "sku_upgrade_brain", true, 1000, 5000)]
    [InlineData(1, "sku_upgrade_gnome", false, 1000, 5000)]
    [InlineData(2, "sku_upgrade_sign", true, 100, 200)]
    [InlineData(2, "sku_upgrade_octopus", false, 100, 200)]
    public void AnUpgradeRaisesTheBonusOnlyForItsCharacter(int mode, string upgrade, bool male, int plain, int raised)
    {
        Objects prop = MakeProp(mode, male, true);
        Engine.SetField(_manager, upgrade, true);
        // Mode 2 starts from a score of 100. The expected score is the start plus the plain or
        // raised bonus, so a male prop with the sign upgrade goes from 100 to 300.
        int start = mode == 2 ? 100 : 0;
        // The other character is tried first and must get the plain bonus. The upgrade's own
        // character then gets the raised one.
        foreach (bool character in new[] { !male, male })
        {
            prop.Male = character;
            _manager.score = start;
            // Waits past the 3 s onTimer so the icon is shown before each tap.
            Run(3.1f);
            Tap(2f, 1f);
            Assert.Equal(start + (character == male ? raised : plain), _manager.score);
        }
        // A raised bonus leaves a "bonus_<mode>b" copy in the scene.
        Assert.NotNull(GameObject.Find("bonus_" + mode + "b(Clone)"));
    }

    [Fact]
    public void ATapWhileTheIconIsHiddenGivesNothingAndRestartsTheWait()
    {
        MakeProp(1, true, true);
        GameObject icon = GameObject.Find("icon");
        // The first tap gives mode 1's 1000 points. The tap 2 s later, while the icon is hidden,
        // adds nothing.
        Tap(2f, 1f);
        Run(2f);
        Tap(2f, 1f);
        Assert.Equal(1000, _manager.score);
        // Four seconds after the first tap the icon is still hidden, so the wait restarted at the
        // second tap. It shows again about 3.2 s after that tap.
        Run(2f);
        Assert.False(icon.activeSelf);
        Run(1.2f);
        Assert.True(icon.activeSelf);
    }

    [Fact]
    public void ScorePopupTakesTheFirstFreeMarkerOrNoneWhenAllAreBusy()
    {
        Objects prop = MakeProp(0, true, true);
        PlusScore first = Make("+score", "Score", 9f, 9f).AddComponent<PlusScore>();
        PlusScore second = Make("+score", "Score", 9f, 9f).AddComponent<PlusScore>();
        // Pointer (1, -1) puts the first free marker at (1, -1, -1) and sets follow.
        Point(1f, -1f);
        prop.AddPopScore();
        Assert.True(first.follow);
        Assert.Equal(new Vector3(1f, -1f, -1f), first.transform.position);
        prop.AddPopScore();
        Assert.Equal(new Vector3(1f, -1f, -1f), second.transform.position);
        Point(-2f, 2f);
        // With both markers busy, a third popup moves neither of them.
        prop.AddPopScore();
        Assert.Equal(new Vector3(1f, -1f, -1f), first.transform.position);
        Assert.Equal(new Vector3(1f, -1f, -1f), second.transform.position);
        // Following markers float upward. PlusScore's one-second timer then clears follow.
        Run(0.5f);
        Assert.True(first.transform.position.y > -1f);
        Run(1f);
        Assert.False(first.follow);
    }

    [Fact]
    public void PastFiveHundredTheCharacterRidesTheTruckAndComesBack()
    {
        GameObject truck = Make("truck", "Untagged", 0f, 0f);
        GAFMovieClip clip = truck.AddComponent<GAFMovieClip>();
        GameObject player = Make("player", "Player", 1.6f, -1f);
        Mechanic mechanic = player.AddComponent<Mechanic>();
        mechanic.line = 4;
        Engine.SetField(player.AddComponent<Male>(), "truck", truck);
        Run(0.5f);
        Assert.False(truck.activeSelf);

        // Crossing 500 takes one frame. The truck turns on, bonus mode starts, lane control is
        // disabled and the player's scale drops to 0.
        _manager.score = 501;
        Engine.Frame(Step);
        Assert.True(truck.activeSelf);
        Assert.True(_manager.bonusMode);
        Assert.False(mechanic.enabled);
        Assert.Equal(0f, player.transform.localScale.x);
        // The truck starts at the player's x with y set to -2.2.
        Assert.Equal(new Vector3(1.6f, -2.2f, 0f), truck.transform.position);

        List<string> seen = new List<string>();
        float ride = 0f;
        // Capped at 60 s. The truck passes through Jump_out, Collect_Ride and Jump_in, riding 24
        // to 30 s within x of ±5.6, and then the player is restored.
        for (float t = 0f; t < 60f && truck.activeSelf; t += Step)
        {
            Engine.Frame(Step);
            if (seen.Count == 0 || seen[seen.Count - 1] != clip.currentSequence.name)
            {
                seen.Add(clip.currentSequence.name);
            }
            if (clip.currentSequence.name == "Collect_Ride")
            {
                ride += Step;
                Assert.InRange(truck.transform.position.x, -5.6f, 5.6f);
            }
        }
        Assert.Equal(new List<string> { "Jump_out", "Collect_Ride", "Jump_in" }, seen);
        Assert.InRange(ride, 24f, 30f);
        Assert.False(truck.activeSelf);
        Assert.True(mechanic.enabled);
        Assert.Equal(0.009f, player.transform.localScale.x);
    }

    [Theory]
    [InlineData(4, 3.2f)]
    [InlineData(2, -3.2f)]
    public void BonusTruckJumpsOutOnThePlayersSideCollectsBillsAndEndsTheTurbo(int lane, float side)
    {
        Make("player", "Player", 0f, -2.2f);
        GameObject truck = Make("truck", "Untagged", 0f, 0f);
        GAFMovieClip clip = truck.AddComponent<GAFMovieClip>();
        truck.AddComponent<BoxCollider2D>();
        Truck bonus = truck.AddComponent<Truck>();
        // Lane 4 jumps out at x = 3.2 and lane 2 at x = -3.2. The speed of 0.5 makes the first
        // step 0.4 toward the middle.
        bonus.getLine = lane;
        bonus.speed = 0.5f;
        Engine.SetField(_manager, "_truck", truck);
        _manager.bonusMode = true;
        // The low bill's box overlaps the truck at y = -2.2, and the high one's does not.
        GameObject low = Make("bill", "Kupyra", 0f, -2f);
        low.AddComponent<Bill>();
        GameObject high = Make("bill", "Kupyra", 0f, 2f);
        high.AddComponent<Bill>();

        // Runs at most 100 frames, until the clip reaches "Collect_Ride".
        for (int i = 0; i < 100 && clip.currentSequence.name != "Collect_Ride"; i++)
        {
            Engine.Frame(Step);
        }
        // Where it jumped out, less its first step of 0.4 toward the middle.
        Assert.Equal(side - System.Math.Sign(side) * 0.4f, truck.transform.position.x, 3);
        Assert.Equal(-2.2f, truck.transform.position.y);
        Run(0.3f);
        // The touched bill gets a Rigidbody2D with no gravity and keeps its collider. The engine
        // reports overlaps only where one side has a Rigidbody2D. The untouched bill gets none.
        Assert.Equal(0f, low.GetComponent<Rigidbody2D>().gravityScale);
        Assert.NotNull(low.GetComponent<BoxCollider2D>());
        Assert.Null(high.GetComponent<Rigidbody2D>());

        // At most 500 frames. The truck must stay within x of ±5.3 until it switches off.
        for (int i = 0; i < 500 && truck.activeSelf; i++)
        {
            Engine.Frame(Step);
            Assert.InRange(truck.transform.position.x, -5.3f, 5.3f);
        }
        // Only the touched bill is gone. The run ends with bonus mode off, exactly one "TurboOff"
        // and a "Quake2" on the camera.
        Assert.DoesNotContain(low, GameObject.FindGameObjectsWithTag("Kupyra"));
        Assert.Contains(high, GameObject.FindGameObjectsWithTag("Kupyra"));
        Assert.False(truck.activeSelf);
        Assert.False(_manager.bonusMode);
        Assert.Equal(new List<string> { "TurboOff" }, _turboBar.GetComponent<Animator>().triggers);
        Assert.Contains("Quake2", _camera.GetComponent<Animator>().triggers);
    }

    [Fact]
    public void PropertyPlaysWhileOnShakesTheCameraOnceAndClearsAtTheEnd()
    {
        GameObject house = Make("house", "Untagged", 0f, 0f);
        GAFMovieClip clip = house.AddComponent<GAFMovieClip>();
        Property property = house.AddComponent<Property>();
        property._quakeFrame = 5;
        Run(0.5f);
        // While _onAnin is false, the clip stays on its sequence's first frame.
        Assert.Equal(clip.currentSequence.startFrame, clip.currentFrameNumber);

        property._onAnin = true;
        // Once switched on, the clip advances. About 2 s later the flag has cleared itself, and
        // the camera got "Quake" exactly once.
        Run(0.3f);
        Assert.True(clip.currentFrameNumber > clip.currentSequence.startFrame);
        Run(2f);
        Assert.False(property._onAnin);
        Assert.Equal(new List<string> { "Quake" }, _camera.GetComponent<Animator>().triggers);
    }

    [Fact]
    public void SaberCutscenePlaysOnceThenRestoresTheGameAndDestroysItself()
    {
        GameObject player = Make("player", "Player", 0f, 0f);
        _manager.demoMode = true;
        // Music is off, so the cutscene's sound is expected to play at volume 0.
        _manager._volMusic = 0;
        GameObject saber = Make("saber", "Untagged", 0f, 0f);
        saber.AddComponent<GAFMovieClip>();
        AudioSource sound = saber.AddComponent<AudioSource>();
        sound.clip = new AudioClip();
        saber.AddComponent<Saber>().targetCamera = Make("target", "Untagged", 2f, 3f);
        // The first frame hides the player, mutes the camera's audio, disables its Animator, plays
        // the saber clip once and moves the camera to the target's x and y at z = -10.
        Engine.Frame(Step);
        Assert.False(player.activeSelf);
        Assert.True(_camera.GetComponent<AudioSource>().mute);
        Assert.False(_camera.GetComponent<Animator>().enabled);
        Assert.Equal(new List<AudioClip> { sound.clip }, sound.played);
        Assert.Equal(0f, sound.volume);
        Assert.Equal(new Vector3(2f, 3f, -10f), _camera.transform.position);

        // Within 30 frames the saber object must be gone. The game is then restored, demo mode
        // ends, the turbo is switched off and one interstitial is asked for.
        for (int i = 0; i < 30 && GameObject.Find("saber") != null; i++)
        {
            Engine.Frame(Step);
        }
        Assert.Null(GameObject.Find("saber"));
        Assert.True(_flash.activeSelf);
        Assert.True(player.activeSelf);
        Assert.False(_camera.GetComponent<AudioSource>().mute);
        Assert.True(_camera.GetComponent<Animator>().enabled);
        Assert.False(_manager.demoMode);
        Assert.Equal(new List<string> { "TurboOff" }, _turboBar.GetComponent<Animator>().triggers);
        Assert.Equal(new List<int> { Appodeal.INTERSTITIAL }, Appodeal.asked);
        // The flash shown at the end turns off again after 0.3 s, which covers FlashScreen's 0.2 s
        // wait.
        Run(0.3f);
        Assert.False(_flash.activeSelf);
    }

    [Fact]
    public void UnwearLaughsAndATapAfterTwoLaughsGoesToTheMenu()
    {
        GameObject unwear = Make("unwear", "Untagged", 0f, 0f);
        GAFMovieClip clip = unwear.AddComponent<GAFMovieClip>();
        AudioSource sound = unwear.AddComponent<AudioSource>();
        Unwear cutscene = unwear.AddComponent<Unwear>();
        cutscene._clip1 = new AudioClip();
        cutscene._clip2 = new AudioClip();
        Engine.Frame(Step);
        Assert.Equal("Unwear_Suit", clip.currentSequence.name);
        // About 1.5 s later the clip is on "Laugh_loop" and both clips have played in order.
        Run(1.5f);
        Assert.Equal("Laugh_loop", clip.currentSequence.name);
        Assert.Equal(new List<AudioClip> { cutscene._clip1, cutscene._clip2 }, sound.played);
        // No collider exists here, so the press reaches the scripts only through Input, for that
        // one frame. An early tap is ignored, while a tap about 2 s later loads "MainMenu".
        Tap(0f, 0f);
        Run(0.5f);
        Assert.Null(SceneManager.requested);
        Run(1.5f);
        Tap(0f, 0f);
        Assert.Equal("MainMenu", SceneManager.requested);
    }

    [Fact]
    public void JournalFlashesTheScreenAndChangesItsDrawOrder()
    {
        GameObject journal = Make("journal", "Untagged", 0f, 0f);
        journal.AddComponent<Animator>();
        AudioSource sound = journal.AddComponent<AudioSource>();
        sound.clip = new AudioClip();
        SpriteRenderer sprite = journal.AddComponent<SpriteRenderer>();
        Journal hooks = journal.AddComponent<Journal>();
        Engine.Frame(Step);
        // Flash plays the journal's clip and shows the flash, which is off again after 0.3 s.
        hooks.Flash();
        Assert.Equal(new List<AudioClip> { sound.clip }, sound.played);
        Assert.True(_flash.activeSelf);
        Run(0.3f);
        Assert.False(_flash.activeSelf);
        hooks.ChangeOrder(7);
        Assert.Equal(7, sprite.sortingOrder);
    }

    [Fact]
    public void MatrixCountsTapsAndReturnsToTheMenu()
    {
        Matrix matrix = Make("matrix", "Untagged", 0f, 0f).AddComponent<Matrix>();
        Tap(0f, 0f);
        // An unpressed frame separates the two pressed ones, so they count as two presses.
        Engine.Frame(Step);
        Tap(0f, 0f);
        // _check is private, so the test reads it by reflection.
        Assert.Equal(2, typeof(Matrix).GetField("_check", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(matrix));
        matrix.ReturnToMenu();
        Assert.Equal("MainMenu", SceneManager.requested);
    }
}
