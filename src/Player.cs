/*
 * Runs the basket-hopping round: it resets the ball, three reusable baskets and the camera, and on
 * each successful landing it rotates those baskets and places a new target. The new target's tilt,
 * movement or obstacle and its position are drawn from weighted tables in GameData. Score and
 * thresholds are updated when the camera tween finishes, and those thresholds feed back into later
 * placements. Update drives a small camera state machine while a shot is in flight. GameOver and
 * Revive put the ball back on the current basket.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Player : MonoBehaviour
{
    //TemAdd
    private int _tempRandom;
    
    //單例模式
    public static Player _Ins;

    #region 遊戲用變數

    //箱子的Y軸位置注意
    float Box_y;
    //攝影機是否追隨
    bool IsCameraFollow;
    //nowGameCameraPosition
    Vector3 NowCamereVec3;
    #endregion

    #region  GameObject
    //遊戲攝影機的位置
    public Camera GameCamera;

    //目前籃網有多少個
    int BasketNetNum;
    //攝影機狀態
    public MoveCameraState CameraState;
    //球
    public Ball nBall;
    //紅籃網(現在的)
    public BasketNet NowBasket;
    //黑籃網(下一個籃框)
    public BasketNet NextBasket;
    /// <summary>
    /// Third basket in the rotation: it is shrunk and inactive while waiting, then becomes the next
    /// target on the following landing.
    /// </summary>
    public BasketNet WaitBasket;
    //紅線
    public AimLine nAimLine;

    //是否計新高分
    bool IsBest;
    //第二條命是否被使用過
    bool isHaveSecondChance = true;

    //掛在BasketNet上
    public MoveLine nMoveLine;
    public ObstacleManager Obstacle;

    public GameObject Effect;
    #endregion

    #region  SpecialBasketList

    //特殊籃框物件List
    List<SpecialItem> NowSpecialItemList = new List<SpecialItem>();
    /// <summary>
    /// Lowest GameData.SpecialItem_List score not yet unlocked; it starts at 0 so the score-0
    /// entries unlock on the first landing.
    /// </summary>
    int NextScore;
    int NextScore_Spacing_X;
    /// <summary>
    /// Minimum horizontal distance a new basket's x must keep from the current basket; set from
    /// Spacing_X_List as the score rises.
    /// </summary>
    float Spacing_X_Weight;
    int NextScore_Spacing_Y;
    /// <summary>
    /// Largest upward offset allowed for a new basket; set from Spacing_Y_List as the score rises.
    /// </summary>
    float Spacing_Y_Weight;

    #endregion

    void Awake()
    {
        // Static handle other scripts use to reach this instance; set in Awake, so it is ready
        // before any Start runs.
        _Ins = this;
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        //如果開啟追隨則每幀都會執行
        if (IsCameraFollow)
        {
            MoveCarema();
        }
    }

    //外部呼叫啟動攝影機
    public void StartMoveCamera(bool Istrue)
    {
        // Stores the target basket's height once, so MoveCarema compares the ball against a fixed
        // line even if the basket moves afterwards.
        IsCameraFollow = Istrue;
        //獲取下一個籃框要抵達的位置
        Box_y = NextBasket.transform.localPosition.y;
        //設為等待狀態
        CameraState = MoveCameraState.wait;
    }


    /// <summary>
    /// Runs each frame while following is on. In wait, once the ball rises above Box_y, one tween
    /// lifts the camera and the state becomes UP. In UP, once the ball falls back below Box_y, the
    /// camera returns to NowCamereVec3 and following stops.
    /// </summary>
    void MoveCarema()
    {
        //如果該狀態為等待狀態
        if (CameraState == MoveCameraState.wait)
        {
            //如果球超過下一個籃框時則讓攝影機向上移動
            if (nBall.transform.localPosition.y > Box_y)
            {
                //攝影機設為跟隨者球一起往上移動狀態
                CameraState = MoveCameraState.UP;
                //獲取當前攝影機的位置
                Vector3 _NewPos = GameCamera.transform.localPosition;
                //更新攝影機的Y軸獲得公式: 加上當前球的Y軸速度平方除以(24 * 重力)
                _NewPos.y += Mathf.Pow(nBall.My_Rigid2D.velocity.y, 2) / (24 * nBall.My_Rigid2D.gravityScale);
                // Tween duration scales with the launch speed; for example, velocity.y 12 and
                // gravityScale 2 give a rise of 144/48 = 3 units over 12/12 = 1 second.
                float _Time = nBall.My_Rigid2D.velocity.y / (nBall.My_Rigid2D.gravityScale * 6);
                //更改攝影機位置
                GameCamera.transform.DOLocalMove(_NewPos, _Time, false);
            }
        }

        //當攝影機移動狀態改變為向上跟隨時
        if (CameraState == MoveCameraState.UP)
        {
            //當球低於籃框時
            if (nBall.transform.localPosition.y < Box_y)
            {
                //設定攝影機目前狀態為下降
                CameraState = MoveCameraState.Down;
                //下降時間固定為0.8秒,可測試該值固定攝影機下降到原本位置
                GameCamera.transform.DOLocalMove(NowCamereVec3, 0.8f, false);
                //關閉追隨
                IsCameraFollow = false;
            }
        }

    }


    //遊戲得初始化
    public void InitGame()
    {
        //遊戲裡相關變數重製
        GameData.Perfect = 0;
        GameData.Bounce = 0;
        GameData.Score = 0;
        BasketNetNum = 0;
        GameData.SpecialRate = 0;
        IsBest = true;
        isHaveSecondChance = true;
        NextScore = 0;
        NextScore_Spacing_X = 0;
        NextScore_Spacing_Y = 0;
        //特殊籃子List重製
        NowSpecialItemList.Clear();
        //球的初始化
        nBall.InitGame();
        nBall.transform.localPosition = new Vector3(-1, 1.5f, 0);
        nBall.transform.localRotation = Quaternion.Euler(Vector3.zero);

        //將BasketNet重置並初始化, 且將其位置與自身關閉
        NowBasket.transform.localPosition = new Vector3(-1, 0, 0);
        NowBasket.transform.localRotation = Quaternion.Euler(Vector3.zero);
        // Stops tweens still running from the last round, such as an endless yoyo move, so the
        // reset position holds.
        NowBasket.transform.DOKill();

        NextBasket.transform.localPosition = new Vector3(1, 1.5f, 0);
        NextBasket.transform.localRotation = Quaternion.Euler(Vector3.zero);
        NextBasket.transform.DOKill();

        
        // Zero scale hides the spare basket, and BuildBasketNet later grows it from here to 0.48.
        WaitBasket.transform.localScale = Vector3.zero;
        WaitBasket.gameObject.SetActive(false);

        //將物件關閉
        nAimLine.gameObject.SetActive(false);
        nMoveLine.gameObject.SetActive(false);
        
        nBall.gameObject.SetActive(false);
        NowBasket.gameObject.SetActive(false);
        NextBasket.gameObject.SetActive(false);

        //BasketNet里的初始化
        NowBasket.InitGame();
        NextBasket.InitGame();
        WaitBasket.InitGame();
        Obstacle.InitGame();
        Effect.SetActive(false);

        //UI顯示
        UI_Manager._Ins.SwitchScore();
        
        //攝影機初始位置
        NowCamereVec3 = new Vector3(0, 1, -10);
        // The ball, baskets and physics come back only after this 0.2 s camera reset completes, so
        // play starts from a settled view.
        Tween _Tween = GameCamera.transform.DOLocalMove(NowCamereVec3, 0.2f, false);

        //設定DoTween的Tween結束時動作(當Tween完成時)
        _Tween.onComplete = () =>
        {
            //讓遊戲物件顯示出來
            nBall.gameObject.SetActive(true);
            NowBasket.gameObject.SetActive(true);
            NextBasket.gameObject.SetActive(true);

            //喚醒剛體(設定起始運動)
            nBall.My_Rigid2D.simulated = true;
            nBall.My_Rigid2D.WakeUp();
        };
    }

    /// <summary>
    /// Called when the ball reaches a basket. It returns false if that basket is the current one.
    /// Otherwise the current basket goes to waiting, the next becomes current, and the waiting one
    /// becomes the new target. The camera then follows, and scoring runs when the camera arrives.
    /// </summary>
    public bool BuildBasketNet(Transform Basket)
    {
        //如果任意門觸發的碰撞牆面碰撞的物件時此碰撞器的父物件的籃子名稱
        if (Basket.name == NowBasket.name)
        {
            //則表示任意門碰撞到自己
            return false;
        }
        else
        {
            //籃子 +1
            BasketNetNum++;
            // Clears obstacles from the previous gap before a new one may be placed by
            // SetNextBasket.
            Obstacle.InitGame();
        }

        //設定攝影機的移動時間為當前籃子與下張籃子距離
        float _Time = (NextBasket.transform.localPosition.y - NowBasket.transform.localPosition.y) * 0.2f;

        //更換現在的籃框為下一張
        BasketNet _Temp = NowBasket;
        //設定當前籃框為當前的籃框
        NowBasket = NextBasket;
        //減少一格==>(調用DOTween保護機制,防止DOTween內Sequence的Tween物件宣染發生錯誤,可加可不加)
        NowBasket.transform.DOKill();

        //下一張籃框變成等待狀態後的籃框 
        NextBasket = WaitBasket;
        //在激活GameObject可在Animator設定參數
        NextBasket.gameObject.SetActive(true);
        //NextBasket節目受初始化
        NextBasket.InitGame();
        //讓縮小變為大的
        NextBasket.transform.DOScale(Vector3.one * 0.48f, 0.3f);

        //Random星星出現機率
        _tempRandom = Random.Range(0, 9999) % 100;
        // Roughly a 15 percent chance. WaitBasket still refers to the same object as the new
        // NextBasket here, so that target shows the star.
        if(_tempRandom < 15)
        {
            WaitBasket._star.SetActive(true);
        }
       

        
        //籃子等待狀態為當前先前的籃框的實體
        WaitBasket = _Temp;
        //等籃框下降時會縮小invisible
        WaitBasket.transform.DOScale(Vector3.zero, 0.3f).onComplete = () =>
        {
            // Runs after the 0.3 s shrink, so the old basket disappears only once it is scaled to
            // zero.
            WaitBasket.gameObject.SetActive(false);
        };

        //關閉移動軌跡線
        nMoveLine.gameObject.SetActive(false);

        //如果為第二個籃框將下一個籃框給予固定
        if (BasketNetNum < 2)
        {
            // BasketNetNum is 1 on the first landing, so the second target always sits at (-2, 3)
            // with no tilt.
            NextBasket.transform.localPosition = new Vector3(-2, 3, 0);
            NextBasket.transform.localRotation = Quaternion.Euler(Vector3.zero);
        }
        //隨機生產籃框
        else
        {
            SetNextBasket();
        }
        
        //設定攝影機的目標位計算方式為新入的攝影機重置為該座標
        NowCamereVec3 = GameCamera.transform.localPosition;
        // The camera rests one unit above the new current basket. NowCamereVec3 is also where
        // MoveCarema, GameOver and Revive send it back.
        NowCamereVec3.y = NowBasket.transform.localPosition.y + 1;
        //讓攝影機移動到當前的位置
        GameCamera.transform.DOLocalMove(NowCamereVec3, _Time, false).onComplete = () =>
        {
            //判斷籃框是否完美末端分數與籃框分數計算
            GameData.SpecialRate += GameData.Perfect_Add_Rate * GameData.Perfect + GameData.AddRate;
            // Perfect 2 and Bounce 1 give 2 + 2 + 1 = 5 points. SpecialRate also grows by the
            // perfect bonus plus a flat AddRate each landing.
            GameData.Score += GameData.Perfect + GameData.Bounce * 2 + 1;
            //是否 計新高分
            if(GameData.Score > GameData.HighScore)
            {
                IsSHowNewBest();
            }
            UI_Manager._Ins.SwitchScore();
            UI_Manager._Ins.ShowGetScore(NowBasket.transform.localPosition.x);

            //可加入計算4星與分數的特殊籃框
            AddSpecialBasket();
        };
        IsCameraFollow = false;        
        return true;
    }

    /// <summary>
    /// Raises three thresholds as the score grows. Each block fires when the score reaches its
    /// pending threshold, applies every entry at exactly that score, and moves the threshold to the
    /// smallest larger score. Thresholds 0, 10 and 25 with score 30 and pending 10 apply 10 now; 25
    /// waits for the next call.
    /// </summary>
    void AddSpecialBasket()
    {
        
        //特殊籃框列表邏輯
        if(GameData.Score >= NextScore)
        {
            // Stays 9999 when no larger score exists, which stops further unlocks in practice.
            int _NewNextScore = 9999;

            for (int i = 0; i < GameData.SpecialItem_List.Count; i++)
            {
                //添加特殊籃框
                if (GameData.SpecialItem_List[i].Score == NextScore)
                {
                    SpecialItem _NewItem = new SpecialItem();
                    _NewItem.ID = GameData.SpecialItem_List[i].ID;
                    _NewItem.Score = GameData.SpecialItem_List[i].Score;
                    _NewItem.weight = GameData.SpecialItem_List[i].weight;
                    _NewItem.Point_X_List = GameData.SpecialItem_List[i].Point_X_List;
                    _NewItem.Point_Y_List = GameData.SpecialItem_List[i].Point_Y_List;
                    NowSpecialItemList.Add(_NewItem);
                }
                else if (GameData.SpecialItem_List[i].Score > NextScore)
                {
                    //尋找下一個未達到的分數
                    _NewNextScore = GameData.SpecialItem_List[i].Score < _NewNextScore ? GameData.SpecialItem_List[i].Score : _NewNextScore;
                }
            }
            //修改里一個未達到的分數
            NextScore = _NewNextScore;
        }
        
        
        //修改籃框X軸間距
        if (GameData.Score >= NextScore_Spacing_X)
        {
            // Same threshold walk as above, but the entry at the threshold sets the x spacing
            // instead of adding items.
            int _NewNextScore = 9999;
            for (int i = 0; i < GameData.Spacing_X_List.Count; i++)
            {
                //修改籃框X軸間距
                if (GameData.Spacing_X_List[i].Score == NextScore_Spacing_X)
                {
                    Spacing_X_Weight = GameData.Spacing_X_List[i].weight;
                }
                else if(GameData.Spacing_X_List[i].Score > NextScore_Spacing_X)
                {
                    //尋找下一個未達到的分數
                    _NewNextScore = GameData.Spacing_X_List[i].Score < _NewNextScore ? GameData.Spacing_X_List[i].Score : _NewNextScore;
                }
            }
            //修改里一個未達到的分數
            NextScore_Spacing_X = _NewNextScore;
        }

        //修改籃框Y軸間距
        if (GameData.Score >= NextScore_Spacing_Y)
        {
            // Same walk again, setting the allowed upward offset.
            int _NewNextScore = 9999;
            for (int i = 0; i < GameData.Spacing_Y_List.Count; i++)
            {
                //修改籃框Y軸間距
                if (GameData.Spacing_Y_List[i].Score == NextScore_Spacing_Y)
                {
                    Spacing_Y_Weight = GameData.Spacing_Y_List[i].weight;
                }
                else if (GameData.Spacing_Y_List[i].Score > NextScore_Spacing_Y)
                {
                    //尋找下一個未達到的分數
                    _NewNextScore = GameData.Spacing_Y_List[i].Score < _NewNextScore ? GameData.Spacing_Y_List[i].Score : _NewNextScore;
                }
            }
            //修改里一個未達到的分數
            NextScore_Spacing_Y = _NewNextScore;
        }
    }

    /// <summary>
    /// Picks the next target's tilt, then whether it is special, which special kind, and its
    /// position.
    /// </summary>
    void SetNextBasket()
    {
        
        float _RandomBasketRotation = Random.Range(0f, 1f);
        // 70 percent upright; otherwise tilted 15 degrees, with the sign set by which side of
        // centre the current basket is on.
        if (_RandomBasketRotation < 0.7)
        {
            NextBasket.transform.localRotation = Quaternion.Euler(Vector3.zero);
        }
        else if (NowBasket.transform.localPosition.x > 0)
        {
            NextBasket.transform.localRotation = Quaternion.Euler(0, 0, -15);
        }
        else
        {
            NextBasket.transform.localRotation = Quaternion.Euler(0, 0, 15);
        }
        
        //依特殊機率決定是否產生特殊籃框
        _RandomBasketRotation = Random.Range(0f, 1f);
        // SpecialRate acts as a probability, so once it reaches 1 every later target takes the
        // special path.
        if (_RandomBasketRotation < GameData.SpecialRate)
        {
            
            float _weight = 0;
            int _tempSpecialItemNum = 0;
            
            //計算總召喚率
            for (int i = 0; i < NowSpecialItemList.Count; i++)
            {
                // Items with ID below 8 always count; the others count only when the current
                // basket sits at x = ±2.
                if (NowSpecialItemList[i].ID < 8)
                {
                    _weight += NowSpecialItemList[i].weight;
                }
                else if (Mathf.Abs(NowBasket.transform.localPosition.x) == 2)
                {
                    _weight += NowSpecialItemList[i].weight;
                }
            }

            
            // Roulette pick: weights 3 and 1 give a total of 4, a roll of 2.5 stops at index 0,
            // and a roll of 3.5 stops at index 1. Items that do not count add nothing, so they
            // cannot be chosen.
            _RandomBasketRotation = Random.Range(0f, _weight);

            _weight = 0;
            for (int i = 0; i < NowSpecialItemList.Count; i++)
            {
                if (NowSpecialItemList[i].ID < 8)
                {
                    _weight += NowSpecialItemList[i].weight;
                }
                else if (Mathf.Abs(NowBasket.transform.localPosition.x) == 2)
                {
                    _weight += NowSpecialItemList[i].weight;
                }
                if (_weight > _RandomBasketRotation)
                {
                    _tempSpecialItemNum = i;
                    break;
                }

            }

            //將物件移動到新的位置
            NextBasket.transform.localPosition = NewPosition(GameData.SpecialItem_List[_tempSpecialItemNum]);
            //添加特殊物件方法
            if (_tempSpecialItemNum == 1)
            {
                // The chosen list index selects the behaviour: 1 slides the target sideways, 2
                // slides it vertically, and 3 or higher places an obstacle.
                Transverse_MoveNextBasket();
            }
            else if (_tempSpecialItemNum == 2)
            {
                Longitudinal_MoveNextBasket();
            }
            //障礙物的實作方法,當不等於第二個會導致障礙物的顯示會遮住球
            else if (_tempSpecialItemNum > 2)
            {
                // Index 3 maps to obstacle kind 1, index 4 to kind 2, and so on.
                Obstacle.SetObstacle(NowBasket.transform.localPosition, NextBasket.transform.localPosition, _tempSpecialItemNum - 2);
            }
        }
        else
        {
            // The non-special path always uses entry 0's position tables.
            NextBasket.transform.localPosition = NewPosition(GameData.SpecialItem_List[0]);
        }


    }

    //回傳方塊的X軸與Y軸
    Vector3 NewPosition(SpecialItem nItem)
    {
        //方塊Vector3
        Vector3 _back = Vector3.zero;

        //X軸添加
        float _Point_X = 0;
        // Both axes use a two-pass weighted pick: sum the weights of valid candidates, roll in
        // that range, then walk the candidates again until the running sum passes the roll. If no
        // candidate is valid, that coordinate stays 0.
        float _weight = 0;
        float _RamdomPointX = 0;
        //方塊X軸不處理(方塊不動類型)
        if (nItem.ID != 6)
        {
            //重置計算權重
            for (int i = 0; i < nItem.Point_X_List.Count; i++)
            {
                // With the current x at -1, a spacing of 1.5 and candidates -2, 0 and 2, only 2 is
                // more than 1.5 away, so only 2 can be chosen.
                if (Mathf.Abs(NowBasket.transform.localPosition.x - nItem.Point_X_List[i].PointNum) > Spacing_X_Weight)
                {
                    _weight += nItem.Point_X_List[i].weight;
                }
            }

            _RamdomPointX = Random.Range(0, _weight);

            _weight = 0;
            for (int i = 0; i < nItem.Point_X_List.Count; i++)
            {
                if (Mathf.Abs(NowBasket.transform.localPosition.x - nItem.Point_X_List[i].PointNum) > Spacing_X_Weight)
                {
                    _weight += nItem.Point_X_List[i].weight;
                }
                if (_weight > _RamdomPointX)
                {
                    _Point_X = nItem.Point_X_List[i].PointNum;
                    break;
                }
            }
        }
        else
        {
            // Items with ID 6 keep the current basket's x, so only the height changes.
            _Point_X = NowBasket.transform.localPosition.x;
        }



        //Y軸添加
        float _Point_Y = 0;
        _weight = 0;
        float _RamdomPointY = 0;
        //得到新的點
        for (int i = 0; i < nItem.Point_Y_List.Count; i++)
        {
            // Candidate y values are offsets; only those no larger than Spacing_Y_Weight are
            // allowed.
            if(nItem.Point_Y_List[i].PointNum <= Spacing_Y_Weight)
            {
                _weight += nItem.Point_Y_List[i].weight;
            }
        }

        _RamdomPointY = Random.Range(0, _weight);

        _weight = 0;
        for (int i = 0; i < nItem.Point_Y_List.Count; i++)
        {
            if (nItem.Point_Y_List[i].PointNum <= Spacing_Y_Weight)
            {
                _weight += nItem.Point_Y_List[i].weight;
            }
            if (_weight > _RamdomPointY)
            {
                // The offset is added to the current basket's height, so a candidate of 2 from y =
                // 3 places the target at y = 5.
                _Point_Y = nItem.Point_Y_List[i].PointNum + NowBasket.transform.localPosition.y;
                break;
            }
        }

        //返回Vector3
        _back.x = _Point_X;
        _back.y = _Point_Y;
        return _back;
    }

    /// <summary>
    /// Shows the new-best effect at most once per round; InitGame sets IsBest back to true.
    /// </summary>
    void IsSHowNewBest()
    {
        //過去營創過新高分會隱藏
        if (IsBest)
        {
            //NewBest特效顯示
            Effect.SetActive(false);
            // Switching it off then on restarts the effect even if it was already active.
            Effect.SetActive(true);

            UI_Manager._Ins.ShowNewBest();

            IsBest = false;
        }
    }

    /// <summary>
    /// A miss before the first landing puts the ball back on the starting basket with no penalty.
    /// Later misses save the high score, offer one second chance, and then show the final score.
    /// </summary>
    public void GameOver()
    {
        Debug.Log("OVER");
        //取消攝影機追隨
        IsCameraFollow = false;
        //如果第一非完美立刻死亡嚴格說是離開籃框Bug
        if (BasketNetNum == 0)
        {
            // Parenting the ball to the basket with physics off holds it in place, and physics
            // resumes when the camera tween ends.
            nBall.transform.parent = NowBasket.transform;
            nBall.My_Rigid2D.simulated = false;
            nBall.My_Rigid2D.Sleep();
            nBall.transform.localPosition = new Vector3(0, 1.3f, 0);

            NowBasket.transform.localRotation = Quaternion.Euler(Vector3.zero);
            GameCamera.transform.DOLocalMove(NowCamereVec3, 0.2f, false).onComplete = () =>
             {
                 nBall.My_Rigid2D.simulated = true;
                 nBall.My_Rigid2D.WakeUp();
             };
        }
        else
        {
            //檢查並禍選最高分
            GameData.HighScore = GameData.Score <= GameData.HighScore ? GameData.HighScore : GameData.Score;
            // Saves every time, even when the score did not beat the record.
            ConfigLoad.WriteGameData();
            
            //是否有第二條命
            if (isHaveSecondChance)
            {
                Debug.Log("CHANCE");
                // Cleared here so the next miss goes straight to the final score.
                isHaveSecondChance = false;
                UI_Manager._Ins.ShowSeconchance();
            }
            else
            {
                Debug.Log("OVER");
                UI_Manager._Ins.ShowHighScore();
            }
        }
    }

    /// <summary>
    /// Puts the ball back on the current basket the same way GameOver does for a first-basket miss,
    /// and levels the basket.
    /// </summary>
    public void Revive()
    {
        Debug.Log("REVIVE");
        nBall.transform.parent = NowBasket.transform;
        nBall.My_Rigid2D.simulated = false;
        nBall.My_Rigid2D.Sleep();
        nBall.transform.localPosition = new Vector3(0, 1.3f, 0);

        NowBasket.transform.localRotation = Quaternion.identity;
        GameCamera.transform.DOLocalMove(NowCamereVec3, 0.2f, false).onComplete = () =>
        {
            nBall.My_Rigid2D.simulated = true;
            nBall.My_Rigid2D.WakeUp();
        };
    }
    //準星
    public void ShowAimLine(bool IsShow)
    {
        if (IsShow)
        {
            nAimLine.gameObject.SetActive(true);
            // The aim line starts from the current basket, since shots leave from there.
            nAimLine.transform.localPosition = NowBasket.transform.localPosition;
        }
        else
        {
            nAimLine.gameObject.SetActive(false);
        }
    }

    public void DrawLine(Vector2 velocity, float Gravity)
    {
        // Passes the launch velocity and gravity through unchanged to the aim line, which draws
        // the trajectory.
        nAimLine.DarwLine(velocity, Gravity);
    }


    /// <summary>
    /// Shows or hides the ball and the two active baskets together; WaitBasket is left as it is.
    /// </summary>
    public void ShowAllTransfrom(bool IsShow)
    {
        if (IsShow)
        {
            nBall.gameObject.SetActive(true);
            NowBasket.gameObject.SetActive(true);
            NextBasket.gameObject.SetActive(true);
        }
        else
        {
            nBall.gameObject.SetActive(false);
            NowBasket.gameObject.SetActive(false);
            NextBasket.gameObject.SetActive(false);
        }
    }

    //下一張籃框橫向左右來回移動
    void Transverse_MoveNextBasket()
    {
        // Chosen x = 1 starts the basket at -0.5 and moves it to 2.5 over 3 s, back and forth
        // forever, centred on the chosen spot.
        float _LocX = NextBasket.transform.localPosition.x + 1.5f;

        Vector3 _NewPosition = NextBasket.transform.localPosition;
        //替位移動畫
        _NewPosition.x -= 1.5f;

        //設置DarwLine的位置
        Vector3 _DarwLinePosition = NextBasket.transform.localPosition;
        // The track line sits 0.2 below the chosen centre, and its ends match the ±1.5 swing.
        _DarwLinePosition.y -= 0.2f;
        nMoveLine.transform.localPosition = _DarwLinePosition;

        //設定下一個籃框的位置
        NextBasket.transform.localPosition = _NewPosition;
        //DoTween的動畫
        //左右來回移動,連續性動畫,單程3秒
        NextBasket.transform.DOLocalMoveX(_LocX, 3).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
        nMoveLine.Transverse_MoveLine(-1.5f, 1.5f);
        nMoveLine.gameObject.SetActive(true);
    }
    //下一張籃框直向上下來回移動
    void Longitudinal_MoveNextBasket()
    {
        // Vertical version of the sideways move: the basket swings ±1.5 around the chosen height,
        // and the track line sits at the centre.
        float _LocY = NextBasket.transform.localPosition.y + 1.5f;
        Vector3 _NewPosition = NextBasket.transform.localPosition;
        _NewPosition.y -= 1.5f;
        //設置DarwLine的位置
        nMoveLine.transform.localPosition = NextBasket.transform.localPosition;
        NextBasket.transform.localPosition = _NewPosition;
        NextBasket.transform.DOLocalMoveY(_LocY, 3).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
        nMoveLine.Longitudinal_MoveLine(-1.5f, 1.5f);
        nMoveLine.gameObject.SetActive(true);
    }


}

//紀錄X、Y的點與可證取的Weight值
public class PointText
{
    /// <summary>
    /// A candidate coordinate or offset together with its selection weight, used by the roulette
    /// picks in NewPosition.
    /// </summary>
    public float PointNum;
    public float weight;
    
}
