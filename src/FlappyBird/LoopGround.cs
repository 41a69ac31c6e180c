/*
 * Animates the ground by growing its sprite's drawn width by speed units per second, then snapping
 * back to the width read at Start once it passes width, so the tiled pattern keeps shifting and
 * loops.
 */
using UnityEngine;

namespace FlappyBird
{
    public class LoopGround : MonoBehaviour
    {
        [SerializeField]
        private float speed = 1.3f;
        [SerializeField]
        private float width = 6f;
        private SpriteRenderer _spriteRenderer;
        private Vector2 _startSize;

        private void Start()
        {
            _spriteRenderer = GetComponent<SpriteRenderer>();
            _startSize = _spriteRenderer.size;
        }

        private void Update()
        {
            // Mover el suelo un poco mas hacia la izq
            _spriteRenderer.size = new Vector2(_spriteRenderer.size.x + speed * Time.deltaTime, _spriteRenderer.size.y);

            // Reovcación del suelo 
            if (_spriteRenderer.size.x > width)
            {
                // The start width must be below width, or this reset runs every frame.
                _spriteRenderer.size = _startSize;
            }
        }
    }
}
