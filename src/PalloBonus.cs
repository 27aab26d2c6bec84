/*
 * Pickup that vanishes after ten seconds; when the player touches it and fewer than six objects
 * are tagged pallo, it spawns two more balls at an existing ball's position.
 */
using UnityEngine;

public class PalloBonus : MonoBehaviour
{


    // Use this for initialization
    void Start()
    {
        Destroy(this.gameObject, 10);
    }


    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            Destroy(this.gameObject);
            GameObject[] g = GameObject.FindGameObjectsWithTag("pallo");


            // With 5 balls present two are added, giving 7; with 6 or more nothing spawns.
            if (g.Length < 6)
            {
                lisaaPalloja();
            }
        }
    }



    private void lisaaPalloja()
    {
        GameObject p;
        Vector2 posi;
        // With no ball the lookup gives null and reading its transform throws; the catch then
        // spawns nothing.
        try
        {
            p = GameObject.FindGameObjectWithTag("pallo");
            posi = p.transform.position;
        }
        catch (System.Exception)
        {

            return;
        }




        GameObject b = (GameObject)Instantiate(Resources.Load("pallo"));
        b.transform.position = new Vector2(posi.x, posi.y);

        GameObject c = (GameObject)Instantiate(Resources.Load("pallo"));
        c.transform.position = new Vector2(posi.x, posi.y);
    }

    // Update is called once per frame
    void Update()
    {

    }


}
