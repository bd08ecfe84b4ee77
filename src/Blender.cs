using UnityEngine;

// Smoothie-kentän tehosekoitin: hedelmä putoaa sisään, PointsScript katsoo oliko se oikea, hedelmä sekoittuu pois.
public class Blender : MonoBehaviour
{
    public void StartSomethingSilly(Collider2D hedelma)
    {
        hedelma.enabled = false;
        PointsScript.instance.SmoothiePoints(hedelma.gameObject);
        Destroy(hedelma.gameObject);
    }
}
