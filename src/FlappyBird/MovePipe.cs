using UnityEngine;

namespace FlappyBird
{
    /// <summary>
    /// Every pipe shares one static speed, so a change shows up on all of them at once.
    /// </summary>
    public class MovePipe : MonoBehaviour
    {
        public const float initialSpeed = 0.75f;
        public static float speed = initialSpeed;

        private void Update()
        {
            // Mover la tuberia hacia la izquierda por medio de speed calculado en la instanciación del prefab
            transform.position += Vector3.left * speed * Time.deltaTime;
        }

        // Aumentar la velocidad del juego
        public static void IncreaseSpeed(float amount)
        {
            // The speed has no upper limit.
            speed += amount;
        }

        // Reinicio de la velocidad del juego
        public static void ResetSpeed()
        {
            speed = initialSpeed;
        }
    }
}
