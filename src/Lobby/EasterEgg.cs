using UnityEngine;

namespace Lobby
{
    /// <summary>
    /// Shows the lobby's hidden surprise when the player presses E on it.
    /// </summary>
    public class EasterEgg : MonoBehaviour
    {
        // Starts inactive in the scene.
        [SerializeField]
        private GameObject hiddenObject;

        public void Activate()
        {
            hiddenObject.SetActive(true);
        }
    }
}
