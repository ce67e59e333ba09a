/*
 * Keeps the Canvas's views in a table by child name, plus the labels of play and game over.
 * LoadALLUI must run once before the other methods, as it fills that table, finds labels and
 * buttons by fixed paths and subscribes to the rewarded video event. ShowUI only enters a view and
 * records the previous name; closing is left to each caller. Revive takes two steps: the button
 * sets a wait flag and asks for a video, and only a completion while the flag is set closes the
 * second chance and revives the player.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Builds every view under it, keyed by object name, shows them by name and keeps the in-game
/// labels: score, the points of a landing, new best, second chance and game over.
/// </summary>
public class UI_Manager : MonoBehaviour
{
    //單例模式
    public static UI_Manager _Ins;
    //上一個顯示的介面
    public static string BeforeUI;
    string NowUI;
    /// <summary>
    /// Filled by index, so two children with one name keep the last.
    /// </summary>
    Dictionary<string, BaseView> ViewDic = new Dictionary<string, BaseView>();
    //世界座標到畫面像素: 攝影機以10單位顯示1920像素
    const float PixelsPerUnit = 192;

    Text ScoreText;
    Text GetScoreText;
    Text NewBestText;
    Text OverScoreText;
    Text BestTitleText;
    Text BestScoreText;
    //等待獎勵影片完成後復活
    bool IsWaitRevive;

    void Awake()
    {
        _Ins = this;
    }

    void OnDestroy()
    {
        // The event is reached through the type, so it outlives this object; removing the handler
        // stops calls into a destroyed manager.
        AdsController.OnRewardedVideoComplete -= RewardedVideoComplete;
    }

    public void LoadALLUI()
    {
        // Only direct children are checked; each view hides itself in OnBulid.
        foreach (Transform _Child in transform)
        {
            BaseView _View = _Child.GetComponent<BaseView>();
            if (_View != null)
            {
                _View.OnBulid();
                ViewDic[_Child.name] = _View;
            }
        }
        ScoreText = transform.Find("UI_Ofen/Score").GetComponent<Text>();
        GetScoreText = transform.Find("UI_Ofen/GetScore").GetComponent<Text>();
        NewBestText = transform.Find("UI_Ofen/NewBest").GetComponent<Text>();
        OverScoreText = transform.Find("UI_HighScore/Score").GetComponent<Text>();
        BestTitleText = transform.Find("UI_HighScore/BestTitle").GetComponent<Text>();
        BestScoreText = transform.Find("UI_HighScore/Best").GetComponent<Text>();
        GetScoreText.gameObject.SetActive(false);
        NewBestText.gameObject.SetActive(false);
        transform.Find("UI_Ofen/Setup").GetComponent<Button>().onClick.AddListener(OpenSetup);
        transform.Find("UI_SecondChance/Revive").GetComponent<Button>().onClick.AddListener(ReviveVideo);
        transform.Find("UI_SecondChance/Skip").GetComponent<Button>().onClick.AddListener(ShowHighScore);
        transform.Find("UI_HighScore/Restart").GetComponent<Button>().onClick.AddListener(Restart);
        AdsController.OnRewardedVideoComplete += RewardedVideoComplete;
    }

    // Views are not hidden here: each one hides through its own OnExit.
    public void ShowUI(string UIName, Callback call)
    {
        BeforeUI = NowUI;
        NowUI = UIName;
        // An unknown name throws, as the table lookup has no fallback.
        ViewDic[UIName].OnEnter(call);
    }

    public void SwitchScore()
    {
        ScoreText.text = GameData.Score.ToString();
    }

    // Shows the points of the landing just counted, rising above the basket at x for 2 seconds.
    public void ShowGetScore(float x)
    {
        // Points are Perfect + 2 × Bounce + 1; Perfect 2 and Bounce 1 show +5.
        GetScoreText.text = "+" + (GameData.Perfect + GameData.Bounce * 2 + 1);
        // Killing first restarts the rise from 0 when landings come fast; the old tween's hide
        // callback is dropped.
        GetScoreText.transform.DOKill();
        // x = 1.5 world units gives 288 pixels.
        GetScoreText.transform.localPosition = new Vector3(x * PixelsPerUnit, 0, 0);
        GetScoreText.gameObject.SetActive(true);
        GetScoreText.transform.DOLocalMoveY(200, 2).onComplete = () =>
        {
            GetScoreText.gameObject.SetActive(false);
        };
    }

    public void ShowNewBest()
    {
        NewBestText.text = GameData.Language_List[GameData.Language].NEWBEST;
        NewBestText.gameObject.SetActive(true);
        Invoke("HideNewBest", 2);
    }

    void HideNewBest()
    {
        NewBestText.gameObject.SetActive(false);
    }

    public void ShowSeconchance()
    {
        ShowUI("UI_SecondChance", null);
    }

    public void ShowHighScore()
    {
        ViewDic["UI_SecondChance"].OnExit();
        OverScoreText.text = GameData.Score.ToString();
        BestTitleText.text = GameData.Language_List[GameData.Language].BESTSCORE;
        BestScoreText.text = GameData.HighScore.ToString();
        ShowUI("UI_HighScore", null);
    }

    void OpenSetup()
    {
        GameControl.PaushGame();
        ShowUI("UI_Setup", null);
    }

    void ReviveVideo()
    {
        IsWaitRevive = true;
        BaseService._instance.ShowRewardVideo();
    }

    void RewardedVideoComplete()
    {
        // Completions of videos not asked for by the revive button are ignored.
        if (!IsWaitRevive)
        {
            return;
        }
        IsWaitRevive = false;
        ViewDic["UI_SecondChance"].OnExit();
        Player._Ins.Revive();
    }

    void Restart()
    {
        ViewDic["UI_HighScore"].OnExit();
        Player._Ins.InitGame();
    }
}
