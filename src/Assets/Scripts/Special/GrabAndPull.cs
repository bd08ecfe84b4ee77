using UnityEngine;

// Käden tarttuja: napattu esine pysyy kädessä (kinemaattisena) kunnes se pudotetaan.
public class GrabAndPull : MonoBehaviour
{
    //Kädessä olevan esineen Rigidbody2D, null kun käsi on tyhjä
    public Rigidbody2D rb;
    private GameObject kadessa;
    private Vector3 erotus;

    /// <summary>
    /// The offset is stored at grab time, so the object keeps its place relative to the hand
    /// instead of snapping to the hand's centre.
    /// </summary>
    public void GrabMeTightGoodSir(GameObject napattu)
    {
        kadessa = napattu;
        erotus = napattu.transform.position - transform.position;
        rb = napattu.GetComponent<Rigidbody2D>();
        //HandCollide.GimmeABreak ei päästä irti kun käsi pitää kiinni
        GetComponentInParent<RollBackPositions>().touchingobject = true;
        // Kinematic stops physics from fighting the per-frame follow. The velocity is cleared so
        // the object carries no speed while held.
        if (rb)
        {
            rb.isKinematic = true;
            rb.velocity = Vector2.zero;
        }

        //Kahvat, vivut ja luukut tekevät oman temppunsa kun niistä vedetään
        if (napattu.GetComponent<OpenSomethingScript>())
        {
            napattu.GetComponent<OpenSomethingScript>().JumpToScene(GetComponentInParent<RollBackPositions>().gameObject);
        }
    }

    /// <summary>
    /// Runs after the hand has moved in Update, so the held object follows within the same frame.
    /// </summary>
    void LateUpdate()
    {
        //Esine seuraa kättä
        if (kadessa)
        {
            kadessa.transform.position = transform.position + erotus;
        }
    }

    public void DropObject()
    {
        if (kadessa)
        {
            if (rb)
            {
                rb.isKinematic = false;
                // Clears all constraints, including any the object had before it was grabbed.
                rb.constraints = RigidbodyConstraints2D.None;
            }
            //Pudotusääni kun osuu johonkin
            if (kadessa.GetComponent<DraggableObjects>())
            {
                kadessa.GetComponent<DraggableObjects>().drophelp = true;
            }
            //Työkalua ei saa heti takaisin
            if (kadessa.GetComponent<ToolFickle>())
            {
                kadessa.GetComponent<ToolFickle>().startFickle();
            }
            //Irti päästetty: käsi lähtee taas venymään (ei kuollessa)
            RollBackPositions rollback = GetComponentInParent<RollBackPositions>();
            rollback.touchingobject = false;
            //Kosketus on ohi kuten ilman vetoa: seinät sattuvat taas ja seuraavan esineen voi napata
            rollback.handcollide.touchMe = false;
            rollback.handcollide.gimmeabreaksingleton = false;
            // StartImmortalityWait stops every coroutine on RollBackPositions, including
            // rollbacktopoint, which may be the caller of this method.
            if (rollback.rollingback && !rollback.deathrollingback)
            {
                rollback.StartImmortalityWait();
            }
        }
        // Cleared even when nothing was held, so a second call does nothing.
        kadessa = null;
        rb = null;
    }
}
