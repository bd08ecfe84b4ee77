using UnityEngine;

// Tutoriaalin puhekupla: piilossa kunnes kenttä on valmis (RollBackPositions laittaa päälle).
public class TutorialBubble : MonoBehaviour
{
    /// <summary>
    /// Hides all child sprites on load; SetBubbleOn looks the children up again and shows them.
    /// </summary>
    void Awake()
    {
        foreach (SpriteRenderer r in GetComponentsInChildren<SpriteRenderer>())
        {
            r.enabled = false;
        }
    }

    public void SetBubbleOn()
    {
        foreach (SpriteRenderer r in GetComponentsInChildren<SpriteRenderer>())
        {
            r.enabled = true;
        }
    }
}
