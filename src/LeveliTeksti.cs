/*
 * Puts teksti on the child TextMesh at start, then removes the object two seconds later.
 */
using UnityEngine;

public class LeveliTeksti : MonoBehaviour {

    public string teksti = string.Empty;

	// Use this for initialization
	void Start () {

        gameObject.GetComponentInChildren<TextMesh>().text = teksti;
        Destroy(gameObject,2);

	}
	
	
}
