using UnityEngine;

namespace Lobby
{
    /// <summary>
    /// Keeps the character across scene loads; a copy found when returning to the lobby destroys
    /// itself.
    /// </summary>
    public class SaveCharacter : MonoBehaviour
    {
        // Este script se utiliza para no destruir los personajes, ni la cámara, ni la iluminación
        
        // Singleton del personaje y el mapa
        public static SaveCharacter instance;

        /// <summary>
        /// The first instance is kept; any later one is destroyed.
        /// </summary>
        private void Awake()
        {
            if (instance == null)
            {
                // Si no hay instancia de script, la asignamos
                instance = this;

                // Evitamos destruir el objeto al cambiar de escena
                DontDestroyOnLoad(gameObject);
            }
            else
            {
                // The duplicate in the reloaded scene is removed, so the kept character stays.
                ResetToInitialState();
            }
        }
        
        public void ResetToInitialState()
        {
            // Destruimos los objetos persistentes de vuelta al lobby
            
            Destroy(this.gameObject);
        }

        /// <summary>
        /// Affects the stored instance and the map together, whichever object this call is made on.
        /// </summary>
        public void ChangeState(bool state)
        {
            // Cambiamos el estado de personaje y mapa
            instance.gameObject.SetActive(state);
            // Needs SaveMap.instance to be set first.
            SaveMap.instance.ChangeState(state);
        }
    }
}
