/*
 * Counts aika down by frame time and destroys the assigned objekti once aika reaches -0.25, a
 * quarter second past zero.
 */
using UnityEngine;

public class Ajastin : MonoBehaviour {

	public GameObject objekti;
	public float aika = 1;
	void Update () {

        aika -= Time.deltaTime;
        if (aika <= -0.25)
        {
            tuhoaObjekti();
        }
	}

    public void tuhoaObjekti()
    {
        Destroy(objekti);
    }
    public void setObjekti(GameObject o)
    {
        objekti = o;
    }

    public void setAika(float a)
    {
        aika = a;
    }
}
