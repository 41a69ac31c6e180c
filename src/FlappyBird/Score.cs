using TMPro;
using UnityEngine;

namespace FlappyBird
{
    /// <summary>
    /// Holds the current score and keeps the best score saved in PlayerPrefs.
    /// </summary>
    public class Score : MonoBehaviour
    {
        // Singleton para ser compartida en el programa
        public static Score instance;
        [SerializeField]
        private TextMeshProUGUI currentScoreText;
        [SerializeField]
        private TextMeshProUGUI highScoreText;
        private int _score;

        /// <summary>
        /// Only the first instance is kept as instance.
        /// </summary>
        private void Awake()
        {
            if (instance == null)
            {
                instance = this;
            }
        }

        private void Start()
        {
            // Mostrar el score actual y el highscore de este único script
            currentScoreText.text = _score.ToString();
            // Shows the best saved score, or 0 when none is saved yet.
            highScoreText.text = PlayerPrefs.GetInt("HighScore", 0).ToString();
            UpdateHighScore();
        }

        // Actualizar la puntuación mas alta y mostrarla en el canvas new UI - INTERFAZ DE USUARIO
        private void UpdateHighScore()
        {
            // A new best is written at once, so it is kept even if the run never reaches game
            // over.
            if (_score > PlayerPrefs.GetInt("HighScore"))
            {
                PlayerPrefs.SetInt("HighScore", _score);
                highScoreText.text = _score.ToString();
            }
        }

        // Actualización del score de manera pública
        public void UpdateScore()
        {
            _score++;
            // Actualización del texto en el canvas new UI - INTERFAZ DE USUARIO
            currentScoreText.text = _score.ToString();
            UpdateHighScore();
        }
    }
}
