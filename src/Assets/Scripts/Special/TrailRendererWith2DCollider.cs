using System.Collections.Generic;
using UnityEngine;

// Käden venyvä hiha ("hukkateippi"). Muistaa käden kulkeman reitin pisteinä, uusin ensimmäisenä.
// Rullatessa taaksepäin uusin piste poistetaan ja käsi palaa edelliseen (centerPositions.First).
public class TrailRendererWith2DCollider : MonoBehaviour
{
    public GameObject trail;
    public LinkedList<Vector3> centerPositions;
    public float widthStart = 1f;
    public bool colliderEnabled = true;

    private PolygonCollider2D trailcollider;

    void Awake()
    {
        //Hihalla oma objekti, joka elää käden kanssa (käsi on DontDestroyOnLoad)
        trail = new GameObject("Trail");
        trail.tag = "HurtsArm";
        trailcollider = trail.AddComponent<PolygonCollider2D>();
        // A trigger with a kinematic body reports overlaps but is never pushed by physics.
        trailcollider.isTrigger = true;
        trail.AddComponent<Rigidbody2D>().isKinematic = true;
        // The trail is its own root object, so it needs its own DontDestroyOnLoad to outlive scene
        // loads. OnDestroy removes it together with the arm.
        DontDestroyOnLoad(trail);

        //Alkupiste on käden lähtöpaikka
        centerPositions = new LinkedList<Vector3>();
        centerPositions.AddFirst(transform.position);
    }

    //Hiha lähtee käden mukana (escape tuhoaa käden)
    void OnDestroy()
    {
        Destroy(trail);
    }

    //Käsi venyi: uusi piste käden kohdalle
    public void TryAddVertices()
    {
        centerPositions.AddFirst(transform.position);
    }

    //Käsi palaa: viimeisin piste pois, alkupiste jää
    public void TryReverseAddVertices()
    {
        // Count > 1 keeps the start point, so centerPositions.First always exists when the arm
        // rolls back.
        if (centerPositions.Count > 1)
        {
            centerPositions.RemoveFirst();
        }
    }

    public void SetMesh()
    {
        trailcollider.enabled = colliderEnabled;
    }
}
