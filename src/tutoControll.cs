/*
 * Drives tutorial hints. Start activates the stepMap entry chosen by the static tutMap. Each
 * showStep call hides every hint object, shows the one mapped to the current step for that map,
 * and advances step. tutMap must be set before Start runs.
 */
using UnityEngine;

public class tutoControll : MonoBehaviour {

    /// <summary>
    /// Assigned in Start, so it refers to the controller that started most recently.
    /// </summary>
    public static tutoControll instance;
    /// <summary>
    /// Static so it can be set before this controller starts; only values 0, 1 and 2 have hint
    /// sequences.
    /// </summary>
    public static int tutMap;
    /// <summary>
    /// Index of the next hint to show; showStep increments it on every call, even when no hint
    /// matches.
    /// </summary>
    public int step;
    public GameObject[] textStep;
    public GameObject[] stepMap;
	// Use this for initialization
	void Start () {
        instance = this;
        // Throws if tutMap is outside the bounds of stepMap.
        stepMap[tutMap].SetActive(true);
        showStep();
	}
	public void beginClick()
    {
        // For map 0, Start shows textStep[6] and sets step to 1; this click then shows textStep[5]
        // and sets step to 2.
        if (tutMap == 0 && step == 1)
        {
            showStep();
        }
    }

    public void showStep()
    {
        if(tutMap == 0)
        {
            // Hides every hint first so that only one stays visible; empty slots are skipped.
            foreach (GameObject i in textStep)
            {
                if (i)
                {
                    i.SetActive(false);
                }
            }
            // For map 0, steps 0 to 3 show hints 6, 5, 0 and 1; later steps leave every hint
            // hidden.
            if (step == 0)
            {
                textStep[6].SetActive(true);
            }
            if (step == 1)
            {
                textStep[5].SetActive(true);
            }
            if (step == 2)
            {
                textStep[0].SetActive(true);
            }
            if (step == 3)
            {
                textStep[1].SetActive(true);
            }
        }
        if (tutMap == 1)
        {
            foreach (GameObject i in textStep)
            {
                if (i)
                {
                    i.SetActive(false);
                }
            }
            // For map 1, steps 0 to 2 show hints 3, 2 and 7.
            if (step == 0)
            {
                textStep[3].SetActive(true);
            }
            if (step == 1)
            {
                textStep[2].SetActive(true);
            }
            if (step == 2)
            {
                textStep[7].SetActive(true);
            }
        }
        if (tutMap == 2)
        {
            foreach (GameObject i in textStep)
            {
                if (i)
                {
                    i.SetActive(false);
                }
            }
            // For map 2, steps show hints 4, 2 and 8, reusing hint 2 from map 1.
            if (step == 0)
            {
                textStep[4].SetActive(true);
            }
            if (step == 1)
            {
                textStep[2].SetActive(true);
            }
            if (step == 2)
            {
                textStep[8].SetActive(true);
            }
        }


        // Runs for any tutMap, so a value outside 0 to 2 hides nothing, shows nothing, and still
        // advances step.
        step++;
    }
}
