/*
 * Pushes a hinged hatch back when a "HurtsArm" object hits it while the hatch is being opened and
 * no rollback is running. It then relocks the hatch in its starting pose. In scene "Work2" the
 * opener is the object named "Handle", and its hinge motor is reversed along with the hatch's. In
 * other scenes the opener is this object's first child. Start records the pose that lockthisup
 * restores at the end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HurtsTrail : MonoBehaviour
{
    Vector3 hatchposition;
    Quaternion hatchrotation;
    /// <summary>
    /// JointMotor2D is a struct, so each motor is copied into one of these fields, changed, and
    /// then assigned back to the joint for the change to take effect.
    /// </summary>
    JointMotor2D motoror, moto;

    void Start()
    {
        hatchrotation = gameObject.transform.rotation;
        hatchposition = gameObject.transform.position;
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        // The scene name comes from the player's HandCollide.nameofscene. Both branches skip the
        // push-back while the player is rolling back.
        if (other.gameObject.tag == "HurtsArm")
        {

            if (GameObject.FindGameObjectWithTag("Player").GetComponent<HandCollide>().nameofscene != "Work2")
            {
                if (!GameObject.FindGameObjectWithTag("Player").GetComponent<RollBackPositions>().rollingback && transform.GetChild(0).GetComponent<OpenSomethingScript>().openingthehatch)
                {
                    StartCoroutine(lockthisup());
                }
            }

            if (GameObject.FindGameObjectWithTag("Player").GetComponent<HandCollide>().nameofscene == "Work2")
            {
                
                if (!GameObject.FindGameObjectWithTag("Player").GetComponent<RollBackPositions>().rollingback && GameObject.Find("Handle").GetComponent<OpenSomethingScript>().openingthehatch)
                {

                    StartCoroutine(lockthisup());

                    // The Handle's motor is reversed now and reversed again at the end of
                    // lockthisup, so its speed returns to its original sign. For example, 100
                    // becomes -100 and then 100 again.
                    moto = GameObject.Find("Handle").gameObject.GetComponent<HingeJoint2D>().motor;
                    moto.motorSpeed = -GameObject.Find("Handle").GetComponent<HingeJoint2D>().motor.motorSpeed;
                    GameObject.Find("Handle").GetComponent<HingeJoint2D>().motor = moto;
                }

            }


        }

    }

    /// <summary>
    /// Hatch timeline: for 0.05 s the collider is off and the body is kinematic. Then the body is
    /// dynamic with its motor reversed (s becomes -s) for 0.75 s. Finally the motor is switched off
    /// and the body is frozen kinematic again.
    /// </summary>
    IEnumerator lockthisup()
    {

        print("lock this up!");

        gameObject.GetComponent<PolygonCollider2D>().enabled = false;
        gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
        yield return new WaitForSeconds(.05f);

        gameObject.GetComponent<Rigidbody2D>().isKinematic = false;

        motoror = gameObject.GetComponent<HingeJoint2D>().motor;
        motoror.motorSpeed = -gameObject.GetComponent<HingeJoint2D>().motor.motorSpeed;
        gameObject.GetComponent<HingeJoint2D>().motor = motoror;

        yield return new WaitForSeconds(.75f);

        // Negating the current speed undoes the reversal made above, so a starting speed s ends as
        // s.
        motoror.motorSpeed = -gameObject.GetComponent<HingeJoint2D>().motor.motorSpeed;
        gameObject.GetComponent<PolygonCollider2D>().enabled = true;
        gameObject.GetComponent<HingeJoint2D>().motor = motoror;
        gameObject.GetComponent<HingeJoint2D>().useMotor = false;
        gameObject.GetComponent<Rigidbody2D>().isKinematic = true;

        if (GameObject.FindGameObjectWithTag("Player").GetComponent<HandCollide>().nameofscene != "Work2")
        {
            // The opener's box collider is turned back on: the child's in most scenes, or the
            // Handle's in "Work2".
            gameObject.GetComponentInChildren<BoxCollider2D>().enabled = true;
        }
        else
        {
            GameObject.Find("Handle").GetComponent<BoxCollider2D>().enabled = true;

       
            moto = GameObject.Find("Handle").GetComponent<HingeJoint2D>().motor;
            moto.motorSpeed = -GameObject.Find("Handle").GetComponent<HingeJoint2D>().motor.motorSpeed;
            GameObject.Find("Handle").GetComponent<HingeJoint2D>().motor = moto;
            GameObject.Find("Handle").GetComponent<Rigidbody2D>().isKinematic  = true;
        }



        // Snapping back to the pose recorded in Start discards wherever the hatch swung to during
        // the 0.8 s sequence.
        gameObject.transform.rotation = hatchrotation;
        gameObject.transform.position = hatchposition;

        if (GameObject.FindGameObjectWithTag("Player").GetComponent<HandCollide>().nameofscene != "Work2")
        {
            // The outline is re-enabled only if the opener has an Outline component.
            if (gameObject.GetComponentInChildren<Outline>())
            {
                gameObject.GetComponentInChildren<Outline>().enabled = true;
            }
        }
        else
        {
            if (GameObject.Find("Handle").GetComponent<Outline>())
            {
                GameObject.Find("Handle").GetComponent<Outline>().enabled = true;
            }
        }
    }
}
