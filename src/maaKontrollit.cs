/*
 * Ground piece that takes two ball hits: the first pallo collision swaps its sprite to lightblue2,
 * the second destroys it; other collisions are ignored.
 */
using UnityEngine;

public class maaKontrollit : MonoBehaviour
{
    private SpriteRenderer r;
    private Sprite cracked = new Sprite();
    // Use this for initialization
    void Start()
    {
        cracked = Resources.Load<Sprite>("lightblue2");
        r = this.gameObject.GetComponent<SpriteRenderer>();
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag != "pallo")
            return;

        // PommiKontrolli sets the same lightblue2 sprite, so a bomb-cracked piece breaks on its
        // next ball hit.
        if (r.sprite != cracked)
        {
            r.sprite = cracked;
        }
        else
        {
            Destroy(this.gameObject);
        }


    }


    // Update is called once per frame
    void Update()
    {

    }


}
