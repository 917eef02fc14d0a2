using UnityEngine;

namespace Rooster
{
    /// <summary>
    /// One cross-promotion slot: it shows gameList[index] once the ad list is loaded.
    /// </summary>
    public class ItemAd : MonoBehaviour
    {
        public int index;

        public GameAd gameAd { get; private set; }

        public void LoadAd()
        {
            var list = SingletonGame<RoosterAdManager>.Instance.gameList;
            if (list != null && index < list.Count)
            {
                gameAd = list[index];
            }
        }

        public void ReloadAd()
        {
            if (gameAd != null)
            {
                SingletonGame<RoosterAdManager>.Instance.PutViewAd(gameAd.id);
            }
        }
    }
}
