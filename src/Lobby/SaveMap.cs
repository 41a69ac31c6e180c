using UnityEngine;

namespace Lobby
{
    /// <summary>
    /// Keeps the map across scene loads; a copy found when returning to the lobby destroys itself.
    /// </summary>
    public class SaveMap : MonoBehaviour
    {
        // Este script se utiliza para no destruir los personajes, ni la cámara, ni la iluminación
        
        // Singleton del personaje y el mapa
        public static SaveMap instance;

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
                // The duplicate in the reloaded scene is removed, so the kept map stays.
                ResetToInitialState();
            }
        }
        
        public void ResetToInitialState()
        {
            // Destruimos los objetos persistentes de vuelta al lobby
            
            Destroy(this.gameObject);
        }

        // Cambia el estado del modelo 3D
        public void ChangeState(bool state)
        {
            // Works on the stored instance, whichever object this call is made on.
            instance.gameObject.SetActive(state);
        }
    }
}
