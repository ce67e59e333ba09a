using System.Collections.Generic;
using UnityEngine;



public class ObstacleManager : MonoBehaviour {
    public List<Transform> Obstacle_List = new List<Transform>();
    bool IsRotate_4;
    bool IsRotate_5;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (IsRotate_4)
        {
            // Turns 3 degrees every frame, so the spin speed follows the frame rate.
            Obstacle_List[3].transform.Rotate(new Vector3(0, 0, -3));
        }
        if (IsRotate_5)
        {
            Obstacle_List[4].transform.Rotate(new Vector3(0, 0, -3));
        }
    }

    public void InitGame()
    {
        HideAllObstacle();
    }
    public void SetObstacle(Vector3 NowBasket, Vector3 BasketBall, int Type)
    {
        Debug.Log("Type_" + Type);
        // Hiding first also clears both rotation flags, so only this type's obstacle is shown or
        // spins.
        HideAllObstacle();
        switch (Type)
        {
            case 1:
                BasketBall.y += 2;
                Obstacle_List[0].localPosition = BasketBall;
                Obstacle_List[0].gameObject.SetActive(true);
                break;
            case 2:

                // Offsets the obstacle 0.75 to the side of the ball away from the hoop.
                if (NowBasket.x - BasketBall.x > 0)
                {
                    BasketBall.x -= 0.75f;
                }
                else
                {
                    BasketBall.x += 0.75f;
                }
                BasketBall.y += 0.5f;
                Obstacle_List[1].localPosition = BasketBall;
                Obstacle_List[1].localScale = new Vector3(0.5f, 0.5f, 0);
                Obstacle_List[1].gameObject.SetActive(true);
                break;
            case 3:
                // Shifts 2 units toward x = 0; a ball at x = 1 puts the obstacle at -1.
                if (BasketBall.x > 0)
                {
                    BasketBall.x -= 2;
                }
                else
                {
                    BasketBall.x += 2;
                }
                Obstacle_List[1].localPosition = BasketBall;
                Obstacle_List[1].localScale = new Vector3(0.5f, 0.8f, 0);
                Obstacle_List[1].gameObject.SetActive(true);
                break;
            case 4:
                Obstacle_List[3].localPosition = BasketBall;
                IsRotate_4 = true;
                Obstacle_List[3].gameObject.SetActive(true);
                break;
            case 5:
                BasketBall.x = 0;
                // Midpoint in y between ball and hoop: ball y 4 and hoop y 10 give 7.
                BasketBall.y -= (BasketBall.y - NowBasket.y) / 2;
                Debug.Log("@@@_y_" + BasketBall.y);
                Obstacle_List[4].localPosition = BasketBall;
                IsRotate_5= true;
                Obstacle_List[4].gameObject.SetActive(true);
                break;
            case 6:
                // Mirrors the ball's x across x = 0 and keeps its y.
                BasketBall.x = BasketBall.x *(-1);
                Obstacle_List[2].localPosition = BasketBall;
                Obstacle_List[2].gameObject.SetActive(true);
                break;
            default:

                break;
        }
    }

    void HideAllObstacle()
    {
        for (int i = 0; i < Obstacle_List.Count; i++)
        {
            if (Obstacle_List[i].gameObject.activeSelf)
            {
                Obstacle_List[i].gameObject.SetActive(false);
            }
        }
        IsRotate_4 = false;
        IsRotate_5 = false;
    }
}
