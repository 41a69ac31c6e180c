/*
 * Drives the FlappyBird scene through the shared text host: each test starts the scene, feeds
 * input lines such as space, click and wait=N, and checks the returned state fields. Glide pins
 * the bird at a chosen height with zero gravity, so the checks on pipes, score and ground do not
 * depend on flapping. PassFirstPipe uses Glide at the first pipe's gapY to fly level through the
 * gap. The base class clears preferences and static game state before each test, so HighScore
 * starts empty.
 */
using FlappyBird;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class FlappyBirdTests : SceneTest
    {
        [Fact]
        public void Scene_waits_paused_until_space_starts_it()
        {
            var state = Start("FlappyBird");
            // Before space the game is frozen at timeScale 0 with only the start screen shown;
            // space sets timeScale to 1, hides that screen and turns on the game view and music.
            Assert.Equal(("0", "on", "off", "off"), (state["timeScale"], state["start"], state["game"], state["music"]));
            state = Step("space");
            Assert.Equal(("1", "off", "on", "on"), (state["timeScale"], state["start"], state["game"], state["music"]));
        }

        [Fact]
        public void Click_pushes_the_bird_up_and_it_tilts_with_its_speed()
        {
            Start("FlappyBird");
            Step("space wait=10");
            // A click sets the vertical speed to exactly 1.5; the next step shows a positive tilt
            // while rising, and after 15 more steps of falling the tilt is negative.
            Assert.Equal("1.5", Step("click")["vy"]);
            Assert.True(Number(Step("")["tilt"]) > 0);
            Assert.True(Number(Step("wait=15")["tilt"]) < 0);
        }

        [Fact]
        public void No_flap_at_or_above_y_1_2()
        {
            Start("FlappyBird");
            Step("space");
            // At 1.2 the bird is at the flap ceiling, so the click must leave vy at 0.
            Glide(1.2f);
            Assert.Equal("0", Step("click")["vy"]);
        }

        [Fact]
        public void Pipes_spawn_within_0_45_move_left_and_go_after_10_seconds()
        {
            Start("FlappyBird");
            // Glide runs before space so the bird sits at y 5, clear of the pipes, while they are
            // counted.
            Glide(5);
            var state = Step("space wait=120");
            Assert.Equal("2", state["pipes"]);
            // Each step advances 0.02 seconds here, so 120 steps move the first pipe left from x
            // 1.5 by initialSpeed times 2.4.
            Assert.Equal(1.5f - MovePipe.initialSpeed * 0.02f * 120, Number(state["pipeX"]), 2);
            Assert.InRange(Number(state["gapY"]), -0.45f, 0.45f);
            // After 560 steps in all, pipes older than 10 seconds must be gone, leaving 5.
            Assert.Equal("5", Step("wait=440")["pipes"]);
        }

        [Fact]
        public void Pipes_spawn_more_often_as_the_speed_grows()
        {
            Start("FlappyBird");
            Glide(5);
            // Doubling the speed before starting must give 3 pipes in the same 120 steps instead
            // of 2.
            MovePipe.IncreaseSpeed(MovePipe.initialSpeed);
            Assert.Equal("3", Step("space wait=120")["pipes"]);
        }

        [Fact]
        public void Passing_a_gap_scores_speeds_up_and_stores_a_new_best()
        {
            var state = PassFirstPipe();
            // One pass raises the speed from the 0.75 seen after a restart to 0.85 and stores 1 as
            // the best.
            Assert.Equal(("1", "1", "0.85"), (state["score"], state["best"], state["speed"]));
            Assert.Equal(1, PlayerPrefs.GetInt("HighScore"));
        }

        [Fact]
        public void Only_the_player_scores_and_a_lower_score_keeps_the_best()
        {
            PlayerPrefs.SetInt("HighScore", 5);
            var state = PassFirstPipe();
            Assert.Equal(("1", "5"), (state["score"], state["best"]));
            Assert.Equal(5, PlayerPrefs.GetInt("HighScore"));
            Start("FlappyBird");
            // Retagging the bird checks that only the object tagged as the player scores;
            // PassFirstPipe(false) then reads gapY from this fresh scene instead of starting
            // again.
            Host.Components<FlyBehavior>().Single().gameObject.tag = "Untagged";
            Assert.Equal("0", PassFirstPipe(false)["score"]);
        }

        [Fact]
        public void Collision_ends_the_game_and_space_restarts_it_at_once()
        {
            PassFirstPipe();
            // Giving gravity back lets the bird fall out of the gap and hit something within 60
            // steps, which freezes time.
            Host.Components<Rigidbody2D>().Single().gravityScale = 1;
            var state = Step("wait=60");
            Assert.Equal(("on", "0"), (state["gameover"], state["timeScale"]));
            Step("space");
            // The restart is read one empty step after space: speed and score are back at their
            // start values while the best of 1 stays.
            state = Step("");
            Assert.Equal(("off", "1", "0.75", "0", "1"), (state["gameover"], state["timeScale"], state["speed"], state["score"], state["best"]));
            // Gravity works again after the restart, so five steps later the bird is below 0.
            Assert.True(Number(Step("wait=5")["y"]) < 0);
        }

        [Fact]
        public void Ground_grows_and_snaps_back_past_its_width()
        {
            Start("FlappyBird");
            Glide(5);
            var ground = Host.Components<SpriteRenderer>().Single();
            Step("space wait=50");
            // The ground sprite starts 4 wide and must be 1.3 wider after 50 steps; 30 more steps
            // must bring it back under 4.5.
            Assert.Equal(4 + 1.3f, ground.size.x, 2);
            Step("wait=30");
            Assert.True(ground.size.x < 4.5f);
        }

        // Starts the game and lets the bird glide level through the first pipe's gap.
        private static Dictionary<string, string> PassFirstPipe(bool start = true)
        {
            var gap = Number((start ? Start("FlappyBird") : Step(""))["gapY"]);
            Step("space");
            Glide(gap);
            return Step("wait=140");
        }

        // Holds the bird at height y with no gravity, clear of or level with the pipes.
        private static void Glide(float y)
        {
            var bird = Host.Components<Rigidbody2D>().Single();
            // Places the bird at x -0.5 and the given y; zero velocity and zero gravity keep it
            // there, so the pipes decide every collision or pass.
            bird.transform.position = new Vector3(-0.5f, y);
            bird.velocity = new Vector2(0, 0);
            bird.gravityScale = 0;
        }
    }
}
