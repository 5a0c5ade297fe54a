/*
 * Builds and runs one level of a light puzzle on a 24x24 grid. Outside the tutorial scene, Start
 * parses the level's map string into background tiles, trees and lighters, then enables the
 * level's trap object. Selecting a lighter shows its action buttons for ten seconds, and Update
 * counts that window down while play continues. Turning lights off calls every subscriber to
 * turnOffLightAction and then relights from the start lighter. Passing a level saves progress,
 * moves the camera, and then shows an end button whose click advances the level or tutorial map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;



public class gameControll : MonoBehaviour {
	/// <summary>
	/// Assigned in Awake, so other scripts reach the most recently awakened controller.
	/// </summary>
	public static gameControll instance;

	private Vector3 startPos = new Vector3(-12,0,12);
	[SerializeField] private GameObject boxBgPref;
	[SerializeField] private GameObject lightTreePref;
	[SerializeField] private GameObject lighterPref;
	[SerializeField] private Transform ground;

	[SerializeField]
	private GameObject btnEnd;
	[SerializeField]
	private GameObject completeSquad;
	[SerializeField]
	private GameObject endAll;

	public GameObject[] listTraps;
	public controll_camera cameraControll;

	private GameObject trapLevel;

	public System.Action turnOffLightAction;
	public List<lighter> listLighter = new List<lighter>();

	public GameObject[] buttonLighter;

	/// <summary>
	/// Static, so the level number persists across scene loads; btnEndClick raises it before
	/// loading the next scene.
	/// </summary>
	public static int this_level;
	/// <summary>
	/// Set only by createBg, so it stays 0 in the tutorial, where showEndLevel never reads it.
	/// </summary>
	private int maxLevel;


	private lighter selectedLighter;
	/// <summary>
	/// Seconds left before the lighter buttons hide; 0 means no countdown is running.
	/// </summary>
	private float timeShowButton;

	private float mapHigh = 24;
	private float mapWidth = 24;

	public bool isTutorial;
	public bool pauseGame;
	public bool endGame;
	
	void Awake(){
		instance = this;
		if(SceneManager.GetActiveScene().buildIndex == 3) isTutorial = true; // tutorial
	}
	
	void Start () {
		SoundControll.PlayMusic(UnityEngine.Random.Range(1,9));
		if(!isTutorial){
			createBg();
			animBegin();
		}else animBegin();
	}

	void animBegin(){
		// The level wraps over the trap list: with 5 traps, level 7 uses trap 2.
		trapLevel = listTraps[this_level%listTraps.Length];
		trapLevel.SetActive(true);
	}
	
	void Update () {
		if(!endGame && !pauseGame && timeShowButton>0){
			timeShowButton -= Time.deltaTime;
			if(timeShowButton <= 0) hideButton();
		}

	}


	void createBg(){
		level_map level = new level_map();
		maxLevel = level.map_created.Length;
		string map = level.getMap(this_level);
		List<string> lsBox = map.Split(',').ToList<string>();
		// Tile numbers run from 1 column by column, so col 1, row 0 gets 25.
		int numCheck = 1;
		for (int col = 0; col < mapHigh;col++) {
			for (int row = 0; row < mapWidth; row++) {
				// Tiles span 24x24 from startPos, x rising with col and z falling with row; col 3,
				// row 5 sits at (-9, 0, 7).
				GameObject ob = Instantiate(boxBgPref, startPos + new Vector3(col,0,-row), Quaternion.identity);
				ob.transform.parent = ground;
				ob.GetComponent<boxBgControll>().numThis = numCheck;
				ob.GetComponent<boxBgControll>().col = col;
				ob.GetComponent<boxBgControll>().row = row;
				// Contains also matches longer keys, such as "11_2" for "1_2", so the exact col
				// and row check below filters them. Entries read col_row_type_angle_start.
				if(lsBox.Where(s => s.Contains(col +"_"+ row)).Count() > 0){
					List<string> listC  = lsBox.Where(s => s.Contains(col +"_"+ row)).ToList<string>();
					foreach(string text in listC){
						string[] lsString = text.Split('_');
						if(int.Parse(lsString[0])== col &&int.Parse(lsString[1]) == row){
							createOb(ob.transform.position, int.Parse(lsString[2]), float.Parse(lsString[3]), int.Parse(lsString[4]));
						}
					}
				}
				numCheck ++;
			}
		}
	}
	public void turnLightsOff(){
		if (turnOffLightAction!= null){
			turnOffLightAction();
		}
		// Relighting is deferred by Invoke rather than done inside this call, so it runs after
		// every turn-off handler has finished.
		Invoke("turnOnLight",0.001f);
	}

	public void select_Lighter(lighter lightClass){
		if(pauseGame||endGame) return;

		// Only the previous selection loses its highlight; reselecting the same lighter keeps it.
		if(selectedLighter && selectedLighter != lightClass){
			selectedLighter.showChooseThis(false);
		}
		selectedLighter = lightClass;
		if(isTutorial && selectedLighter.checkTut(false)) tutoControll.instance.showStep();
		showButton();
	}

	public void turnOnLight(){
		// With no start lighter this is null and nothing lights; SingleOrDefault throws if more
		// than one lighter is flagged.
		lighter oblightClass = listLighter.SingleOrDefault(s => s.startOne);
		if(oblightClass){
			oblightClass.turnLight();
			SoundControll.playOneShotEffect(3);
		}
	}

	void checkMapSave(int col,int row){
	}


	/// <summary>
	/// Type 0 places a tree and 1 to 4 place a lighter in a set colour; angle is the Y rotation,
	/// and start 1 marks the lighter that turnOnLight begins from.
	/// </summary>
	public void createOb(Vector3 pos,int type,float angle,int start){
		GameObject ob;
		if(type == 0){
			ob = Instantiate(lightTreePref,pos,Quaternion.Euler(0,angle,0));
			Destroy(ob.GetComponent<lightTreeMap>());
		}
		else{
			// Types above 4 still get a lighter, but setUp is never called for it.
			ob = Instantiate(lighterPref, pos, Quaternion.Euler(0, angle, 0));
			if(type == 1){
				ob.GetComponent<lighter>().setUp(lighterType.nomal);
			}
			if(type == 2) {
				ob.GetComponent<lighter>().setUp(lighterType.red);
			}
			if(type == 3) {
				ob.GetComponent<lighter>().setUp(lighterType.yellow);
				
			}
			if(type == 4) {
				ob.GetComponent<lighter>().setUp(lighterType.green);
			}
			Destroy(ob.GetComponent<lighterClickMap>());
			ob.GetComponent<lighter>().startOne = start==1;
		}
	}

	public void passLevel(){
		if(isTutorial){
			tutoControll.instance.showStep();
		}
		else if(valueSave.instance) valueSave.instance.setPref(this_level);
		// Setting endGame stops the button countdown and blocks selection and button clicks.
		endGame = true;
		Invoke("passLevel1",1.5f);
	}

	void passLevel1(){
		cameraControll.passLevelThis(new Vector3(0,2.5f,30),new Vector3(-7,0,0));
	}

	public void turnOffTrap(){
		trapLevel.GetComponent<Animator>().SetBool("runOff",true);
		completeSquad.GetComponent<Animator>().Play("completeT");
		Invoke("showEndLevel",3f);
	}

	public void showEndLevel(){
		if(!isTutorial){
			// The final index, maxLevel-1, shows the all-complete panel instead of the next-level
			// button.
			if(this_level < maxLevel-1){
				btnEnd.SetActive(true);
			}else{
				endAll.SetActive(true);
			}
		}else{
			tutoControll.instance.showStep();
			btnEnd.SetActive(true);
			// The end button's Text child is shown only on tutorial map 2.
			if(tutoControll.tutMap==2) btnEnd.transform.FindChild("Text").gameObject.SetActive(true);
		}
		cameraControll.returnOldPos();
		
	}

	public void btnEndClick(){
		if(isTutorial){
			// After the last map the tutorial ends in level select.
			if(tutoControll.tutMap == 2){
				tutoControll.tutMap = 0;
				loadingScenes.instance.loadingScene(1);
				return;
			}
			tutoControll.tutMap++;
		}else this_level++;
		loadingScenes.instance.loadingScene(-1);
	}


	public void buttonLighterClick(int num){
		if(pauseGame||endGame|| !selectedLighter) return;
		// check tut
		
		timeShowButton = 10f;
		if(isTutorial && selectedLighter.checkTut(true)) tutoControll.instance.showStep();
		
		selectedLighter.thisButtonClick(num);
	}


	void showButton(){
		if(selectedLighter)
		{
			// Green lighters get neither button, and the timer is cleared so Update never calls
			// hideButton for them.
			if(selectedLighter.this_type!= lighterType.green){
				buttonLighter[0].SetActive(true);
				// The second button appears only when showRotate reports true for the selected
				// lighter.
				if(selectedLighter.showRotate()){
					buttonLighter[1].SetActive(true);
				}else{
					buttonLighter[1].SetActive(false);
				}
				timeShowButton = 10;
			}else{
				buttonLighter[0].SetActive(false);
				buttonLighter[1].SetActive(false);
				timeShowButton = 0;
			}
		}
	}

	/// <summary>
	/// Called when the timer runs out; it also drops the selection, so buttonLighterClick ignores
	/// clicks until another lighter is chosen.
	/// </summary>
	public void hideButton(){
		buttonLighter[0].SetActive(false);
		buttonLighter[1].SetActive(false);
		timeShowButton = 0;
		if(selectedLighter) {
			selectedLighter.showChooseThis(false);
			selectedLighter = null;
		}
	}
}
