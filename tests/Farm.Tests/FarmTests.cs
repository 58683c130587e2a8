/*
 * Drives the example game end to end with xUnit: each test starts or plays the game through Game,
 * advances time with Engine.frame or Engine.run, sends "object method [argument]" strings through
 * Game.command, then checks the scene by finding objects by name and reading their components.
 * Console output is redirected into a per-test StringWriter so tests can assert on what the
 * scripts log. The constructor points PlayerPrefs at a fresh temp file, so saved settings last
 * within one test but not between tests. Parallel runs are disabled because Console.SetOut and
 * GameObject.Find act on process-wide state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the example game, with the scenes its start builds, and reads what the scripts log.
/// </summary>
public class FarmTests
{
    /// <summary>
    /// xUnit builds a new class instance for each test, so every test starts with an empty log.
    /// </summary>
    readonly StringWriter log = new StringWriter();

    public FarmTests()
    {
        // A fresh empty file per test; a test that plays twice, like the music one, shares it
        // between both runs.
        PlayerPrefs.path = Path.GetTempFileName();
        // Everything the scripts write to the console lands in log, which lines() reads back.
        Console.SetOut(log);
    }

    /// <summary>
    /// If Find returns null, GetComponent fails with a null dereference, so call this only for
    /// names that shown() would report.
    /// </summary>
    static T find<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    /// <summary>
    /// A name that Find cannot return counts as not shown, so absent and hidden objects both read
    /// false.
    /// </summary>
    static bool shown(string name)
    {
        return GameObject.Find(name) != null;
    }

    string[] lines()
    {
        // The last element is empty when the log ends with a newline, which is harmless for
        // Contains checks.
        return log.ToString().Split(Environment.NewLine);
    }

    /// <summary>
    /// The names of the plot's views that show.
    /// </summary>
    static string views(LandControl land)
    {
        // This fixed order is the order names appear in the expected strings, such as "yellowLand
        // pipe_fruit waterView".
        GameObject[] all = { land.greenLand, land.yellowLand, land.paiziView, land.pipe_fruit, land.seedView, land.waterView, land.coinView };
        // activeSelf reads only each view's own flag, not its parents'.
        return string.Join(" ", all.Where(view => view.activeSelf).Select(view => view.name));
    }

    static string home(int cloudSecond, int cloudNum)
    {
        // The trailing comma lets this member be placed directly before the other members; passing
        // "" instead leaves home out. For example, home(3, 2) ends with
        // "cloudSecond":3,"cloudNum":2},.
        return "\"home\":{\"coins\":1280,\"cents\":56,\"subClockNum\":2,\"cloudSecond\":" + cloudSecond + ",\"cloudNum\":" + cloudNum + "},";
    }

    /// <summary>
    /// Plays the game with a host state file written here: the home part, a speed-up countdown
    /// of 5 s, plots 1 to 9 with the given statuses (-1 leaves a plot out), each with 40 s of 60
    /// left, and a warehouse tab 1 of three items.
    /// </summary>
    static void playWithHost(string home, params int[] statuses)
    {
        // Index i becomes plot id i + 1 with crop Game.crops[i] and price (i + 1) * 100, so index
        // 4 gives plot 5 priced 500.
        IEnumerable<string> lands = statuses.Select((status, i) => "{\"id\":" + (i + 1) + ",\"name\":\"" + Game.crops[i] + "\",\"status\":" + status + ",\"second\":60,\"countDownSecond\":40,\"unlockPrice\":" + (i + 1) * 100 + "}");
        string file = Path.GetTempFileName();
        // Left-out plots are filtered by index after ids are assigned, so the remaining plots keep
        // their positional ids.
        File.WriteAllText(file, "{" + home + "\"cloudSecond\":5,\"landList\":[" + string.Join(",", lands.Where((land, i) => statuses[i] >= 0)) + "],\"wareHouse\":{\"1\":[{\"id\":1},{\"id\":2},{\"id\":3}]}}");
        // The second argument is left null here; the avatar test passes an image URL in that
        // position.
        Game.play(file, null);
    }

    [Fact]
    public void loadingScreenFillsItsBarAndHandsOverToTheFarm()
    {
        // start, unlike play, begins at the loading screen.
        Game.start(null, null);
        Image bar = find<Image>("loading_index");
        List<float> fills = new List<float>();
        // Twenty frames is a cap so the test fails rather than hangs if Loading never goes away.
        for (int n = 0; n < 20 && shown("Loading"); n++)
        {
            Engine.frame();
            fills.Add(bar.fillAmount);
        }

        // The bar must pass through at least one partial value and end full.
        Assert.Contains(fills, fill => fill > 0 && fill < 1);
        Assert.Equal(1f, fills[fills.Count - 1]);
        Assert.False(shown("Loading"));
        Assert.True(shown("TitleView") && shown("Form_land") && shown("land9") && shown("dialog") && shown("nav"));
    }

    [Fact]
    public void withNoHostThePlotsShowTheSamplePlots()
    {
        // With no host file the game falls back to its sample plots; one second runs before the
        // countdown text is read.
        Game.play(null, null);
        Engine.run(1);

        LandControl cabbage = find<LandControl>("land1");
        Assert.Equal("yellowLand pipe_fruit waterView", views(cabbage));
        Assert.Equal("00:18:29", cabbage.fruit_timeTv.text);
        LandControl corn = find<LandControl>("land5");
        Assert.Equal("greenLand paiziView", views(corn));
        Assert.Equal("解锁玉米", corn.unLock_nameTv.text);
        Assert.Equal("300", corn.unLock_priceTv.text);
    }

    [Fact]
    public void musicSwitchIsKeptAcrossARestart()
    {
        Game.play(null, null);
        Assert.True(shown("musicOpenImg") && !shown("musicCloseImg"));

        // Commands read as object name, method, then an optional argument.
        Game.command("TitleView onClickMusic 1");
        Assert.True(shown("musicCloseImg") && !shown("musicOpenImg"));

        // Playing again reads the same PlayerPrefs file, so the switch stays off.
        Game.play(null, null);
        Assert.True(shown("musicCloseImg") && !shown("musicOpenImg"));
    }

    [Fact]
    public void dialogsTurnTheirPanelAndTheOverlayOnAndOff()
    {
        Game.play(null, null);
        // Each row pairs the suffix of a show/close method with the panel it toggles; for example,
        // "dialog showGetCoin" shows get_coin.
        string[,] dialogs = { { "GetCoin", "get_coin" }, { "GetJiasu", "jiasu" }, { "JieSuoDiKuai", "jiesuodikuai" }, { "CoinNotEnough", "coin_not_enough" }, { "UseSpeedWater", "use_speed_water" } };
        for (int i = 0; i < dialogs.GetLength(0); i++)
        {
            Game.command("dialog show" + dialogs[i, 0]);
            Assert.True(shown("overlay") && shown(dialogs[i, 1]));
            Game.command("dialog close" + dialogs[i, 0]);
            Assert.False(shown("overlay") || shown(dialogs[i, 1]));
        }

        // The warehouse dialog, unlike the others, opens without the overlay.
        Game.command("dialog showHomeWareDialog");
        Assert.True(shown("homeWare") && !shown("overlay"));
        Game.command("dialog closeHomeWareDialog");
        Assert.False(shown("homeWare"));
    }

    [Fact]
    public void avatarShowsTheImageAtTheUrlOrLogsWhyNot()
    {
        string file = Path.GetTempFileName();
        File.WriteAllBytes(file, new byte[] { 137, 80, 78, 71, 13, 10 });
        Game.play(null, new Uri(file).AbsoluteUri);
        Assert.Equal(File.ReadAllBytes(file), find<RawImage>("image").texture.data);

        // A file URL that doesn't exist leaves the texture null and logs the error.
        Game.play(null, new Uri(file + ".missing").AbsoluteUri);
        Assert.Null(find<RawImage>("image").texture);
        Assert.Contains("LoadImage ERROR", log.ToString());
    }

    [Fact]
    public void headerShowsTheHostsHomeInfoAndCountsDown()
    {
        // A cloudSecond of 3 shows as 00:00:03, drops to 00:00:02 after one second, and is hidden
        // once the remaining three seconds have run.
        playWithHost(home(3, 2), 0);
        Assert.Equal("1280", find<Text>("coinNumTv").text);
        Assert.Equal("56", find<Text>("moneyNumTv").text);
        Assert.Equal("2", find<Text>("subClockNumTv").text);
        Assert.Equal(2, find<DialogControl>("dialog").CloudSpeedNum);
        Text countdown = find<Text>("cloudSpeedTimeTv");
        Assert.Equal("00:00:03", countdown.text);
        Engine.run(1);
        Assert.Equal("00:00:02", countdown.text);
        Engine.run(3);
        Assert.False(countdown.gameObject.activeSelf);

        // With no home part, money shows "0元" while coins and clocks show a bare "0".
        playWithHost("", 0);
        Assert.Equal("0元", find<Text>("moneyNumTv").text);
        Assert.Equal("0", find<Text>("coinNumTv").text);
        Assert.Equal("0", find<Text>("subClockNumTv").text);
    }

    [Fact]
    public void plotsShowTheirOwnEntrysStatus()
    {
        // Statuses 0 to 4 go to plots 1 to 5.
        playWithHost(home(0, 0), 0, 1, 2, 3, 4);
        LandControl[] lands = Enumerable.Range(1, 5).Select(id => find<LandControl>("land" + id)).ToArray();
        Engine.run(1);

        Assert.Equal("greenLand", views(lands[0]));
        Assert.Equal("yellowLand seedView", views(lands[1]));
        Assert.Equal("FAN_QIE", lands[1].seedView.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("yellowLand pipe_fruit waterView", views(lands[2]));
        Assert.Equal("LAND_NAN_GUA", lands[2].pipe_fruit.GetComponent<SpriteRenderer>().sprite.name);
        // The 40 s countdown reads 39 after the single second run above.
        Assert.Equal("00:00:39", lands[2].fruit_timeTv.text);
        Assert.Equal("yellowLand pipe_fruit coinView", views(lands[3]));
        Assert.Equal("LAND_LUO_BO", lands[3].pipe_fruit.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("greenLand paiziView", views(lands[4]));
        Assert.Equal("解锁玉米", lands[4].unLock_nameTv.text);
        Assert.Equal("500", lands[4].unLock_priceTv.text);
    }

    [Fact]
    public void cloudSpeedUpUsesOneAndRestartsTheCountdown()
    {
        playWithHost(home(3, 1), 0);
        // While the countdown runs, the dialog stays shut.
        Game.command("dialog showCloudSpeedDialog");
        Assert.False(shown("cloud_speed"));
        Engine.run(4);
        Game.command("dialog showCloudSpeedDialog");
        Assert.True(shown("overlay") && shown("cloud_speed"));

        // Using the only speed-up leaves zero and restarts the countdown at the host's 5 s.
        Game.command("Form_land onClickCloudSpeed");
        Assert.Equal(0, find<DialogControl>("dialog").CloudSpeedNum);
        Assert.False(shown("overlay") || shown("cloud_speed"));
        Assert.Equal("00:00:05", find<Text>("cloudSpeedTimeTv").text);
        // The animation clone is parented under the button and is gone two seconds later.
        Assert.Equal("cloudSpeedImgBtn", GameObject.Find("cloudSpeedAnim(Clone)").transform.parent.gameObject.name);
        Engine.run(2);
        Assert.False(shown("cloudSpeedAnim(Clone)"));

        // After the countdown ends, zero speed-ups still keep the dialog shut.
        Engine.run(6);
        Game.command("dialog showCloudSpeedDialog");
        Assert.False(shown("cloud_speed"));
        // A count that the host no longer has: the host's failure closes the dialog.
        find<DialogControl>("dialog").CloudSpeedNum = 1;
        Game.command("dialog showCloudSpeedDialog");
        Game.command("Form_land onClickCloudSpeed");
        Assert.False(shown("cloud_speed"));
        Assert.Contains("Farm Errorno cloud speed-up left today", lines());
    }

    [Fact]
    public void warehouseSelectedTabAsksTheHostForItsList()
    {
        playWithHost(home(0, 0), 0);
        Game.command("dialog showHomeWareDialog");
        Engine.frame();
        // After one frame, exactly one line reads "tab1" and tab 3 also logs.
        Assert.Single(lines(), "tab1");
        Assert.Contains("tab3", lines());

        // Selecting tab 2 logs no "tab2" line.
        Game.command("tab2 setContentList 2");
        Assert.DoesNotContain("tab2", lines());
        // An unknown tab number makes the host log an error naming it.
        Game.command("tab1 setContentList 9");
        Assert.Contains("tabno warehouse tab 9", lines());
    }

    [Fact]
    public void navigationButtonsOpenTheHostsPages()
    {
        playWithHost(home(0, 0), 0);
        foreach (string click in new[] { "onClickWithDraw", "onClickRanklist", "onClickEveryDayWelfare", "onClickClockInMakeMoney" })
        {
            Game.command("nav " + click);
        }
        // The host lines appear in the same order as the clicks.
        Assert.Equal(new[] { "host: withdraw page", "host: rank list page", "host: daily welfare page", "host: clock-in page" }, lines().Where(line => line.StartsWith("host:")));
    }

    [Fact]
    public void unlockingMovesThePlotOnAndReloadsTheList()
    {
        playWithHost(home(0, 0), 0, 1, 2, 3, 4);
        // Plot 5 starts locked with status 4; after unlocking and one frame it shows the seed
        // view.
        Game.command("land5 onClickLandType 1");
        Engine.frame();
        Assert.Equal("yellowLand seedView", views(find<LandControl>("land5")));

        // Plot 6 has no host entry, so the move fails and the error is logged.
        Game.command("land6 onClickLandType 1");
        Assert.Contains("Farm Errorplot 0 can't move on from status -1", lines());
    }

    [Fact]
    public void speedUpWaterHalvesAGrowingPlotsCountdown()
    {
        playWithHost(home(0, 0), 0, 2);
        LandControl land = find<LandControl>("land2");
        // The water animation is placed under the plot's acceleratedWaterParentObj.
        Game.command("land2 onClickLandType 4");
        Assert.Equal(land.acceleratedWaterParentObj, GameObject.Find("acceleratedWaterObj(Clone)").transform.parent.gameObject);
        Engine.frame();
        Engine.run(1);
        // Halving 40 s gives 20, and one more second leaves 19.
        Assert.Equal("00:00:19", land.fruit_timeTv.text);
        // Another 0.3 s is enough for the water animation to be gone.
        Engine.run(0.3f);
        Assert.False(shown("acceleratedWaterObj(Clone)"));

        // Plot 1 has status 0, so it is not growing and speed-up water is refused.
        Game.command("land1 onClickLandType 4");
        Assert.Contains("Farm Errorplot 1 is not growing", lines());
    }
}
