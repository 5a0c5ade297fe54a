/*
 * A light source in play. It registers with gameControll, draws a beam backward from its local
 * forward axis and lights the lighter or light tree it strikes, passing on its color. Its type
 * sets indexMat, which picks its materials and mark color, and it also decides how far the rotate
 * button turns the piece. A lighter with startOne schedules turnLight one second after Start, and
 * the chain spreads from there.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class lighter : MonoBehaviour
{
	public bool startOne;
	public float thisAngle;
	public bool lighting;
	public GameObject lightOb;
	public LineRenderer lightLine;
	public Material[] lightObMatOff;

	public Material[] lightObMatOn;

	public Material[] lineLightingMatOn;
	public Material[] lineLightingMatOff;

	private Vector3 lightPos1;
	private Vector3 lightPos2;
	private Vector3 lightDir;
	public LayerMask lightMask;

	public lighterType this_type;
	/// <summary>
	/// Holds 0 for plain, 1 for red, 2 for yellow and 3 for green. It indexes lightObMatOn,
	/// lightObMatOff, lineLightingMatOn, lineLightingMatOff and lightUnderMat.
	/// </summary>
	private int indexMat;

	public GameObject lightUnder;
	public Material[] lightUnderMat;

	public GameObject markThis;

	/// <summary>
	/// This is the rotation before the random turn; checkTut compares against it to see whether the
	/// piece was turned back.
	/// </summary>
	Quaternion oldRotate;

	// Use this for initialization
	void Start()
	{
		gameControll.instance.listLighter.Add(this);
		gameControll.instance.turnOffLightAction += turnOffLight;
		if (gameControll.instance.isTutorial)
		{
			setUpTut();
		}

		if (startOne)
		{
			Invoke("turnLight", 1);
		}
	}

	public void setUpTut()
	{
		oldRotate = transform.rotation;
		if (this_type == lighterType.red)
		{
			indexMat = 1;
			// Random.Range on ints excludes its upper bound, so this gives 1 to 3 quarter turns:
			// 90, 180 or 270 degrees.
			transform.Rotate(new Vector3(0, Random.Range(1 , 4) * 90, 0));
		}
		if (this_type == lighterType.yellow)
		{
			indexMat = 2;
		    // Random.Range(1, 2) can only return 1, so a yellow tutorial piece is always turned
		    // 180 degrees.
		    transform.Rotate(new Vector3(0, Random.Range(1, 2) * 180, 0));
		}
		if (this_type == lighterType.green)
		{
			indexMat = 3;
		}

		lightUnder.GetComponent<Renderer>().material = lightUnderMat[indexMat];

		changeMaterial(false);
	}

	public void setUp(lighterType this_type)
	{
		this.this_type = this_type;
		oldRotate = transform.rotation;
		if (this_type == lighterType.red)
		{
			indexMat = 1;
			transform.Rotate(new Vector3(0, Random.Range(1, 4) * 90, 0));
		}
		if (this_type == lighterType.yellow)
		{
			indexMat = 2;
			// This gives 0 or 1 half turns, so a yellow piece either keeps its rotation or faces
			// the other way.
			transform.Rotate(new Vector3(0, Random.Range(0, 2) * 180, 0));
		}
		if (this_type == lighterType.green)
		{
			indexMat = 3;
		}

		lightUnder.GetComponent<Renderer>().material = lightUnderMat[indexMat];

		changeMaterial(false);

	}

    void getLightPoint()
    {
        lightDir = transform.forward * -1;
        lightPos1 = lightOb.transform.position + (lightDir * 0.1f);
        lightPos2 = lightOb.transform.position + (lightDir * 10);

    }

    void rotateToAngle()
    {
        transform.rotation = Quaternion.Euler(0, thisAngle, 0);
    }

	void turnOffLight()
	{
		turnLight(false);
	}

	public void turnLight()
	{
		lighting = true;
		lightOb.GetComponent<Renderer>().material = lightObMatOn[indexMat];
		createlight();
		lightUnder.SetActive(true);
	}

	public void changeMaterial(bool turnOn)
	{
		if (turnOn)
		{
			lightOb.GetComponent<Renderer>().material = lightObMatOn[indexMat];
		}
		else
		{
			lightOb.GetComponent<Renderer>().material = lightObMatOff[indexMat];
		}
	}

	public void turnLight(bool turnOn)
	{
		if (turnOn)
		{
			// The not-lighting guard ends propagation: a ring of lighters aimed at each other
			// stops at the first one already lit instead of recursing forever.
			if (!lighting)
			{
				lighting = turnOn;
		        changeMaterial(turnOn);
		        createlight();
		        lightUnder.SetActive(true);
			}
				
		}
		else
		{
		    lighting = turnOn;
		    changeMaterial(turnOn);
		    lightLine.gameObject.SetActive(false);
		    lightUnder.SetActive(false);
		}
	}

    public void createlight()
    {
        getLightPoint();
        lightLine.gameObject.SetActive(true);
		lightLine.GetComponent<Renderer>().material = lineLightingMatOn[indexMat];
        lightLine.SetPosition(0, lightPos1);
        lightLine.SetPosition(1, lightPos2);
		checkLightTreeSuit();
    }
    public void checkLightTreeSuit()
    {
        if (lighting)
        {

            RaycastHit hit;
            if (Physics.Raycast(lightPos1, lightDir, out hit, 30, lightMask))
            {
                if (hit.collider.gameObject != this.gameObject)
                {
					// Lighters are told apart by tag. Anything else hit on lightMask is treated as
					// a light tree and receives this beam's color index.
					if (hit.collider.tag == "lighter")
					{
						lightLine.SetPosition(1, hit.transform.GetChild(0).position);
						hit.collider.gameObject.GetComponent<lighter>().turnLight(true);
						return;
					}
					lightLine.SetPosition(1, hit.transform.GetChild(0).position);
					hit.collider.gameObject.GetComponent<lightTree>().turnLight(true , indexMat);
                }
            }
            else
            {
                // With nothing within 30 units, the beam is cut to 1.5 units and given the off
                // material.
                Vector3 hitPoint = lightPos1 + (lightDir * 1.5f);
                lightLine.SetPosition(1, hitPoint);
				lightLine.GetComponent<Renderer>().material = lineLightingMatOff[indexMat];
            }
        }
    }

    private void OnMouseDown()
    {
		showChooseThis(true);
		gameControll.instance.select_Lighter(this);
		SoundControll.playOneShotEffect(1);
    }

	void exploreThis()
	{
		// turnLightsOff runs while this lighter is still subscribed, so it goes dark too.
		// Unsubscribing and leaving listLighter before Destroy keeps later events and list walks
		// from reaching it.
		GetComponent<BoxCollider>().enabled = false;
		gameControll.instance.turnLightsOff();
		gameControll.instance.turnOffLightAction -= turnOffLight;
		gameControll.instance.listLighter.Remove(this);
		exploreScripts.instance.explore(transform.position);
		gameControll.instance.hideButton();
		Destroy(gameObject);
	}

	public void thisButtonClick(int num)
	{
		Debug.Log(num);

		// Button 0 destroys the piece. Any other number turns a red piece by 90 degrees or a
		// yellow one by 180, then clears all beams; plain and green pieces do not turn.
		if (num == 0)
		{
			exploreThis();
		}
		else{
			if (this_type == lighterType.red)
			{
				transform.Rotate(0, 90, 0);
				gameControll.instance.turnLightsOff();
			}
			if (this_type == lighterType.yellow)
			{
				transform.Rotate(0, 180, 0);
				gameControll.instance.turnLightsOff();
			}
			
		}
	}

	public bool showRotate()
	{
		if(this_type == lighterType.red || this_type == lighterType.yellow)
			return true;
		return false;
	}
	public void showChooseThis(bool val)
	{
		if (indexMat == 0)
		{
			markThis.GetComponent<Image>().color = Color.white;
		}
		if (indexMat == 1)
		{
			markThis.GetComponent<Image>().color = Color.red;
		}
		if (indexMat == 2)
		{
			markThis.GetComponent<Image>().color = Color.yellow;
		}
		if (indexMat == 3)
		{
			markThis.GetComponent<Image>().color = Color.green;
		}
		
		markThis.transform.parent.gameObject.SetActive(val);
	}

	public bool checkTut(bool checkRotate = false)
	{
		if(checkRotate){
			// Only an object named "checkClick" passes. With checkRotate, it must also be back at
			// the rotation it had before the random turn.
			if(name == "checkClick" && transform.rotation == oldRotate)
				return true;
		}else if (name == "checkClick")
		{
			return true;
		}
		return false;
	}
}
