/*
 * Hides this panel's GameObject when Escape is pressed or when Close is called.
 */
using UnityEngine;

public class reviewPanel : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            Close();
        }
	}
    public void Close()
    {
        gameObject.SetActive(false);
    }
}
