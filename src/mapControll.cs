/*
 * A map editor. It builds a 25 by 25 floor of boxBgMap cells, places the chosen piece type on a
 * clicked cell, rotates the chosen piece with the horizontal axis and appends the layout to
 * maps.txt. Cell clicks set boxChoose and call InstantOb, while uiClick picks the piece type and
 * runs the other commands. turnOffLightAction gathers the turnOffLight of every placed piece.
 */
using System.Collections.Generic;
using UnityEngine;

using System.IO;
using System.Linq;

public class mapControll : MonoBehaviour
{
	public static mapControll instance;
	[SerializeField]
	private GameObject boxBgPref;

	[SerializeField]
	private GameObject lighterPref;
	public System.Action turnOffLightAction;

	/// <summary>
	/// This is the piece that Update rotates and that uiClick(6) deletes; placing or clicking a
	/// piece sets it.
	/// </summary>
	public GameObject obChoose;
	[SerializeField]
	private GameObject lightTreePref;
	public GameObject boxChoose;


	[SerializeField]
	private Transform ground;

	/// <summary>
	/// Holds the piece type from uiClick: 0 light tree, 1 plain, 2 red, 3 yellow, 4 green lighter.
	/// It is -1 until a type is chosen, and while it is -1 nothing is placed.
	/// </summary>
	private int currentLighter;

	/// <summary>
	/// With i and j running from 0 to 24, cell (12, 12) lands on the world origin.
	/// </summary>
	private Vector3 startPos = new Vector3(-12, 0, 12);

	private float mapHigh = 25;

	private float mapWidth = 25;

	public List<GameObject> listLighter = new List<GameObject>();

	public List<GameObject> listLightTree = new List<GameObject>();

	private void Awake()
	{
		instance = this;
	}
	// Use this for initialization
	void Start ()
	{

		currentLighter = -1;
		createBg();
	}
	
	// Update is called once per frame
	void Update () {

		if (obChoose)
		{
			float h = Input.GetAxis("Horizontal");
			// Horizontal input rotates the chosen piece by that many degrees per frame.
			obChoose.transform.Rotate(0 , h , 0);
		}
	}

	void createBg()
	{
		int num = 1;
		for(int i = 0 ; i < mapHigh ; i++)
		{
			for(int j = 0 ; j < mapWidth ; j++)
			{
				// i is the column along +x and j the row along -z. num counts from 1 to 625 in
				// column order, so cell (i, j) gets i * 25 + j + 1; for example, (1, 0) gets 26.
				GameObject boxBg = Instantiate(boxBgPref , startPos + new Vector3(i , 0 , -j), Quaternion.identity);
				boxBg.transform.parent = ground;
				boxBg.GetComponent<boxBgMap>().numThis = num;
				boxBg.GetComponent<boxBgMap>().col = i;
				boxBg.GetComponent<boxBgMap>().row = j;

				if (i == 12 && j == 12)
				{
					boxBg.GetComponent<boxBgMap>().highlightCenter();
					// The camera sits 15 units above the center cell, looking straight down.
					Camera.main.transform.position = boxBg.transform.position + new Vector3(0, 15, 0);
					Camera.main.transform.rotation = Quaternion.Euler(90, 0, 0);
				}
				num += 1;
			}
		}
	}

	public void turnLightsOff()
	{
		if (turnOffLightAction != null)
		{
			turnOffLightAction();
		}
	}

	public void turnOnLight()
	{
		// SingleOrDefault throws if more than one lighter has startOne, and returns null when none
		// does.
		GameObject ob = listLighter.SingleOrDefault(s => s.GetComponent<lighterClickMap>().startOne);
		if (ob)
		{
			ob.GetComponent<lighterClickMap>().turnLight(true);
		} 
	}

	/// <summary>
	/// Values 0 to 4 choose the piece type, 5 saves, 6 deletes the chosen piece, 7 turns all lights
	/// off and 8 lights the start lighter; any other value does nothing.
	/// </summary>
	public void uiClick(int num)
	{
		if (num == 0)
		{
			currentLighter = num;
		}
		if (num == 1)
		{
			currentLighter = num;
		}
		if (num == 2)
		{
			currentLighter = num;
		}
		if (num == 3)
		{
			currentLighter = num;
		}
		if (num == 4)
		{
			currentLighter = num;
		}
		if (num == 5)
		{
			save();
		}
		if (num == 6 && obChoose)
		{
			listLighter.Remove(obChoose);
			listLightTree.Remove(obChoose);
			Destroy(obChoose);
		}
		if (num == 7)
		{
			turnLightsOff();
		}
		if (num == 8)
		{
			turnOnLight();
		}
	}

