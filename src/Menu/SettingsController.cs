using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Menu
{
    /// <summary>
    /// Drives the settings menu and restores volume, brightness, quality and resolution from
    /// PlayerPrefs when the scene starts.
    /// </summary>
    public class SettingsController : MonoBehaviour
    {
        // Volumen del juego
        [SerializeField]
        private Slider sliderVolume;
        [SerializeField]
        private float sliderValueVolume;
        [SerializeField]
        private Image imageMute;
    
        // Brillo del juego
        [SerializeField]
        private Slider sliderBrightness;
        [SerializeField]
        private float sliderValueBrightness;
        [SerializeField]
        private Image panelBrightness;
    
        // Pantalla completa
        [SerializeField]
        private Toggle toggleFullScreen;
    
        // Calidad del juego
        [SerializeField]
        private TMP_Dropdown dropdownQuality;
        [SerializeField]
        private int quality;
    
        // Resolución del juego
        [SerializeField]
        private TMP_Dropdown dropdownResolution;
        [SerializeField] 
        private Resolution[] resolutions;
        // Declara la lista de resoluciones únicas
        private List<Resolution> _uniqueResolutions = new List<Resolution>();

        /// <summary>
        /// Each slider value is set before the code that reads it, so stored values show up on the
        /// controls as the menu opens.
        /// </summary>
        private void Start()
        {
            // Carga del volumen actualizado, si se inicia por primera vez el por defecto es un 0.5
            sliderVolume.value = PlayerPrefs.GetFloat("Volume", 0.5f);
        
            // Volumen de audio
            AudioListener.volume = sliderVolume.value;
            // The mute image reads this field, which no change event sets for an unchanged slider.
            sliderValueVolume = sliderVolume.value;
        
            // Comprueba si el volumen está a 0 para cambiar la imagen del altavoz
            SliderIsMute();

            // Carga de la pantalla del brillo
            sliderBrightness.value = PlayerPrefs.GetFloat("Brightness", 0.5f);
        
            // Brillo del juego
            panelBrightness.color = new Color(panelBrightness.color.r, panelBrightness.color.g, panelBrightness.color.b, sliderBrightness.value);
        
            // Pantalla completa del juego
            toggleFullScreen.isOn = Screen.fullScreen;
        
            // Calidad de los gráficos del juego
            quality = PlayerPrefs.GetInt("ImageQuality", 6);
            // Setting the dropdown value first lets ChangeQuality read it back, apply that level
            // and store it again.
            dropdownQuality.value = quality;
            ChangeQuality();
        
            // Resolución del juego
            SearchResolution();
        }

        // Slider que calcula el volumen del juego, un mínimo de 0 y un máximo de 1
        // Cambio de volumen
        public void ChangeSliderVolume(float value)
        {
            // The mute image is driven by this field, so it must be updated before SliderIsMute
            // runs.
            sliderValueVolume = value;
        
            // Almacena el volumen en las preferencias
            PlayerPrefs.SetFloat("Volume", sliderValueVolume);
        
            // Volumen de audio
            AudioListener.volume = sliderVolume.value;
        
            // Comprueba si el volumen está a 0 para cambiar la imagen del altavoz
            SliderIsMute();
        }
    
        // Imagen del altavoz que cambia cuando el volumen silencia el audio del juego
        public void SliderIsMute()
        {
            // Only an exact zero shows the mute image; any small nonzero volume keeps it hidden.
            imageMute.enabled = (sliderValueVolume == 0);
        }
    
        // Slider que calcula el brillo del juego, un mínimo de 0 y un máximo de 1
        // Cambio de brillo
        public void ChangeSliderBrightness(float value)
        {
            // The value becomes the alpha of the overlay panel, so 0 leaves the panel fully
            // transparent and 1 makes it fully opaque.
            sliderValueBrightness = value;
        
            // Guarda el brillo actualizado
            PlayerPrefs.SetFloat("Brightness", sliderValueBrightness);
        
            // Brillo del juego
            panelBrightness.color = new Color(panelBrightness.color.r, panelBrightness.color.g, panelBrightness.color.b, sliderValueBrightness);
        }
    
        // Pantalla completa
        // Si está desactivado se activa el Toogle
        // Si está activado se desactiva el Toogle
        public void ActivateFullScreen(bool fullScreen)
        {
            // Only the full screen flag changes; the current resolution is kept.
            Screen.fullScreen = fullScreen;
        }
    
        // Cambiar calidad del juego
        public void ChangeQuality()
        {
            // Cambiar la calidad y la del guardado
            QualitySettings.SetQualityLevel(dropdownQuality.value);
            // Saves the dropdown index, so Start restores the same position on the next run.
            PlayerPrefs.SetInt("ImageQuality", dropdownQuality.value);
        }

        // Búsqueda de la mejor resolución del monitor para el juego
        public void SearchResolution()
        {
            // Recuperar todas las resoluciones del monitor
            this.resolutions = Screen.resolutions;
            // Limpiar las opciones del dropdown
            dropdownResolution.ClearOptions();
        
            // Local list of labels; it shadows the resolutions field, which is reached through
            // this.
            List<string> resolutions = new List<string>();
            int selectedResolutionIndex = 0;

            for (int i = 0; i < this.resolutions.Length; i++)
            {
                // Modes wider than 1920 or taller than 1080 are left out, so the dropdown never
                // offers them.
                if (this.resolutions[i].width <= 1920 && this.resolutions[i].height <= 1080)
                {
                    // Get the string representation of the resolution
                    string resolutionString = this.resolutions[i].width + "x" + this.resolutions[i].height;
                    resolutions.Add(resolutionString);

                    // This list stays in step with the labels, so a dropdown index maps straight
                    // to a Resolution here.
                    _uniqueResolutions.Add(this.resolutions[i]);

                    // Check if the current resolution matches the screen resolution
                    if (this.resolutions[i].width == Screen.currentResolution.width && 
                        this.resolutions[i].height == Screen.currentResolution.height)
                    {
                        // Where several modes match the current width and height, the last match
                        // wins; with no match the first entry stays selected.
                        selectedResolutionIndex = _uniqueResolutions.Count - 1; // Adjust for unique resolutions list
                    }
                }
            }

            // Añadir nuevas opciones a la lista resolutions
            dropdownResolution.AddOptions(resolutions);
            // Buscar la mejor resolución y asignarsela
            dropdownResolution.value = selectedResolutionIndex;

            // Refrescar los cambios
            dropdownResolution.RefreshShownValue();
        }
    
        // Cambio de la resolución del juego
        public void ChangeResolution(int value)
        {
            // The value must be a valid index into _uniqueResolutions, which SearchResolution
            // fills.
            var resolution = _uniqueResolutions[value];
            
            // Actualizar la resolución de la pantalla del juego
            Screen.SetResolution(resolution.width, resolution.height, Screen.fullScreen);
        }
    }
}
