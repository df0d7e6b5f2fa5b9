using System.Linq;
using ChartboostSDK;
using DG.Tweening;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>One test a job, played through the player's own calls.</summary>
public class JobTests
{
    [Fact]
    public void Launch_ShowsTheLogoThenTheStartMenuWithScoresMusicCursorAndBanner()
    {
        Player p = Boot("BEST=120");
        // The logo still shows at 1.5 s and is gone by 2 s, and only then is the start menu up.
        p.Wait(1.5f);
        Assert.True(Shown("UILogo"));
        Assert.False(Shown("UIGameStart"));
        p.Wait(0.5f);
        Assert.False(Shown("UILogo"));
        // The BEST=120 given to Boot shows on the Best board, while the round score starts at 0.
        Assert.Equal("0", Text("UIGameStart/ScoreBoard/Score/Text"));
        Assert.Equal("120", Text("UIGameStart/ScoreBoard/Best/Text"));
        Assert.True(Shown("UIGameStart/ScoreBoard/ADsBtn"));
        AudioSource music = GameObject.Find("GameManager").GetComponent<AudioSource>();
        Assert.True(music.isPlaying);
        Assert.Equal("bg", music.clip.name);
        Assert.True(Shown("Mouse"));
        Assert.True(BannerView.Showing);
    }

    [Fact]
    public void StartARound_ShowsTheHudWithScorePointsDiamondsAndStocks_AndTheClockTurns()
    {
        Player p = Round();
        Assert.False(Shown("UIGameStart"));
        Assert.Equal("0", Text("UIMain/ClockScore/Score/Text"));
        Assert.Equal(9, Points);
        Assert.Equal("30", Text("UIMain/Dai/Text"));
        // A round starts with 9 points for the cross and 30 diamonds. Box slots Weapon2 to Weapon4
        // start with stocks of 27, 18 and 9.
        Assert.Equal(new[] { "27", "18", "9" }, new[] { 2, 3, 4 }.Select(i => Text("UIMain/WeaponBox/Weapon" + i + "/num/Text")));
        p.Wait(1);
        // After one second the clock's minute hand has turned away from 0.
        Assert.NotEqual(0f, Ui("UIMain/ClockScore/Clock/MinHand").transform.localEulerAngles.z);
    }

    [Fact]
    public void Figures_ComeOutEvery175Seconds_MoveAlongTheirPath_AndAreRemoved()
    {
        Player p = Round();
        // Nothing at 1.7 s but one figure at 1.85 s brackets the first figure's arrival at 1.75 s.
        p.Wait(1.7f);
        Assert.Empty(Figures());
        p.Wait(0.15f);
        GameObject figure = Figures().Single();
        Assert.Contains(figure.name, GameData.ROLENAMES);
        Vector3 start = figure.transform.position;
        p.Wait(0.5f);
        Assert.NotEqual(start, figure.transform.position);
        // About 10 s into the round the figure compares equal to null, so it has left and been
        // destroyed.
        p.Wait(8);
        Assert.True(figure == null);
    }

    [Fact]
    public void Throw_SpendsAPointAndThrowsTowardTheClick_HarderTheHigher()
    {
        Player p = Round();
        // Screen.width is 1280, so the centre is x 640. A click at x 1000 gives a rightward force
        // and one at x 200 a leftward one. The higher click at y 600 throws with more upward force
        // than the one at y 200. Each throw spends one point, 9 to 8 to 7.
        p.Click(1000, 600);
        Assert.Equal(8, Points);
        Vector3 high = Named("cross(Clone)").Single().GetComponent<Rigidbody>().force;
        Assert.True(high.x > 0);
        p.Click(200, 200);
        Vector3 low = Named("cross(Clone)").Last().GetComponent<Rigidbody>().force;
        Assert.True(low.x < 0);
        Assert.True(high.y > low.y);
        Assert.Equal(7, Points);
    }

