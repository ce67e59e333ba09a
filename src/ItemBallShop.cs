/*
 * Shows one ball shop slot, where a state code decides whether the selection mark, ball image and
 * price tag are visible.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemBallShop : MonoBehaviour {

	public Image imgBall;
	public GameObject priceTag;
	public GameObject _imgSelected;

	//state = 0: selected, state=1: buyed, state=2: locked
	public void SetData (int state, Sprite _imgBall = null)
	{
		_imgSelected.SetActive (state == 0);
		imgBall.gameObject.SetActive (state < 2);
		priceTag.SetActive (state == 2);
		if (_imgBall != null) {
			imgBall.sprite = _imgBall;
		}
	}
}
