using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The aim dots: children "1", "2", ... placed on the path the ball will fly.
/// </summary>
public class AimLine : MonoBehaviour
{
    List<Transform> AimLineList = new List<Transform>();
    //每個點之間的飛行秒數
    public float DotTime = 0.08f;

    void Awake()
    {
        int i = 0;
        while (true)
        {
            ++i;
            Transform temp_Transform = transform.Find(i + string.Empty);
            if (!temp_Transform)
            {
                break;
            }
            AimLineList.Add(temp_Transform);
        }
    }

    // The line sits where the ball rests, so each dot is where the ball will be after its time of
    // flight under the given gravity.
    public void DarwLine(Vector2 velocity, float Gravity)
    {
        for (int i = 0; i < AimLineList.Count; i++)
        {
            float _Time = (i + 1) * DotTime;
            AimLineList[i].localPosition = new Vector3(velocity.x * _Time, velocity.y * _Time + 0.5f * Gravity * _Time * _Time, 0);
        }
    }
}
