/*
 * Drives the Menu scene, whose sliders, toggle and dropdowns are set by lines such as volume=0 or
 * resolution=0, and checks both the shown state and what lands in PlayerPrefs. Opening with no
 * stored values gives the defaults, and a second Start reads the values stored just before it.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class MenuTests : SceneTest
    {
        [Fact]
        public void Opening_restores_the_stored_settings_or_the_defaults()
        {
            var state = Start("Menu");
            // With empty preferences, volume and brightness start at 0.5, quality at level 5 and
            // fullscreen on.
            Assert.Equal(("0.5", "0.5", "5", "on"), (state["volume"], state["brightness"], state["quality"], state["fullscreen"]));
            PlayerPrefs.SetFloat("Volume", 0.2f);
            PlayerPrefs.SetFloat("Brightness", 0.7f);
            PlayerPrefs.SetInt("ImageQuality", 3);
            state = Start("Menu");
            Assert.Equal(("0.2", "0.7", "3"), (state["volume"], state["brightness"], state["quality"]));
        }

        [Fact]
        public void Volume_is_set_and_stored_and_mutes_only_at_zero()
        {
            Start("Menu");
            var state = Step("volume=0");
            Assert.Equal(("0", "on"), (state["volume"], state["mute"]));
            // The default of 1 proves that 0 was really stored rather than missing.
            Assert.Equal(0, PlayerPrefs.GetFloat("Volume", 1));
            // Even a tiny volume such as 0.001 unmutes.
            Assert.Equal("off", Step("volume=0.001")["mute"]);
        }

        [Fact]
        public void Brightness_sets_the_panel_alpha_and_is_stored()
        {
            Start("Menu");
            // The brightness field reports the panel's alpha, which must equal the slider value.
            Assert.Equal("0.8", Step("brightness=0.8")["brightness"]);
            Assert.Equal(0.8f, PlayerPrefs.GetFloat("Brightness"));
        }

        [Fact]
        public void Fullscreen_toggle_sets_the_screen()
        {
            Start("Menu");
            Assert.Equal("off", Step("fullscreen=off")["fullscreen"]);
        }

        [Fact]
        public void Quality_is_set_and_stored()
        {
            Start("Menu");
            Assert.Equal("2", Step("quality=2")["quality"]);
            Assert.Equal(2, PlayerPrefs.GetInt("ImageQuality"));
        }

        [Fact]
        public void Resolutions_up_to_1920x1080_are_offered_with_the_current_one_selected()
        {
            var state = Start("Menu");
            // Index 2 selects 1920x1080, the current mode, and choosing index 0 applies 800x600.
            Assert.Equal(("800x600,1280x720,1920x1080", "2"), (state["options"], state["selected"]));
            Assert.Equal("800x600", Step("resolution=0")["resolution"]);
        }

        [Fact]
        public void Title_moves_against_the_cursor_by_at_most_20()
        {
            Start("Menu");
            // Moving the cursor from 480,540 to the far corner moves the title further left and
            // down, to 940,880.
            Assert.Equal("955,890", Step("mouse=480,540")["title"]);
            Assert.Equal("940,880", Step("mouse=1920,1080")["title"]);
        }
    }
}
