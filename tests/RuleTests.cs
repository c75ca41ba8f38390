/*
 * Tests the game's rules through the Play and Host helpers and the GameLogic.Instance singleton
 * that they all share. Each test sets player prefs, launches, and may start a run before it taps,
 * swipes, clicks or calls a manager. It then checks catcher state, game state, labels, sprites,
 * animator speeds or PlayerPrefs. The order must hold: NewPrefs comes before Launch, and Launch
 * comes before StartRun. NewRun and Gift are the shared setups for tests that need a run in
 * progress.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rules that the jobs rest on.
/// </summary>
public class RuleTests
{
    /// <summary>
    /// Seeds a tutorial1 key before launch, unlike TheTutorialHoldsTheBarUntilTheRightCatch, which
    /// launches with empty prefs and sees the tutorial hint. The last wait advances the run by one
    /// frame at 60 fps.
    /// </summary>
    static void NewRun()
    {
        Play.NewPrefs("tutorial1=i:1");
        Play.Launch();
        Play.StartRun();
        Host.Wait(1f / 60f);
    }

    [Fact]
    public void TapsPickABandAndSwipesPickTheBombOrTheGift()
    {
        NewRun();
        // Bands pair by index with expected states: Up gives 0, Middle 1, Down 2, and y 300,
        // outside the bands, gives -1.
        float[] bands = { Play.Up, Play.Middle, Play.Down, 300f };
        int[] states = { 0, 1, 2, -1 };
        for (int i = 0; i < bands.Length; i++)
        {
            Play.Cmd("tap 540 " + bands[i]);
            Assert.Equal(states[i], Play.Catcher.GetPersonState);
        }
        Host.Wait(0.3f);
        // A left-to-right swipe gives state 3, and a top-to-bottom swipe gives state 4.
        Play.Cmd("swipe 200 1000 800 1000");
        Assert.Equal(3, Play.Catcher.GetPersonState);
        Play.Cmd("swipe 540 700 540 1400");
        Assert.Equal(4, Play.Catcher.GetPersonState);
        // A tap after the state-4 swipe must leave the state at 4.
        Play.Cmd("tap 540 1800");
        Assert.Equal(4, Play.Catcher.GetPersonState);
    }

    [Fact]
    public void ACatchBeforeTheWindowIsEarlyAWrongOneAnErrorNoneLate()
    {
        // Both arrays share the loop index: 0 is early, 1 is error and 2 is late.
        string[] fails = { "early", "error", "late" };
        string[] bubbles = { "bubbleEarly", "bubbleError", "bubbleLate" };
        for (int i = 0; i < 3; i++)
        {
            NewRun();
            // The returned band name picks the gesture used by cases 0 and 1.
            string soap = Play.Soap(0.5f);
            if (i == 0)
            {
                // Case 0 calls Play.Soap with 0.52 for a down soap and 0.62 otherwise, then makes
                // the matching gesture. That catch is expected to count as early.
                Play.Soap(soap == "down" ? 0.52f : 0.62f);
                Play.Gesture(soap);
            }
            else if (i == 1)
            {
                // Case 1 gestures the wrong band: up becomes down, and anything else becomes up.
                // Case 2 makes no gesture, so the one-second wait ends in late.
                Play.Soap();
                Play.Gesture(soap == "up" ? "down" : "up");
            }
            Host.Wait(1f);
            // Every failure kind must end the game, play its anim on the background, show its own
            // bubble and disable pause.
            Assert.Equal(GameLogic.GameStates.End, GameLogic.Instance.State);
            Assert.Contains("anim=" + fails[i] + "@", Host.Show("background"));
            Assert.Equal(bubbles[i], Play.Get<SpriteRenderer>("bubble").sprite.name);
            Assert.False(Play.Get<Button>("Canvas/upUI/pause").interactable);
        }
    }

    [Fact]
    public void BarsStartWithTopAndBottomAndBombsComeOnlyOnBackground2()
    {
        Play.NewPrefs();
        Play.Launch();
        SoapManager soaps = GameLogic.Instance.soapManager;
        bool[] seen = new bool[4];
        for (int i = 0; i < 300; i++)
        {
            // Across 300 draws, GetSoapID(4) returns only 0 or 2, while GetSoapID(20) reaches 0, 1
            // and 2 but never 3.
            Assert.Contains(soaps.GetSoapID(4), new[] { 0, 2 });
            seen[soaps.GetSoapID(20)] = true;
        }
        Assert.Equal(new[] { true, true, true, false }, seen);

        GameLogic.Instance.userInfo.CurrentBgUpdate("background2");
        int throws = 0;
        // The loop condition itself draws, so throws counts the draws before the first 3, with at
        // most 20 allowed.
        while (soaps.GetSoapID(20) != 3)
        {
            throws++;
        }
        Assert.True(throws <= 20);
    }

    [Fact]
    public void TheTutorialHoldsTheBarUntilTheRightCatch()
    {
        Play.NewPrefs();
        Play.Launch();
        Play.StartRun();
        Play.Soap(0.9f);
        Host.Wait(0.2f);
        Animator bar = GameObject.Find("soaps/up").GetComponent<Animator>();
        // The bar animator is frozen at speed 0 while the tutorial waits. A wrong Middle tap keeps
        // it frozen with hint0 shown.
        Assert.Equal(0f, bar.speed);
        Play.Cmd("tap 540 " + Play.Middle);
        Host.Wait(0.5f);
        Assert.Equal(0f, bar.speed);
        Assert.True(Play.Shown("Canvas/tutorial/hint0"));
        Play.Cmd("tap 540 " + Play.Up);
        Host.Wait(0.1f);
        // The right Up tap resumes speed 1 and hides the hint.
        Assert.Equal(1f, bar.speed);
        Assert.False(Play.Shown("Canvas/tutorial/hint0"));
    }

    [Fact]
    public void TheRankKeepsTheFiveHighestInAscendingOrder()
    {
        Play.NewPrefs();
        Play.Launch();
        // Eight scores, each with gold of ten times its value. The five highest are 4, 5, 7, 8 and
        // 9, listed ascending.
        foreach (int value in new[] { 5, 3, 9, 1, 7, 4, 8, 2 })
        {
            GameLogic.Instance.rankControl.RankUpdate(value, value * 10);
        }
        Play.Cmd("click Canvas/menu/rankTab");
        int[] top = { 4, 5, 7, 8, 9 };
        for (int i = 0; i < 5; i++)
        {
            Assert.Equal(top[i].ToString(), Play.Label("Canvas/menu/rank/point" + i));
            Assert.Equal((top[i] * 10).ToString(), Play.Label("Canvas/menu/rank/gold" + i));
        }
    }

    [Fact]
    public void PointDigitsFlipOnlyWhenTheirPlaceChanges()
    {
        Play.NewPrefs();
        Play.Launch();
        PointControl point = GameLogic.Instance.uiManager.upUI.point;
        for (int p = 1; p <= 10; p++)
        {
            point.UpdatePoints(p);
        }
        // After points 1 to 10, place 0 shows 0 and place 1 shows 1, while rotateDigits[0] still
        // shows 9.
        Assert.Equal("number0", point.pointDigits[0].sprite.name);
        Assert.Equal("number9", point.rotateDigits[0].sprite.name);
        Assert.Equal("number1", point.pointDigits[1].sprite.name);
        // At 11, place 0 changes to 1 and place 2 shows 0. After 0.6 s its rotating digit stands
        // at 90 degrees on x, checked to 2 decimals.
        point.UpdatePoints(11);
        Assert.Equal("number1", point.pointDigits[0].sprite.name);
        Assert.Equal("number1", point.pointDigits[1].sprite.name);
        Assert.Equal("number0", point.pointDigits[2].sprite.name);
        Host.Wait(0.6f);
        Assert.Equal(90f, point.rotateDigits[0].transform.eulerAngles.x, 2);
    }

    [Fact]
    public void CountsAndBestValuesSucceedOnTheTarget()
    {
        Play.NewPrefs();
        Play.Launch();
        AchiManager achi = GameLogic.Instance.achiManager;
        // Four plays store only 3, and the hint appears.
        for (int i = 0; i < 4; i++)
        {
            achi.UpdateAchi("playgametimes");
        }
        Assert.Equal(3, PlayerPrefs.GetInt("playgametimes"));
        Assert.True(Play.Shown("Canvas/hint"));
        // A best value keeps the higher of 20 and 15.
        achi.UpdateAchi("oncepasscount", 20);
        achi.UpdateAchi("oncepasscount", 15);
        Assert.Equal(20, PlayerPrefs.GetInt("oncepasscount"));
        Play.Cmd("click Canvas/menu/achievementsTab");
        Assert.False(Play.Get<Button>("Canvas/menu/achievements/list/collectpersons/claim").interactable);
        Assert.True(Play.Get<Button>("Canvas/menu/achievements/list/oncepasscount/claim").interactable);
        Assert.True(Play.Get<AchiPanelClass>("Canvas/menu/achievements/list/oncepasscount").isSuccess);
    }

    /// <summary>
    /// Starts a run, then sets IsGift before GetGift. Id 0 is slow, 1 is auto and 2 is double in
    /// the tests below.
    /// </summary>
    static GiftManager Gift(int giftID)
    {
        NewRun();
        GiftManager gifts = GameLogic.Instance.giftManager;
        gifts.IsGift = true;
        gifts.GetGift(giftID);
        return gifts;
    }

    [Fact]
    public void ADoubleGiftPaysTwiceForFiveCatches()
    {
        GiftManager gifts = Gift(2);
        // One catch under double gold shows 18 and leaves isDouble and the lastRound label at 4.
        Play.Catch();
        Assert.Equal("18", Play.Label("Canvas/upUI/gold"));
        Assert.Equal(4, gifts.isDouble);
        Assert.Equal("4", Play.Label("Canvas/lastRound"));
    }

    [Fact]
    public void AnAutoGiftCatchesByItselfAndIgnoresTaps()
    {
        GiftManager gifts = Gift(1);
        Play.Soap(0.7f);
        // During auto, a tap outside the bands leaves state -1. The soap is still caught within a
        // second, giving total 1 and isAuto 4.
        Play.Cmd("tap 540 300");
        Assert.Equal(-1, Play.Catcher.GetPersonState);
        Host.Wait(1f);
        Assert.Equal(1, GameLogic.Instance.GetTotalPoint);
        Assert.Equal(4, gifts.isAuto);
    }

    [Fact]
    public void ASlowGiftSlowsForSixRoundsThenGivesTheSpeedBack()
    {
        GiftManager gifts = Gift(0);
        // Right after the slow gift, isSlow is 5 and both the bar and catch animators run at 0.8.
        // Five catches bring isSlow to 0.
        Assert.Equal(5, gifts.isSlow);
        Assert.Equal(0.8f, GameObject.Find("soaps/up").GetComponent<Animator>().speed, 3);
        Assert.Equal(0.8f, GameLogic.Instance.GetPeopleCatch.speed, 3);
        for (int i = 0; i < 5; i++)
        {
            Play.Catch();
        }
        Host.Wait(0.1f);
        Assert.Equal(0, gifts.isSlow);
        // The music looped once while slowed: 0.8 + 0.08, then the 0.8 divided out.
        Assert.Equal(1.1f, GameObject.Find("soaps/up").GetComponent<Animator>().speed, 3);
        // The throw animator and the music pitch return to exactly 1.
        Assert.Equal(1f, GameLogic.Instance.GetPeopleThrow.speed);
        Assert.Equal(1f, GameLogic.Instance.audioManager.BathRoomAudioSource.pitch);
    }

    [Fact]
    public void SpeedRisesOncePerPassOfTheMusic()
    {
        NewRun();
        AudioSource music = GameLogic.Instance.audioManager.BathRoomAudioSource;
        Animator bar = GameObject.Find("soaps/up").GetComponent<Animator>();
        for (int i = 0; i < 4; i++)
        {
            // Four catches leave the bar at 1. Three more raise it to 1.1 while the music keeps
            // playing.
            Play.Catch();
        }
        Assert.Equal(1f, bar.speed);
        for (int i = 0; i < 3; i++)
        {
            Play.Catch();
        }
        Assert.Equal(1.1f, bar.speed, 3);
        Assert.True(music.isPlaying);
    }

    [Fact]
    public void AFirstStartOwnsThreeCharactersAndTheFirstBackground()
    {
        Play.NewPrefs();
        Play.Launch();
        // A fresh start owns person keys up to person3, not person4, plus background1 as the
        // current background.
        Assert.True(PlayerPrefs.HasKey("person3"));
        Assert.False(PlayerPrefs.HasKey("person4"));
        Assert.True(PlayerPrefs.HasKey("background1"));
        Assert.False(PlayerPrefs.HasKey("background2"));
        Assert.Equal("background1", PlayerPrefs.GetString("currentBg"));
        Play.Cmd("click Canvas/menu/ownedTab");
        string owned = Host.Show("Canvas/menu/owned");
        // Splitting on "(Clone) " and subtracting one counts the owned entries: four.
        Assert.Equal(4, owned.Split("(Clone) ").Length - 1);
        Play.Cmd("click Canvas/menu/shopTab");
        // The shop lists unowned person13 and background2 but not owned person3.
        Assert.True(Play.Shown("Canvas/menu/shop/persons/person13(Clone)"));
        Assert.True(Play.Shown("Canvas/menu/shop/backgrounds/background2(Clone)"));
        Assert.False(Play.Shown("Canvas/menu/shop/persons/person3(Clone)"));
    }
}
