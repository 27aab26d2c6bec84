/*
 * Handles a projectile: strong angular drag damps its spin, and on contact it hands itself to the
 * Ajastin on the same object for timed destruction and spawns LuotiOsuma at the first contact
 * point.
 */
using UnityEngine;
using System.Threading;

public class AmmusKontrolli : MonoBehaviour
{
    void Start()
    {
        rigidbody2D.angularDrag = 35;
    }
    void OnCollisionEnter2D(Collision2D col)
    {
          ContactPoint2D contact = col.contacts[0];

        // tähän kaikki efektit mitä aseella tehdään
        
        // tuhotaan tällä hetkellä vaan ammus
        Ajastin tuhoaja = GetComponent<Ajastin>();
        tuhoaja.setObjekti(this.gameObject);

        Instantiate(Resources.Load("LuotiOsuma"), contact.point, Quaternion.identity);
    }


    private void TimerProc(object state)
    {
        Timer t = (Timer)state;
        t.Dispose();
    }

}
