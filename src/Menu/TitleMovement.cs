using UnityEngine;

namespace Menu
{
    /// <summary>
    /// Moves the title against the cursor by at most 20 units on each axis, around where it
    /// started.
    /// </summary>
    public class TitleMovement : MonoBehaviour
    {
        private float _mousePosX;
        private float _mousePosY;
        private Vector2 _initialPosition;

        private void Start()
        {
            // The base position is stored once, so the offset is always taken from where the title
            // first sat.
            _initialPosition = GetComponent<RectTransform>().position;
        }
        
        private void Update()
        {
            // Posición del cursor en una constante para no modificar el valor del cursor en el método Update
            _mousePosX = -Input.mousePosition.x;
            // Y is negated as well, so the title moves opposite to the cursor on both axes.
            _mousePosY = -Input.mousePosition.y;
        
            // Cálculo del movimiento del título
            GetComponent<RectTransform>().position = new Vector2(_mousePosX / Screen.width * 20 + _initialPosition.x, _mousePosY / Screen.height * 20 + _initialPosition.y);
        }
    }
}
