/*
 * Holds the server's JSON replies as objects: each reply wraps its payload in data, which is one
 * game, one ad config or an array of games.
 */
namespace Rooster
{
    // Field names as in the server's JSON.
    public class GameAd
    {
        public string id;
        public string gPlus;
        public GameConfig gameConfig;
    }

    public class GameConfig
    {
        public int version;
    }

    public class GameInfoData
    {
        public GameAd data;
    }

    public class AdConfig
    {
        public string displayType;
    }

    public class AdConfigData
    {
        public AdConfig data;
    }

    public class GameAdData
    {
        public GameAd[] data;
    }
}
