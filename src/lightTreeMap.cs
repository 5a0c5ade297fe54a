/*
 * The map-editor form of a light target. Clicking it makes it the piece that mapControll rotates,
 * lighting it draws a beam along its local up axis, and getThisValueSave turns it into one saved
 * map entry. It subscribes to mapControll.turnOffLightAction in Start, so the editor's all-off
 * command reaches it.
 */
using UnityEngine;

public class lightTreeMap : MonoBehaviour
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

	public string valSave;

    // Use this for initialization
    void Start()
	{
		mapControll.instance.turnOffLightAction += turnOffLight;
	}

    // Update is called once per frame
    void Update()
    {
    }

	private void OnMouseDown()
	{
		mapControll.instance.obChoose = gameObject;
	}

	void turnOffLight()
	{
		turnLight(false);
	}

	void getLightPoint()
	{

		lightDir = transform.up;
		lightPos1 = lightOb.transform.position + (lightDir * 0.1f) ;
		lightPos2 = lightOb.transform.position + (lightDir * 10);
	}

    void rotateToAngle()
    {
        transform.rotation = Quaternion.Euler(0, thisAngle, 0);
    }

	public void turnLight(bool turnOn)
	{
		lighting = turnOn;
		if(lighting)
		{
			// The first child holds the renderer whose material shows on or off.
			transform.GetChild(0).GetComponent<Renderer>().material = lightObMat[1];
			createlight();
		}
		else{
			transform.GetChild(0).GetComponent<Renderer>().material = lightObMat[0];
			lightLine.gameObject.SetActive(false);
		}
	}

    public void createlight()
    {
		// Because both points default to the zero vector, the beam ends are computed once, and
		// later rotations do not move the beam.
		if (lightPos1 == lightPos2)
		{
			getLightPoint();
		}
        lightLine.gameObject.SetActive(true);
        lightLine.SetPosition(0, lightPos1);
        lightLine.SetPosition(1, lightPos2);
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
					lightLine.SetPosition(1, hit.point);
					hit.collider.gameObject.GetComponent<lightTree>().turnLight(true,0);
				}
            }
            else
            {
				Vector3 hitPoint = lightPos1 + (lightDir * 3f);
                lightLine.SetPosition(1, hitPoint);
                lightLine.SetWidth(1, 0.3f);
            }
        }
	}

	public string getThisValueSave()
	{
		// Yaw and a fixed 0 flag are appended to valSave's col_row_type, e.g. "3_7_0" at 90
		// degrees gives "3_7_0_90_0".
		return valSave + "_" + transform.eulerAngles.y + "_" + 0;
	}
}
