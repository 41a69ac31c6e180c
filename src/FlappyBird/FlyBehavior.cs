/*
 * Makes the bird flap on a left click or space press by setting its upward velocity, tilts it each
 * physics step by its vertical speed, and calls GameOver on any collision.
 */
using UnityEngine;
using UnityEngine.InputSystem;

namespace FlappyBird
{
    public class FlyBehavior : MonoBehaviour
    {
        [SerializeField]
        private float velocity = 1.5f;
        [SerializeField]
        private float rotationSpeed = 10;
        private	Rigidbody2D	_rb;

        private void Start()
        {
            _rb = GetComponent<Rigidbody2D>();
        }

        private void Update()
        {
            // Flaps are ignored at or above y = 1.2; below that height the velocity is replaced,
            // not added to, so each flap gives the same lift.
            if ((Mouse.current.leftButton.wasPressedThisFrame || Keyboard.current.spaceKey.wasPressedThisFrame) && transform.position.y < 1.2f)
            {
                // Impulso vertical hacia arriba
                GetComponent<Rigidbody2D>().velocity = Vector2.up * velocity;
            }
        }

        private void FixedUpdate()
        {
            // Rotación en Z proporcional a la velocidad Y
            transform.rotation = Quaternion.Euler(0, 0, _rb.velocity.y * rotationSpeed);
        }

        // Colisiones
        private void OnCollisionEnter2D(Collision2D other)
        {
            GameManager.instance.GameOver();
        }
    }
}
