/*
 * Runs the settings screen, with on/off toggles for music and vibration and a language picker.
 * OnBulid finds the child nodes and wires the buttons through BulidUI, and OnEnter redraws every
 * control from GameData through InitGame. Each toggle flips its GameData flag, updates its label,
 * sprite and knob, and saves through ConfigLoad.WriteGameData. The Play button shows
 * UI_Manager.BeforeUI and then exits, which resumes the game and turns touch input back on.
 * BulidUI must run before InitGame, because InitGame writes to the fields that BulidUI fills.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class UI_Setup : BaseView
{
    /// <summary>
    /// Background sprites for the on and off states, used by both the music and vibration toggles.
    /// </summary>
    public Sprite OpenSprite;
    public Sprite CloseSprite;
    Text OpenMusicText;
    Text OpenVibrateText;
    Text LogoText;
    Text MusicTitle;
    Text VibrateTitle;
    Text LanguageText;
    Image OpenMusic_BG;
    Image OpenVibrate_BG;
    Transform MusicButton;
    Transform VibrateButton;
    GameObject LangugeMain;
    Button SwitchLanguge;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Finds each path relative to this view. If a child is renamed, Find returns null and the
    /// GetComponent call on it throws, so the paths must match the prefab hierarchy.
    /// </summary>
    void BulidUI()
    {
        MusicButton = transform.Find("Music/BG/Button");
        VibrateButton= transform.Find("Vibrate/BG/Button");
        OpenMusicText = transform.Find("Music/BG/Open").GetComponent<Text>();
        OpenVibrateText = transform.Find("Vibrate/BG/Open").GetComponent<Text>();
        OpenMusic_BG= transform.Find("Music/BG").GetComponent<Image>();
        OpenVibrate_BG = transform.Find("Vibrate/BG").GetComponent<Image>();
        LangugeMain = transform.Find("LangugeMain").gameObject;
        SwitchLanguge= transform.Find("Languge").GetComponent<Button>();
        transform.Find("Play").GetComponent<Button>().onClick.AddListener(BackUI);
        transform.Find("Music/BG").GetComponent<Button>().onClick.AddListener(OpenMusic);
        transform.Find("Vibrate/BG").GetComponent<Button>().onClick.AddListener(OpenVibrate);
        SwitchLanguge.onClick.AddListener(ShowLangugeMain);
        transform.Find("LangugeMain/Languge0").GetComponent<Button>().onClick.AddListener(SwitchLanguge0);
        transform.Find("LangugeMain/Languge1").GetComponent<Button>().onClick.AddListener(SwitchLanguge1);
        LogoText = transform.Find("Logo/Text").GetComponent<Text>();
        MusicTitle = transform.Find("Music/Title").GetComponent<Text>();
        VibrateTitle = transform.Find("Vibrate/Title").GetComponent<Text>();
        LanguageText= transform.Find("Languge/Text").GetComponent<Text>();
    }
    /// <summary>
    /// Snaps both toggles to their saved state with no tween. Any value above 0 counts as on. When
    /// on, the label sits at x -45 and the knob at x 85, and when off, these positions are
    /// mirrored. All text is looked up by GameData.Language.
    /// </summary>
    void InitGame()
    {
        if(GameData.IsOpenMusic>0)
        {
            OpenMusicText.text = GameData.Language_List[GameData.Language].ON;
            OpenMusicText.transform.localPosition = new Vector3(-45, 0, 0);
            OpenMusic_BG.sprite = OpenSprite;
            MusicButton.transform.localPosition = new Vector3(85, 0, 0);
        }
        else
        {
            OpenMusicText.text = GameData.Language_List[GameData.Language].OFF;
            OpenMusicText.transform.localPosition = new Vector3(45, 0, 0);
            OpenMusic_BG.sprite = CloseSprite;
            MusicButton.transform.localPosition = new Vector3(-85, 0, 0);
        }

        if (GameData.IsOpenVibrate>0)
        {
            OpenVibrateText.text = GameData.Language_List[GameData.Language].ON;
            OpenVibrateText.transform.localPosition = new Vector3(-45, 0, 0);
            OpenVibrate_BG.sprite = OpenSprite;
            VibrateButton.transform.localPosition = new Vector3(85, 0, 0);
        }
        else
        {
            OpenVibrateText.text = GameData.Language_List[GameData.Language].OFF;
            OpenVibrateText.transform.localPosition = new Vector3(45, 0, 0);
            OpenVibrate_BG.sprite = CloseSprite;
            VibrateButton.transform.localPosition = new Vector3(-85, 0, 0);
        }

        LogoText.text = GameData.Language_List[GameData.Language].SETTINGS;
        MusicTitle.text= GameData.Language_List[GameData.Language].SOUNDS;
        VibrateTitle.text= GameData.Language_List[GameData.Language].VIBRATION;
        LanguageText.text= GameData.Language_List[GameData.Language].LANGUGE;

        // Shows the single language button again and hides the list, so the screen always opens
        // with the list collapsed.
        SwitchLanguge.gameObject.SetActive(true);
        LangugeMain.SetActive(false);
        // Blocks game touches while settings are open, and OnExit sets this back to true.
        GameTouch.OpenTouch = false;
    }

    void BackUI()
    {
        // Shows the previous screen first and then runs OnExit on this view.
        UI_Manager._Ins.ShowUI(UI_Manager.BeforeUI, null);
        OnExit();
    }
    /// <summary>
    /// Reads the current flag and switches to the opposite state. The knob slides over 0.2 seconds,
    /// while the label and sprite change at once. The flag is stored as exactly 0 or 1, so a saved
    /// value such as 2 becomes 0 after the first tap.
    /// </summary>
    void OpenMusic()
    {
        if (GameData.IsOpenMusic > 0)
        {
            OpenMusicText.text = GameData.Language_List[GameData.Language].OFF;
            OpenMusicText.transform.localPosition = new Vector3(45, 0, 0);
            OpenMusic_BG.sprite = CloseSprite;
            MusicButton.transform.DOLocalMove(new Vector3(-85, 0, 0), 0.2f);
            GameData.IsOpenMusic = 0;
        }
        else
        {
            OpenMusicText.text = GameData.Language_List[GameData.Language].ON;
            OpenMusicText.transform.localPosition = new Vector3(-45, 0, 0);
            OpenMusic_BG.sprite = OpenSprite;
            MusicButton.transform.DOLocalMove(new Vector3(85, 0, 0), 0.2f);
            GameData.IsOpenMusic = 1;
        }
        // Saves on every tap, so the setting survives a restart even if the screen is never
        // closed.
        ConfigLoad.WriteGameData();
    }
    void OpenVibrate()
    {
        if (GameData.IsOpenVibrate > 0)
        {
            OpenVibrateText.text = GameData.Language_List[GameData.Language].OFF;
            OpenVibrateText.transform.localPosition = new Vector3(45, 0, 0);
            OpenVibrate_BG.sprite = CloseSprite;
            VibrateButton.transform.DOLocalMove(new Vector3(-85, 0, 0), 0.2f);
            GameData.IsOpenVibrate = 0;
        }
        else
        {
            OpenVibrateText.text = GameData.Language_List[GameData.Language].ON;
            OpenVibrateText.transform.localPosition = new Vector3(-45, 0, 0);
            OpenVibrate_BG.sprite = OpenSprite;
            VibrateButton.transform.DOLocalMove(new Vector3(85, 0, 0), 0.2f);
            GameData.IsOpenVibrate = 1;
        }
        ConfigLoad.WriteGameData();
    }
    /// <summary>
    /// Sets the language and then calls InitGame, which re-renders every label in the new language
    /// and collapses the list again. Index 0 must exist in Language_List.
    /// </summary>
    void SwitchLanguge0()
    {
        GameData.Language = 0;
        InitGame();
        ConfigLoad.WriteGameData();
    }
    /// <summary>
    /// Same as SwitchLanguge0, but for index 1.
    /// </summary>
    void SwitchLanguge1()
    {
        GameData.Language = 1;
        InitGame();
        ConfigLoad.WriteGameData();
    }
    /// <summary>
    /// Opens the language list and hides the button that opened it, and picking a language reverses
    /// this.
    /// </summary>
    void ShowLangugeMain()
    {
        LangugeMain.SetActive(true);
        SwitchLanguge.gameObject.SetActive(false);
    }
    /// <summary>
    /// Wires the buttons once when the view is built and then lets the base class finish.
    /// </summary>
    public override void OnBulid()
    {
        BulidUI();
        base.OnBulid();
    }

    /// <summary>
    /// Ignores the given callback and passes null to the base, then redraws everything from the
    /// current GameData.
    /// </summary>
    public override void OnEnter(Callback call)
    {
        base.OnEnter(null);
        InitGame();
    }
    /// <summary>
    /// Resumes the game and restores touch input before the base class runs its exit.
    /// </summary>
    public override void OnExit()
    {
        GameControl.PlayGame();
        GameTouch.OpenTouch = true;
        base.OnExit();
    }

    /// <summary>
    /// Only passes through to the base class.
    /// </summary>
    public override void OnPause()
    {
        base.OnPause();
    }
    public override void OnResume()
    {
        base.OnResume();
    }

    public override void OnReInit()
    {
        base.OnReInit();
    }
}
