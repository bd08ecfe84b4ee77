/*
 * Moves the camera after the Player-tagged object by one of two schemes, chosen by scene name. In
 * the three boss scenes, Start launches cameraAlmostFollow, which only ever pushes the camera to
 * the right. In other scenes, moveCamera follows the target on each axis within the offset bounds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CameraScript : MonoBehaviour
{

    public GameObject camTarget;
    public float offsetY;
    public float offsetX;
    string nameofscene;
    /// <summary>
    /// Set once in Start, so CheckMap tests the starting position, not the live one.
    /// </summary>
    public Vector3 camerapospos;
    GameObject playeri;
    public bool fullfollow = true;
    /// <summary>
    /// Loop condition of cameraAlmostFollow; clearing it ends the loop at its next pass.
    /// </summary>
    public bool following = true;

    // Use this for initialization
    void Start()
    {
        nameofscene = SceneManager.GetActiveScene().name;
        camTarget = GameObject.FindGameObjectWithTag("Player");
        playeri = GameObject.FindGameObjectWithTag("Player");
        if (nameofscene == "ChildBoss" || nameofscene == "OldBoss" || nameofscene == "YoungBoss")
        {
            StartCoroutine(cameraAlmostFollow());

        }
        camerapospos = gameObject.transform.position;
    }

    /// <summary>
    /// Returns false only when the stored x is at most 0, y is at most -0.3, and fullfollow is true
    /// (unless the position sits exactly at (0, -0.3)); for example (-1, -1) gives true only when
    /// fullfollow is false.
    /// </summary>
    public bool CheckMap()
    {
        if ((!fullfollow&&(camerapospos.x < 0f || camerapospos.y < -0.3f)) || (camerapospos.x > 0f || camerapospos.y > -0.3f))
        {
            return true;
        }
        else
        {
            return false;
        }
        
    }

    public IEnumerator cameraAlmostFollow()
    {
        while (following)
        {
            yield return new WaitForEndOfFrame();
            if (camTarget != null)
            {
                float tarX = camTarget.transform.position.x;
                // The camera aims five units right of the target and moves only when that point is
                // right of the camera and left of offsetX, so it never moves back left. In
                // YoungBoss the camera must also still be left of x = -28; for example, a target
                // at -40 gives -35, and a camera at -36 jumps there.
                if (tarX + 5f > transform.position.x)
                {
                    if (tarX + 5f < offsetX)
                    {
                        if (transform.position.x < -28)
                        {
                            if(SceneManager.GetActiveScene().name == "YoungBoss")
                            {
                                transform.position = new Vector3(tarX + 5f, transform.position.y, -10);
                                // Skips the other scenes' checks for this frame.
                                continue;
                            }
                        }
                    }
                }
                
                
                if (tarX + 5f > transform.position.x)
                {
                    if (tarX + 5f < offsetX)
                    {
                        // ChildBoss uses the same rule with a limit of -45.5.
                        if (transform.position.x < -45.5f)
                        {
                            if (SceneManager.GetActiveScene().name == "ChildBoss")
                            {
                                transform.position = new Vector3(tarX + 5f, transform.position.y, -10);
                                continue;
                            }
                        }
                    }
                }
                   
                if (tarX + 5f > transform.position.x)
                {
                    if (tarX + 5f < offsetX)
                    {
                        // OldBoss has no extra x limit.
                        if (SceneManager.GetActiveScene().name == "OldBoss")
                        {
                            transform.position = new Vector3(tarX + 5f, transform.position.y, -10);
                        }
                    }
                }

            }
        }

    }

    /// <summary>
    /// Looks the Player up again if it is missing, then in non-boss scenes copies each target axis
    /// separately; an axis whose target lies outside its bound keeps its last value.
    /// </summary>
    public void moveCamera()
    {
        if (playeri == null)
        {
            playeri = GameObject.FindGameObjectWithTag("Player");
        }
        if (camTarget == null)
        {
            camTarget = GameObject.FindGameObjectWithTag("Player");
        }
        if (camTarget != null)
        {
            if (nameofscene != "ChildBoss" && nameofscene != "YoungBoss" && nameofscene != "OldBoss")
            {
                float tarY = camTarget.transform.position.y;
                float tarX = camTarget.transform.position.x;
                // With offsetY 5, y follows targets between -5 and 4.4, because the top bound is
                // 0.6 lower than the bottom one.
                if (tarY > -offsetY)
                {
                    if (tarY < offsetY - 0.6f)
                    {
                        GetComponent<Transform>().position = new Vector3(GetComponent<Transform>().position.x, tarY, -10);
                    }
                }

                if (tarX > -offsetX)
                {
                    if (tarX < offsetX)
                    {
                        GetComponent<Transform>().position = new Vector3(tarX, this.GetComponent<Transform>().position.y, -10);
                    }
                }
            }

        }
    }
    /// <summary>
    /// Snaps the camera onto the target's x and y after every physics step, with no bounds, for as
    /// long as the coroutine runs.
    /// </summary>
    IEnumerator camerafollow()
    {
        while (true)
        {
            yield return new WaitForFixedUpdate();
            if (camTarget != null)
            {
                float tarX = camTarget.transform.position.x;
                float tarY = camTarget.transform.position.y;
                transform.position = new Vector3(tarX, tarY, -10);
            }
        }
    }
}
