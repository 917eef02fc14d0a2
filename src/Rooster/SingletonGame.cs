using UnityEngine;

namespace Rooster
{
    /// <summary>
    /// Instance is the scene's object of type T, found on first use and again once it is destroyed.
    /// </summary>
    public class SingletonGame<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<T>();
                }
                return instance;
            }
        }
    }
}
