using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A level button of the list; it shows only while its y lies between top and bottom.
/// </summary>
public class floorButton : MonoBehaviour {

	public float top;
	public float bottom;

	// Update is called once per frame
	void Update () {
		bool show = transform.position.y <= top && transform.position.y >= bottom;
		GetComponent<Image>().enabled = show;
		transform.FindChild("Text").gameObject.SetActive(show);
	}
}
