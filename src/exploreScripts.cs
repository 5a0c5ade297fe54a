using UnityEngine;

/// <summary>
/// Shows the explosion where a lamp is removed.
/// </summary>
public class exploreScripts : MonoBehaviour {

	public static exploreScripts instance;
	public GameObject explosionPref;

	void Awake () {
		instance = this;
	}

	public void explore(Vector3 pos)
	{
		GameObject ob = Instantiate(explosionPref, pos, Quaternion.identity);
		Destroy(ob, 1f);
	}
}
