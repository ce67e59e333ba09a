/*
 * Places one obstacle relative to the next basket: each call hides every entry and clears both
 * spin flags, then a type code from 1 to 6 picks an entry to move, sometimes scale, and show; the
 * fourth and fifth entries then spin each frame.
 */
using System.Collections.Generic;
using UnityEngine;



public class ObstacleManager : MonoBehaviour {
    public List<Transform> Obstacle_List = new List<Transform>();
    /// <summary>
    /// Set by type 4 and type 5 placement and cleared by every hide; while true, Update spins the
    /// matching entry.
    /// </summary>
    bool IsRotate_4;
    bool IsRotate_5;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (IsRotate_4)
        {
            // Turns 3 degrees clockwise each frame, so spin speed depends on frame rate.
            Obstacle_List[3].Rotate(new Vector3(0, 0, -3));
        }
        if (IsRotate_5)
        {
            Obstacle_List[4].Rotate(new Vector3(0, 0, -3));
        }
    }

    public void InitGame()
    {
        HideAllObstacle();
    }
    public void SetObstacle(Vector3 NowBasket, Vector3 NextBasket, int Type)
    {
        Debug.Log("Type_" + Type);
        HideAllObstacle();
        switch (Type)
        {
            case 1:
                // Type 1 places the first entry 2 units above the next basket.
                NextBasket.y += 2;
                Obstacle_List[0].localPosition = NextBasket;
                Obstacle_List[0].gameObject.SetActive(true);
                break;
            case 2:

                // Offsets the obstacle 0.75 to the side of the next basket away from the current one.
                if (NowBasket.x - NextBasket.x > 0)
                {
                    NextBasket.x -= 0.75f;
                }
                else
                {
                    NextBasket.x += 0.75f;
                }
                NextBasket.y += 0.5f;
                Obstacle_List[1].localPosition = NextBasket;
                Obstacle_List[1].localScale = new Vector3(0.5f, 0.5f, 0);
                Obstacle_List[1].gameObject.SetActive(true);
                break;
            case 3:
                // Shifts 2 units toward x = 0; a next basket at x = 1 puts the obstacle at -1.
                if (NextBasket.x > 0)
                {
                    NextBasket.x -= 2;
                }
                else
                {
                    NextBasket.x += 2;
                }
                // Types 2 and 3 share the second entry and differ only in offset and scale.
                Obstacle_List[1].localPosition = NextBasket;
                Obstacle_List[1].localScale = new Vector3(0.5f, 0.8f, 0);
                Obstacle_List[1].gameObject.SetActive(true);
                break;
            case 4:
                // Types 4 and 5 turn on spinning after placement, and the flag stays on until the
                // next hide.
                Obstacle_List[3].localPosition = NextBasket;
                IsRotate_4 = true;
                Obstacle_List[3].gameObject.SetActive(true);
                break;
            case 5:
                // The fifth entry is centred at x = 0 whatever either basket's x is.
                NextBasket.x = 0;
                // Midpoint in y between the two baskets: next y 10 and current y 4 give 7.
                NextBasket.y -= (NextBasket.y - NowBasket.y) / 2;
                Debug.Log("@@@_y_" + NextBasket.y);
                Obstacle_List[4].localPosition = NextBasket;
                IsRotate_5= true;
                Obstacle_List[4].gameObject.SetActive(true);
                break;
            case 6:
                // Mirrors the next basket's x across x = 0 and keeps its y.
                NextBasket.x = NextBasket.x *(-1);
                Obstacle_List[2].localPosition = NextBasket;
                Obstacle_List[2].gameObject.SetActive(true);
                break;
            // Unknown types leave every obstacle hidden, since all were hidden above.
            default:

                break;
        }
    }

    void HideAllObstacle()
    {
        for (int i = 0; i < Obstacle_List.Count; i++)
        {
            // Only active entries are switched off; the flags are reset even when the list is
            // empty.
            if (Obstacle_List[i].gameObject.activeSelf)
            {
                Obstacle_List[i].gameObject.SetActive(false);
            }
        }
        IsRotate_4 = false;
        IsRotate_5 = false;
    }
}
