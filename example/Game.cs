using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using FlappyBird;
using Lobby;
using Menu;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Does Unity's part: builds the three scenes as their scene files hold them and runs frames
    /// from typed input.
    /// </summary>
    public static class Game
    {
        // The scenes in build order.
        public static readonly (string name, Action build)[] Scenes = { ("Menu", BuildMenu), ("Lobby", BuildLobby), ("FlappyBird", BuildFlappyBird) };
        /// <summary>
        /// Filled by the scene builders and read by Apply and State. A field whose scene has not
        /// been built is null, so a token for it throws and Step prints the error.
        /// </summary>
        private static Slider _volume;
        private static Slider _brightness;
        private static Image _mute;
        private static Image _panel;
        private static Toggle _fullScreen;
        private static TMP_Dropdown _quality;
        private static TMP_Dropdown _resolution;
        private static RectTransform _title;
        private static GameObject _prompt;
        private static GameObject _surprise;
        private static GameObject _startCanvas;
        private static GameObject _gameCanvas;
        private static GameObject _gameOver;
        private static AudioSource _music;
        private static TextMeshProUGUI _score;
        private static TextMeshProUGUI _best;

        /// <summary>
        /// Loads the named scene on a screen that offers four modes, at 1920x1080 full screen.
        /// </summary>
        public static void Start(string scene)
        {
            // Clears objects, pending destroys, contacts, time scale and input left from an
            // earlier run before the scene list is refilled.
            Host.Reset();
            Host.scenes.Clear();
            Host.scenes.AddRange(Scenes);
            // State prints the resolution dropdown's options and the screen size, so the result
            // can be checked against these four modes.
            Screen.resolutions = new[] { Mode(800, 600), Mode(1280, 720), Mode(1920, 1080), Mode(2560, 1440) };
            Screen.SetResolution(1920, 1080, true);
            // LoadScene only marks the scene as pending. The Frame below runs its builder and the
            // first Awake and Start calls; before that, GetActiveScene would index scene -1.
            SceneManager.LoadScene(scene);
            Host.Frame();
        }

        /// <summary>
        /// Applies a line of tokens to one frame, runs it, or as many as wait gives, and returns
        /// the state line.
        /// </summary>
        public static string Step(string line)
        {
            // One frame by default. A wait token replaces this, and if a line has several wait
            // tokens the last one wins.
            int frames = 1;
            foreach (var token in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            {
                // Splits at the first '=' only. A bare token such as 'space' gives one part, so
                // parts[^1] is the key itself, which that case ignores. 'mouse=10,20' gives the
                // key 'mouse' and the value '10,20'.
                var parts = token.Split('=', 2);
                try
                {
                    // Apply returns null for every token except wait, so frames keeps its value.
                    frames = Apply(parts[0], parts[^1]) ?? frames;
                }
                catch (Exception e)
                {
                    // A bad token is reported and skipped. The remaining tokens still apply and
                    // the frames still run.
                    Console.WriteLine("error: " + token + ": " + e.Message);
                }
            }
            // With 'space wait=3', Space is down in the first frame only. The end of that frame
            // clears it, and 'h=1 wait=3' likewise tilts the axis for one frame.
            for (int i = 0; i < frames; i++)
            {
                Host.Frame();
            }
            return State();
        }

        // Returns the number of frames for wait, else null.
        private static int? Apply(string key, string value)
        {
            switch (key)
            {
                case "space": Input.keysDown.Add(KeyCode.Space); break;
                case "e": Input.keysDown.Add(KeyCode.E); break;
                case "1": Input.keysDown.Add(KeyCode.Alpha1); break;
                case "2": Input.keysDown.Add(KeyCode.Alpha2); break;
                case "click": Input.keysDown.Add(KeyCode.Mouse0); break;
                case "h": Input.axes["Horizontal"] = Number(value); break;
                case "v": Input.axes["Vertical"] = Number(value); break;
                // The value must be 'x,y'. Without a comma, index 1 throws, and Step catches it; z
                // stays zero.
                case "mouse": Input.mousePosition = new Vector3(Number(value.Split(',')[0]), Number(value.Split(',')[1])); break;
                // The character's animation would turn it; here the heading is typed.
                case "turn": SaveCharacter.instance.transform.rotation = Quaternion.Euler(0, Number(value), 0); break;
                case "volume": _volume.value = Number(value); break;
                case "brightness": _brightness.value = Number(value); break;
                // Any value other than on or off throws, so the toggle is left unchanged.
                case "fullscreen": _fullScreen.isOn = value switch { "on" => true, "off" => false, _ => throw new FormatException("on or off") }; break;
                case "quality": _quality.value = int.Parse(value); break;
                case "resolution": _resolution.value = int.Parse(value); break;
                // A count of zero or less runs no frame, because the loop in Step never enters.
                case "wait": return int.Parse(value);
                default: throw new ArgumentException("unknown token");
            }
            return null;
        }

        public static string State()
        {
            var scene = SceneManager.GetActiveScene().name;
            // Any active scene other than Menu or Lobby is read as FlappyBird.
            if (scene == "Menu")
            {
                // The line reads the objects the settings act on (listener volume, panel alpha,
                // screen and quality settings) rather than the sliders and toggle themselves.
                return $"Menu volume={Text(AudioListener.volume)} mute={On(_mute.enabled)} brightness={Text(_panel.color.a)} fullscreen={On(Screen.fullScreen)}"
                    + $" quality={QualitySettings.GetQualityLevel()} resolution={Screen.width}x{Screen.height} options={string.Join(",", _resolution.options)}"
                    + $" selected={_resolution.value} title={Text(_title.position.x)},{Text(_title.position.y)}";
            }
            if (scene == "Lobby")
            {
                var animator = SaveCharacter.instance.GetComponent<Animator>();
                return $"Lobby velX={Text(animator.GetFloat("VelX"))} velY={Text(animator.GetFloat("VelY"))} other={On(animator.GetBool("Other"))}"
                    + $" playing={animator.playing ?? "none"} prompt={On(_prompt.activeSelf)} egg={On(_surprise.activeSelf)}" + Kept();
            }
            var bird = Host.Components<FlyBehavior>().First().transform;
            // The nearest pipe not yet passed: its half width is 0.15 and the bird's 0.05.
            var pipes = Host.Components<MovePipe>().Select(p => p.transform.position).ToList();
            // A pipe counts as ahead while its x plus 0.2 (pipe half width 0.15 plus bird half
            // width 0.05) is right of the bird. With the bird at -0.5, a pipe at -0.69 is ahead
            // (-0.49) and one at -0.71 is not (-0.51). The nearest such pipe is shown, or 'none'.
            var ahead = pipes.Where(p => p.x + 0.2f > bird.position.x).OrderBy(p => p.x).Select(p => $"{Text(p.x)} gapY={Text(p.y)}").FirstOrDefault() ?? "none gapY=none";
            return $"FlappyBird y={Text(bird.position.y)} vy={Text(bird.GetComponent<Rigidbody2D>().velocity.y)} tilt={Text(bird.rotation.eulerAngles.z)}"
                + $" pipes={pipes.Count} pipeX={ahead} speed={Text(MovePipe.speed)} score={_score.text} best={_best.text} timeScale={Text(Time.timeScale)}"
                + $" start={On(_startCanvas.activeSelf)} game={On(_gameCanvas.activeSelf)} gameover={On(_gameOver.activeSelf)} music={On(_music.isPlaying)}" + Kept();
        }

        // Whether the lobby's kept character and map are active, where they exist.
        private static string Kept()
        {
            // Only the character is tested, through Object's bool conversion, so a missing or
            // destroyed character gives an empty string. The map's instance is then read without a
            // check.
            return SaveCharacter.instance ? $" character={On(SaveCharacter.instance.gameObject.activeSelf)} map={On(SaveMap.instance.gameObject.activeSelf)}" : "";
        }

        private static void BuildMenu()
        {
            _title = new GameObject("Title").AddComponent<RectTransform>();
            _title.position = new Vector3(960, 900);
            _title.gameObject.AddComponent<TitleMovement>();
            _volume = Add<Slider>("VolumeSlider");
            _mute = Add<Image>("MuteImage");
            _brightness = Add<Slider>("BrightnessSlider");
            _panel = Add<Image>("BrightnessPanel");
            // State reports this alpha as brightness, so it reads 0 until a listener changes the
            // panel.
            _panel.color = new Color(0, 0, 0, 0);
            _fullScreen = Add<Toggle>("FullScreenToggle");
            _quality = Add<TMP_Dropdown>("QualityDropdown");
            // Six levels, chosen by index 0 to 5 through the quality token.
            _quality.options.AddRange(new[] { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" });
            _resolution = Add<TMP_Dropdown>("ResolutionDropdown");
            // Set writes each value into the field with the given name. A name matching no field
            // makes GetField return null, and SetValue then throws.
            var settings = Set(Add<SettingsController>("Settings"), ("sliderVolume", _volume), ("imageMute", _mute), ("sliderBrightness", _brightness),
                ("panelBrightness", _panel), ("toggleFullScreen", _fullScreen), ("dropdownQuality", _quality), ("dropdownResolution", _resolution));
            // The controls' listeners, as the scene wires them.
            _volume.onValueChanged.AddListener(settings.ChangeSliderVolume);
            _brightness.onValueChanged.AddListener(settings.ChangeSliderBrightness);
            _fullScreen.onValueChanged.AddListener(settings.ActivateFullScreen);
            // ChangeQuality takes no argument, so the lambda drops the index the event passes.
            _quality.onValueChanged.AddListener(_ => settings.ChangeQuality());
            _resolution.onValueChanged.AddListener(settings.ChangeResolution);
        }

        // The character stands on the map's ground box, facing the arcade machine; the easter
        // egg is to its right.
        private static void BuildLobby()
        {
            // The stub's NameToLayer adds unseen names, so these calls register both layers before
            // any mask is built from them.
            int groundLayer = LayerMask.NameToLayer("Ground"), raycastLayer = LayerMask.NameToLayer("Raycast Object");
            _prompt = Add<TextMeshProUGUI>("PromptText").gameObject;
            // The character starts at the origin, on top of the ground box: the box is centred at
            // -0.5 with height 1, so its top is at 0.
            var character = Add<SaveCharacter>("Character", 0, 0.05f).gameObject;
            character.tag = "Player";
            // The character's own transform serves as the ground check point, and the mask holds
            // only the Ground layer.
            Set(character.AddComponent<AnimationCharacter>(), ("animator", character.AddComponent<Animator>()), ("rb", character.AddComponent<Rigidbody>()),
                ("groundCheck", character.transform), ("groundMask", (LayerMask)LayerMask.GetMask("Ground")));
            Set(character.AddComponent<Interactor>(), ("TextDetect", _prompt));
            var map = Add<SaveMap>("Map", 0, -0.5f).gameObject;
            // Placed on the same Ground layer the mask above names, so sphere checks against that
            // mask find it.
            map.layer = groundLayer;
            map.AddComponent<BoxCollider>().size = new Vector3(20, 1, 20);
            _surprise = Hidden("Surprise");
            // At z=1.2, straight ahead of the character at heading 0. The game it loads is
            // FlappyBird.
            var machine = Set(Add<ArcadeMachine>("ArcadeMachine", 0, 1, 1.2f), ("sceneName", "FlappyBird")).gameObject;
            // At x=1.2, so the character faces it after 'turn=90'.
            var egg = Set(Add<EasterEgg>("EasterEgg", 1.2f, 1, 0), ("hiddenObject", _surprise)).gameObject;
            foreach (var target in new[] { machine, egg })
            {
                // Tagged as its class is named.
                target.tag = target.name;
                // Both targets share the raycast layer. Each gets a box 0.5 by 2 by 0.5 centred at
                // y=1, spanning heights 0 to 2.
                target.layer = raycastLayer;
                target.AddComponent<BoxCollider>().size = new Vector3(0.5f, 2, 0.5f);
            }
        }

        // The bird on the left, pipes coming from the right edge and the ground along the bottom.
        private static void BuildFlappyBird()
        {
            _startCanvas = Hidden("StartCanvas");
            _gameCanvas = Hidden("GameCanvas");
            _gameOver = Hidden("GameOverImage");
            _music = Add<AudioSource>("GameManager");
            // The start canvas goes into gameCanvas and the game canvas into menuStopCanvas. State
            // reports them as start and game.
            Set(_music.gameObject.AddComponent<GameManager>(), ("gameCanvas", _startCanvas), ("menuStopCanvas", _gameCanvas), ("imgGameOver", _gameOver));
            // The bird sits at x=-0.5, the point pipes are measured against in State.
            var bird = Add<FlyBehavior>("Bird", -0.5f, 0).gameObject;
            bird.tag = "Player";
            // Only objects with a Rigidbody2D fall and have their boxes tested for contacts, so
            // the bird is the one moving body.
            bird.AddComponent<Rigidbody2D>();
            Box(bird, 0, 0.1f, 0.1f);
            // Solid above and below a gap of 0.5, with a trigger in the gap.
            var pipe = Host.Prefab(new GameObject("Pipe"));
            pipe.AddComponent<MovePipe>();
            pipe.AddComponent<PipeIncreaseScore>();
            // Each solid half is 0.3 wide and 3 tall, centred 1.75 from the middle. Its inner edge
            // is at 1.75 - 3/2 = 0.25, which leaves a 0.5 gap.
            Box(pipe, 1.75f, 0.3f, 3);
            Box(pipe, -1.75f, 0.3f, 3);
            // A contact with a trigger sends OnTriggerEnter2D to both objects instead of
            // OnCollisionEnter2D.
            Box(pipe, 0, 0.05f, 0.5f).isTrigger = true;
            // Spawner at x=1.5, the right edge of the play area.
            Set(Add<PipeSpawner>("PipeSpawner", 1.5f, 0), ("pipe", pipe));
            var ground = Add<SpriteRenderer>("Ground", 0, -1.4f);
            ground.size = new Vector2(4, 0.4f);
            ground.gameObject.AddComponent<LoopGround>();
            // This box spans y -1.6 to -1.2. The bird touches it once its centre drops below
            // -1.15, where the gap between centres falls under (0.1 + 0.4) / 2.
            Box(ground.gameObject, 0, 8, 0.4f);
            _score = Add<TextMeshProUGUI>("ScoreText");
            _best = Add<TextMeshProUGUI>("HighScoreText");
            Set(Add<Score>("Score"), ("currentScoreText", _score), ("highScoreText", _best));
        }

        /// <summary>
        /// The GameObject constructor also adds the object to Host's list, so it belongs to the
        /// scene now being built.
        /// </summary>
        private static T Add<T>(string name, float x = 0, float y = 0, float z = 0) where T : Component, new()
        {
            var obj = new GameObject(name);
            obj.transform.position = new Vector3(x, y, z);
            return obj.AddComponent<T>();
        }

        // Sets serialized fields, private ones too, as loading a scene does.
        private static T Set<T>(T target, params (string field, object value)[] fields)
        {
            foreach (var (field, value) in fields)
            {
                // The field is looked up on the static type T, so a private field declared only on
                // a base class is not found.
                typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
            }
            return target;
        }

        private static GameObject Hidden(string name)
        {
            var obj = new GameObject(name);
            // Host.Components skips inactive objects, so these get no Awake, Start or Update until
            // they are activated.
            obj.SetActive(false);
            return obj;
        }

        /// <summary>
        /// The offset is vertical only, so the box is centred y above the transform and spans the
        /// given width and height.
        /// </summary>
        private static BoxCollider2D Box(GameObject obj, float y, float width, float height)
        {
            var box = obj.AddComponent<BoxCollider2D>();
            box.offset = new Vector2(0, y);
            box.size = new Vector2(width, height);
            return box;
        }

        private static Resolution Mode(int width, int height)
        {
            return new Resolution { width = width, height = height };
        }

        private static float Number(string text)
        {
            // Parsed with the invariant culture, so the decimal point is always '.'. A comma never
            // acts as one, which keeps 'x,y' unambiguous.
            return float.Parse(text, CultureInfo.InvariantCulture);
        }

        private static string Text(float value)
        {
            // Prints up to three decimals and drops trailing zeros. For example, 2 prints as 2,
            // 1.25 as 1.25, and 0.12345 as 0.123.
            return value.ToString("0.###", CultureInfo.InvariantCulture);
        }

        private static string On(bool value)
        {
            return value ? "on" : "off";
        }
    }
}
