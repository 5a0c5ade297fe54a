/*
 * The map-editor form of a lighter. Clicking it makes it the piece mapControll rotates, and its
 * beam runs backward from its local forward axis to light another lighterClickMap or a
 * lightTreeMap it strikes. getThisValueSave turns it into a saved entry whose last field records
 * startOne.
 */
using UnityEngine;

public class lighterClickMap : MonoBehaviour
{
	public bool startOne;
	public float thisAngle;
	public bool lighting;
	public GameObject lightOb;
	public LineRenderer lightLine;
	public Material[] lightObMat;

	private Vector3 lightPos1;
	private Vector3 lightPos2;
	private Vector3 lightDir;
	public LayerMask lightMask;

	public lighterType this_type;

	public string valSave;
    // Use this for initialization
    void Start()
	{
		mapControll.instance.turnOffLightAction += turnOffLight;

		if (startOne)
		{
			turnLight(true);
		}
	}

	private void OnMouseDown()
	{
		mapControll.instance.obChoose = gameObject;
	}

	void getLightPoint()
    {
        lightDir = transform.forward * -1;
        lightPos1 = lightOb.transform.position + (lightDir * 0.1f);
        lightPos2 = lightOb.transform.position + (lightDir * 10);

    }

	/// <summary>
	/// num is the type index set by mapControll.InstantOb: 0 plain, 1 red, 2 yellow, 3 green.
	/// </summary>
	public void changeMat(int num)
	{
		lightOb.GetComponent<Renderer>().material = lightObMat[num];
	}

    void rotateToAngle()
    {
        transform.rotation = Quaternion.Euler(0, thisAngle, 0);
    }

	void turnOffLight()
	{
		turnLight(false);
	}
	public void turnLight(bool turnOn)
	{
		// Returning when the state is unchanged stops two lighters aimed at each other from
		// lighting each other forever.
		if(lighting == turnOn)
			return;
		lighting = turnOn;
		if (lighting)
		{
			createlight();
		}
		else
		{
			lightLine.gameObject.SetActive(false);
		}
	}
		
    public void createlight()
    {
        getLightPoint();
        lightLine.gameObject.SetActive(true);
        lightLine.SetPosition(0, lightPos1);
        lightLine.SetPosition(1, lightPos2);
		checkLightTreeSuit();
    }
    public void checkLightTreeSuit()
    {
        if (lighting)
        {

            RaycastHit hit;
            // A hit tagged lighter is lit as a lighterClickMap; any other hit on lightMask is
            // expected to be a lightTreeMap.
            if (Physics.Raycast(lightPos1, lightDir, out hit, 30, lightMask))
            {
                if (hit.collider.gameObject != this.gameObject)
                {
					if (hit.collider.tag == "lighter")
					{
						lightLine.SetPosition(1, hit.point);
						hit.collider.gameObject.GetComponent<lighterClickMap>().turnLight(true);
					}
					else{
						lightLine.SetPosition(1, hit.point);
						hit.collider.gameObject.GetComponent<lightTreeMap>().turnLight(true);
					}
                }
            }
            else
            {
                Vector3 hitPoint = lightPos1 + (lightDir * 3f);
                lightLine.SetPosition(1, hitPoint);
                lightLine.SetWidth(1, 1f);
            }
        }
    }

	public string getThisValueSave()
	{
		// E.g. a red piece placed on cell 3,7, turned to 90 degrees and with startOne set, saves
		// as "3_7_2_90_1".
		int num = (startOne) ? 1 : 0 ;
		return valSave + "_" + transform.eulerAngles.y + "_" + num;
	}
}
