// The start: does the engine's part. It builds the scene the scripts look up, starts the game
// server stand-in on this machine, runs frames at 60 a second and plays the actions read from
// standard input, one a line.
using System;
using System.Globalization;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Runs the session in a fixed order: the server starts first because Build reads its Url, then
    /// every input line is played, then the last screen is printed, the host quits and the server
    /// stops. Returns 0 once input runs out, also when some actions only printed an error.
    /// </summary>
    public static int Main(string[] args)
    {
        GameServer.Server _server = new GameServer.Server(0, 3);
        _server.Start();
        Scene.Build(_server.Url);
        string _line;
        // ReadLine gives null at end of input, which ends the loop; a blank line still reaches
        // Play, which ignores it.
        while ((_line = Console.ReadLine()) != null)
        {
            Scene.Play(_line.Trim());
        }
        Console.Write(EngineHost.ScreenDump());
        EngineHost.Quit();
        _server.Stop();
        return 0;
    }
}

public static class Scene
{
    /// <summary>
    /// One frame at 60 a second, about 0.0167 s; drag, click and key each advance the engine by
    /// this step.
    /// </summary>
    const float FrameTime = 1f / 60;

    // Builds the scene with every root inactive, then wakes the roots in order, as a scene load does.
    public static void Build(string serverUrl)
    {
        HTTPControllerScript.SetUrl();
        // Assigned after SetUrl, so this address replaces any value SetUrl gave urlRequest.
        HTTPControllerScript.urlRequest = serverUrl;
        List<GameObject> _roots = new List<GameObject>();

        BaseService _service = Make("BaseService", null).AddComponent<BaseService>();
        // Make does not deactivate a child, so it is switched off here; since it is not a root, it
        // stays off when the roots wake.
        _service._loadingAds = Make("LoadingAds", _service.transform);
        _service._loadingAds.SetActive(false);
        _roots.Add(_service.gameObject);
        // Each ad script has its own root, so they wake in this order: BaseService, AdsController,
        // each network, then BeginScence, all before the camera, player and UI.
        _roots.Add(Make("AdsController", null).AddComponent<AdsController>().gameObject);
        _roots.Add(Make("AdsAdmob", null).AddComponent<AdsAdmobScript>().gameObject);
        _roots.Add(Make("AdsFAN", null).AddComponent<AdsFANScript>().gameObject);
        _roots.Add(Make("AdsAdx", null).AddComponent<AdsAdxScript>().gameObject);
        _roots.Add(Make("AdsIronSource", null).AddComponent<AdsIronSourceScript>().gameObject);
        _roots.Add(Make("AdsUnity", null).AddComponent<AdsUnityScript>().gameObject);
        _roots.Add(Make("BeginScence", null).AddComponent<BeginScenceController>().gameObject);

        Camera _camera = Make("Main Camera", null).AddComponent<Camera>();
        _camera.transform.localPosition = new Vector3(0, 1, -10);
        _roots.Add(_camera.gameObject);

        Player _player = Make("Player", null).AddComponent<Player>();
        _player.GameCamera = _camera;
        GameObject _ball = Make("Ball", null);
        // Ball.OnDrag reads this gravity scale when it draws the aim, so the dots follow the same
        // gravity as the flight.
        _ball.AddComponent<Rigidbody2D>().gravityScale = 2;
        _ball.AddComponent<CircleCollider2D>().radius = 0.25f;
        // Added after the Rigidbody2D because Ball's Awake looks it up; the ball is a root, so the
        // parent it records is null.
        _player.nBall = _ball.AddComponent<Ball>();
        _player.NowBasket = Basket("Basket1");
        _player.NextBasket = Basket("Basket2");
        _player.WaitBasket = Basket("Basket3");
        // AimLine's Awake collects children 1, 2, ... until one is missing; as the root is
        // inactive it runs only when the roots wake, after Dots has added all 8.
        _player.nAimLine = Make("AimLine", null).AddComponent<AimLine>();
        Dots(_player.nAimLine.transform, 8);
        _player.nMoveLine = Make("MoveLine", null).AddComponent<MoveLine>();
        Dots(_player.nMoveLine.transform, 5);
        _player.Obstacle = Make("Obstacles", null).AddComponent<ObstacleManager>();
        for (int i = 1; i <= 5; i++)
        {
            _player.Obstacle.Obstacle_List.Add(Make("Obstacle" + i, _player.Obstacle.transform).transform);
        }
        _player.Effect = Make("Effect", null);
        _roots.AddRange(new[] { _player.gameObject, _ball, _player.NowBasket.gameObject, _player.NextBasket.gameObject, _player.WaitBasket.gameObject, _player.nAimLine.gameObject, _player.nMoveLine.gameObject, _player.Obstacle.gameObject, _player.Effect });

        GameObject _control = Make("GameControl", null);
        _control.AddComponent<ConfigLoad>();
        _control.AddComponent<GameTouch>();
        _control.AddComponent<GameControl>();
        _roots.Add(_control);

        Transform _canvas = Make("Canvas", null).transform;
        // UI_Manager finds labels and buttons by fixed paths such as UI_Ofen/Score, so the names
        // below must stay as written.
        _canvas.gameObject.AddComponent<UI_Manager>();
        Label(Make("UI_Start", _canvas).AddComponent<BaseView>().transform, "DragIt", "DRAG IT!");
        Transform _ofen = Make("UI_Ofen", _canvas).AddComponent<BaseView>().transform;
        Label(_ofen, "Score", "0");
        Label(_ofen, "GetScore", "");
        Label(_ofen, "NewBest", "");
        Button(_ofen, "Setup");
        UI_Setup _setup = Make("UI_Setup", _canvas).AddComponent<UI_Setup>();
        _setup.OpenSprite = new Sprite { name = "SwitchOn" };
        _setup.CloseSprite = new Sprite { name = "SwitchOff" };
        Label(Make("Logo", _setup.transform).transform, "Text", "");
        foreach (string _row in new[] { "Music", "Vibrate" })
        {
            Transform _t = Make(_row, _setup.transform).transform;
            Label(_t, "Title", "");
            Transform _bg = Button(_t, "BG");
            _bg.gameObject.AddComponent<Image>();
            Label(_bg, "Open", "");
            Make("Button", _bg);
        }
        Label(Button(_setup.transform, "Languge"), "Text", "");
        Transform _picker = Make("LangugeMain", _setup.transform).transform;
        Label(Button(_picker, "Languge0"), "Text", "ENGLISH");
        Label(Button(_picker, "Languge1"), "Text", "中文");
        Button(_setup.transform, "Play");
        Transform _chance = Make("UI_SecondChance", _canvas).AddComponent<BaseView>().transform;
        Button(_chance, "Revive");
        Button(_chance, "Skip");
        Transform _over = Make("UI_HighScore", _canvas).AddComponent<BaseView>().transform;
        Label(_over, "Score", "");
        Label(_over, "BestTitle", "");
        Label(_over, "Best", "");
        Button(_over, "Restart");
        Make("ReviewPanel", _canvas).AddComponent<reviewPanel>();
        _roots.Add(_canvas.gameObject);

        foreach (GameObject _root in _roots)
        {
            // Waking a root runs the Awake and OnEnable of its components; children were never
            // deactivated, so they wake with their root.
            _root.SetActive(true);
        }
    }

