/*
 * Drives the game end to end through Play and Host, one job per test. A test usually gives a fresh
 * PlayerPrefs file with Play.NewPrefs, which also reseeds Random, before Play.Launch, because
 * Launch starts the game on that file. It then acts with clicks, taps and swipes, lets time pass
 * with Host.Wait, and checks the scene by finding active objects by path, reading labels and
 * sprites, and reading stored prefs. Tests run one at a time, as the assembly attribute in Play.cs
 * requires, since the engine, PlayerPrefs and Random state are static.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job, each run from its start.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Launching with a 0.5 s wait, short of the 1.2 s default, catches the loading screen before
    /// the start button appears; 0.7 s more brings the total to 1.2 s and the menu. The entry
    /// "gold=i:250" is written as "gold TAB i:250", which GetInt reads as 250.
    /// </summary>
    [Fact]
    public void StartShowsLoadingThenTheMenuWithTheStoredGold()
    {
        Play.NewPrefs("gold=i:250");
        Play.Launch(0.5f);
        Assert.True(Shown("Canvas/loading/person1"));
        Assert.False(Shown("Canvas/start"));
        Host.Wait(0.7f);
        Assert.True(Shown("Canvas/start"));
        Assert.True(Shown("Canvas/menu"));
        Assert.Equal("250", Play.Label("Canvas/upUI/gold"));
        Assert.True(Shown("Canvas/upUI/settings"));
        Assert.True(Shown("Canvas/loading/person1"));
    }

    /// <summary>
    /// With no tutorial1 key the run opens in the tutorial, which deals up, middle and down in that
    /// order. Each bar is caught at 0.9 of its clip, its hint must show before the gesture and be
    /// gone after it. A single catch afterwards pays 9 gold, the rate the other tests also rely on.
    /// </summary>
    [Fact]
    public void FirstPlayTeachesBarsZeroOneTwoThenPlays()
    {
        Play.NewPrefs();
        Play.Launch();
        Play.StartRun();
        Assert.Equal(GameLogic.GameStates.Tutorial, GameLogic.Instance.State);
        string[] bars = { "up", "middle", "down" };
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal(bars[i], Play.Soap(0.9f));
            Host.Wait(0.1f);
            Assert.True(Shown("Canvas/tutorial/hint" + i));
            Play.Gesture(bars[i]);
            Host.Wait(0.1f);
            Assert.False(Shown("Canvas/tutorial/hint" + i));
        }
        Host.Wait(1f);
        Assert.Equal(GameLogic.GameStates.Game, GameLogic.Instance.State);
        Play.Catch();
        Assert.Equal("9", Play.Label("Canvas/upUI/gold"));
    }

    /// <summary>
    /// With tutorial1 already stored and background2 as the current background, the tutorial deals
    /// the bomb, teaches a left-to-right swipe (x 200 to 800 at y 1000), and stores tutorial2 once
    /// done.
    /// </summary>
    [Fact]
    public void FirstPlayOnBackground2TeachesTheBomb()
    {
        Play.NewPrefs("tutorial1=i:1", "currentBg=s:background2", "background2=i:0");
        Play.Launch();
        Play.StartRun();
        Assert.Equal("bomb", Play.Soap(0.9f));
        Host.Wait(0.1f);
        Assert.True(Shown("Canvas/tutorial/hint3"));
        Assert.Contains("animation=handslideright", Host.Show("Canvas/tutorial/hand"));
        Play.Gesture("bomb");
        Host.Wait(1f);
        Assert.Equal(GameLogic.GameStates.Game, GameLogic.Instance.State);
        Assert.True(PlayerPrefs.HasKey("tutorial2"));
    }

    /// <summary>
    /// Five catches: 5 points, the first score digit shows number5, gold is 5 × 9 = 45, and the
    /// background has moved 5 × 1.08 = 5.4 units left (checked to 2 decimals). Splitting
    /// Host.Show's text on a name and subtracting one counts that name's occurrences: 8 person1 and
    /// 4 background1 copies under "background".
    /// </summary>
    [Fact]
    public void ARunScoresPaysScrollsAndSpawns()
    {
        Play.NewPrefs("tutorial1=i:1");
        Play.Launch();
        Play.StartRun();
        for (int i = 0; i < 5; i++)
        {
            Play.Catch();
        }
        Host.Wait(0.5f);
        Assert.Equal(GameLogic.GameStates.Game, GameLogic.Instance.State);
        Assert.Equal(5, GameLogic.Instance.GetTotalPoint);
        Assert.Equal("number5", Play.Get<Image>("Canvas/upUI/point/digit0").sprite.name);
        Assert.Equal("45", Play.Label("Canvas/upUI/gold"));
        Assert.Equal(-5 * 1.08f, GameLogic.Instance.backGround.position.x, 2);
        string room = Host.Show("background");
        Assert.Equal(8, room.Split("/person1(Clone)").Length - 1);
        Assert.Equal(4, room.Split("/background1(Clone)").Length - 1);
    }

    /// <summary>
    /// Two catches then a miss: the catcher plays its late clip, and the end panel shows score 2
    /// and gold 2 × 9 = 18. After a second the panel rests at the world origin. Going back and
    /// starting again must score from 1, not continue from 2.
    /// </summary>
    [Fact]
    public void ALateCatchEndsTheRunWithScoreCoinsRankAndAchievements()
    {
        Play.NewPrefs("tutorial1=i:1");
        Play.Launch();
        Play.StartRun();
        Play.Catch();
        Play.Catch();
        Play.Miss();
        Assert.Contains(Play.Catcher.transform.position + " sprite=person1 anim=late@", Host.Show("background/person1(Clone)"));
        Assert.Equal("得分：2", Play.Label("Canvas/endPanel/point"));
        Assert.Equal("金币：18", Play.Label("Canvas/endPanel/gold"));
        Assert.Equal(1, PlayerPrefs.GetInt("playgametimes"));
        Assert.Equal(2, PlayerPrefs.GetInt("PointTop5"));
        Host.Wait(1f);
        Assert.Equal(Vector3.zero, GameObject.Find("Canvas/endPanel").transform.position);
        Play.Cmd("click Canvas/endPanel/back");
        Assert.False(Shown("Canvas/endPanel"));
        Assert.True(Shown("Canvas/start"));
        Assert.True(Shown("Canvas/upUI/settings"));
        Play.StartRun();
        Play.Catch();
        Assert.Equal(1, GameLogic.Instance.GetTotalPoint);
    }

    /// <summary>
    /// Reseeding with 7 after NewPrefs (which seeds 1) and before Launch fixes a draw order in
    /// which gift1 comes within 80 catches; the swipe-up catch must switch on at least one of the
    /// slow, auto or double effects.
    /// </summary>
    [Fact]
    public void AGiftSoapCaughtBySwipingUpGivesTheCharactersGiftAndAnEffect()
    {
        Play.NewPrefs("tutorial1=i:1");
        UnityEngine.Random.InitState(7);
        Play.Launch();
        Play.StartRun();
        string soap = "";
        for (int i = 0; i < 80 && !soap.StartsWith("gift"); i++)
        {
            soap = Play.Catch();
        }
        Assert.Equal("gift1", soap);
        GiftManager gifts = GameLogic.Instance.giftManager;
        Assert.True(gifts.isSlow + gifts.isAuto + gifts.isDouble > 0);
        Assert.True(Shown("Canvas/lastRound"));
        Assert.Equal(GameLogic.GameStates.Game, GameLogic.Instance.State);
    }

    /// <summary>
    /// Gold 600 and a 500 price leave 100. Declining leaves the gold at 600, and the entry toggles
    /// between its short and extend views. Relaunching on the same prefs file, which is rewritten
    /// on every change, shows the bought character under owned and not in the shop.
    /// </summary>
    [Fact]
    public void TheShopSellsForItsPriceAndTheItemStaysOwned()
    {
        Play.NewPrefs("gold=i:600");
        Play.Launch();
        Play.Cmd("click Canvas/menu/shopTab");
        string entry = "Canvas/menu/shop/persons/person4(Clone)";
        Play.Cmd("click " + entry + "/short");
        Assert.True(Shown(entry + "/extend"));
        Play.Cmd("click " + entry + "/extend/buy");
        Play.Cmd("click Canvas/menu/shop/confirm/no");
        Assert.Equal("600", Play.Label("Canvas/upUI/gold"));
        Play.Cmd("click " + entry + "/extend");
        Play.Cmd("click " + entry + "/short/buy");
        Play.Cmd("click Canvas/menu/shop/confirm/yes");
        Assert.Equal("100", Play.Label("Canvas/upUI/gold"));
        Assert.Equal("购买成功！", Play.Label("Canvas/menu/shop/notice/box/Text"));
        Play.Cmd("click Canvas/menu/shop/notice/box/ok");
        Assert.Null(GameObject.Find(entry));
        Assert.Equal(1, PlayerPrefs.GetInt("collectpersons"));
        Play.Launch();
        Play.Cmd("click Canvas/menu/shopTab");
        Assert.Null(GameObject.Find(entry));
        Play.Cmd("click Canvas/menu/ownedTab");
        Assert.True(Shown("Canvas/menu/owned/persons/person4(Clone)"));
    }

    /// <summary>
    /// The chosen character and background are shown at once and survive a relaunch on the same
    /// prefs file.
    /// </summary>
    [Fact]
    public void TheOwnedListChoosesTheCharacterAndBackground()
    {
        Play.NewPrefs("background2=i:0");
        Play.Launch();
        Play.Cmd("click Canvas/menu/ownedTab");
        Play.Cmd("click Canvas/menu/owned/persons/person2(Clone)");
        Play.Cmd("click Canvas/menu/owned/backgrounds/background2(Clone)");
        Assert.True(Shown("background/person2(Clone)"));
        Assert.True(Shown("background/background2(Clone)"));
        Play.Launch();
        Assert.True(Shown("Canvas/start"));
        Assert.Equal("person2", GameLogic.Instance.userInfo.GetCurrentPerson);
        Assert.True(Shown("background/background2(Clone)"));
    }

    /// <summary>
    /// Three missed runs make playgametimes 3, which lights the hint until the achievements tab
    /// opens. With no stored gold the start is 0, so claiming leaves exactly the 100 reward. A
    /// claimed achievement stays hidden after relaunch, while a run of one catch makes
    /// oncepasscount claimable.
    /// </summary>
    [Fact]
    public void AnAchievementIsClaimedOnceForItsReward()
    {
        Play.NewPrefs("tutorial1=i:1");
        Play.Launch();
        for (int run = 0; run < 3; run++)
        {
            Play.StartRun();
            Play.Miss();
            Host.Wait(1f);
            Play.Cmd("click Canvas/endPanel/back");
        }
        Assert.True(Shown("Canvas/hint"));
        Play.Cmd("click Canvas/menu/achievementsTab");
        Assert.False(Shown("Canvas/hint"));
        string panel = "Canvas/menu/achievements/list/playgametimes";
        Assert.Equal("(3/3)", Play.Label(panel + "/record"));
        Play.Cmd("click " + panel + "/claim");
        Play.Cmd("click Canvas/menu/achievements/notice/box/ok");
        Assert.Equal("100", Play.Label("Canvas/upUI/gold"));
        Assert.False(Shown(panel));
        Play.StartRun();
        Play.Catch();
        Play.Miss();
        Assert.Equal(1, PlayerPrefs.GetInt("oncepasscount"));
        Play.Launch();
        Play.Cmd("click Canvas/menu/achievementsTab");
        Assert.False(Shown(panel));
        Assert.True(Shown("Canvas/menu/achievements/list/oncepasscount"));
    }

    /// <summary>
    /// After one run of 1 point the new score lands in the last rank row (point4 1, gold4 9) and
    /// the row above still holds 0.
    /// </summary>
    [Fact]
    public void TheRankShowsTheTopFivePointsAndGold()
    {
        Play.NewPrefs("tutorial1=i:1");
        Play.Launch();
        Play.StartRun();
        Play.Catch();
        Play.Miss();
        Play.Launch();
        Play.Cmd("click Canvas/menu/rankTab");
        Assert.Equal("1", Play.Label("Canvas/menu/rank/point4"));
        Assert.Equal("9", Play.Label("Canvas/menu/rank/gold4"));
        Assert.Equal("0", Play.Label("Canvas/menu/rank/point3"));
    }

    /// <summary>
    /// Opening a tab hides the other pages and swaps the tab sprites between their open and closed
    /// names.
    /// </summary>
    [Fact]
    public void TabsShowOnePageAtATime()
    {
        Play.NewPrefs();
        Play.Launch();
        Play.Cmd("click Canvas/menu/shopTab");
        Assert.True(Shown("Canvas/menu/shop"));
        Assert.False(Shown("Canvas/menu/home"));
        Assert.Equal("shopTabOpen", Play.Get<Image>("Canvas/menu/shopTab").sprite.name);
        Assert.Equal("homeTabClosed", Play.Get<Image>("Canvas/menu/homeTab").sprite.name);
        Play.Cmd("click Canvas/menu/rankTab");
        Assert.False(Shown("Canvas/menu/shop"));
        Assert.True(Shown("Canvas/menu/rank"));
    }

    /// <summary>
    /// Music and sound switch separate sources: music muting leaves the throw sound at 1, and
    /// turning music on again gives the starting source 0.5.
    /// </summary>
    [Fact]
    public void MusicAndSoundSwitchOffAndOn()
    {
        Play.NewPrefs();
        Play.Launch();
        AudioManager audio = GameLogic.Instance.audioManager;
        Play.Cmd("click Canvas/upUI/settings/music");
        Assert.Equal(0f, audio.BathRoomAudioSource.volume);
        Assert.Equal(1f, audio.ThrowAudioSource.volume);
        Play.Cmd("click Canvas/upUI/settings/sound");
        Assert.Equal(0f, audio.ThrowAudioSource.volume);
        Play.Cmd("click Canvas/upUI/settings/music");
        Assert.Equal(0.5f, audio.StartingAudioSource.volume);
    }

    /// <summary>
    /// While paused, the bar's clip time must not move over 3 s; after the second press a catch
    /// still scores 1.
    /// </summary>
    [Fact]
    public void PauseStopsTheGameUntilPressedAgain()
    {
        Play.NewPrefs("tutorial1=i:1");
        Play.Launch();
        Play.StartRun();
        Play.Soap(0.3f);
        Play.Cmd("click Canvas/upUI/pause");
        float before = GameLogic.Instance.GetSoapUsed.getAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime;
        Host.Wait(3f);
        Assert.Equal(before, GameLogic.Instance.GetSoapUsed.getAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime);
        Play.Cmd("click Canvas/upUI/pause");
        Play.Catch();
        Assert.Equal(1, GameLogic.Instance.GetTotalPoint);
    }

    [Fact]
    public void TheScoreServerAnswersTheGetAtStartAndTestPost()
    {
        // Binding port 0 makes the system pick a free port, which is read and released for the
        // score server; the 300 ms sleep gives the server thread time to start listening.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        new Thread(() => ScoreServer.Main(new[] { port.ToString() })) { IsBackground = true }.Start();
        Thread.Sleep(300);
        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        // Console output is captured to see the server's replies, and restored in finally so a
        // failure cannot leave it redirected.
        Console.SetOut(log);
        string[] replies = { "received totalPoint=2", "received totalPoint=7, totalPoint1=222" };
        try
        {
            Play.NewPrefs();
            Play.Launch(0.1f, "http://127.0.0.1:" + port);
            Play.Cmd("call HttpManager TestPost 7");
            // Polls up to 100 times, each with a 50 ms sleep and 0.1 s of game time, until both
            // replies appear.
            for (int i = 0; i < 100 && !Array.TrueForAll(replies, Logged(log)); i++)
            {
                Thread.Sleep(50);
                Host.Wait(0.1f);
            }
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.All(replies, reply => Assert.True(Logged(log)(reply), reply));
    }

    /// <summary>
    /// Matches whole lines only, after dropping carriage returns, so output with either line ending
    /// is compared the same way.
    /// </summary>
    static Predicate<string> Logged(StringWriter log)
    {
        return line => Array.IndexOf(log.ToString().Replace("\r", "").Split('\n'), line) >= 0;
    }

    /// <summary>
    /// Runs the tween scenes without NewPrefs or Launch; the positions, the y scale of 0.2 and the
    /// 135° y rotation are checked after one and two seconds.
    /// </summary>
    [Fact]
    public void BasicsAndSequencesMoveTheirCubes()
    {
        Host.StartTweens();
        Host.Wait(1f);
        Assert.Equal(new Vector3(-5f, 2f, 0f), GameObject.Find("cubeA").transform.position);
        Assert.Equal(new Vector3(-2f, 2f, 0f), GameObject.Find("cubeB").transform.position);
        Host.Wait(1f);
        Assert.Equal(new Vector3(-3f, 0f, 0f), GameObject.Find("cubeA").transform.position);
        Transform cube = GameObject.Find("cubeC").transform;
        Assert.Equal(new Vector3(7f, 2f, 0f), cube.position);
        Assert.Equal(0.2f, cube.localScale.y, 3);
        Assert.Equal(135f, cube.rotation.eulerAngles.y, 2);
    }

    /// <summary>
    /// True only when the path resolves from a root object and that object and all its ancestors
    /// are active, since GameObject.Find checks activeInHierarchy.
    /// </summary>
    static bool Shown(string path)
    {
        return Play.Shown(path);
    }
}
