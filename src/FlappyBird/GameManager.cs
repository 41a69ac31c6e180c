using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

namespace FlappyBird
{
    // GameOver de una manera más generalizada
    public static class GameState
    {
        /// <summary>
        /// A static field outlives the scene reload, so after a game over the next load skips the
        /// start pause.
        /// </summary>
        public static bool GameOver { get; set; } = false;
    }
    
    /// <summary>
    /// Handles pausing, starting and game over for the bird minigame with Time.timeScale.
    /// </summary>
    public class GameManager : MonoBehaviour
    {
        // Singleton
        public static GameManager instance;
        [SerializeField]
        private GameObject gameCanvas;
        [SerializeField]
        private GameObject menuStopCanvas;
        [SerializeField]
        private GameObject imgGameOver;
        private	AudioSource	_audioSource;

        private void Awake()
        {
            // Only the first instance is stored, but every instance still runs InitializeGame.
            if (instance == null)
            {
                instance = this;
            }
            _audioSource = GetComponent<AudioSource>();
            Debug.Log("AUDIO AÑADIDO");
            InitializeGame();
        }

        // Preparación de la ventana del juego completa
        private void InitializeGame()
        {
            // A fresh start waits paused on the start canvas; after a game over the reloaded scene
            // runs at once.
            if (!GameState.GameOver)
            {
                // Pausar el juego
                gameCanvas.SetActive(true);
                imgGameOver.SetActive(false);
                menuStopCanvas.SetActive(false);
                Time.timeScale = 0;
            
                // Confinar el cursor dentro de la ventana
                Cursor.lockState = CursorLockMode.Confined;
            }
            else
            {
                Time.timeScale = 1;
                menuStopCanvas.SetActive(true);
            }
        }

        /// <summary>
        /// timeScale 0 stands for both the start pause and the game over screen, so Space starts or
        /// restarts the game.
        /// </summary>
        private void Update()
        {
            // Inicio con la barra espaciadora mientras está en pausa
            if (Time.timeScale == 0 && Keyboard.current.spaceKey.wasPressedThisFrame)
            {
                StartGame();
            }
        }

        public void GameOver()
        {
            // Versión con el GameOver
            gameCanvas.SetActive(true);
            imgGameOver.SetActive(true);
            menuStopCanvas.SetActive(false);
            // Set before the reload, so StartGame and InitializeGame take the restart path.
            GameState.GameOver = true;
            
            // Confinar el cursor dentro de la ventana
            Cursor.lockState = CursorLockMode.Confined;

            // Freezes movement and lets Update wait for Space.
            Time.timeScale = 0;
        }

        /// <summary>
        /// Restarts the scene after a game over; otherwise it unpauses.
        /// </summary>
        public void StartGame()
        {
            // Musica activada
            _audioSource.Play();
            
            // Arranque del juego
            if (GameState.GameOver)
            {
                // Restablecer la velocidad inicial del juego
                MovePipe.ResetSpeed();
                
                // Recarga de la escena inicial
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
            }
            // Se despausa el juego en celocidad 1
            else
            {
                Time.timeScale = 1;
                gameCanvas.SetActive(false);
                menuStopCanvas.SetActive(true);
                imgGameOver.SetActive(false);
            }
        }
    }
}