    // Plays one action line; see the README for the list.
    public static void Play(string line)
    {
        // Words are split on single spaces with empty entries dropped, so repeated spaces are fine
        // and a blank line gives no words.
        string[] _w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (_w.Length == 0)
        {
            return;
        }
        switch (_w[0])
        {
            case "wait":
                EngineHost.Run(Number(_w[1]));
                break;
            case "drag":
                Vector3 _from = new Vector3(Number(_w[1]), Number(_w[2]));
                Vector3 _to = new Vector3(Number(_w[3]), Number(_w[4]));
                // Seven frames move the pointer from start to end in sixths with the button down:
                // drag 0 0 0 -3 visits y = 0, -0.5, ..., -3.
                for (int i = 0; i <= 6; i++)
                {
                    Input.SetMouse(true, Vector3.Lerp(_from, _to, i / 6f));
                    EngineHost.Step(FrameTime);
                }
                // With "hold" the button stays down, so the aim can be seen; the next drag goes on from it.
                if (_w.Length < 6 || _w[5] != "hold")
                {
                    // The release comes one frame later at the end point, so the pointer does not
                    // move on the release frame.
                    Input.SetMouse(false, _to);
                    EngineHost.Step(FrameTime);
                }
                break;
            case "click":
                Click(_w.Length > 1 ? _w[1] : string.Empty);
                break;
            case "key":
                // The key name is parsed ignoring case, so key escape and key Escape are the same.
                Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), _w[1], true));
                EngineHost.Step(FrameTime);
                break;
            case "screen":
                Console.Write(EngineHost.ScreenDump());
                break;
            default:
                Console.WriteLine("Unknown action: " + line);
                break;
        }
    }

    // The object at a path such as "Canvas/UI_Setup/Play", or null.
    public static Transform Find(string path)
    {
        // The part before the first slash names a root, matched as the first parentless object of
        // that name; the rest, e.g. UI_Setup/Play of Canvas/UI_Setup/Play, is searched with
        // Transform.Find below it. A path without a slash returns the root itself.
        int _cut = path.IndexOf('/');
        GameObject _root = GameObject.All.Find(g => g.transform.parent == null && g.name == (_cut < 0 ? path : path.Substring(0, _cut)));
        return _root == null ? null : _cut < 0 ? _root.transform : _root.transform.Find(path.Substring(_cut + 1));
    }

    static void Click(string path)
    {
        Transform _t = Find(path);
        Button _button = _t == null ? null : _t.GetComponent<Button>();
        if (_button == null)
        {
            Console.WriteLine("No button at " + path);
        }
        else if (!_button.gameObject.activeInHierarchy)
        {
            // A button under a hidden view exists but is not active in the hierarchy, so it is
            // reported rather than clicked.
            Console.WriteLine("Button " + path + " is not shown");
        }
        else
        {
            // The listeners run first, then one frame lets their effects show.
            _button.onClick.Invoke();
            EngineHost.Step(FrameTime);
        }
    }

    static float Number(string text)
    {
        // Invariant culture, so 0.5 parses the same under any system locale.
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    static GameObject Make(string name, Transform parent)
    {
        GameObject _go = new GameObject(name);
        // Roots start inactive so nothing wakes before Build's last loop; children keep their own
        // active flag and follow their root.
        if (parent == null)
        {
            _go.SetActive(false);
        }
        else
        {
            _go.transform.parent = parent;
        }
        return _go;
    }

    static BasketNet Basket(string name)
    {
        BasketNet _basket = Make(name, null).AddComponent<BasketNet>();
        _basket.transform.localScale = Vector3.one * 0.48f;
        // The trigger must be a direct child: Ball takes the BasketNet from the parent of the
        // collider it enters.
        CircleCollider2D _net = Make("Net", _basket.transform).AddComponent<CircleCollider2D>();
        _net.isTrigger = true;
        _basket._star = Make("Star", _basket.transform);
        return _basket;
    }

    static void Dots(Transform line, int count)
    {
        for (int i = 1; i <= count; i++)
        {
            // Names 1 to count, the names AimLine's Awake searches for.
            Make(i.ToString(), line);
        }
    }

    static void Label(Transform parent, string name, string text)
    {
        Make(name, parent).AddComponent<Text>().text = text;
    }

    static Transform Button(Transform parent, string name)
    {
        return Make(name, parent).AddComponent<Button>().transform;
    }
}
