using Example;
using FlappyBird;
using Lobby;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Starts each test as a new run would, with no saved preferences, and reads the example's
    /// state lines.
    /// </summary>
    public abstract class SceneTest
    {
        protected SceneTest()
        {
            PlayerPrefs.DeleteAll();
            SaveCharacter.instance = null;
            SaveMap.instance = null;
            Score.instance = null;
            GameManager.instance = null;
            GameState.GameOver = false;
            MovePipe.ResetSpeed();
        }

        protected static Dictionary<string, string> Start(string scene)
        {
            Game.Start(scene);
            return Read(Game.State());
        }

        protected static Dictionary<string, string> Step(string line)
        {
            return Read(Game.Step(line));
        }

        protected static float Number(string text)
        {
            return float.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
        }

        // The scene's name is under "scene".
        private static Dictionary<string, string> Read(string state)
        {
            return state.Split(' ').Select(p => p.Split('=', 2)).ToDictionary(p => p.Length > 1 ? p[0] : "scene", p => p.Last());
        }
    }
}
