/*
 * Casts a ray forward each frame against the "Raycast Object" layer and keeps the hit object as
 * the target, lets E activate an arcade machine or easter egg by tag, and shows the TextDetect
 * prompt from OnGUI while a target is held.
 */
using UnityEngine;
using UnityEngine.InputSystem;

namespace Lobby
{
    public class Interactor : MonoBehaviour
    {
        [SerializeField]
        private	float		distance = 1.5f;
        [SerializeField]
        private	GameObject	TextDetect;
        private	LayerMask	_mask;
        private	GameObject	_target;

        private void Start()
        {
            _mask = LayerMask.GetMask("Raycast Object");
            TextDetect.SetActive(false);
        }

        private void Update()
        {
            // The ray reaches distance units, 1.5 by default, and only colliders on that layer
            // count.
            if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward), out var hit, distance, _mask))
            {
                Deselect();
                SelectedObject(hit.transform);

                if (hit.collider.tag == "ArcadeMachine" && Keyboard.current.eKey.wasPressedThisFrame)
                    hit.collider.transform.GetComponent<ArcadeMachine>().Activate();

                // Activar el easter egg
                if (hit.collider.tag == "EasterEgg" && Keyboard.current.eKey.wasPressedThisFrame)
                    hit.collider.transform.GetComponent<EasterEgg>().Activate();
            }
            else
            {
                // A miss clears the target, so the prompt hides on the next OnGUI call.
                Deselect();
            }
        }
        
        //OBJETO SELECCIONADO CON EL RAYCAST

        private void SelectedObject(Transform transform)
        {
            _target = transform.gameObject;
        }

        //NULL EL OBJETO SELECCIONADO

        private void Deselect()
        {
            if (_target)
            {
                _target = null;
            }
        }
        
        /// <summary>
        /// OnGUI can run several times per frame, and each call only mirrors whether a target
        /// exists.
        /// </summary>
        public void OnGUI()
        {
            if (_target)
            {
                TextDetect.SetActive(true);
            }
            else
            {
                TextDetect.SetActive(false);
            }
        }
    }
}
