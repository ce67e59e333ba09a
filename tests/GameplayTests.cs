/*
 * Plays the basket game end to end through Play: every test calls NewRun, which builds the scene
 * on a fresh engine and runs one second of frames, then feeds drags, clicks, waits and key presses
 * as script lines. Results come from the scene tree, the static GameData and PlayerPrefs, and
 * Player's private members reached by reflection. Since those are shared statics, tests set the
 * values they check just before acting. A ball with no parent counts as in flight, and one
 * parented to a basket as at rest.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GameplayTests
{
    /// <summary>
    /// Reads Player._Ins on every use instead of caching it, so it gives whatever the latest NewRun
    /// left there.
    /// </summary>
    static Player player
    {
        get { return Player._Ins; }
    }

    [Fact]
    public void StartLoadsTablesBuildsViewsAndSetsUpAGame()
    {
        Play.NewRun();
        Assert.Equal(9, GameData.SpecialItem_List.Count);
        Assert.Equal(2, GameData.Language_List.Count);
        Assert.True(Play.Shown("Canvas/UI_Start") && Play.Shown("Canvas/UI_Ofen"));
        Assert.False(Play.Shown("Canvas/UI_Setup") || Play.Shown("Canvas/UI_HighScore"));
        Assert.Equal("0", Play.Text("Canvas/UI_Ofen/Score"));
        Assert.Equal(player.NowBasket.transform, player.nBall.transform.parent);
        Assert.True(player.NextBasket.gameObject.activeSelf);
    }

    [Fact]
    public void AimTurnsTheBasketAndDrawsTheBallsRealPath()
    {
        Play.NewRun();
        Play.Do(Play.Land + " hold");
        Assert.True(player.nAimLine.gameObject.activeSelf);
        Assert.NotEqual(0, player.NowBasket.transform.localRotation.eulerAngles.z);
        List<Vector3> _dots = new List<Vector3>();
        foreach (Transform _dot in player.nAimLine.transform)
        {
            _dots.Add(_dot.position);
        }
        // A drag that starts and ends at the held point lets go without changing the aim, so the
        // shot is the one the dots showed.
        Play.Do("drag 440 585 440 585");
        Assert.False(player.nAimLine.gameObject.activeSelf);
        List<Vector3> _path = new List<Vector3> { player.nBall.transform.position };
        // Records one world position per 1/60 s frame from release, stopping at 60 samples or once
        // the ball has a parent again after landing.
        while (_path.Count < 60 && player.nBall.transform.parent == null)
        {
            EngineHost.Step(1f / 60);
            _path.Add(player.nBall.transform.position);
        }
        int _checked = 0;
        for (int i = 0; i < _dots.Count; i++)
        {
            // Dot i (from 0) marks (i + 1) * DotTime seconds of flight; times 60 gives a frame
            // position whose whole part and fraction pick two samples to blend. With a DotTime of
            // 0.04, dot 1 falls at 4.8, between _path[4] and _path[5] at 0.8.
            float _frame = (i + 1) * player.nAimLine.DotTime * 60;
            int _k = (int)_frame;
            // Dots past the recorded flight are skipped; requiring six checked dots keeps a short
            // path from passing with little checked.
            if (_k + 2 < _path.Count)
            {
                Vector3 _onPath = Vector3.Lerp(_path[_k], _path[_k + 1], _frame - _k);
                Assert.True(Vector3.Distance(_onPath, _dots[i]) < 0.02f, "dot " + (i + 1));
                _checked++;
            }
        }
        Assert.True(_checked >= 6);
    }

    [Fact]
    public void ShotLandsInTheNextBasketAndScores()
    {
        Play.NewRun();
        BasketNet _next = player.NextBasket;
        // A pull of 20 by -10 pixels is too weak to launch, so the ball stays in its basket.
        Play.Do("drag 540 900 560 890");
        Assert.Equal(player.NowBasket.transform, player.nBall.transform.parent);
        Play.Do(Play.Land);
        EngineHost.Run(0.3f);
        Assert.Null(player.nBall.transform.parent);
        Assert.True(player.GameCamera.transform.position.y > 1);
        Play.Do("wait 1");
        Assert.Equal(_next, player.NowBasket);
        Assert.Equal(_next.transform, player.nBall.transform.parent);
        Assert.Equal(1, GameData.Score);
        Assert.Equal("1", Play.Text("Canvas/UI_Ofen/Score"));
        Assert.Equal("+1", Play.Text("Canvas/UI_Ofen/GetScore"));
        // NewRun without a folder starts on empty saved data, so a score of 1 beats the stored
        // best.
        Assert.True(Play.Shown("Canvas/UI_Ofen/NewBest"));
        Assert.Equal("NEW BEST!", Play.Text("Canvas/UI_Ofen/NewBest"));
        Assert.Equal(new Vector3(-2, 3, 0), player.NextBasket.transform.localPosition);
        Assert.True(player.NextBasket.gameObject.activeSelf);
        Assert.Equal(2.5f, player.GameCamera.transform.position.y, 3);
    }

    [Fact]
    public void MissesBringTheBallBackThenOfferOneSecondChanceThenEndTheGame()
    {
        string _data = Play.NewFolder();
        Play.NewRun(_data);
        Play.Do(Play.Miss, "wait 3");
        Assert.Equal(player.NowBasket.transform, player.nBall.transform.parent);
        Assert.False(Play.Shown("Canvas/UI_SecondChance"));

        // After one landing scores, a miss brings up the second-chance panel, and the best of 1 is
        // already stored under the key prefixed with ConfigLoad.StrCoin.
        Play.Do(Play.Land, "wait 1.5", Play.Miss, "wait 3");
        Assert.True(Play.Shown("Canvas/UI_SecondChance"));
        Assert.Equal(1, PlayerPrefs.GetInt(ConfigLoad.StrCoin + "HighScore"));
        Play.Do("click Canvas/UI_SecondChance/Revive", "wait 1");
        Assert.False(Play.Shown("Canvas/UI_SecondChance"));
        Assert.Equal(player.NowBasket.transform, player.nBall.transform.parent);

        // A miss after reviving goes straight to the high score screen: the second chance is not
        // offered twice in this game.
        Play.Do(Play.Miss, "wait 3");
        Assert.False(Play.Shown("Canvas/UI_SecondChance"));
        Assert.True(Play.Shown("Canvas/UI_HighScore"));
        Assert.Equal("1", Play.Text("Canvas/UI_HighScore/Score"));
        Assert.Equal("BEST SCORE", Play.Text("Canvas/UI_HighScore/BestTitle"));
        Play.Do("click Canvas/UI_HighScore/Restart", "wait 1");
        Assert.False(Play.Shown("Canvas/UI_HighScore"));
        Assert.Equal(0, GameData.Score);
        Assert.Equal(player.NowBasket.transform, player.nBall.transform.parent);
    }

    [Fact]
    public void SkipLeadsToGameOver()
    {
        Play.NewRun();
        Play.Do(Play.Land, "wait 1.5", Play.Miss, "wait 3", "click Canvas/UI_SecondChance/Skip");
        Assert.False(Play.Shown("Canvas/UI_SecondChance"));
        Assert.True(Play.Shown("Canvas/UI_HighScore"));
    }

    [Fact]
    public void SettingsToggleRelabelAndResumePlay()
    {
        Play.NewRun();
        Play.Do("click Canvas/UI_Ofen/Setup");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("ON", Play.Text("Canvas/UI_Setup/Music/BG/Open"));
        // Each BG click flips a setting: its Open label reads ON or OFF and GameData holds 1 or 0,
        // so after both clicks the flags add to 0, and a third click turns music back to 1.
        Play.Do("click Canvas/UI_Setup/Music/BG", "click Canvas/UI_Setup/Vibrate/BG");
        Assert.Equal("OFF", Play.Text("Canvas/UI_Setup/Music/BG/Open"));
        Assert.Equal("OFF", Play.Text("Canvas/UI_Setup/Vibrate/BG/Open"));
        Assert.Equal(0, GameData.IsOpenMusic + GameData.IsOpenVibrate);
        Play.Do("click Canvas/UI_Setup/Music/BG");
        Assert.Equal(1, GameData.IsOpenMusic);

        // Clicking Languge swaps it for the LangugeMain list; choosing Languge1 closes the list
        // and relabels texts already shown, toggle labels included, in language 1.
        Play.Do("click Canvas/UI_Setup/Languge");
        Assert.True(Play.Shown("Canvas/UI_Setup/LangugeMain"));
        Assert.False(Play.Shown("Canvas/UI_Setup/Languge"));
        Play.Do("click Canvas/UI_Setup/LangugeMain/Languge1");
        Assert.Equal("設定", Play.Text("Canvas/UI_Setup/Logo/Text"));
        Assert.Equal("關", Play.Text("Canvas/UI_Setup/Vibrate/BG/Open"));
        Assert.False(Play.Shown("Canvas/UI_Setup/LangugeMain"));

        Play.Do("click Canvas/UI_Setup/Play");
        Assert.False(Play.Shown("Canvas/UI_Setup"));
        Assert.True(Play.Shown("Canvas/UI_Ofen"));
        Assert.Equal(1, Time.timeScale);
        Play.Do(Play.Land, "wait 1.5");
        Assert.Equal(1, GameData.Score);
    }

    [Fact]
    public void BestScoreSoundVibrationAndLanguageComeBackOnTheNextRun()
    {
        string _data = Play.NewFolder();
        Play.NewRun(_data);
        Play.Do(Play.Land, "wait 1.5", Play.Miss, "wait 3");
        Play.Do("click Canvas/UI_Ofen/Setup", "click Canvas/UI_Setup/Music/BG", "click Canvas/UI_Setup/Languge", "click Canvas/UI_Setup/LangugeMain/Languge1");
        Play.Do("click Canvas/UI_Setup/Vibrate/BG");
        EngineHost.Quit();

        // Zeroed by hand so the 1 checked next can come only from the saved data, not from the
        // static left by the first run.
        GameData.HighScore = 0;
        Play.NewRun(_data);
        Assert.Equal(1, GameData.HighScore);
        Assert.Equal(0, GameData.IsOpenMusic);
        Assert.Equal(0, GameData.IsOpenVibrate);
        Assert.Equal(1, GameData.Language);
        Play.Do("click Canvas/UI_Ofen/Setup");
        Assert.Equal("關", Play.Text("Canvas/UI_Setup/Music/BG/Open"));
    }

    [Fact]
    public void ConfigFirstRunWritesDefaultsAndALaterRunReadsWhatWasSaved()
    {
        // A fresh folder is a first run: it stores ConfigLoad.StrCoin under File and writes
        // defaults, such as music on, under keys with that prefix.
        Play.NewRun();
        Assert.Equal(ConfigLoad.StrCoin, PlayerPrefs.GetString("File"));
        Assert.Equal(1, PlayerPrefs.GetInt(ConfigLoad.StrCoin + "IsOpenMusic"));
        PlayerPrefs.SetInt(ConfigLoad.StrCoin + "HighScore", 7);
        PlayerPrefs.SetInt(ConfigLoad.StrCoin + "IsOpenVibrate", 0);
        ConfigLoad.ReaderGameData();
        Assert.Equal(7, GameData.HighScore);
        Assert.Equal(0, GameData.IsOpenVibrate);
    }

    [Fact]
    public void ALandingScoresOnePlusPerfectPlusTwiceBounce()
    {
        Play.NewRun();
        // A landing adds 1 + Perfect + 2 * Bounce: here 1 + 2 + 2 * 1 = 5, taking the score from 3
        // to 8 and showing +5.
        GameData.Score = 3;
        GameData.Perfect = 2;
        GameData.Bounce = 1;
        Assert.True(player.BuildBasketNet(player.NextBasket.transform));
        EngineHost.Run(1);
        Assert.Equal(8, GameData.Score);
        Assert.Equal("+5", Play.Text("Canvas/UI_Ofen/GetScore"));
        Assert.False(player.BuildBasketNet(player.NowBasket.transform));
    }

    [Fact]
    public void CleanEntryCountsPerfectAndWallsBounce()
    {
        Play.NewRun();
        Ball _ball = player.nBall;
        Vector3 _net = player.NextBasket.transform.position;
        GameData.Perfect = 1;
        // Dropped from 1 unit straight above the next basket's centre with no speed, the ball
        // enters cleanly and the Perfect streak goes from 1 to 2; the same drop 0.2 units off
        // centre resets it to 0.
        Fly(_ball, _net + new Vector3(0, 1, 0), Vector2.zero);
        EngineHost.Run(1);
        Assert.Equal(2, GameData.Perfect);

        Fly(_ball, player.NextBasket.transform.position + new Vector3(0.2f, 1, 0), Vector2.zero);
        EngineHost.Run(1);
        Assert.Equal(0, GameData.Perfect);

        GameData.Bounce = 0;
        // Thrown right and up from x 2.5, the ball bounces within 0.1 s: Bounce counts it and the
        // x speed turns negative.
        Fly(_ball, new Vector3(2.5f, 4, 0), new Vector2(3, 5));
        EngineHost.Run(0.1f);
        Assert.Equal(1, GameData.Bounce);
        Assert.True(_ball.My_Rigid2D.velocity.x < 0);
    }

    /// <summary>
    /// Starts a flight without a drag: InitGame runs first, so the position and velocity set after
    /// it are where the flight begins, with physics turned on.
    /// </summary>
    static void Fly(Ball ball, Vector3 from, Vector2 velocity)
    {
        ball.InitGame();
        ball.transform.position = from;
        ball.My_Rigid2D.simulated = true;
        ball.My_Rigid2D.velocity = velocity;
    }

    [Fact]
    public void NextBasketPositionKeepsTheSpacingAndCapsTheRise()
    {
        Play.NewRun();
        // Current basket at (-2, 1) with both spacing weights at 1.5; the private NewPosition is
        // then called 50 times to cover its spread.
        player.NowBasket.transform.localPosition = new Vector3(-2, 1, 0);
        Play.SetField(player, "Spacing_X_Weight", 1.5f);
        Play.SetField(player, "Spacing_Y_Weight", 1.5f);
        for (int i = 0; i < 50; i++)
        {
            Vector3 _p = (Vector3)Play.Call(player, "NewPosition", GameData.SpecialItem_List[0]);
            // From x -2, any x above -0.5 is more than 1.5 away, and the rise over y 1 stays
            // between 1 and 1.5 inclusive; SpecialItem_List[5] keeps x at -2.
            Assert.True(_p.x > -0.5f, "x " + _p.x);
            Assert.InRange(_p.y - 1, 1, 1.5f);
            Vector3 _fixed = (Vector3)Play.Call(player, "NewPosition", GameData.SpecialItem_List[5]);
            Assert.Equal(-2, _fixed.x);
        }
    }

    [Fact]
    public void SpecialBasketsAndSpacingsArriveWithTheirScores()
    {
        Play.NewRun();
        // The list object is read once and its Count checked after each call, so the calls must
        // add to this same list.
        List<SpecialItem> _list = (List<SpecialItem>)Play.Field(player, "NowSpecialItemList");
        // Scores paired with list sizes: calls at 0, 2 and 4 add one item each, calls at 1 and 3
        // add none, and each call at 100 adds one, up to 5 items.
        int[] _scores = { 0, 1, 2, 3, 4, 100, 100 };
        int[] _counts = { 1, 1, 2, 2, 3, 4, 5 };
        for (int i = 0; i < _scores.Length; i++)
        {
            GameData.Score = _scores[i];
            Play.Call(player, "AddSpecialBasket");
            Assert.Equal(_counts[i], _list.Count);
        }
        Assert.Equal(GameData.SpecialItem_List[4].ID, _list[4].ID);
        Assert.Equal(1.5f, (float)Play.Field(player, "Spacing_X_Weight"));
        Assert.Equal(2f, (float)Play.Field(player, "Spacing_Y_Weight"));
    }

    [Fact]
    public void TheLastTwoObstaclesComeOnlyFromABasketAtTheEdge()
    {
        Play.NewRun();
        GameData.Score = 100;
        for (int i = 0; i < 9; i++)
        {
            Play.Call(player, "AddSpecialBasket");
        }
        GameData.SpecialRate = 2;
        // From x 0 neither obstacle 2 nor 4 shows in 200 draws; from x 2 at least one does.
        foreach (float _x in new[] { 0f, 2f })
        {
            player.NowBasket.transform.localPosition = new Vector3(_x, 0, 0);
            bool _seen = false;
            for (int i = 0; i < 200; i++)
            {
                Play.Call(player, "SetNextBasket");
                _seen |= player.Obstacle.Obstacle_List[4].gameObject.activeSelf || player.Obstacle.Obstacle_List[2].gameObject.activeSelf;
            }
            Assert.Equal(_x == 2, _seen);
        }
    }

    /// <summary>
    /// Rows: obstacle type, the Obstacle_List index it turns on, and that obstacle's local position
    /// for baskets at (-1, 1) and (1, 2.5); type 1, for example, shows obstacle 0 at (1, 4.5). Only
    /// types 4 and 5 keep turning.
    /// </summary>
    [Theory]
    [InlineData(1, 0, 1, 4.5f)]
    [InlineData(2, 1, 1.75f, 3)]
    [InlineData(3, 1, -1, 2.5f)]
    [InlineData(4, 3, 1, 2.5f)]
    [InlineData(5, 4, 0, 1.75f)]
    [InlineData(6, 2, -1, 2.5f)]
    public void EachObstacleTypeShowsItsObstacleInPlace(int type, int index, float x, float y)
    {
        Play.NewRun();
        ObstacleManager _obstacles = player.Obstacle;
        _obstacles.SetObstacle(new Vector3(-1, 1, 0), new Vector3(1, 2.5f, 0), type);
        for (int i = 0; i < _obstacles.Obstacle_List.Count; i++)
        {
            Assert.Equal(i == index, _obstacles.Obstacle_List[i].gameObject.activeSelf);
        }
        Assert.Equal(new Vector3(x, y, 0), _obstacles.Obstacle_List[index].localPosition);
        float _turn = _obstacles.Obstacle_List[index].localRotation.eulerAngles.z;
        EngineHost.Run(0.1f);
        Assert.Equal(type == 4 || type == 5, _turn != _obstacles.Obstacle_List[index].localRotation.eulerAngles.z);
        _obstacles.InitGame();
        Assert.False(_obstacles.Obstacle_List[index].gameObject.activeSelf);
    }

    [Fact]
    public void MoveLineSpreadsItsDotsEvenly()
    {
        Play.NewRun();
        player.nMoveLine.gameObject.SetActive(true);
        EngineHost.Step(1f / 60);
        // Dots named 1 to 5 spread evenly over the span, 0.75 apart for -1.5 to 1.5: dot 2 sits at
        // -0.75 across and dot 5 at 1.5 up.
        player.nMoveLine.Transverse_MoveLine(-1.5f, 1.5f);
        Assert.Equal(new Vector3(-0.75f, 0, 0), player.nMoveLine.transform.Find("2").localPosition);
        player.nMoveLine.Longitudinal_MoveLine(-1.5f, 1.5f);
        Assert.Equal(new Vector3(0, 1.5f, 0), player.nMoveLine.transform.Find("5").localPosition);
    }

    /// <summary>
    /// Rows: pull from (500, 1000) in screen pixels, then power and angle in degrees. 250 down
    /// gives 0.5 and 900 down gives 1; 20 down gives 0 at 0 degrees, sideways pulls give power 0 at
    /// 90 or 270, and 100 up gives 0.2 at 180.
    /// </summary>
    [Theory]
    [InlineData(0, -250, 0.5f, 360)]
    [InlineData(0, -900, 1, 360)]
    [InlineData(-100, 0, 0, 90)]
    [InlineData(100, 0, 0, 270)]
    [InlineData(0, 100, 0.2f, 180)]
    [InlineData(0, -20, 0, 0)]
    public void DragPowerAndAngle(float dx, float dy, float power, float angle)
    {
        Play.NewRun();
        // The invariant culture keeps decimal points in the script line whatever the machine's
        // locale.
        Play.Do(string.Format(System.Globalization.CultureInfo.InvariantCulture, "drag 500 1000 {0} {1} hold", 500 + dx, 1000 + dy));
        Assert.Equal(power, GameData.TouchPower, 3);
        Assert.Equal(angle, GameData.TocuhAngle, 2);
        Assert.Equal(power > 0 || angle > 0, player.nAimLine.gameObject.activeSelf);
        Play.Do(string.Format(System.Globalization.CultureInfo.InvariantCulture, "drag {0} {1} {0} {1}", 500 + dx, 1000 + dy));
        // On release the ball leaves its basket just when the power reached MinPower.
        Assert.Equal(power >= player.nBall.MinPower, player.nBall.transform.parent == null);
        Assert.False(player.nAimLine.gameObject.activeSelf);
    }
}
