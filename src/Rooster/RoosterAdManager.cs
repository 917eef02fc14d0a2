/*
 * Talks to an ad and telemetry server through HTTPClientMain. On Start it optionally loads the ad
 * list, fetches game info (which can trigger an update popup), logs a daily-active event and
 * configures GooglePlus2x. The ad list is fetched in two chained requests: the active-ad config
 * first, then all ads. The result is cached in gameList and pushed to every ItemAd in the scene.
 * The Put methods send fire-and-forget log requests to "/addLogs/" tagged with userId.
 */
using UnityEngine;
using System.Linq;
using System;
using System.Collections.Generic;

namespace Rooster
{
    public class RoosterAdManager : SingletonGame<RoosterAdManager>
    {
        /// <summary>
        /// userId and gameId are sent as query data with the ad and log requests.
        /// </summary>
        public string userId;
        public string gameId;
        /// <summary>
        /// Compared with the server's gameConfig.version to decide whether to show the update
        /// popup.
        /// </summary>
        public int gameVersion;
        public string urlAdBg;
        public string moregamebackScene;
        public bool autoLoadAd;

        /// <summary>
        /// Null until the second ad request succeeds; a non-null value makes GetAds answer from
        /// cache without touching the network.
        /// </summary>
        public List<GameAd> gameList { get; set;}

        public AdConfig adConfig { get; set; }

        /// <summary>
        /// Stays null until the game-info response parses, so ShowGooglePlus falls back to the
        /// no-argument call before that.
        /// </summary>
        public GameAd gameInfo { get; set; }

        void Start()
        {
            if (autoLoadAd)
            {
                LoadAd();
            }
            GetGameInfo();
            PutActivePlayGame();

            GooglePlus2x.setupUrl(urlAdBg);
        }

        public void GetGameInfo()
        {
            // Sends this component's own gameId through the singleton Instance.
            HTTPClientMain.Instance.GET("/getGameInfo/", HTTPData.CreateData(new string[] { "gameId" }, new string[] { SingletonGame<RoosterAdManager>.Instance.gameId }), delegate(HTTPResponseCallback callback)
            {
                if (callback.json != null && callback.json != string.Empty)
                {
                    try
                    {
                        // Any parse failure, or a null gameInfo or gameConfig reaching
                        // CheckVersionUpdate, is caught and only logged, so no popup appears.
                        gameInfo = JsonUtils.ParserDataFromJsonString<GameInfoData>(callback.json).data;
                        CheckVersionUpdate();
                    }
                    catch (Exception e)
                    {
                        Debug.LogError("[FAIL] - Get HTTPData Failed");
                    }
                }
            });
        }

        public void ShowGooglePlus()
        {
            if (gameInfo != null)
            {
                GooglePlus2x.showGooglePlus(gameInfo.gPlus);
            } else
            {
                GooglePlus2x.showGooglePlus();
            }
        }

        public void CheckVersionUpdate()
        {
            // Shows the popup only when the server version is strictly greater, e.g. server 5
            // against local 4; an equal version does nothing.
            if (gameInfo.gameConfig.version > this.gameVersion)
            {
                SingletonGame<RoosterPopupUpdate>.Instance.Show(gameInfo);
            }
        }

        public void LoadAd(Action callback)
        {
            GetAds(callback);
        }

        public void LoadAd()
        {
            GetAds(null);
        }

