/*
 * Builds the level select grid of 85 buttons. Passed levels and the next one are clickable, and
 * clicking one starts that level through the loading scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class sellectFloor : MonoBehaviour
{
    public GameObject btnFloorPref;
    public GameObject listBtnGameOb;
    public GameObject top;
    public GameObject bot;
    public List<GameObject> listButtons = new List<GameObject>();
    public Sprite[] btnFloorPrefSp;

    int floorPass;
    // Use this for initialization
    void Start()
    {
        SoundControll.PlayMusic(0);
        // With no saved data, floorPass is -1, so only the first button is open.
        floorPass = (valueSave.instance == null) ? -1 : valueSave.instance.level;
        createButton();

    }

    // Update is called once per frame
    void Update()
    {

    }

    void createButton()
    {
        for (int i = 0; i < 85; i++)
        {
            // A for loop shares one variable across iterations, so this copy gives each listener
            // its own index.
            int passI = i;
            GameObject newBtn = Instantiate(btnFloorPref, Vector3.zero, Quaternion.identity, listBtnGameOb.transform);
            newBtn.transform.localPosition = Vector3.zero;
            // E.g. at level 3, buttons 0 to 3 get sprite 2 and button 4 gets sprite 1, while
            // buttons 5 to 84 keep the prefab sprite and get no listener.
            if (i <= (floorPass))
            {
                newBtn.GetComponent<Image>().sprite = btnFloorPrefSp[2];
                newBtn.GetComponent<Button>().onClick.AddListener(() => btnFloorClick(passI));
            }
            if (i == (floorPass + 1))
            {
                newBtn.GetComponent<Image>().sprite = btnFloorPrefSp[1];
                newBtn.GetComponent<Button>().onClick.AddListener(() => btnFloorClick(passI));
            }

            newBtn.transform.FindChild("Text").GetComponent<Text>().text = (passI + 1).ToString();
            newBtn.GetComponent<floorButton>().top = top.transform.position.y;
            newBtn.GetComponent<floorButton>().bottom = bot.transform.position.y;

        }
    }

    public void btnFloorClick(int num)
    {
        SoundControll.playOneShotEffect(1);
        // The chosen zero-based level is stored in the static gameControll.this_level before scene
        // 2 loads.
        gameControll.this_level = num;
        loadingScenes.instance.loadingScene(2);
    }
}