	public void InstantOb()
	{
		if (boxChoose)
		{
			if (currentLighter == 0)
			{
				GameObject newLightTree = Instantiate(lightTreePref , boxChoose.transform.position , Quaternion.identity);
				// The prefab carries both the play and editor components; removing the play one
				// leaves only the editor script acting.
				Destroy(newLightTree.GetComponent<lightTree>());
				obChoose = newLightTree;
				// valSave is col_row_type, so a tree on column 4, row 9 gets "4_9_0". The piece
				// adds its yaw and flag when saved.
				newLightTree.GetComponent<lightTreeMap>().valSave = boxChoose.GetComponent<boxBgMap>().col + "_" + boxChoose.GetComponent<boxBgMap>().row + "_" + currentLighter;
				listLightTree.Add(newLightTree);
			}
			if (currentLighter == 1)
			{
				GameObject newLighter = Instantiate(lighterPref, boxChoose.transform.position, Quaternion.identity);
				Destroy(newLighter.GetComponent<lighter>());
				obChoose = newLighter;
				newLighter.GetComponent<lighterClickMap>().this_type = lighterType.nomal;
				newLighter.GetComponent<lighterClickMap>().changeMat(0);
				listLighter.Add(newLighter);
				newLighter.GetComponent<lighterClickMap>().valSave = boxChoose.GetComponent<boxBgMap>().col + "_" + boxChoose.GetComponent<boxBgMap>().row + "_" + currentLighter;
			}
			if (currentLighter == 2)
			{
				GameObject newLighter = Instantiate(lighterPref, boxChoose.transform.position, Quaternion.identity);
				Destroy(newLighter.GetComponent<lighter>());
				newLighter.GetComponent<lighterClickMap>().this_type = lighterType.red;
				newLighter.GetComponent<lighterClickMap>().changeMat(1);
				listLighter.Add(newLighter);
				obChoose = newLighter;
				newLighter.GetComponent<lighterClickMap>().valSave = boxChoose.GetComponent<boxBgMap>().col + "_" + boxChoose.GetComponent<boxBgMap>().row + "_" + currentLighter;
			}
			if (currentLighter == 3)
			{
				GameObject newLighter = Instantiate(lighterPref, boxChoose.transform.position, Quaternion.identity);
				Destroy(newLighter.GetComponent<lighter>());
				obChoose = newLighter;
				newLighter.GetComponent<lighterClickMap>().this_type = lighterType.yellow;
				newLighter.GetComponent<lighterClickMap>().changeMat(2);
				listLighter.Add(newLighter);
				newLighter.GetComponent<lighterClickMap>().valSave = boxChoose.GetComponent<boxBgMap>().col + "_" + boxChoose.GetComponent<boxBgMap>().row + "_" + currentLighter;
			}
			if (currentLighter == 4)
			{
				GameObject newLighter = Instantiate(lighterPref, boxChoose.transform.position, Quaternion.identity);
				Destroy(newLighter.GetComponent<lighter>());
				newLighter.GetComponent<lighterClickMap>().this_type = lighterType.green;
				newLighter.GetComponent<lighterClickMap>().changeMat(3);
				listLighter.Add(newLighter);
				obChoose = newLighter;
				newLighter.GetComponent<lighterClickMap>().valSave = boxChoose.GetComponent<boxBgMap>().col + "_" + boxChoose.GetComponent<boxBgMap>().row + "_" + currentLighter;
			}
		}
	}

	public void save()
	{
		// A map needs at least one tree and one lighter; otherwise nothing is written.
		if (listLightTree.Count > 0 && listLighter.Count > 0)
		{
			// Trees come first, then lighters, and each entry is followed by a comma, so every
			// line ends with a trailing comma.
			string maps = listLightTree[0].GetComponent<lightTreeMap>().getThisValueSave() + ",";
			for (int i = 1; i < listLightTree.Count; i++)
			{
				maps += listLightTree[i].GetComponent<lightTreeMap>().getThisValueSave() + ",";
			}
			for (int i = 0; i < listLighter.Count; i++)
			{
				maps += listLighter[i].GetComponent<lighterClickMap>().getThisValueSave() + ",";
			}

			string path = Application.persistentDataPath + "/maps.txt";
            // The file is opened in append mode, so each save adds one line rather than replacing
            // the file.
            StreamWriter writer = new StreamWriter(path, true);
            writer.WriteLine(maps);
            writer.Close();
			Debug.Log("save done");
		}
		else{
			Debug.Log("cannot save");
		}
	}
}
