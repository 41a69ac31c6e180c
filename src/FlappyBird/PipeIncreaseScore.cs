/*
 * When an object tagged Player enters this trigger, adds one point through the Score singleton and
 * raises the shared pipe speed by speedIncreaseAmount, 0.1 by default.
 */
using UnityEngine;

namespace FlappyBird
{
    public class PipeIncreaseScore : MonoBehaviour
    {
        [SerializeField]
        private float speedIncreaseAmount = 0.1f;

        private void OnTriggerEnter2D(Collider2D other)
        {
            if (other.gameObject.CompareTag("Player"))
            {
                Score.instance.UpdateScore();
                // Aumentar la velocidad del pipe
                MovePipe.IncreaseSpeed(speedIncreaseAmount);
            }
        }
    }
}