        /// <summary>
        /// The callback runs only when ads are available: right away if cached, or after both
        /// requests succeed. An empty response or a parse error means it never runs.
        /// </summary>
        public void GetAds(Action getCallback)
        {
            // Until the second response arrives gameList stays null, so a call made meanwhile
            // sends its own pair of requests.
            if(gameList != null)
            {
                if(getCallback != null)
                    getCallback();
                return;
            }

            HTTPClientMain.Instance.GET("/getActiveGame/", 
            HTTPData.CreateData(new string[] { "userId", "gameId" }, new string[] { userId, gameId }), delegate (HTTPResponseCallback active)
            {
                try
                {
                    // The literal "null" text is also treated as no active config.
                    if (active.json != null && active.json != string.Empty && active.json != "null")
                    {
                        adConfig = JsonUtils.ParserDataFromJsonString<AdConfigData>(active.json).data;
                        if (adConfig != null)
                        {
                            HTTPClientMain.Instance.GET("/getAllAds/", 
                            HTTPData.CreateData(new string[] { "userId", "gameId" }, new string[] { userId, gameId }), delegate (HTTPResponseCallback callback)
                            {
                                if (callback.json != null && callback.json != string.Empty)
                                {
                                    Debug.Log(callback.json);
                                    // The response is logged in full, then its data array is
                                    // copied into a new list.
                                    this.gameList = JsonUtils.ParserDataFromJsonString<GameAdData>(callback.json).data.ToList<GameAd>();

                                    if (adConfig.displayType == "random")
                                    {
                                        // Sorting by a fresh Guid per element gives a random
                                        // order, reshuffled on every successful fetch.
                                        this.gameList = this.gameList.OrderBy(d=>Guid.NewGuid()).ToList<GameAd>();
                                    }
                                    // Every ItemAd currently in the scene is told to load and then
                                    // reload, so ad slots created before the list arrived pick it
                                    // up.
                                    var items = FindObjectsOfType<ItemAd>();
                                    if (items.Length > 0)
                                    {
                                        for (int i = 0; i < items.Length; i++)
                                        {
                                            items[i].LoadAd();
                                            items[i].ReloadAd();
                                        }
                                    }
                                    if (getCallback != null)
                                        getCallback();
                                }
                            });
                        }
                    }
                }
                catch (Exception e)
                {
                    Debug.LogError("[FAIL] - Get HTTPData Failed");
                }
            });
        }

        public void PutViewAd(string adId)
        {
            // View and click logs for one ad differ only in the type field, "view" or "click",
            // with adId as the detail.
            HTTPClientMain.Instance.GET("/addLogs/", HTTPData.CreateData(new string[] { "objectType", "detail", "type", "userId" }, new string[] { "gameAd", adId, "view", userId }), delegate (HTTPResponseCallback callback) { });
        }

        public void PutClickAd(string adId)
        {
            HTTPClientMain.Instance.GET("/addLogs/", HTTPData.CreateData(new string[] { "objectType", "detail", "type", "userId" }, new string[] { "gameAd", adId, "click", userId }), delegate (HTTPResponseCallback callback) { });
        }

        public void PingServer()
        {
            // Since LoadAd returns from cache, pinging after a successful load sends no request.
            LoadAd();
        }

        public void PutActivePlayGame()
        {
            // Logs the daily-active event with gameId as its detail.
            HTTPClientMain.Instance.GET("/addLogs/", HTTPData.CreateData(new string[] { "objectType", "detail", "type", "userId" }, new string[] { "activeInDay", gameId, "view", userId }), delegate (HTTPResponseCallback callback) { });
        }

        public void PutViewExitGame()
        {
            HTTPClientMain.Instance.GET("/addLogs/", HTTPData.CreateData(new string[] { "objectType", "type", "userId" }, new string[] { "exitGame", "view", userId }), delegate (HTTPResponseCallback callback) { });
        }

        public void PutClickInExitGame()
        {
            
            HTTPClientMain.Instance.GET("/addLogs/", HTTPData.CreateData(new string[] { "objectType", "type", "userId" }, new string[] { "clickInExitGame", "click", userId }), delegate (HTTPResponseCallback callback) { });
        }

        public void PutViewMoreGame()
        {
            HTTPClientMain.Instance.GET("/addLogs/", HTTPData.CreateData(new string[] { "objectType", "type", "userId" }, new string[] { "moregame", "view", userId }), delegate (HTTPResponseCallback callback) { });
        }

        public void PutClickInMoreGame(string adId)
        {
            HTTPClientMain.Instance.GET("/addLogs/", HTTPData.CreateData(new string[] { "objectType", "detail", "type", "userId" }, new string[] { "clickAdInMoreGame", adId, "click", userId }), delegate (HTTPResponseCallback callback) { });
        }

        public void GetLeaderBoard()
        {
            
        }

        public void PutScore(int score)
        {
            
        }
    }
}
