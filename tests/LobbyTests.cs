/*
 * Drives the Lobby scene: input lines set the h and v axes, press the keys 1, 2, space and e, turn
 * the view by degrees or wait steps, and the state reports animator values, what the view targets
 * and which objects are shown. The tests cover movement and dance animations, jumping only on the
 * ground, targeting of the arcade machine and the easter egg, loading a scene from the machine,
 * and the single kept character and map after a reload.
 */
using Lobby;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    public class LobbyTests : SceneTest
    {
        [Fact]
        public void Axes_drive_the_animator_and_keys_play_dances_and_jump()
        {
            Start("Lobby");
            var state = Step("h=1 v=-0.5");
            // The axes go straight to the velX and velY animator values.
            Assert.Equal(("1", "-0.5", "on"), (state["velX"], state["velY"], state["other"]));
            state = Step("h=1 1");
            // Key 1 plays Dance1 and switches other off even while h still reads 1.
            Assert.Equal(("off", "Dance1"), (state["other"], state["playing"]));
            Assert.Equal("Dance2", Step("2")["playing"]);
            Assert.Equal("Jump", Step("space")["playing"]);
        }

        [Fact]
        public void Jump_plays_only_while_grounded()
        {
            Start("Lobby");
            // Lifting the character one unit and waiting a step leaves it off the ground, so space
            // must play nothing.
            SaveCharacter.instance.transform.position = new Vector3(0, 1, 0);
            Step("wait=1");
            Assert.Equal("none", Step("space")["playing"]);
        }

        [Fact]
        public void Prompt_shows_only_while_an_object_is_targeted()
        {
            Assert.Equal("on", Start("Lobby")["prompt"]);
            // Turning 180 degrees leaves no object targeted, so the prompt goes off.
            Assert.Equal("off", Step("turn=180")["prompt"]);
        }

        [Fact]
        public void E_on_the_arcade_machine_loads_the_minigame_and_hides_the_kept_objects()
        {
            Start("Lobby");
            Step("e");
            // The loaded scene shows in the state one step after e.
            var state = Step("");
            Assert.Equal(("FlappyBird", "off", "off"), (state["scene"], state["character"], state["map"]));
        }

        [Fact]
        public void E_does_nothing_with_no_target_or_an_empty_scene_name()
        {
            Start("Lobby");
            Step("turn=180 e");
            // sceneName is private, so reflection blanks it; turning back to 0 and pressing e must
            // then leave the Lobby loaded.
            typeof(ArcadeMachine).GetField("sceneName", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .SetValue(Host.Components<ArcadeMachine>().Single(), "");
            Step("turn=0 e");
            var state = Step("");
            Assert.Equal(("Lobby", "on", "off"), (state["scene"], state["character"], state["egg"]));
        }

        [Fact]
        public void E_on_the_easter_egg_shows_its_hidden_object()
        {
            Start("Lobby");
            // At 90 degrees the easter egg is the target.
            Assert.Equal("on", Step("turn=90 e")["egg"]);
        }

        [Fact]
        public void Loading_the_lobby_again_keeps_one_character_and_one_map()
        {
            Start("Lobby");
            // Reloading the scene in place must not duplicate the kept character or map.
            SceneManager.LoadScene("Lobby");
            var state = Step("");
            Assert.Equal(("on", "on"), (state["character"], state["map"]));
            Assert.Single(Host.Components<SaveCharacter>());
            Assert.Single(Host.Components<SaveMap>());
        }
    }
}