    [Fact]
    public void Hit_HurtsTheFigure_ScoresTheWeapon_BleedsAndRemovesIt()
    {
        Player p = Round();
        GameObject figure = FigureInView(p);
        p.Click(640, 300);
        Assert.True(p.Hit(figure.name));
        // The round's score starts at 0, so after a single cross hit it equals the cross's
        // WEAPON_HURTS entry.
        Assert.Equal(GameData.WEAPON_HURTS[0], GameData.SCORE);
        Assert.Equal(0.8f, figure.transform.FindChild("bloodkuang/blood").localScale.x, 3);
        Assert.Contains("_hurt", figure.transform.FindChild("head").GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(figure.GetComponent<AudioSource>().isPlaying);
        Assert.Single(Named("blood_effect(Clone)"));
        Assert.Single(Named("crosshit_effect(Clone)"));
        // Within 1.1 s of the hit the figure is removed.
        p.Wait(1.1f);
        Assert.True(figure == null);
    }

    [Fact]
    public void Reload_RefillsTheCrossToNine()
    {
        Player p = Round();
        p.Click(640, 300);
        p.Click(640, 300);
        // Two throws take the cross from 9 to 7, and ReloadCross brings it back to 9.
        Assert.Equal(7, Points);
        p.Press("UIMain/ReloadCross");
        Assert.Equal(9, Points);
    }

    [Fact]
    public void WeaponChoice_OpensTheBox_ChoosesTheKnife_AndEachThrowSpendsOne()
    {
        Player p = Round();
        p.Press("UIMain/WeaponChooseBtn");
        p.Wait(0.5f);
        // WeaponBox sits at x 1400 when closed and at 1180 when opened, checked after half a
        // second. Choosing a slot closes it again.
        Assert.Equal(1180f, Ui("UIMain/WeaponBox").transform.localPosition.x);
        p.Press("UIMain/WeaponBox/Weapon2");
        p.Wait(0.5f);
        Assert.Equal(1400f, Ui("UIMain/WeaponBox").transform.localPosition.x);
        p.Press("UIMain/WeaponChooseBtn");
        p.Wait(0.5f);
        Assert.Equal(1180f, Ui("UIMain/WeaponBox").transform.localPosition.x);
        p.Press("UIMain/WeaponBox/Weapon2");
        p.Wait(0.5f);
        p.Click(640, 300);
        // Box slot Weapon2 holds the knife: one throw takes its stock from 27 to 26 and flies with
        // the knife sprite.
        Assert.Equal("26", Text("UIMain/WeaponBox/Weapon2/num/Text"));
        Assert.Equal("knife", Named("cross(Clone)").Single().GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void WeaponShop_SellsTwentySevenForDiamonds_AndSendsToTheDiamondShopWhenShort()
    {
        // With DAO=0 the knife slot is empty, so pressing Weapon2 opens the weapon shop instead of
        // choosing the knife. While the shop is open, DOTween's time scale is 0.
        Player p = Round("DAO=0", "DAI=20");
        p.Press("UIMain/WeaponBox/Weapon2");
        Assert.True(Shown("UIBuyWeapon"));
        Assert.Equal(0f, DOTween.timeScale);
        // The shop numbers weapons one lower than the box: its weapon2 is darts (FEIBIAO, starting
        // at 18) and weapon1 the knife (DAO). 20 diamonds drop to 5 for 27 darts, so that buy
        // costs 15. Weapon1 still sells with what is left, but weapon3 sends the player to the
        // diamond shop.
        p.Press("UIBuyWeapon/WeaponBuy/weapon2/weaponPic/BuyBtn");
        Assert.Equal(5, PlayerPrefs.GetInt("DAI"));
        Assert.Equal(27, PlayerPrefs.GetInt("FEIBIAO") - 18);
        p.Press("UIBuyWeapon/WeaponBuy/weapon1/weaponPic/BuyBtn");
        Assert.Equal(27, PlayerPrefs.GetInt("DAO"));
        p.Press("UIBuyWeapon/WeaponBuy/weapon3/weaponPic/BuyBtn");
        Assert.True(Shown("UIBuyDiamond"));
        Assert.False(Shown("UIBuyWeapon"));
        // Closing the diamond shop returns to the weapon shop. Only closing that one restarts the
        // round and restores GameData.TIME_SCALE.
        p.Press("UIBuyDiamond/DaiBox/Common/CloseBtn");
        Assert.True(Shown("UIBuyWeapon"));
        Assert.False(GameData.GAMESTART);
        p.Press("UIBuyWeapon/BuyBox/Common/CloseBtn");
        Assert.True(GameData.GAMESTART);
        Assert.Equal(GameData.TIME_SCALE, DOTween.timeScale);
    }

    [Fact]
    public void DiamondShop_GrantsNothingUnpaid_AndTheDiamondsOncePaid()
    {
        Player p = Round();
        p.Press("UIMain/DaiBuy");
        // Unpaid, choosing dai2 leaves the count at 30. Once GoogleIAB answers paid, the same
        // choice brings it to 90, 60 more.
        p.Press("UIBuyDiamond/DaiBox/Dai/dai2/ToggleChoose");
        p.Wait(0.1f);
        Assert.Equal("30", Text("UIMain/Dai/Text"));
        GoogleIAB.answersPaid = true;
        p.Press("UIBuyDiamond/DaiBox/Common/CloseBtn");
        p.Press("UIMain/DaiBuy");
        p.Press("UIBuyDiamond/DaiBox/Dai/dai2/ToggleChoose");
        p.Wait(0.1f);
        Assert.Equal("90", Text("UIMain/Dai/Text"));
    }

    [Fact]
    public void Pause_FreezesTheFigures_ContinueResumes_MenuClearsTheStage()
    {
        Player p = Round();
        // The first figure is out by 2.2 s, since it comes at 1.75 s. While paused it holds its
        // position for a full second, and after Continue it moves again within 0.2 s.
        p.Wait(2.2f);
        GameObject figure = Figures().Single();
        p.Press("UIMain/PauseBtn");
        Assert.True(Shown("UIGamePause"));
        Vector3 frozen = figure.transform.position;
        p.Wait(1);
        Assert.Equal(frozen, figure.transform.position);
        p.Press("UIGamePause/ContinueBtn");
        Assert.True(Shown("UIMain"));
        p.Wait(0.2f);
        Assert.NotEqual(frozen, figure.transform.position);
        p.Press("UIMain/PauseBtn");
        p.Press("UIGamePause/MenuBtn");
        Assert.True(Shown("UIGameStart"));
        // Going back to the menu leaves no figures 0.1 s later.
        p.Wait(0.1f);
        Assert.Empty(Figures());
    }

    [Fact]
    public void RoundEnd_KeepsTheBestScore_RevivesByVideo_AndGoesBackToTheMenu()
    {
        Player p = Round();
        // A throw at 1000,300 that hits the window scores 30, and the round ends within 40.1 s
        // with 30 saved as BEST.
        p.Click(1000, 300);
        p.Hit("window");
        p.Wait(40.1f);
        Assert.True(Shown("UIGameOver"));
        Assert.Equal(30, PlayerPrefs.GetInt("BEST"));
        // With ads on, the revive button shows its video image. Reviving leaves the 30 diamonds
        // untouched, so it costs nothing.
        Assert.True(Shown("UIGameOver/Kuang/ReviveBtn/Image"));
        p.Press("UIGameOver/Kuang/ReviveBtn");
        Assert.True(Shown("UIMain"));
        Assert.Equal(30, PlayerPrefs.GetInt("DAI"));
        p.Wait(40.1f);
        // A second round end, this time without reviving, goes back to a menu whose Best board
        // reads 30.
        p.Press("UIGameOver/Kuang/BackBtn");
        Assert.True(Shown("UIGameStart"));
        Assert.Equal("30", Text("UIGameStart/ScoreBoard/Best/Text"));
    }

    [Fact]
    public void SoundToggle_StopsAndRestartsTheMusic()
    {
        Player p = Round();
        AudioSource music = GameObject.Find("GameManager").GetComponent<AudioSource>();
        p.Press("UIMain/ToggleSound");
        Assert.False(music.isPlaying);
        p.Press("UIMain/ToggleSound");
        Assert.True(music.isPlaying);
    }

    [Fact]
    public void StoreLinksExitEscapeAndA()
    {
        Player p = Launch();
        p.Press("UIGameStart/ScoreBoard/RateBtn");
        p.Press("UIGameStart/ScoreBoard/DandanBtn");
        p.Press("UIGameStart/ScoreBoard/ExitBtn");
        // Rate, the other-game button and Exit report in press order: two market URLs, then quit.
        Assert.Equal(new[] { "open URL market://details?id=smash.boss", "open URL market://details?id=sky.monster.pop.bubble.buster2", "quit" }, Reports);
        p.Press("UIGameStart/ScoreBoard/StartBtn");
        // In a round, the A key leaves no DAI preference behind, and Escape reports quit.
        p.Key(KeyCode.A);
        Assert.False(PlayerPrefs.HasKey("DAI"));
        p.Key(KeyCode.Escape);
        Assert.Equal("quit", Reports.Last());
    }

    [Fact]
    public void Ads_InterstitialsOnPauseAndRoundEnd_CachedAgainWithin31Frames()
    {
        Player p = Round();
        p.Wait(2);
        // By 2 s a Chartboost interstitial is cached. Pausing shows it and empties the cache, and
        // within 31 frames it is cached again.
        Assert.True(Chartboost.hasInterstitial(CBLocation.Default));
        p.Press("UIMain/PauseBtn");
        Assert.False(Chartboost.hasInterstitial(CBLocation.Default));
        p.Wait(31 * Player.FrameTime);
        Assert.True(Chartboost.hasInterstitial(CBLocation.Default));
        p.Press("UIGamePause/ContinueBtn");
        // Stepping frame by frame until game over, the round's end shows an interstitial too.
        while (!Shown("UIGameOver"))
            p.Wait(Player.FrameTime);
        Assert.False(Chartboost.hasInterstitial(CBLocation.Default));
    }

    [Fact]
    public void CursorAndHandFollowTheMouse_TheClockShowsTheScore()
    {
        Player p = Round();
        p.Move(900, 500);
        p.Wait(Player.FrameTime);
        // The Mouse cursor sits 5 to the right of and 5 below the pointer, so 900,500 puts it at
        // 905,495.
        Assert.Equal(new Vector3(905, 495, 0), Ui("Mouse").transform.position);
        // The hand turns to -40 degrees for a pointer right of the 640 centre and to a positive
        // angle for one on the left at x 100.
        Assert.Equal(-40f, Ui("UIMain/Hand").transform.localEulerAngles.z);
        p.Move(100, 500);
        p.Wait(Player.FrameTime);
        Assert.True(Ui("UIMain/Hand").transform.localEulerAngles.z > 0);
        p.Click(1000, 300);
        p.Hit("window");
        // The clock's score text follows GameData.SCORE: the window hit shows 30.
        Assert.Equal("30", Text("UIMain/ClockScore/Score/Text"));
    }

    [Fact]
    public void AdSDKHelper_BannerInterstitialsVideoPurchasesAndPlayGames()
    {
        Player p = Launch("ADS=-1");
        AdSDKHelper ads = AdSDKHelper.Instance;
        // ADS=-1 is the value a paid ad removal stores, so no banner comes up at launch, yet
        // showAdmobBanner still shows one on demand.
        Assert.False(BannerView.Showing);
        ads.showAdmobBanner();
        Assert.True(BannerView.Showing);
        ads.hideAdmobBanner();
        Assert.False(BannerView.Showing);
        Assert.True(ads.showApplovinInterstitials());
        Assert.True(ads.showChartboostInterstitials());
        Assert.True(ads.hasChartboostVideo());
        bool watched = false;
        ads.showChartboostVideo(done => watched = done);
        Assert.True(watched);
        string failed = null;
        ads.purchaseProduct("diamond10", sku => Assert.Fail("unpaid"), error => failed = error);
        p.Wait(Player.FrameTime);
        Assert.NotNull(failed);
        ads.signInGooglePlay();
        Assert.False(ads.isSignedGooglePlay());
        ads.postScore(100, "best");
        ads.showLeaderboard("best");
        ads.signOutGooglePlay();

        AdSDKHelper amazon = new GameObject("other").AddComponent<AdSDKHelper>();
        // A second helper, set up for the Amazon market, creates an AmazonIAPManager object. When
        // AmazonIAP answers paid, it hands back the bought SKU a frame later.
        amazon.initIAP(AdSDKHelper.MarketType.Amazon, AdSDKParams.SKUs);
        Amazon.InAppPurchasing.AmazonIAP.answersPaid = true;
        string bought = null;
        amazon.purchaseProduct("removead", sku => bought = sku, error => Assert.Fail(error));
        p.Wait(Player.FrameTime);
        Assert.Equal("removead", bought);
        Assert.NotNull(GameObject.Find("AmazonIAPManager"));
    }

    [Fact]
    public void TweenerHelpers_SetUpAnimationsThatPlay()
    {
        Player p = Launch();
        GameObject go = new GameObject("tweened");
        DOTweenAnimation move = Tweener.AddTweenMove(go, "move", new Vector3(2, 0, 0), 0.5f);
        DOTweenAnimation turn = Tweener.AddTweenRotate(go, "turn", new Vector3(0, 0, 90), 0.5f);
        move.DORestartById("move");
        turn.DORestart();
        p.Wait(1);
        // The move to (2,0,0) and the turn to 90 degrees, each 0.5 s long, are finished after 1 s.
        Assert.Equal(new Vector3(2, 0, 0), go.transform.localPosition);
        Assert.Equal(90f, go.transform.localEulerAngles.z);
        // The test expects SetMove to turn the rotate animation into a move back to zero under the
        // id back, played from the start by DORestart(true).
        Tweener.SetMove(turn, "back", Vector3.zero);
        turn.DORestart(true);
        p.Wait(2);
        Assert.Equal(Vector3.zero, go.transform.localPosition);
    }

    [Fact]
    public void PlayResSound_PlaysTheClipRegisteredUnderPrefabsAudio()
    {
        Launch();
        Host.Register("Prefabs/audio/click", new AudioClip("click"));
        AudioSource source = new GameObject("speaker").AddComponent<AudioSource>();
        // PlayResSound finds the clip under Prefabs/audio/ followed by the name it is given.
        GameUtils.PlayResSound(source, "click");
        Assert.True(source.isPlaying);
        Assert.Equal("click", source.clip.name);
    }
}
