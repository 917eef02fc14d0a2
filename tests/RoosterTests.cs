using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Rooster;
using Xunit;
using Object = UnityEngine.Object;

public class RoosterTests
{
    private const string Url = "http://127.0.0.1:8788";
    private static RoosterServer server;
    private readonly RoosterAdManager ads;
    private readonly StringWriter output = new StringWriter();

    public RoosterTests()
    {
        if (server == null)
            server = new RoosterServer(8788);
        Host.Clear();
        Program.BuildRooster(Url);
        ads = SingletonGame<RoosterAdManager>.Instance;
        Console.SetOut(output);
    }

    List<string> Ids()
    {
        return ads.gameList.Select(g => g.id).ToList();
    }

    // Each log entry that the server kept, as "key=value" pairs in key order.
    List<string> Logs()
    {
        lock (server.logs)
            return server.logs.Select(l => string.Join(" ", l.OrderBy(f => f.Key).Select(f => f.Key + "=" + f.Value))).ToList();
    }

    [Fact]
    public void ClientSendsQueriesAndFormsToThePathOrAFullUrl()
    {
        var bodies = new List<string>();
        HTTPClientMain.Instance.GET("/addLogs/", HTTPData.CreateData(new[] { "detail" }, new[] { "a b&c" }), r => bodies.Add(r.json));
        HTTPClientMain.Instance.POST("/addLogs/", HTTPData.CreateData(new[] { "detail" }, new[] { "form" }), r => bodies.Add(r.json));
        HTTPClientMain.Instance.GETFullUrl(Url + "/getGameInfo/?gameId=tiles", r => bodies.Add(r.json));
        Program.RunUntil(() => bodies.Count == 3);
        Assert.Equal(2, bodies.Count(b => b == "{\"data\":true}"));
        Assert.Equal("tiles", JsonUtils.ParserDataFromJsonString<GameInfoData>(bodies.Single(b => b != "{\"data\":true}")).data.id);
        Assert.Contains("detail=a b&c", Logs());
        Assert.Contains("detail=form", Logs());
    }

    [Fact]
    public void GameInfoShowsTheUpdatePopupOnlyForANewerVersion()
    {
        Program.Run(Program.FrameTime);
        ads.ShowGooglePlus();
        Program.RunUntil(() => ads.gameInfo != null);
        ads.ShowGooglePlus();
        Assert.Contains("Google+ page: https://example.com/studio\n", output.ToString());
        Assert.Contains("Google+ page: https://example.com/bricks\n", output.ToString());
        var panel = SingletonGame<RoosterPopupUpdate>.Instance.panel;
        Assert.True(panel.activeSelf);
        panel.SetActive(false);
        ads.gameVersion = 3;
        ads.CheckVersionUpdate();
        Assert.False(panel.activeSelf);
    }

    [Fact]
    public void AdsLoadOnceInANewRandomOrderAndEachSlotReportsAView()
    {
        Program.RunUntil(() => ads.gameList != null);
        Assert.Equal(new[] { "golf", "quiz", "racer", "tiles", "tower" }, Ids().OrderBy(id => id));
        var shown = Object.FindObjectOfType<ItemAd>().gameAd.id;
        Assert.Equal(Ids()[0], shown);
        var view = "detail=" + shown + " objectType=gameAd type=view userId=player1";
        Program.RunUntil(() => Logs().Contains(view));
        Assert.Contains(view, Logs());
        var cached = false;
        ads.LoadAd(() => cached = true);
        Assert.True(cached);

        var orders = new HashSet<string>();
        for (int i = 0; i < 5; i++)
        {
            var loaded = false;
            ads.gameList = null;
            ads.LoadAd(() => loaded = true);
            Program.RunUntil(() => loaded);
            orders.Add(string.Join(",", Ids()));
        }
        Assert.True(orders.Count > 1);
    }

    [Fact]
    public void AdsKeepTheServerOrderOrStayUnloadedWithoutAConfig()
    {
        ads.gameId = "tiles";
        Program.RunUntil(() => ads.gameList != null);
        Assert.Equal(new[] { "bricks", "quiz", "racer", "tower", "golf" }, Ids());
        ads.gameId = "quiz";
        ads.gameList = null;
        ads.PingServer();
        var sent = DateTime.Now;
        Program.RunUntil(() => DateTime.Now - sent > TimeSpan.FromSeconds(0.5));
        Assert.Null(ads.gameList);
    }

    [Fact]
    public void EachLogReachesTheServerWithItsFields()
    {
        ads.userId = "logger";
        ads.autoLoadAd = false;
        ads.PutViewAd("tower");
        ads.PutClickAd("tower");
        ads.PutViewExitGame();
        ads.PutClickInExitGame();
        ads.PutViewMoreGame();
        ads.PutClickInMoreGame("golf");
        var expected = new[]
        {
            "detail=tower objectType=gameAd type=view", "detail=tower objectType=gameAd type=click",
            "detail=bricks objectType=activeInDay type=view", "objectType=exitGame type=view",
            "objectType=clickInExitGame type=click", "objectType=moregame type=view",
            "detail=golf objectType=clickAdInMoreGame type=click"
        }.Select(e => e + " userId=logger");
        // Start sends the activeInDay entry through PutActivePlayGame.
        Program.RunUntil(() => expected.All(Logs().Contains));
        Assert.All(expected, e => Assert.Contains(e, Logs()));
    }

    [Fact]
    public void PlayGamesSignsInThenReportsToTheEasyMediumAndHardBoards()
    {
        var gps = Program.Make("GPS", 0, 0).AddComponent<GPSManager>();
        gps.LeaderBoards = new List<string> { "easy", "medium", "hard" };
        var unlocked = false;
        gps.UnLockAchievement("first", () => unlocked = true);
        gps.PutScoreLeaderEasy(10);
        Assert.False(unlocked);
        Assert.Empty(PlayGamesPlatform.Instance.scores);

        gps.IsActive = true;
        gps.AuthenticateNow = true;
        Program.Run(Program.FrameTime);
        Assert.True(PlayGamesPlatform.Instance.IsAuthenticated());
        gps.UnLockAchievement("first", () => unlocked = true);
        Assert.True(unlocked);
        Assert.Equal(100, PlayGamesPlatform.Instance.progress["first"]);
        gps.PutScoreLeaderEasy(10);
        gps.PutScoreLeaderMedium(20);
        gps.PutScoreLeaderHard(30);
        gps.AuthenticateAndShowLeaderBoard();
        Assert.EndsWith("Leaderboard easy: 10\nLeaderboard medium: 20\nLeaderboard hard: 30\n", output.ToString());
    }
}
