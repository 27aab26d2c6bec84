using UnityEngine;

public class TileControl : MonoBehaviour
{
    /// <summary>
    /// Counting ball hits go 3, 2, 1, 0, and the next ball hit at 0 destroys the tile, so a default
    /// tile survives three ball hits.
    /// </summary>
    public int max_osumat = 3;
    AudioClip hitsound;
    private GameObject b;


    // Use this for initialization
    void Start()
    {

    }


    void OnCollisionEnter2D(Collision2D col)
    {
        // Bonus osuessa ei tehdä mitään
        if (col.gameObject.tag == "bonus" || col.gameObject.tag == "Player")
        {
            return;
        }

        // Grey tiles only play a sound. A bullet hitting one matches no later branch, so
        // collisions here never break it.
        if (this.gameObject.tag == "harmaatile" && col.gameObject.tag != "ammus")
        {
            audio.PlayOneShot(audio.clip);
            return;
        }

        // Shootable tiles break only from bullets; balls just trigger the sound.
        if (this.gameObject.tag == "tileAmmuttava")
        {
            b = (GameObject)Instantiate(Resources.Load("sounds/OsumaAani"));
            b.audio.PlayOneShot(audio.clip);
            Destroy(b, 3f);

            if (col.gameObject.tag == "ammus")
            {
                bonusMahdollisuus();
                Destroy(this.gameObject);
            }

            return;
        }


		// Jos pallo tödistää niin tuhoutuu
		if (col.gameObject.tag == "pallo" && max_osumat == 0) {
            b = (GameObject)Instantiate(Resources.Load("sounds/OsumaAani"));
            b.audio.PlayOneShot(b.audio.clip);
            Destroy(b, 3f);

            bonusMahdollisuus();
			Destroy (this.gameObject);
		}
		// Muuten tileä osutaan max määrän sisällä niin tilen väri muutetaan ja osumien määrää vähennetään
		// Ja ainut poikkesus on nyt ammukset jotka tuhoaa suoraan
		else if (col.gameObject.tag != "ammus") {
            // Jos osuu ja osumia ei 0 niin audi
            audio.PlayOneShot(audio.clip);
            // The bonus roll happens on every counting hit, not only when the tile breaks.
            bonusMahdollisuus();
			// Runs before the decrement, so the sprite follows the count as it was before this
			// hit.
			vaihdaVaria ();
			max_osumat--;
		} 
    }

    // Aina välillä tuhoavasta esineestä voi tulla bonusesine
    private void bonusMahdollisuus()
    {
        // RANDOM posibillity
        int bonusR = Random.Range(0, 100);

        // Random.Range(0, 100) gives 0 to 99, so values above 75 are a 24% chance.
        if (bonusR > 75)
        {
            luoBonusObjekti();
        }

    }

    // Luodaan bonusobjekti
    private void luoBonusObjekti()
    {
        // Odds from 0 to 99: bomb 19%, triple balls 20%, speed 20%, ball placement 30%, and 31 to
        // 40 (10%) spawns nothing.
        int arpaus = Random.Range(0, 100);

        // bonuksia eri todennäköisyydellä
        if (arpaus > 80)
        {
            luoPommi();
        }
        else if (arpaus > 60)
        {
            luoTripla();
        }
        else if (arpaus > 40)
        {
            luoPelaajanNopeutus();
        }
        else if (arpaus < 30)
        {
            luoPallonSijoitus();
        }


    }

    // Palloja bonus
    private void luoPallonSijoitus()
    {
        GameObject b = (GameObject)Instantiate(Resources.Load("SijoitaPallo"));
        b.transform.position = transform.position;
    }


    // LIike bonus
    private void luoPelaajanNopeutus()
    {
        GameObject b = (GameObject)Instantiate(Resources.Load("Nopeutus"));
        b.transform.position = transform.position;
    }

    // Tuplapallot bonus
    private void luoTripla()
    {
        GameObject b = (GameObject)Instantiate(Resources.Load("TriplaPallot"));
        b.transform.position = transform.position;
    }

    // Pommi bonus
    private void luoPommi()
    {
        GameObject b = (GameObject)Instantiate(Resources.Load("Pommi"));
        b.transform.position = transform.position;
    }

    // Vaihtaa värin elämien mukaan
    private void vaihdaVaria()
    {
        SpriteRenderer r = this.gameObject.GetComponent<SpriteRenderer>();
        Sprite uusiVari = new Sprite();

        if (max_osumat == 2)
        {
            uusiVari = Resources.Load<Sprite>("blue-rectangle");
        }
        else if (max_osumat == 1)
        {
            uusiVari = Resources.Load<Sprite>("green-rectangle");
        }

        if (uusiVari == null)
        {
            Debug.Log("uusi vari on null??");
        }
        else
        {
            r.sprite = uusiVari;
        }

    }

}
