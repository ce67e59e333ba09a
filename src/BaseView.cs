using UnityEngine;

/// <summary>
/// Base of every view under UI_Manager: built once and hidden, then entered and exited by name.
/// </summary>
public class BaseView : MonoBehaviour
{
    public virtual void OnBulid()
    {
        gameObject.SetActive(false);
    }

    public virtual void OnEnter(Callback call)
    {
        gameObject.SetActive(true);
        if (call != null)
        {
            call();
        }
    }

    public virtual void OnExit()
    {
        gameObject.SetActive(false);
    }

    public virtual void OnPause()
    {
    }

    public virtual void OnResume()
    {
    }

    public virtual void OnReInit()
    {
    }
}
