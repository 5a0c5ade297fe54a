/*
 * A clickable cell of the map editor's floor grid that stores its grid position and swaps
 * materials to show its state: listMat index 0 is plain, 1 is selected and 2 is center.
 */
using UnityEngine;

public class boxBgMap : MonoBehaviour
{

	public int numThis;
	public int col;
	public int row;

    public Material[] listMat; // 0 = start , 1 = selected, 2 = center, 

	// Use this for initialization
	void Start()
    {
        
    }

	private void OnMouseDown()
	{
		
		// Rows 0 to 5 ignore clicks, so no piece can be placed on them.
		if (row <= 5)
			return;
		if (mapControll.instance.boxChoose)
		{
			mapControll.instance.boxChoose.GetComponent<boxBgMap>().Offhighlight();
		}
		// boxChoose must be set before InstantOb, which places the piece on that cell.
		mapControll.instance.boxChoose = gameObject;
		mapControll.instance.InstantOb();
		highlight();
	}

    public void highlight()
    {
		GetComponent<Renderer>().material = listMat[1];
    }

	public void highlightCenter()
	{
		GetComponent<Renderer>().material = listMat[2];
	}

	public void Offhighlight()
    {
        GetComponent<Renderer>().material = listMat[0];
    }
}
