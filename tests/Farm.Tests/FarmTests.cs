using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the example game, with the scenes its start builds, and reads what the scripts log.
/// </summary>
public class FarmTests
{
    readonly StringWriter log = new StringWriter();

    public FarmTests()
    {
        PlayerPrefs.path = Path.GetTempFileName();
        Console.SetOut(log);
    }

    static T find<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    static bool shown(string name)
    {
        return GameObject.Find(name) != null;
    }

    [Fact]
    public void loadingScreenFillsItsBarAndHandsOverToTheFarm()
    {
        Game.start(null, null);
        Image bar = find<Image>("loading_index");
        List<float> fills = new List<float>();
        for (int n = 0; n < 20 && shown("Loading"); n++)
        {
            Engine.frame();
            fills.Add(bar.fillAmount);
        }

        Assert.Contains(fills, fill => fill > 0 && fill < 1);
        Assert.Equal(1f, fills[fills.Count - 1]);
        Assert.False(shown("Loading"));
        Assert.True(shown("TitleView") && shown("Form_land") && shown("land9") && shown("dialog") && shown("nav"));
    }

    [Fact]
    public void withNoHostThePlotsShowTheSamplePlots()
    {
        Game.play(null, null);
        Engine.run(1);

        LandControl cabbage = find<LandControl>("land1");
        Assert.True(cabbage.yellowLand.activeSelf && cabbage.waterView.activeSelf && !cabbage.paiziView.activeSelf);
        Assert.Equal("00:18:29", cabbage.fruit_timeTv.text);
        LandControl corn = find<LandControl>("land5");
        Assert.True(corn.paiziView.activeSelf && corn.greenLand.activeSelf && !corn.yellowLand.activeSelf);
        Assert.Equal("解锁玉米", corn.unLock_nameTv.text);
        Assert.Equal("300", corn.unLock_priceTv.text);
    }

    [Fact]
    public void musicSwitchIsKeptAcrossARestart()
    {
        Game.play(null, null);
        Assert.True(shown("musicOpenImg") && !shown("musicCloseImg"));

        Game.command("TitleView onClickMusic 1");
        Assert.True(shown("musicCloseImg") && !shown("musicOpenImg"));

        Game.play(null, null);
        Assert.True(shown("musicCloseImg") && !shown("musicOpenImg"));
    }

    [Fact]
    public void dialogsTurnTheirPanelAndTheOverlayOnAndOff()
    {
        Game.play(null, null);
        string[,] dialogs = { { "GetCoin", "get_coin" }, { "GetJiasu", "jiasu" }, { "JieSuoDiKuai", "jiesuodikuai" }, { "CoinNotEnough", "coin_not_enough" }, { "UseSpeedWater", "use_speed_water" } };
        for (int i = 0; i < dialogs.GetLength(0); i++)
        {
            Game.command("dialog show" + dialogs[i, 0]);
            Assert.True(shown("overlay") && shown(dialogs[i, 1]));
            Game.command("dialog close" + dialogs[i, 0]);
            Assert.False(shown("overlay") || shown(dialogs[i, 1]));
        }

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

        Game.play(null, new Uri(file + ".missing").AbsoluteUri);
        Assert.Null(find<RawImage>("image").texture);
        Assert.Contains("LoadImage ERROR", log.ToString());
    }
}
