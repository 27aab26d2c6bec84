/*
 * Lets the player re-aim a ball by dragging. Shooting is disabled at start; a left click fixes an
 * anchor point, and a LineRenderer then runs from that anchor to the mouse. A second left click
 * moves a pallo-tagged ball to the anchor with the anchor-to-mouse vector as its velocity, while a
 * right click cancels. Either way shooting is turned back on and the component removes itself and
 * its line.
 */
using UnityEngine;

public class UusiPallonSijainti : MonoBehaviour
{

    private bool osunut;

    private bool painettu;

    private bool odotus;

    private Vector3 klikattuPaikka;

    private LineRenderer lr;
    private Vector2 suuntaus;
    private GameObject pelaaja;

    // Use this for initialization
    void Start()
    {
        osunut = true;

        pelaaja = GameObject.FindGameObjectWithTag("Player");
        if (pelaaja == null)
            return;
        pelaaja.GetComponentInChildren<PlatformerCharacter2D>().Ampuminen = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (lr != null)
        {
            Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            mousePosition.z = 0.0f;
            float dist = Vector3.Distance(klikattuPaikka, mousePosition);
            // Lerp clamps t to 0..1, so t of 3 yields dist and the line ends at the mouse.
            float length = Mathf.Lerp(0, dist, 3);
            Vector3 targetPos = (length * Vector3.Normalize(mousePosition - klikattuPaikka) + klikattuPaikka);
            targetPos.z = 0.0f;
            suuntaus = mousePosition - klikattuPaikka;
            lr.SetPosition(0, klikattuPaikka);
            lr.SetPosition(1, targetPos);

            // Set only once the line has been drawn, so the click that places the anchor cannot
            // also launch the ball.
            odotus = true;

            lr.SetWidth(0.2f, 0.2f);
            lr.SetColors(Color.green, Color.yellow);
        }




        if (osunut)
        {
            if (Input.GetMouseButtonDown(0))
            {

                if (!painettu)
                {
                    painettu = true;
                    klikattuPaikka = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    klikattuPaikka.z = 0f;
                    lr = GetComponent<LineRenderer>();
                    lr.SetVertexCount(2);


                }
                else
                    if (odotus)
                    {
                        GameObject p = GameObject.FindGameObjectWithTag("pallo");
                        p.transform.position = klikattuPaikka;
                        // Velocity equals the drag vector: dragging 4 units right gives speed 4 to
                        // the right.
                        p.rigidbody2D.velocity = suuntaus;

                        pelaaja.GetComponentInChildren<PlatformerCharacter2D>().Ampuminen = true;
                        Destroy(lr);
                        Destroy(this);

                    }
            } // hiiri1

            if (Input.GetMouseButtonDown(1))
            {
                pelaaja.GetComponentInChildren<PlatformerCharacter2D>().Ampuminen = true;
                Destroy(lr);
                Destroy(this);
            }

        }
    }
}
