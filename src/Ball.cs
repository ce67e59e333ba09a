using UnityEngine;

/// <summary>
/// The ball: aimed and launched by GameTouch's drag while it rests in a basket, bounced back by the
/// side walls, caught by a basket's net while falling, and lost below the camera's view.
/// </summary>
public class Ball : MonoBehaviour
{
    public Rigidbody2D My_Rigid2D;
    //全力時的發射速度
    public float MaxSpeed = 15;
    //低於此力度不發射
    public float MinPower = 0.1f;
    public float Radius = 0.25f;
    //距籃網中心多近算完美
    public float PerfectRange = 0.1f;

    Transform StartParent;
    //球所在的籃框, 飛行時為null
    BasketNet RestBasket;
    bool IsOver;

    void Awake()
    {
        My_Rigid2D = GetComponent<Rigidbody2D>();
        StartParent = transform.parent;
    }

    void OnEnable()
    {
        GameTouch._InputMoveEvent += OnDrag;
        GameTouch._InputEndEvent += OnRelease;
    }

    void OnDisable()
    {
        GameTouch._InputMoveEvent -= OnDrag;
        GameTouch._InputEndEvent -= OnRelease;
    }

    public void InitGame()
    {
        transform.parent = StartParent;
        My_Rigid2D.simulated = false;
        My_Rigid2D.Sleep();
        RestBasket = null;
        IsOver = false;
    }

    void Update()
    {
        if (RestBasket != null || IsOver || !My_Rigid2D.simulated)
        {
            return;
        }
        Vector3 _Pos = transform.position;
        Camera _Camera = Player._Ins.GameCamera;
        Vector3 _View = _Camera.transform.position;
        float _HalfWidth = _Camera.orthographicSize * _Camera.aspect - Radius;
        Vector2 _Velocity = My_Rigid2D.velocity;
        //撞到左右牆反彈
        if ((_Pos.x > _View.x + _HalfWidth && _Velocity.x > 0) || (_Pos.x < _View.x - _HalfWidth && _Velocity.x < 0))
        {
            My_Rigid2D.velocity = new Vector2(-_Velocity.x, _Velocity.y);
            GameData.Bounce++;
        }
        //掉出畫面
        if (_Pos.y < _View.y - _Camera.orthographicSize - Radius)
        {
            IsOver = true;
            Player._Ins.GameOver();
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        BasketNet _Basket = other.transform.parent == null ? null : other.transform.parent.GetComponent<BasketNet>();
        //只在下落時進籃
        if (_Basket == null || RestBasket != null || My_Rigid2D.velocity.y >= 0)
        {
            return;
        }
        if (Player._Ins.BuildBasketNet(_Basket.transform))
        {
            // A clean entry near the net's centre adds to the run of perfects; any other ends it.
            bool _Clean = Mathf.Abs(transform.position.x - other.transform.position.x) < PerfectRange;
            GameData.Perfect = _Clean ? GameData.Perfect + 1 : 0;
        }
        RestBasket = _Basket;
        IsOver = false;
        My_Rigid2D.simulated = false;
        My_Rigid2D.Sleep();
        transform.parent = _Basket.transform;
        transform.localPosition = Vector3.zero;
    }

    //發射速度: 與拖曳方向相反
    Vector2 LaunchVelocity()
    {
        return -GameData.TouchVector * (GameData.TouchPower * MaxSpeed);
    }

    void OnDrag()
    {
        if (RestBasket == null)
        {
            return;
        }
        // The basket turns to face the shot. A drag straight down gives 360, so the basket stands
        // upright.
        RestBasket.transform.localRotation = Quaternion.Euler(0, 0, 360 - GameData.TocuhAngle);
        Player._Ins.ShowAimLine(true);
        Player._Ins.DrawLine(LaunchVelocity(), Physics2D.gravity.y * My_Rigid2D.gravityScale);
    }

    void OnRelease()
    {
        if (RestBasket == null)
        {
            return;
        }
        Player._Ins.ShowAimLine(false);
        if (GameData.TouchPower < MinPower)
        {
            return;
        }
        RestBasket = null;
        GameData.Bounce = 0;
        transform.parent = StartParent;
        My_Rigid2D.simulated = true;
        My_Rigid2D.velocity = LaunchVelocity();
        Player._Ins.StartMoveCamera(true);
    }
}
