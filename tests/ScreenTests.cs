/*
 * Checks the two screen scripts end to end by opening them with Program.Open, pressing buttons
 * with Program.Press, and reading back PlayerPrefs, the fields' shown state and text, and the
 * lines the stubs print. The key=value pairs given to Open stand for what earlier play left
 * behind. The constructor clears the prefs, resets the platform and redirects the console before
 * every test, so each test starts from nothing stored and asserts only on its own output. Prefs
 * set in a test stay set for every later Open within that same test.
 */
using UnityEngine;
using Xunit;

// PlayerPrefs, the platform and the console are process-wide.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the real scripts through the example, as it plays Unity.
public class ScreenTests
{
    readonly StringWriter output = new();

    public ScreenTests()
    {
        PlayerPrefs.DeleteAll();
        Application.platform = RuntimePlatform.LinuxPlayer;
        Console.SetOut(output);
    }

    [Theory]
    [InlineData("Snow", "LevelSelectionSnow")]
    [InlineData("Green", "LevelSelectionGreen")]
    public void ChoosingAModeStoresItAndLoadsItsLevelSelection(string mode, string scene)
    {
        // Time.timeScale is set to 0 first, so the assertion below shows that opening the screen
        // sets it back to 1.
        Time.timeScale = 0;
        var menu = Program.Open<ModeSelection>();
        Assert.Equal(1, Time.timeScale);
        Program.Press(menu, mode);
        Assert.Equal(mode, PlayerPrefs.GetString("Mode"));
        // Loading_ is in Program's Hidden list, so seeing it shown proves the press showed it.
        Assert.True(menu.Loading_.activeSelf);
        Assert.Equal($"Music stopped\nScene loaded: {scene}\n", output.ToString());
    }

    [Theory]
    [InlineData("LevelEnd=GameOver", "timeUp=1", true, true)]
    [InlineData("LevelEnd=GameOver", "timeUp=0", true, false)]
    [InlineData("LevelEnd=Won", "timeUp=1", false, false)]
    public void TheResultShowsGameOverOrCompleteWithTheGold(string end, string timeUp, bool over, bool timesUp)
    {
        Time.timeScale = 0;
        // The cash stored as the string "250" must reach GoldCounterText unchanged.
        var screen = Program.Open<LevelCompleteScript>(end, timeUp, "total_cash=250");
        Assert.Equal(over, screen.overText.activeSelf);
        Assert.Equal(!over, screen.CompleteText.activeSelf);
        Assert.Equal(!over, screen.NextButton.activeSelf);
        // The time's-up text shows only for a game over with timeUp=1. GameOver with 0 keeps it
        // hidden, and so does Won with 1.
        Assert.Equal(timesUp, screen.TimesUptext.activeSelf);
        Assert.Equal("250", screen.GoldCounterText.text);
        Assert.Equal(1, Time.timeScale);
    }

    /// <summary>
    /// A win on the highest unlocked level raises the count by one, so 3 and 3 give 4. A win on an
    /// earlier level leaves it, so 3 and 2 stay 3. At 12 and 12 the count reads back as 10. A game
    /// over changes nothing.
    /// </summary>
    [Theory]
    [InlineData("Green", "Won", 3, 3, 4)]
    [InlineData("Snow", "Won", 3, 3, 4)]
    [InlineData("Green", "Won", 3, 2, 3)]
    [InlineData("Snow", "Won", 3, 2, 3)]
    [InlineData("Green", "Won", 12, 12, 10)]
    [InlineData("Snow", "Won", 12, 12, 10)]
    [InlineData("Green", "GameOver", 3, 3, 3)]
    public void AWinUnlocksTheNextLevelOfTheCurrentModeOnly(string mode, string end, int unlocked, int played, int expected)
    {
        // The other mode gets the same prefs, so the second assertion shows that only the current
        // mode's count moved.
        var other = mode == "Snow" ? "Green" : "Snow";
        Program.Open<LevelCompleteScript>($"Mode={mode}", $"LevelEnd={end}",
            $"unlocking_no_pref_{mode}={unlocked}", $"Level_{mode}={played}",
            $"unlocking_no_pref_{other}={unlocked}", $"Level_{other}={played}");
        Assert.Equal(expected, PlayerPrefs.GetInt($"unlocking_no_pref_{mode}"));
        Assert.Equal(unlocked, PlayerPrefs.GetInt($"unlocking_no_pref_{other}"));
    }

    [Theory]
    [InlineData("RateYes", 1)]
    [InlineData("RateNo", 0)]
    public void TheRatePromptShowsUntilAccepted(string button, int rate)
    {
        // With no rate pref stored, the prompt shows. The dialogue object starts shown, so it
        // being hidden here means Start hid it.
        var screen = Program.Open<LevelCompleteScript>();
        Assert.True(screen.RateDialog.activeSelf);
        Assert.False(screen.dialogue.activeSelf);
        Program.Press(screen, button);
        Assert.Equal(rate, PlayerPrefs.GetInt("rate"));
        Assert.False(screen.RateDialog.activeSelf);
        Assert.True(screen.dialogue.activeSelf);
        Assert.Equal(rate == 1, output.ToString().Contains("URL opened: " + AdNetwork.rateUsLink()));
        // The rate pref is still set from the press, so a second open shows the prompt again only
        // after No, which stored 0.
        Assert.Equal(rate == 0, Program.Open<LevelCompleteScript>().RateDialog.activeSelf);
    }

    [Theory]
    [InlineData("Home", "Mode=Snow", "Home")]
    [InlineData("Next", "Mode=Snow", "Garage_")]
    [InlineData("Refresh", "Mode=Snow", "GamePlaySnow")]
    [InlineData("Refresh", "Mode=Green", "GamePlayGreen")]
    [InlineData("Refresh", "Mode=Desert", null)]
    public void EachButtonClicksShowsLoadingAndLoadsItsScene(string button, string mode, string scene)
    {
        var screen = Program.Open<LevelCompleteScript>(mode);
        Program.Press(screen, button);
        Assert.True(screen.Loading.activeSelf);
        // Desert matches no gameplay scene, so pressing Refresh in that mode prints only the click
        // sound, though Loading is still shown.
        Assert.Equal(scene == null ? "Sound played\n" : $"Sound played\nScene loaded: {scene}\n", output.ToString());
    }

    [Theory]
    [InlineData("platform=Android", true)]
    [InlineData("platform=IPhonePlayer", true)]
    [InlineData("platform=LinuxPlayer", false)]
    public void PhonesShowAdMobOnAwakeAndAUnityAdOnStart(string platform, bool ads)
    {
        Program.Open<LevelCompleteScript>(platform);
        // The order matters: AdMob prints from Awake during AddComponent, before Start prints the
        // Unity ad. The Linux player shows neither.
        Assert.Equal(ads ? "Ad shown: AdMob\nAd shown: Unity Ads\n" : "", output.ToString());
    }

    [Fact]
    public void PopUpOpensTheOtherGamesStorePage()
    {
        Program.Press(Program.Open<LevelCompleteScript>(), "PopUp");
        // The PopUp button opens a different store page from the one that rateUsLink returns.
        Assert.Equal("URL opened: https://play.google.com/store/apps/details?id=com.example.othergame\n", output.ToString());
    }
}
