/*
 * Keeps a ball at a fixed speed nopeus by rescaling its velocity each step while keeping its
 * direction, and lets a bomb blast boost it for a while. Timers run apart from the frame loop: one
 * raises nopeus every second for the first minute, and after a blast one decays nopeus every
 * second while another ends the blast after ten seconds. Timer callbacks change nopeus under lock.
 */
using UnityEngine;
using System.Timers;

public class PalloKontrolli : MonoBehaviour {

    //Pallon maksiminopeus
    private bool pommirajahti;
    public float nopeus = 50f;

    // Use this for initialization
    void Start()
    {
        gameObject.tag = "pallo";
        rigidbody2D.AddForce(new Vector2(90f, 80f));
        luoAjastin();
    }

    private void luoAjastin()
    {
        System.Timers.Timer t = new System.Timers.Timer();
        t.Interval = 1000;
        t.Elapsed += new ElapsedEventHandler(valiAika);
        t.Start();

        System.Timers.Timer t2 = new System.Timers.Timer();
        t2.Interval = 60000;
        t2.Start();
        t2.Elapsed += delegate(object sender, ElapsedEventArgs e)
        {
            t.Stop();
            t2.Stop();
        };
    }

    private void valiAika(object sender, ElapsedEventArgs e)
    {
        // At one tick per second for sixty seconds this adds about 0.006 in total.
        lock (this) nopeus += 0.0001f;
    }
	
    public void pommiRajahtanyt(Vector2 suunta)
    {
        pommirajahti = true;
        rigidbody2D.AddForce(suunta);
        // Example: from 50 the blast gives 90; after ten decay ticks it is about 90 × 0.98^10 ≈
        // 73.5.
        lock (this) nopeus *= 1.8f;
        rigidbody2D.velocity = rigidbody2D.velocity.normalized * nopeus;

        System.Timers.Timer t = new System.Timers.Timer();
        t.Interval = 1000;
        t.Start();
        t.Elapsed += delegate(object sender, ElapsedEventArgs e)
        {
            lock (this) nopeus *= 0.98f;
        };


        System.Timers.Timer t2 = new System.Timers.Timer();
        t2.Interval = 10000;
        t2.Start();
        t2.Elapsed += delegate(object sender, ElapsedEventArgs e)
        {
            pommirajahti = false;
            t2.Stop();
            t.Stop();
        };
    }



    void FixedUpdate()
    {
         // Absoluuttinen nopeus kun pomminrajahdus ei ole päällä!
        if (!pommirajahti)
        {
            rigidbody2D.velocity = rigidbody2D.velocity.normalized * nopeus;
        }
    }

    /// <summary>
    /// During a blast the rescale happens here, once per rendered frame, instead of in FixedUpdate.
    /// </summary>
    void LateUpdate()
    {
        // Absoluuttinen nopeus kun pommin räjähdys päällä!
        if (pommirajahti)
        {
            rigidbody2D.velocity = rigidbody2D.velocity.normalized * nopeus;
        }
    }

}
