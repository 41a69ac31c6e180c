using UnityEngine;

namespace Lobby
{
    /// <summary>
    /// Passes input to the animator and lets a jump start only while the ground check touches
    /// groundMask.
    /// </summary>
    public class AnimationCharacter : MonoBehaviour
    {
        [SerializeField]
        private Animator animator;
        [SerializeField]
        private	Rigidbody	rb;
        [SerializeField]
        private	Transform	groundCheck;
        [SerializeField]
        private	LayerMask	groundMask;
        [SerializeField]
        private	float		groundDistance = 0.1f;
        private bool		_isGrounded;

        private void Update()
        {
            // GetAxis is smoothed, so these values ramp between -1 and 1 instead of jumping.
            float moveX = Input.GetAxis("Horizontal");
            float moveY = Input.GetAxis("Vertical");
        
            // Actualizar los parámetros del animator
            animator.SetFloat("VelX", moveX);
            animator.SetFloat("VelY", moveY);

            // Invertir la animación solo cuando el personaje está en movimiento
            bool isMoving = moveX != 0 || moveY != 0;
            // Cleared again by PlayDanceAnimation, so a dance does not keep this flag set.
            animator.SetBool("Other", isMoving);

            // Reproducir animación de baile si las teclas 1 o 2 son presionadas
            if (Input.GetKeyDown(KeyCode.Alpha1))
                PlayDanceAnimation("Dance1");
            else if (Input.GetKeyDown(KeyCode.Alpha2))
                PlayDanceAnimation("Dance2");

            // Salto
            if (Input.GetKeyDown(KeyCode.Space))
            {
                // _isGrounded is refreshed in FixedUpdate, so it can be one physics step old here.
                if (_isGrounded)
                {
                    animator.Play("Jump");
                }
            }
        }

        /// <summary>
        /// Plays the named animator state straight away, skipping transitions.
        /// </summary>
        private void PlayDanceAnimation(string animationName)
        {
            // Desactivar la inversión durante el baile
            animator.SetBool("Other", false);
            // Reproducir la animación de baile
            animator.Play(animationName);
        }

        /// <summary>
        /// Checks a sphere of radius groundDistance around groundCheck, against groundMask layers
        /// only.
        /// </summary>
        private void FixedUpdate()
        {
            // Comprobar si el fondo está tocando el objeto con layer = groundMask
            _isGrounded = Physics.CheckSphere(groundCheck.position, groundDistance, groundMask);
        }
    }
}
