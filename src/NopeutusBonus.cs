using UnityEngine;

public class NopeutusBonus : MonoBehaviour
{
    // Use this for initialization
    void Awake()
    {
        // Bonus häviää 10 sekunnissa jollei poimita
        Destroy(this.gameObject, 10);
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            Destroy(this.gameObject);

            // The player is looked up again by tag rather than taken from the collision.
            GameObject pelaaja = GameObject.FindGameObjectWithTag("Player");
            if (pelaaja == null)
                return;

            PlatformerCharacter2D pelaajaNopeus = pelaaja.GetComponent<PlatformerCharacter2D>();
            // Boosts stack multiplicatively with no cap: max speed 10 becomes 15, then 22.5.
            pelaajaNopeus.setSpeed(pelaajaNopeus.getSpeed() * 1.5f);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

}
