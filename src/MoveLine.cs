/*
 * Finds children named 1, 2, 3 and onward until a number is missing, then spaces them evenly along
 * local x or y between two values.
 */
using UnityEngine;
using System.Collections.Generic;

public class MoveLine : MonoBehaviour {

	List<Transform> AimLineList = new List<Transform>();
    // Use this for initialization
    void Start () {
		int i = 0;
		while (true)
		{
			++i;
			Transform temp_Transform = transform.Find (i + string.Empty);
			if (!temp_Transform) 
			{
				break;
			}
				AimLineList.Add (temp_Transform);
		}
    }
    
    // Update is called once per frame
    void Update () {
        
    }
	public void Transverse_MoveLine(float Start_x,float End_x)
	{
		// The step spans count minus one gaps so both ends land exactly: start 0, end 4 and five
		// children give positions 0, 1, 2, 3, 4.
		float _offset_x = (End_x - Start_x) / (AimLineList.Count - 1);
		for (int i = 0; i < AimLineList.Count; i++) 
		{
			AimLineList [i].localPosition = new Vector3 (Start_x + i * _offset_x, 0,0);
		}
	}
	public void Longitudinal_MoveLine(float Start_y,float End_y)
	{
		float _offset_y = (End_y - Start_y) / (AimLineList.Count - 1);
		for (int i = 0; i < AimLineList.Count; i++) 
		{
			AimLineList [i].localPosition = new Vector3 (0, Start_y + i * _offset_y,0);
		}
	}
}
