// The start: does the part of a Unity scene and player. It builds the scene with the game's classes, sets their
// serialized fields, wires the buttons, runs the frame loop and reads the typed commands that README.md lists.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using uCPf;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

var levels = new List<(AudioClip, string)>();
for (int i = 0; i + 1 < args.Length; i += 2)
{
    levels.Add((Scene.LoadWav(args[i]), args[i + 1]));
}

if (levels.Count == 0)
{
    Console.WriteLine("Usage: dotnet run --project example -- MUSIC.wav AUTHOR [MUSIC.wav AUTHOR ...] < commands.txt");
    return 2;
}

Scene.Build(levels);
Scene.Run(Console.In);
return 0;

public static class Scene
{
    private static AvatarController avatar;

    public static void Build(IList<(AudioClip clip, string author)> levels)
    {
        Make("Main Camera", null, 0, 0, typeof(Camera)).tag = "MainCamera";
        Make("Player", null, 2.3f, -0.7f, typeof(Animator), typeof(RanaController)).tag = "Player";
        Make("Social", null, 0, 0, typeof(SocialController));
        Make("Backdrop", null, 0, 0, typeof(Image), typeof(Colores));
        Set<Colores>("Backdrop", ("timeToLerp", 3f), ("images", new[] { GameObject.Find("Backdrop").GetComponent<Image>() }),
            ("colors", new[] { new Color(0.2f, 0.6f, 0.3f), new Color(0.1f, 0.4f, 0.8f), new Color(0.9f, 0.7f, 0.2f) }));

        Transform ui = Make("UI", null, -965, -1080, typeof(RectTransform), typeof(StartScroller)).transform;
        Make("Title", ui, 120, 400, typeof(RectTransform), typeof(Text), typeof(EditorPositionFixer)).GetComponent<Text>().text = "Frog dance";
        Set<StartScroller>("UI", ("rayCastLocker", Make("Locker", null, 0, 0, typeof(Image))));
        Text score = Make("Score", ui, 400, 300, typeof(Text)).GetComponent<Text>();
        var music = Make("GameController", null, 0, 0, typeof(AudioSource), typeof(GameController)).GetComponent<AudioSource>();
        var game = music.GetComponent<GameController>();
        Button("Start", ui).onClick.AddListener(game.StartGameClick);

        Make("Tutorial", null, 0, 0, typeof(TutorialController));
        Set<TutorialController>("Tutorial", ("hintTime", 2f), ("hints", new[]
        {
            Hint("HintLeft", "Hold the left zone (left mouse button) as a note reaches it"),
            Hint("HintRight", "Hold the right zone (right mouse button) as a note reaches it")
        }));

        Make("BonusesSpawner", null, 0, 0, typeof(BonusesSpawner));
        Set<BonusesSpawner>("BonusesSpawner", ("controller", game), ("auidoSource", music),
            ("bonuses", new[] { Bonus("Note"), Bonus("Chord"), Bonus("Star") }),
            ("spawners", new[] { Make("SpawnerLeft", null, -3, 5), Make("SpawnerRight", null, 3, 5) }));

        Make("Music", null, 0, 0, typeof(MusicController));
        Set<MusicController>("Music", ("clips", levels.Select(level => level.clip).ToArray()),
            ("authors", levels.Select(level => level.author).ToArray()), ("audioSource", music), ("gameController", game));
        var levelsPart = GameObject.Find("Music").GetComponent<MusicController>();
        for (int i = 0; i < levels.Count; i++)
        {
            int level = i;
            Button(levels[i].clip.name, ui).onClick.AddListener(() => levelsPart.SelectPart(level));
        }

        Set<GameController>("GameController", ("tutorial", GameObject.Find("Tutorial").GetComponent<TutorialController>()),
            ("spawner", GameObject.Find("BonusesSpawner").GetComponent<BonusesSpawner>()), ("UI", ui), ("scoreText", score),
            ("joysticks", new[] { Zone("ZoneLeft", -3, game), Zone("ZoneRight", 3, game) }), ("levels", levelsPart), ("auidoSource", music));

        avatar = Make("Avatar", null, 0, 0, typeof(Screenshoter), typeof(AvatarController)).GetComponent<AvatarController>();
        Set<AvatarController>("Avatar", ("gameController", game));
        GameObject quad = Make("CameraQuad", null, 0, 0, typeof(MeshRenderer));
        quad.SetActive(false);
        Make("Background", null, 0, 0, typeof(BackgroundController));
        Sprite[] sprites = new[] { "Pond", "Forest", "Stage" }.Select(n => new Sprite { name = n }).ToArray();
        var backgroundSprite = Make("BackgroundSprite", null, 0, 0, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
        backgroundSprite.sprite = sprites[0];
        Set<BackgroundController>("Background", ("parts", sprites), ("background", backgroundSprite),
            ("webBackground", quad.GetComponent<MeshRenderer>()), ("prevButton", Button("Prev", ui)), ("colorButton", Button("Color", ui)),
            ("nextButton", Button("Next", ui)));
        Button("Prev", ui).onClick.AddListener(avatar.UpdateMode);
        Button("Next", ui).onClick.AddListener(avatar.UpdateMode);
        avatar.layersDictionary = new[]
        {
            new AvatarController.Part { Title = "Music", Entry = levelsPart },
            new AvatarController.Part { Title = "Background", Entry = GameObject.Find("Background").GetComponent<BackgroundController>() }
        };
        Button("Photo", ui).onClick.AddListener(avatar.RequestPhoto);
        Button("Share", ui).onClick.AddListener(avatar.RequestShareAvatar);

        GameObject picker = Make("ColorPicker", null, 0, 0, typeof(ColorPicker), typeof(ColorPickerController));
        Button("Close", picker.transform).onClick.AddListener(picker.GetComponent<ColorPickerController>().Hide);
        GameObject menu = Make("InGameMenu", null, 0, 0);
        Button("Stop", menu.transform).onClick.AddListener(() => game.EndGame(false));
        menu.SetActive(false);
        Make("Menu", null, 0, 0, typeof(MenuController));
        Set<MenuController>("Menu", ("gameMenu", menu));
        Engine.Frame();
    }

    /// <summary>
    /// Runs one typed command, then a frame. The end of input quits.
    /// </summary>
    public static void Run(TextReader input)
    {
        for (string line; (line = input.ReadLine()) != null;)
        {
            Command(line);
        }

        Engine.Quit();
    }

    public static void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string name = string.Join(' ', words.Skip(1));
        GameObject target = GameObject.Find(name);
        try
        {
            switch (words.FirstOrDefault())
            {
                case null:
                    return;
                case "wait":
                    Engine.Run(float.Parse(name));
                    return;
                case "click" or "down" or "up" when target == null:
                    Console.WriteLine("No shown object named " + name);
                    return;
                case "click" or "down" or "up":
                    if (words[0] != "up")
                        Engine.Pointer(target, EventTriggerType.PointerDown);
                    if (words[0] != "down")
                        Engine.Pointer(target, EventTriggerType.PointerUp);
                    if (words[0] == "click")
                        Engine.Pointer(target, EventTriggerType.PointerClick);
                    break;
                case "mouse":
                    Input.SetMouseButton(int.Parse(words[1]), words[2] == "down");
                    break;
                case "pick":
                    ColorPickerController.ColorPicker.Pick(new Color(float.Parse(words[1]), float.Parse(words[2]), float.Parse(words[3]), float.Parse(words[4])));
                    break;
                case "save":
                    avatar.SaveAvatar(name);
                    break;
                case "load":
                    avatar.LoadAvatar(name);
                    break;
                case "look":
                    Look();
                    break;
                default:
                    Console.WriteLine("Unknown command: " + line);
                    return;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
        {
            Console.WriteLine("Bad command: " + line);
        }

        Engine.Frame();
    }

    /// <summary>
    /// Prints each shown object's text, sprite, colour and texture.
    /// </summary>
    private static void Look()
    {
        foreach (GameObject obj in Engine.Active<Transform>().Select(t => t.gameObject))
        {
            string shown = (obj.GetComponent<Text>() is Text text ? " text \"" + text.text.Replace("\n", " / ") + "\"" : string.Empty)
                + (obj.GetComponent<SpriteRenderer>() is SpriteRenderer sprite ? " sprite " + sprite.sprite?.name + " " + sprite.color : string.Empty)
                + (obj.GetComponent<Graphic>() is Graphic graphic ? " " + graphic.color : string.Empty)
                + (obj.GetComponent<MeshRenderer>()?.material.mainTexture is Texture texture ? " texture " + texture.GetType().Name : string.Empty);
            if (shown.Length > 0)
            {
                Console.WriteLine(obj.name + ":" + shown);
            }
        }
    }

    /// <summary>
    /// Reads a 16-bit PCM WAV file; the clip is named after the file.
    /// </summary>
    public static AudioClip LoadWav(string path)
    {
        using var reader = new BinaryReader(File.OpenRead(path));
        reader.ReadBytes(12);
        int channels = 1, rate = 0, bits = 0;
        while (true)
        {
            string chunk = new string(reader.ReadChars(4));
            int size = reader.ReadInt32();
            if (chunk == "fmt ")
            {
                reader.ReadInt16();
                channels = reader.ReadInt16();
                rate = reader.ReadInt32();
                reader.ReadBytes(6);
                bits = reader.ReadInt16();
                reader.ReadBytes(size - 16);
            }
            else if (chunk == "data" && bits == 16)
            {
                float[] data = Enumerable.Range(0, size / 2).Select(_ => reader.ReadInt16() / 32768f).ToArray();
                AudioClip clip = AudioClip.Create(Path.GetFileNameWithoutExtension(path), data.Length / channels, channels, rate, false);
                clip.SetData(data, 0);
                return clip;
            }
            else if (chunk == "data")
            {
                throw new InvalidDataException(path + " is not 16-bit PCM");
            }
            else
            {
                reader.ReadBytes(size + size % 2);
            }
        }
    }

    private static GameObject Make(string name, Transform parent, float x, float y, params Type[] types)
    {
        var obj = new GameObject(name, types);
        obj.transform.SetParent(parent);
        obj.transform.localPosition = new Vector3(x, y);
        return obj;
    }

    private static void Set<T>(string name, params (string field, object value)[] fields) where T : Component
    {
        foreach (var (field, value) in fields)
        {
            Engine.Set(GameObject.Find(name).GetComponent<T>(), field, value);
        }
    }

    private static Button Button(string name, Transform parent) =>
        (GameObject.Find(name) ?? Make(name, parent, 0, 0, typeof(Image), typeof(Button), typeof(EventTrigger))).GetComponent<Button>();

    private static GameObject Hint(string name, string text)
    {
        GameObject hint = Make(name, null, 0, 2, typeof(Text));
        hint.GetComponent<Text>().text = text;
        hint.SetActive(false);
        return hint;
    }

    /// <summary>
    /// A pooled bonus template, kept hidden as a prefab is.
    /// </summary>
    private static Bonus Bonus(string name)
    {
        GameObject template = Make(name, null, 0, 0, typeof(Rigidbody2D), typeof(Collider2D), typeof(Bonus));
        template.GetComponent<Collider2D>().size = new Vector2(0.5f, 0.5f);
        template.SetActive(false);
        return template.GetComponent<Bonus>();
    }

    /// <summary>
    /// A touch zone, hidden until a session starts, with its FX: the catcher, shown while the zone is held.
    /// </summary>
    private static GameObject Zone(string name, float x, GameController game)
    {
        GameObject zone = Make(name, null, x, -3, typeof(GameButton));
        GameObject fx = Make("FX", zone.transform, 0, 0, typeof(Collider2D), typeof(Deletor));
        fx.tag = "Respawn";
        fx.GetComponent<Collider2D>().size = new Vector2(2, 1);
        Engine.Set(fx.GetComponent<Deletor>(), "button", zone.GetComponent<GameButton>());
        Engine.Set(zone.GetComponent<GameButton>(), "controller", game);
        Engine.Set(zone.GetComponent<GameButton>(), "joystick", Make("Joystick", zone.transform, 0, 0));
        Engine.Set(zone.GetComponent<GameButton>(), "bumFx", fx);
        fx.SetActive(false);
        zone.SetActive(false);
        return zone;
    }
}
