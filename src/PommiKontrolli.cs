/*
 * Runs a bomb's lifetime: it records all PalloKontrolli objects at start, moves itself to the tile
 * layer, then plays the explosion sound, spawns the rajahti effect and destroys itself. The blast
 * itself happens in OnDestroy: the nearest maa object within r is cracked or removed, tiles tagged
 * tile or tileAmmuttava within r are destroyed, and balls within r are pushed away through
 * pommiRajahtanyt.
 */
using UnityEngine;
using System.Collections;

public class PommiKontrolli : MonoBehaviour
{
    public float elinaika = 3;
    public Transform rajahti;
    public float r = 5;

    private PalloKontrolli[] p; // Pallon törmäyttäminen pommiin on helpompaa nopeuksien kannalta niin pallot haetaan!

    public AudioSource rajahdys;
    private GameObject rajahdysAani;

	// Use this for initialization
    IEnumerator Start()
    {
        etsiPallot();
        // With elinaika 3 the layer changes at 0.5 s and the explosion follows 3 s later, at 3.5
        // s.
        yield return new WaitForSeconds(elinaika - 2.5f);
        gameObject.layer = LayerMask.NameToLayer("tile");

        // Ja pommin räjähdyksen mukaan kosketuksen jälkeen 3 sekuntia pallot ottavat vauhtia pommin mukaan!
        yield return new WaitForSeconds(elinaika);
        rajahdysAani = (GameObject)Instantiate(Resources.Load("Rajahdysaani"));
        rajahdysAani.audio.PlayOneShot(rajahdysAani.audio.clip);

        Transform boom = Instantiate(rajahti, transform.position, Quaternion.identity) as Transform;

        Destroy(this.gameObject);
        Destroy(boom.gameObject, 3f);
        Destroy(rajahdysAani, 3f);
    }


    private void etsiPallot()
    {
        p = FindObjectsOfType(typeof(PalloKontrolli)) as PalloKontrolli[];
    }


	void OnDestroy () {
        Vector2 pos = transform.position;
        etsiLahinMaa(pos);

        Collider2D[] objects = Physics2D.OverlapCircleAll(pos, r);
        foreach (Collider2D obj in objects)
        {
            if (obj.tag == "tile" || obj.tag == "tileAmmuttava")
                Destroy(obj.gameObject);

            if (obj.tag == "pallo")
            {
                Vector2 t = obj.transform.position;
                // The push points from the bomb to the ball and grows with its distance; a ball 2
                // units right gets 2000000 to the right.
                Vector2 nopeus = 1000000 * (t-pos);

                pallonNopeus(obj, nopeus);
                
            }

        }

	}

    private void etsiLahinMaa(Vector2 pos)
    {
        GameObject[] g = GameObject.FindGameObjectsWithTag("maa");
        float distance = float.PositiveInfinity;
        GameObject min = null;
        foreach (GameObject go in g)
        {
            Vector2 d = go.transform.position;
            float curr_distance = Vector2.Distance(pos, d);
            if (curr_distance < distance)
            {
                min = go;
                distance = curr_distance;
            }

        }

        // With no maa object, distance stays infinite and this returns before min is used.
        if (distance > r)
            return;

        SpriteRenderer rend = min.GetComponent<SpriteRenderer>();
        Sprite temp = Resources.Load<Sprite>("lightblue2");


        // First hit swaps the sprite to lightblue2; a hit on an already swapped piece destroys it.
        if (rend.sprite == temp)
        {
            Destroy(rend.gameObject);
        }
        else
        {

            rend.sprite = Resources.Load<Sprite>("lightblue2");
        }



    }

    private void pallonNopeus(Collider2D obj, Vector2 suunta)
    {
        if (p == null)
            return;

        // Only balls found at start can be pushed; a collider is matched to its controller by
        // GameObject.
        for (int i = 0; i < p.Length; i++)
        {
            if (p[i].gameObject == obj.gameObject)
            {
                p[i].pommiRajahtanyt(suunta);
                break;
            }
        }
    }

}
