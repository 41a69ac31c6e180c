/*
 * When activated, loads the configured scene and hides the persistent character and map; with an
 * empty sceneName it does nothing.
 */
using UnityEngine;

namespace Lobby
{
    public class ArcadeMachine : MonoBehaviour
    {
        [SerializeField]
        private string sceneName = "";

        public void Activate()
        {
            if (sceneName != "")
            {
                // Cargar la escena
                LoadingSceneHelper.LoadScene(sceneName);
                SaveCharacter.instance.ChangeState(false);
                
            }
        }
    }
}
