// Plays the game through the example's scenes and commands on the engine stand-in's frame loop, as
// the program does: one test a job, then the rules they rest on.
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit gives each test a new instance, but the engine's state is static and the prefs file is
/// shared, which is why the assembly turns off parallel runs.
/// </summary>
public class GameTests
{
    const string StoreUrl = "open https://play.google.com/store/apps/details?id=com.example.fashiongame";
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        // The file is deleted before Reset drops the cached prefs, so the next read starts empty.
        // Console is redirected last so that Do sees every line the game prints.
        File.Delete("PlayerPrefs.txt");
        Player.Reset();
        Scenes.Register();
        System.Console.SetOut(output);
    }

    /// <summary>Runs the example's commands and returns what they printed.</summary>
    string Do(params string[] commands)
    {
        // Remembers where the output ended, so only the text printed by these commands is
        // returned.
        var from = output.GetStringBuilder().Length;
        foreach (var command in commands)
        {
            Program.Command(command);
        }
        return output.GetStringBuilder().ToString(from, output.GetStringBuilder().Length - from);
    }

    /// <summary>
    /// Single fails the test if the name is missing or duplicated; inactive objects are included.
    /// </summary>
    static GameObject Find(string name) =>
        Object.FindObjectsOfType<Transform>(true).Select(t => t.gameObject).Single(g => g.name == name);

    static bool Active(string name) => Find(name).activeInHierarchy;

    static string Scene => SceneManager.GetActiveScene().name;

    static int Total(int girl) => girl == 1 ? Find("Girl1").GetComponent<girl1>().totalp : Find("Girl2").GetComponent<girl2>().totalp;

    /// <summary>
    /// Vector3 prints with two decimals, so positions are compared as text such as (-4.24, -2.06,
    /// 0.00).
    /// </summary>
    static string Shown(string name) => Find(name).transform.position.ToString();

    void Dressing(int girl)
    {
        // Begin replaces whatever scene is loaded. Four seconds after the theme click, GameScene
        // has loaded, as the theme test times it.
        Player.Begin("SelectScene");
        Do("click themBtn" + girl, "wait 4");
    }

    /// <summary>Clicks each toggle, turning girl n's pages on until it is on the visible one.</summary>
    void Pick(int girl, params string[] toggles)
    {
        foreach (var toggle in toggles)
        {
            // A click on a toggle whose page is scaled away prints "hidden" and does nothing, so
            // the test turns the page and retries. Five pages bound the number of turns.
            for (var turns = 0; Do("click " + toggle).Contains("hidden"); turns++)
            {
                Assert.True(turns < 5, toggle + " is on no page");
                Do("click next" + girl);
            }
        }
    }

    /// <summary>Dresses girl 1, then girl 2, and clicks both done buttons; the final look has begun.</summary>
    void BothDone(string[] first, string[] second)
    {
        Dressing(1);
        Pick(1, first);
        Do("click doneBtn1", "wait 3.5");
        Pick(2, second);
        Do("click doneBtn2", "wait 0.5");
    }

    [Fact]
    public void LoadingShowsTheMenuAfterThreeSeconds()
    {
        Player.Begin("Loading");
        // 2.9 s is 174 frames. The next 0.1 s reaches frame 180, exactly 3 s, where the menu
        // loads.
        Do("wait 2.9");
        Assert.Equal("Loading", Scene);
        Do("wait 0.1");
        Assert.Equal("Menu", Scene);
    }

    [Fact]
    public void MenuIntroSlidesTheGirlsInThenShowsStart()
    {
        Player.Begin("Menu");
        Do("wait 0.45");
        // At 0.45 s Girl1 has not yet left her start x of -12. By 1.95 s both girls stand where
        // the game scene places them.
        Assert.Equal(-12, Find("Girl1").transform.position.x);
        Do("wait 1.5");
        Assert.Equal("(-4.24, -2.06, 0.00)", Shown("Girl1"));
        Assert.Equal("(4.57, -2.01, 0.00)", Shown("Girl2"));
        Assert.False(Active("startBtn"));
        // The button sound plays and the start button appears between 1.95 and 2 s.
        Assert.Contains("sound button", Do("wait 0.05"));
        Assert.True(Active("startBtn"));
    }

    [Fact]
    public void SoundToggleMutesAndTheNextStartRestoresIt()
    {
        Player.Begin("Menu");
        Assert.Contains("volume 0", Do("click soundBtn"));
        // The click saves at once, since the file holds the setting before any quit.
        Assert.Equal("GameSound=0", File.ReadAllText("PlayerPrefs.txt").Trim());
        // Reset drops the cached prefs, so this Begin reads the file anew: the volume stays 0 and
        // the toggle starts on.
        Player.Reset();
        Player.Begin("Menu");
        Assert.Equal(0, AudioListener.volume);
        Assert.True(Find("soundBtn").GetComponent<Toggle>().isOn);
        Do("click soundBtn");
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal("GameSound=1", File.ReadAllText("PlayerPrefs.txt").Trim());
    }

    [Fact]
    public void SettingsBoardOpensAndCloses()
    {
        Player.Begin("Menu");
        Assert.Contains("sound button", Do("click setBtn"));
        Assert.True(Active("setBoard"));
        Do("click closeSetBtn");
        Assert.False(Active("setBoard"));
    }

    [Fact]
    public void AdBoardTakesTheSettingsBoardsPlace()
    {
        Player.Begin("Menu");
        Do("click setBtn", "click noAdsBtn");
        Assert.True(Active("adBoard"));
        Assert.False(Active("setBoard"));
        Do("click closeAdBtn");
        Assert.False(Active("adBoard"));
        Assert.True(Active("setBoard"));
    }

    [Fact]
    public void PrivacyOpensTheStorePage()
    {
        Player.Begin("Menu");
        Assert.Contains(StoreUrl, Do("click setBtn", "click privacyBtn"));
    }

    [Fact]
    public void MoreGamesOpensTheStorePage()
    {
        Player.Begin("Menu");
        Assert.Contains(StoreUrl, Do("click moreBtn"));
    }

    [Fact]
    public void ExitBoardOpensAndCloses()
    {
        Player.Begin("Menu");
        Do("click quitBtn");
        Assert.True(Active("exitBoard"));
        Do("click noBtn");
        Assert.False(Active("exitBoard"));
    }

    [Fact]
    public void YesQuitsAndEmptiesPlayerPrefs()
    {
        Player.Begin("Menu");
        Do("click soundBtn", "click quitBtn");
        Assert.Contains("quit", Do("click yesBtn"));
        Assert.True(Player.Quit);
        // Quitting clears the saved sound setting, so the Save at the end of that frame writes an
        // empty file.
        Assert.Equal("", File.ReadAllText("PlayerPrefs.txt"));
    }

    [Fact]
    public void StartHidesTheButtonClosesTheCurtainAndShowsAnAd()
    {
        Player.Begin("Menu");
        // Start is clicked at 2 s, once the button shows. The button is still there 0.9 s later
        // and gone by 1.1 s.
        Do("wait 2", "click startBtn", "wait 0.9");
        Assert.True(Active("startBtn"));
        Do("wait 0.2");
        Assert.False(Active("startBtn"));
        Assert.False(Find("curtain").GetComponent<Animator>().GetBool("nextmv"));
        Do("wait 0.45");
        // The curtain flag is set between 1.1 and 1.55 s after the click, and the ad prints just
        // before SelectScene loads.
        Assert.True(Find("curtain").GetComponent<Animator>().GetBool("nextmv"));
        Assert.Equal("Menu", Scene);
        // Replace removes Windows carriage returns, so the two lines match as one string.
        Assert.Contains("ad\nscene SelectScene", Do("wait 2").Replace("\r", ""));
    }

    [Fact]
    public void ThemeChoiceLoadsTheGameWithThatGirlOnly()
    {
        Player.Begin("SelectScene");
        Do("click themBtn2", "wait 3.9");
        Assert.Equal("SelectScene", Scene);
        Do("wait 0.1");
        Assert.Equal("GameScene", Scene);
        Assert.True(Active("Girl2") && Active("GirlList2"));
        Assert.False(Active("Girl1") || Active("GirlList1") || Active("doneBtn1"));
        // Dressing reloads SelectScene and picks the other theme, which replaces this game scene.
        Dressing(1);
        Assert.True(Active("Girl1") && Active("GirlList1"));
        Assert.False(Active("Girl2") || Active("GirlList2") || Active("doneBtn2"));
    }

    [Fact]
    public void Girl1WearsAndScoresHerOptions()
    {
        Dressing(1);
        Pick(1, "Hair1-3", "Dress1-2");
        Assert.Equal("Hair1-3", Find("Hair1").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("Dress1-2", Find("Dress1").GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(Active("doneBtn1"));
        // The total is the sum of the two worn options' points in girl 1's table.
        Assert.Equal(14 + 42, Total(1));
    }

    [Fact]
    public void Girl2WearsAndScoresHerOptions()
    {
        Dressing(2);
        Pick(2, "Hair2-1", "Dress2-1");
        Assert.Equal("Hair2-1", Find("Hair2").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("Dress2-1", Find("Dress2").GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(Active("doneBtn2"));
        Assert.Equal(15 + 47, Total(2));
    }

    [Fact]
    public void ArrowsShowOnePageAtATimeAndWrap()
    {
        Dressing(1);
        // One next shows page 2 (Shirt, Pan), and five in all wrap back to page 1. Back from page
        // 1 goes to page 5 (Neck, Ear).
        Do("click next1");
        Assert.Equal(0, Find("HairList1").transform.localScale.x);
        Assert.Equal(1, Find("ShirtList1").transform.localScale.x);
        Assert.Equal(1, Find("PanList1").transform.localScale.x);
        Do("click next1", "click next1", "click next1", "click next1");
        Assert.Equal(1, Find("HairList1").transform.localScale.x);
        Assert.Equal(0, Find("EarList1").transform.localScale.x);
        Do("click back1");
        Assert.Equal(0, Find("HairList1").transform.localScale.x);
        Assert.Equal(1, Find("EarList1").transform.localScale.x);
    }

    [Fact]
    public void DoneHandsOverToTheOtherGirlThenToTheFinalLook()
    {
        Dressing(1);
        Pick(1, "Dress1-1");
        // The handover to girl 2 lands between 3.4 and 3.5 s after girl 1's done click.
        Do("click doneBtn1", "wait 3.4");
        Assert.False(Active("Girl2"));
        Do("wait 0.1");
        Assert.True(Active("Girl2") && Active("GirlList2"));
        Assert.False(Active("Girl1") || Active("GirlList1") || Active("doneBtn1"));
        Pick(2, "Dress2-1");
        Do("click doneBtn2", "wait 0.5");
        Assert.False(Active("doneBtn2"));
        // Girl 2's done hides her button and sets nextscr on Control before the final look.
        Assert.True(Find("Control").GetComponent<Control>().nextscr);
        Do("wait 1");
        Assert.False(Active("Girl2") || Active("GirlList2"));
    }

    [Fact]
    public void FinalLookCountsUpBothScoresAndCheersTheWinner()
    {
        // Girl 1 scores 18 + 44 = 62 and girl 2 scores 42, so girl 1 wins and the fireworks appear
        // at her side.
        BothDone(new[] { "Hair1-5", "Dress1-5" }, new[] { "Dress2-2" });
        Do("wait 6.5");
        Assert.True(Active("Girl1") && Active("Girl2"));
        Assert.Equal("(1.00, -0.59, 77.60)", Shown("Girl2"));
        // Partway through the count-up, the shown score is above 0 and below the final 62.
        Assert.InRange(int.Parse(Find("result1Text").GetComponent<TextMeshProUGUI>().text), 1, 18 + 44 - 1);
        Do("wait 1.6");
        Assert.Equal("62", Find("result1Text").GetComponent<TextMeshProUGUI>().text);
        Assert.Equal("42", Find("result2Text").GetComponent<TextMeshProUGUI>().text);
        Assert.True(Active("Fireworks"));
        Assert.Equal("(-4.82, 0.00, 0.00)", Shown("Fireworks"));
        Do("wait 2");
        Assert.True(Active("replayBtn"));
        Assert.Contains(StoreUrl, Do("click moreBtn"));
    }

    [Fact]
    public void ExitGoesBackToTheMenuTwoSecondsLater()
    {
        Dressing(1);
        Do("click exitBtn", "wait 1.9");
        Assert.Equal("GameScene", Scene);
        Do("wait 0.1");
        Assert.Equal("Menu", Scene);
    }

    [Fact]
    public void BenchmarkSpawnsYellowLabelsOfEitherKind()
    {
        // Scenes keeps these in static fields that outlive a test, so they are set here before
        // each Begin.
        Scenes.NumberOfNPC = 3;
        Scenes.SpawnType = 0;
        Player.Begin("Benchmark");
        var labels = Object.FindObjectsOfType<TextMeshPro>(true);
        Assert.Equal(3, labels.Length);
        Assert.All(labels, label => Assert.Equal(
            "\"@\" 96 RGBA(1.000, 1.000, 0.000, 1.000) Center (0.00, 0.00, 0.00) New Game Object",
            $"\"{label.text}\" {label.fontSize} {label.color} {label.alignment} {label.transform.position} {label.name}"));
        // The second Begin unloads the first labels. Type 2 spawns TextMesh labels, each with the
        // placeholder font's material.
        Scenes.SpawnType = 2;
        Player.Begin("Benchmark");
        var legacy = Object.FindObjectsOfType<TextMesh>(true);
        Assert.Equal(3, legacy.Length);
        Assert.All(legacy, label => Assert.Equal(
            "\"@\" 96 RGBA(1.000, 1.000, 0.000, 1.000) MiddleCenter blank font material",
            $"\"{label.text}\" {label.fontSize} {label.color} {label.anchor} {label.GetComponent<Renderer>().sharedMaterial.name}"));
        Assert.Empty(Object.FindObjectsOfType<TextMeshPro>(true));
    }

    /// <summary>
    /// Each total adds up the listed options' points, e.g. Hair1-5 gives girl 1 18. Girl 2 has no
    /// glasses, so her list has eight options.
    /// </summary>
    [Theory]
    [InlineData(1, 18 + 20 + 17 + 8 + 5 + 9 + 6 + 4 + 5,
        "Hair1-5", "Shirt1-6", "Pan1-3", "Shoe1-2", "Glass1-1", "Top1-7", "Hand1-1", "Neck1-4", "Ear1-1")]
    [InlineData(2, 18 + 22 + 24 + 14 + 12 + 7 + 9 + 7,
        "Hair2-4", "Shirt2-5", "Pan2-3", "Shoe2-6", "Top2-3", "Hand2-2", "Neck2-2", "Ear2-2")]
    public void EachGirlScoresHerOptionsByHerOwnTable(int girl, int total, params string[] toggles)
    {
        Dressing(girl);
        Pick(girl, toggles);
        Assert.Equal(total, Total(girl));
    }

    [Fact]
    public void DressAndShirtOrTrousersClearEachOther()
    {
        Dressing(1);
        // Here Pan1-2 is the trousers choice that clears the dress, and the dress part then wears
        // the Dress1-0 sprite.
        Pick(1, "Shirt1-1", "Pan1-1", "Dress1-1");
        Assert.True(Find("Shirt1-0").GetComponent<Toggle>().isOn && Find("Pan1-0").GetComponent<Toggle>().isOn);
        Assert.False(Find("Shirt1-1").GetComponent<Toggle>().isOn || Find("Pan1-1").GetComponent<Toggle>().isOn);
        Pick(1, "Pan1-2");
        Assert.True(Find("Dress1-0").GetComponent<Toggle>().isOn);
        Assert.Equal("Dress1-0", Find("Dress1").GetComponent<SpriteRenderer>().sprite.name);
    }

    [Theory]
    [InlineData(1, 39)]
    [InlineData(2, 47)]
    public void ADressLeavesOnlyItsOwnPointsOfTheClearedShirtAndTrousers(int girl, int dress)
    {
        Dressing(girl);
        // Dress1-1 alone scores 39 and Dress2-1 scores 47, the same 47 that
        // Girl2WearsAndScoresHerOptions adds to Hair2-1's 15.
        Pick(girl, $"Shirt{girl}-1", $"Pan{girl}-1", $"Dress{girl}-1");
        Assert.Equal(dress, Total(girl));
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    public void DoneShowsOnlyForAShirtWithTrousers(int girl)
    {
        Dressing(girl);
        Pick(girl, $"Shirt{girl}-1");
        Assert.False(Active("doneBtn" + girl));
        Pick(girl, $"Pan{girl}-1");
        Assert.True(Active("doneBtn" + girl));
        // A dress switches shirt and trousers to option 0, and a shirt then switches the dress to it.
        Pick(girl, $"Dress{girl}-1", $"Shirt{girl}-2");
        Assert.False(Active("doneBtn" + girl));
        Pick(girl, $"Pan{girl}-2");
        Assert.True(Active("doneBtn" + girl));
    }

    [Fact]
    public void Girl2PagesWrapBothWays()
    {
        Dressing(2);
        // Going back from girl 2's first page reaches her fifth page, where Ear stands alone.
        Do("click back2");
        Assert.Equal(1, Find("EarList2").transform.localScale.x);
        Assert.Equal(0, Find("HairList2").transform.localScale.x);
        Do("click next2");
        Assert.Equal(0, Find("EarList2").transform.localScale.x);
        Assert.Equal(1, Find("HairList2").transform.localScale.x);
    }

    [Fact]
    public void FireworksGoToGirl2OnATie()
    {
        // Dress1-2 and Dress2-2 both score 42 (14 + 42 and the final-look test show this), so the
        // tie sends the fireworks to girl 2's side at x 4.82.
        BothDone(new[] { "Dress1-2" }, new[] { "Dress2-2" });
        Do("wait 8");
        Assert.True(Active("Fireworks"));
        Assert.Equal("(4.82, 0.00, 0.00)", Shown("Fireworks"));
    }

    [Fact]
    public void SavedSoundOnRestoresFullVolumeAndTheToggleOff()
    {
        File.WriteAllText("PlayerPrefs.txt", "GameSound=1\n");
        // The volume is set to 0 first, so the test shows the menu's start applying the saved 1.
        AudioListener.volume = 0;
        Player.Begin("Menu");
        Assert.Equal(1, AudioListener.volume);
        Assert.False(Find("soundBtn").GetComponent<Toggle>().isOn);
    }

    [Fact]
    public void EscapeQuitsOnlyInTheMenu()
    {
        Player.Begin("SelectScene");
        // Press holds Escape for exactly one frame, so each key command reaches one round of
        // Update.
        Do("key Escape");
        Assert.False(Player.Quit);
        Player.Begin("Menu");
        Assert.Contains("quit", Do("key Escape"));
        Assert.True(Player.Quit);
    }
}
