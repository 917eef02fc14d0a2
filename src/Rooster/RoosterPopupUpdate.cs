/*
 * Show keeps the game it was given and makes the panel visible.
 */
using UnityEngine;

namespace Rooster
{
    public class RoosterPopupUpdate : SingletonGame<RoosterPopupUpdate>
    {
        public GameObject panel;

        public GameAd gameInfo { get; private set; }

        public void Show(GameAd game)
        {
            gameInfo = game;
            panel.SetActive(true);
        }
    }
}
