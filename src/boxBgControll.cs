using UnityEngine;

/// <summary>
/// A tile of the level board; createBg numbers it and gives its cell.
/// </summary>
public class boxBgControll : MonoBehaviour {

	public int numThis;
	public int col;
	public int row;
}
