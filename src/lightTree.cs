/*
 * A light target in play. When a beam strikes it, it switches its body and under-plate materials
 * to the beam's color index, draws its own beam along its local up axis, plays a sound and reports
 * to gameControll.passLevel. In Start it subscribes to gameControll's turnOffLightAction, which
 * darkens its body and hides its beam.
 */
using UnityEngine;

public class lightTree : MonoBehaviour
{

	public bool startOne;
	public float thisAngle;
	public bool lighting;
	public GameObject lightOb;
	public LineRenderer lightLine;

	public Material[] lineLightingMatOn;
	public Material[] lightObMat;

	private Vector3 lightPos1;
	private Vector3 lightPos2;
	private Vector3 lightDir;
	public LayerMask lightMask;
	public GameObject lightingBody;

	public GameObject lightUnder;
	public Material[] lightUnderMat;

    // Use this for initialization
    void Start()
	{
		gameControll.instance.turnOffLightAction += turnOffLight;
	}

    // Update is called once per frame
    void Update()
    {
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

	public void turnLight(bool turnOn , int indexMat = 0)
	{
		lighting = turnOn;
		if(lighting)
		{
			lightingBody.GetComponent<Renderer>().material = lightObMat[1];
			createlight(indexMat);
		}
		else{
			lightingBody.GetComponent<Renderer>().material = lightObMat[0];
			lightLine.gameObject.SetActive(false);
		}
	}

    public void createlight(int indexMat = 0)
    {
		// Both points start as the zero vector, so the beam ends are computed only on the first
		// lighting and then kept, even if the tree is turned later.
		if (lightPos1 == lightPos2)
		{
			getLightPoint();
		}
		SoundControll.playOneShotEffect(2);
        lightLine.gameObject.SetActive(true);
        lightLine.SetPosition(0, lightPos1);
        lightLine.SetPosition(1, lightPos2);
		lightLine.GetComponent<Renderer>().material = lineLightingMatOn[indexMat];
		lightUnder.GetComponent<Renderer>().material = lightUnderMat[indexMat];
		lightUnder.SetActive(true);
		// This runs on every lighting, so each tree that is struck reports to the level check.
		gameControll.instance.passLevel();
	}
    public void checkLightTreeSuit()
    {
        if (lighting)
        {
            RaycastHit hit;
            // The ray is cast 30 units along the beam. A hit on another object on lightMask is
            // expected to carry a lightTree, which is then lit with material index 0.
            if (Physics.Raycast(lightPos1, lightDir, out hit, 30, lightMask))
            {
				if (hit.collider.gameObject != this.gameObject)
				{
					lightLine.SetPosition(1, hit.point);
					hit.collider.gameObject.GetComponent<lightTree>().turnLight(true);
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
}
