/*
 * Pickup that, on touching the player, spawns a new PallonSijoittaminen resource and removes
 * itself, unless no Player-tagged object is found.
 */
using UnityEngine;

public class PallonSijoittaminen : MonoBehaviour {

	void OnCollisionEnter2D(Collision2D col)
    {
        // osuu pelaajaan niin tuhoutuu ja luo uuden sijoituksen
        if (col.gameObject.tag == "Player")
        {
            GameObject pelaaja = GameObject.FindGameObjectWithTag("Player");
            if (pelaaja == null)
                return;

            Instantiate(Resources.Load("PallonSijoittaminen"));
            Destroy(this.gameObject);

        }
    }
}
