/*
 * Each test starts from emptied PlayerPrefs and a freshly loaded scene, drives it through
 * Game.Command or by calling script handlers directly, and reads results back through Game.Find
 * and PlayerPrefs. PlayerPrefs, Host.roots and Console.Out are static and shared, which is why
 * parallel test runs are turned off. Output captures what an action prints, so refusals from
 * Game's Click and stub printouts can be asserted on.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the start's scene as a player would, with the start's commands or the scripts' handlers.
public class GameTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so this runs before every test. Prefs are cleared
    /// before Load so that every Start sees no saved keys.
    /// </summary>
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        Game.Load();
    }

    /// <summary>
    /// These helpers throw a NullReferenceException when the path, component or sprite is missing,
    /// which fails the test.
    /// </summary>
    private static string Text(string path)
    {
        return Game.Find(path).GetComponent<Text>().text;
    }

    private static string Sprite(string path)
    {
        return Game.Find(path).GetComponent<Image>().sprite.name;
    }

    private static string[] Children(string path)
    {
        return Game.Find(path).transform.Cast<Transform>().Select(child => child.gameObject.name).ToArray();
    }

    private static void Play(params string[] commands)
    {
        foreach (string command in commands)
        {
            Game.Command(command);
        }
    }

    private static string Output(Action action)
    {
        // The real writer is restored in finally, so a throwing action cannot leave later tests
        // writing into a dead StringWriter.
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    // Frames run until the mini-game has spawned an object of that name.
    private static GameObject Spawned(string name)
    {
        // Each "wait 0.5" runs 4 + 1 = 5 frames, so the search gives up after 200 waits, or 100 s
        // of game time, and then returns null.
        for (int i = 0; i < 200 && !Children("MiniGames1/Games/PanelSpavnPoint").Contains(name); i++)
        {
            Play("wait 0.5");
        }
        return Game.Find("MiniGames1/Games/PanelSpavnPoint/" + name);
    }

    [Fact]
    public void FirstStartSeedsCoinsAndKeepsTheName()
    {
        Assert.Equal("5000", Text("System/Coins"));
        // The stored balance is 434 above the displayed one; the balance test seeds its coins with
        // the same offset.
        Assert.Equal(5000 + 434, PlayerPrefs.GetInt("Coins"));
        Assert.True(Game.Find("Profil/FirstRun").activeSelf);
        Play("name Ann");
        Assert.False(Game.Find("Profil/FirstRun").activeSelf);
        // Reloading shows that the name survives in PlayerPrefs and that FirstRun stays hidden
        // once a name is saved.
        Game.Load();
        Assert.Equal("Ann", Text("Profil/Name"));
        Assert.False(Game.Find("Profil/FirstRun").activeSelf);
    }

    [Fact]
    public void ChoosingACrateShowsItsContentAndPrices()
    {
        Play("box 2");
        Assert.True(Game.Find("Canvas/Main/Games").activeSelf);
        Assert.Equal("Dragon Knife", Sprite("Canvas/Main/Games/Content/1"));
        Assert.Equal("Glock-18", Sprite("Canvas/Main/Games/Content/4"));
        Assert.Equal("Dragon Knife", Text("Canvas/Main/Games/Content/1/Name"));
        // The gold crate's labels: Price0 repeats the first price of 120, and each further label
        // is 3 lower.
        Assert.Equal(new[] { "120", "120", "117", "114", "111", "108" }, Enumerable.Range(0, 6).Select(i => Text("Canvas/Main/Games/Price" + i)));
    }

    [Fact]
    public void BuyingChargesFallingPricesUpToFiveCrates()
    {
        Play("box 1", "buy");
        Assert.Equal("4940", Text("System/Coins"));
        Assert.Equal("57", Text("Canvas/Main/Games/Price0"));
        Play("buy", "buy", "buy", "buy");
        // Five purchases cost 60 + 57 + 54 + 51 + 48 = 270, leaving 4730. The sixth is refused
        // because Click finds Buy's button disabled, so nothing more is charged.
        Assert.Equal((5000 - 60 - 57 - 54 - 51 - 48).ToString(), Text("System/Coins"));
        Assert.Contains("Buy is disabled", Output(() => Play("buy")));
        Assert.Equal("4730", Text("System/Coins"));
    }

    [Fact]
    public void BuyingTakesABalanceThatCoversThePriceAndRefusesLess()
    {
        // The displayed balance is 117 = 60 + 57, enough for exactly two crates. The third, at 54,
        // is refused, so the balance stays 0 and Price0 stays 54.
        PlayerPrefs.SetInt("Coins", 60 + 57 + 434);
        Play("box 1", "buy", "buy");
        Assert.Equal("0", Text("System/Coins"));
        Play("buy");
        Assert.Equal("0", Text("System/Coins"));
        Assert.Equal("54", Text("Canvas/Main/Games/Price0"));
    }

    [Fact]
    public void BoughtCratesDropAfterTheAnimation()
    {
        // After 1.5 s nothing has dropped and Open still refuses; after a further 2 s both crates
        // have dropped as clones of the Crate prefab and Open is enabled.
        Play("box 1", "buy", "buy", "wait 1.5");
        Assert.Empty(Children("Canvas/Main/Games/SpawnPoint"));
        Assert.Contains("Open is disabled", Output(() => Play("open")));
        Play("wait 2");
        Assert.Equal(new[] { "Crate(Clone)", "Crate(Clone)" }, Children("Canvas/Main/Games/SpawnPoint"));
        Assert.True(Game.Find("Canvas/Main/Games/Open").GetComponent<Button>().enabled);
    }

    [Fact]
    public void OpeningSavesEachDropAndResetsTheShop()
    {
        PlayerPrefs.SetInt("XP", 200);
        Play("box 2", "buy", "buy", "buy", "buy", "wait 3", "open");
        Transform[] tapes = Game.Find("Canvas/Main/Games/Panel/Open").transform.Cast<Transform>().ToArray();
        Assert.Equal(4, tapes.Length);
        string[] drops = tapes.Select(tape => tape.Find("Panel").Find("Items1").Find("Name").GetComponent<Text>().text).ToArray();
        foreach (string weapon in Game.Find("Canvas/Main/Games").GetComponent<WarBox>().box[1].itemsNameGroups1.SkipLast(1))
        {
            // Every time a weapon drops, 100 is added to its key.
            Assert.Equal(100 * drops.Count(drop => drop == weapon), PlayerPrefs.GetInt(weapon));
        }
        // Drops whose names are all digits count as XP and are added to the seeded 200; the
        // expected rank comes from the thresholds 1000 and 5000.
        int xp = 200 + drops.Where(drop => drop.All(char.IsDigit)).Sum(int.Parse);
        Assert.Equal(xp.ToString(), Text("Profil/Xp"));
        Assert.Equal("Rank" + (xp <= 1000 ? 2 : xp <= 5000 ? 3 : 4), Sprite("Profil/Rank"));
        Assert.Equal("120", Text("Canvas/Main/Games/Price0"));
        Assert.True(Game.Find("Canvas/Main/Games/Price1").GetComponent<Animator>().enabled);
        Assert.True(Game.Find("Canvas/Main/Games/Buy").GetComponent<Button>().enabled);
        Assert.False(Game.Find("Canvas/Main/Games/Open").GetComponent<Button>().enabled);
        Assert.Empty(Children("Canvas/Main/Games/SpawnPoint"));
        Play("ok");
        Assert.Empty(Children("Canvas/Main/Games/Panel/Open"));
    }

    [Fact]
    public void InventoryShowsStoredPercentagesCappedAt999()
    {
        // 1100 is shown as "999 %", so the shown value is capped; 300 is shown as it is.
        PlayerPrefs.SetInt("AK-47", 1100);
        PlayerPrefs.SetInt("M4A1", 300);
        Play("tab Inventory");
        Assert.Equal("999 %", Text("Canvas/Main/Inventory/AK-47/Percent"));
        Assert.Equal("300 %", Text("Canvas/Main/Inventory/M4A1/Percent"));
        Assert.False(Game.Find("Canvas/Main/Inventory/M4A1/NoDrop").activeSelf);
        Assert.True(Game.Find("Canvas/Main/Inventory/Desert Eagle/NoDrop").activeSelf);
    }

    [Fact]
    public void MiniGameScoresMissesAndCreditsThePrizeOnce()
    {
        Play("name Ann", "tab MiniGames1");
        GameObject crate = Spawned("WarBox(Clone)");
        crate.GetComponent<BoxBttn>().Press();
        crate.GetComponent<BoxBttn>().Press();
        // The reward text reads like "+N"; stripping the plus sign gives the coins expected later
        // on the prize panel.
        int earned = int.Parse(crate.GetComponent<BoxBttn>().reward.text.TrimStart('+'));
        // "wait 0" runs a single frame, enough for the destroyed crate and the new score to show.
        Play("wait 0");
        Assert.Equal("score: 1", Text("MiniGames1/Score"));
        Assert.DoesNotContain("WarBox(Clone)", Children("MiniGames1/Games/PanelSpavnPoint"));
        // A bomb falling, a bomb pressed and a gold crate falling leave the game running; only the
        // regular crate falling afterwards shows GameOver, one frame later.
        Game.Find("MiniGames1/Bottom").SendMessage("OnTriggerEnter2D", Spawned("Bomb(Clone)").GetComponent<Collider2D>());
        Spawned("Bomb(Clone)").GetComponent<BoxBttn>().Press();
        Game.Find("MiniGames1/Bottom").SendMessage("OnTriggerEnter2D", Spawned("WarBoxGold(Clone)").GetComponent<Collider2D>());
        Assert.False(Game.Find("MiniGames1/GameOver").activeSelf);
        Game.Find("MiniGames1/Bottom").SendMessage("OnTriggerEnter2D", Spawned("WarBox(Clone)").GetComponent<Collider2D>());
        Play("wait 0");
        Assert.True(Game.Find("MiniGames1/GameOver").activeSelf);
        Assert.DoesNotContain(Children("MiniGames1/Games/PanelSpavnPoint"), name => name.EndsWith("(Clone)"));
        Assert.Equal("Ann", Text("MiniGames1/GameOver/PanelPrize/Profil"));
        Assert.Equal(earned.ToString(), Text("MiniGames1/GameOver/PanelPrize/Mone"));
        int xp = int.Parse(Text("MiniGames1/GameOver/PanelPrize/Xp"));
        // The XP prize lands between 100 and 199 inclusive.
        Assert.InRange(xp, 100, 199);
        Play("again");
        Assert.False(Game.Find("MiniGames1/GameOver").activeSelf);
        Assert.Equal("score: 0", Text("MiniGames1/Score"));
        Play("menu");
        Assert.False(Game.Find("MiniGames1").activeSelf);
        // After "again" and "menu" the balance is 5000 plus the reward once, so the prize is not
        // credited twice.
        Assert.Equal((5000 + earned).ToString(), Text("System/Coins"));
        Assert.Equal(xp.ToString(), Text("Profil/Xp"));
    }

    [Fact]
    public void LanguageChoiceIsSavedAndReloadsTheScene()
    {
        // Choosing a language saves it and reloads the scene through SceneManager, so the objects
        // checked afterwards are the rebuilt ones.
        Play("lang EN");
        Assert.Equal("EN", PlayerPrefs.GetString("Language"));
        Assert.Equal("Crate shop", Text("Canvas/Main/Title"));
        Assert.Equal("FlagEN", Sprite("Canvas/Main/Settings/Language"));
        Play("lang RU");
        Assert.Equal("Магазин ящиков", Text("Canvas/Main/Title"));
        Assert.Equal("FlagRU", Sprite("Canvas/Main/Settings/Language"));
    }

    [Fact]
    public void TabsShowOnePanel()
    {
        Play("box 1", "tab Inventory");
        // The order is Shop, Games, Inventory and MiniGames1, so only the chosen Inventory stays
        // active.
        Assert.Equal(new[] { false, false, true, false }, new[] { "Canvas/Main/Shop", "Canvas/Main/Games", "Canvas/Main/Inventory", "MiniGames1" }.Select(path => Game.Find(path).activeSelf));
        Play("tab Shop");
        Assert.True(Game.Find("Canvas/Main/Shop").activeSelf);
        Assert.False(Game.Find("Canvas/Main/Inventory").activeSelf);
    }

    [Fact]
    public void EveryFourthOpeningShowsAnInterstitial()
    {
        Advertising advertising = Game.Find("System").GetComponent<Advertising>();
        for (int call = 1; call <= 8; call++)
        {
            // The fourth and the eighth call print the stub's interstitial line; the others print
            // nothing about ads.
            Assert.Equal(call % 4 == 0, Output(advertising.advertisingBox).Contains("Interstitial ad shown: YOUR_AD_UNIT_ID"));
        }
    }

    [Fact]
    public void VkPopupShowsAfter300SecondsAndOpensTheLink()
    {
        Animator popup = Game.Find("Canvas/Main/VK").GetComponent<Animator>();
        // "wait 299" runs 2989 + 1 = 2990 frames, exactly 299 s, and the popup's Animator still
        // has no parameters. Two more seconds set VK to 1, and a further 20 s set it to 2.
        Play("wait 299");
        Assert.Empty(popup.parameters);
        Play("wait 2");
        Assert.Equal(1, popup.parameters["VK"]);
        Play("wait 20");
        Assert.Equal(2, popup.parameters["VK"]);
        Assert.Contains("Open URL: https://vk.com/sample_studio", Output(() => Play("vk")));
        PlayerPrefs.SetInt("VK", 1);
        Game.Load();
        // With the VK key saved, the VK object is destroyed at load, and Find then returns null.
        Assert.Null(Game.Find("Canvas/Main/VK"));
    }

    [Fact]
    public void RankFollowsTheXpThresholds()
    {
        Profil profil = Game.Find("Profil").GetComponent<Profil>();
        // 120 keeps Rank1 and 121 gives Rank2, so a rank is reached only above its threshold; 1000
        // against 1001 and 5001 show the same for the higher ranks.
        foreach ((int xp, string rank) in new[] { (120, "Rank1"), (121, "Rank2"), (1000, "Rank2"), (1001, "Rank3"), (5001, "Rank4") })
        {
            PlayerPrefs.SetInt("XP", xp);
            profil.LoadRang();
            Assert.Equal(rank, Sprite("Profil/Rank"));
        }
    }
}
