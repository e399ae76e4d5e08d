/*
 * Drives a crane-game claw through one grab cycle as a coroutine. It moves the claw back and
 * across, lowers it and closes two arms, then lifts it, returns it to the home corner and opens
 * the arms. crawState holds the current step, and OnTriggerEnter records a toy only while that
 * step is 3 or 4. A caught toy is parented to this object, joined to its HingeJoint and made a
 * trigger, and dropItem undoes all three. A random timer set at the grab can release the toy early
 * during the return trip.
 */
using UnityEngine;
using System.Collections.Generic;

public class CrawTrigger : MonoBehaviour {

	/// <summary>
	/// Step of the grab cycle: 0 is idle and 1 to 9 are the coroutine's steps. It is held as a
	/// float but only ever set to whole numbers.
	/// </summary>
	public float crawState;
	public GameObject craw;
	public GameObject RightCraw;
	public GameObject LeftCraw;
	/// <summary>
	/// Toy seen by the trigger and then held; null when none. It is cleared at the start of a
	/// cycle, on drop and on reset.
	/// </summary>
	public GameObject catchToy;
	/// <summary>
	/// Start reads this from the same object, so a HingeJoint is required there. Its connectedBody
	/// holds the toy's Rigidbody while the toy is grabbed.
	/// </summary>
	HingeJoint joint;

	void Start () {
		crawState = 0;
		// resetCraw uses craw and both arms, so they must be assigned before Start runs.
		resetCraw ();
		joint = GetComponent<HingeJoint> ();
		joint.connectedBody = null;
		catchToy = null;
	}

    void OnTriggerEnter(Collider other)
    {
        // Only steps 3 (descending) and 4 (closing) accept a toy. The first toy tagged Toy wins,
        // and later ones are ignored until catchToy is cleared.
        if (crawState >= 3 && crawState <= 4)
        {
            if (catchToy == null)
            {
                if (other.gameObject.tag == "Toy")
                {
                    catchToy = other.gameObject;
                }
            }
        }
    }

    /// <summary>
    /// Run it with StartCoroutine; each pass of the loop is one frame. Steps are tested in order
    /// within a pass, so a step that finishes lets the next one run in the same frame.
    /// </summary>
    public System.Collections.IEnumerator ToyCrawMoving()
    {
        catchToy = null;
        joint.connectedBody = null;

        crawState = 1;
        resetCraw();

        // These persist across frames. time is the early-drop countdown set at the grab, and 0
        // means no early drop.
        float dist = 0;
        float time=0;

        while (true)
        {
            // The countdown runs only from step 5 on. When it reaches zero the toy is re-tagged
            // Toy so a later cycle can catch it again, and then it is dropped.
            if (crawState >= 5)
            {
                if (time > 0)
                {
                    time -= Time.deltaTime;
                    if (time <= 0)
                    {
                        if (catchToy != null)
                        {
                            catchToy.tag = "Toy";
                        }
                        dropItem();
                    }
                }
            }

            // Moves at 0.1 world units per second along the claw's own axes, but stops on
            // localPosition, so the limits are in the claw's parent space.
            if (crawState == 1)
            {
                craw.transform.position -= craw.transform.forward * Time.deltaTime * 0.1f;

                Vector3 p = craw.transform.localPosition;
                if (p.z <= -0.3f)
                {
                    crawState = 2;
                }
            }

            if (crawState == 2)
            {
                craw.transform.position -= craw.transform.right * Time.deltaTime * 0.1f;

                Vector3 p = craw.transform.localPosition;
                if (p.x <= -0.4f)
                {
                    crawState = 3;
                }
            }
            if (crawState == 3)
            {
                // Lowers until local y reaches 0.9, which is 0.5 below the 1.4 home height set by
                // resetCraw.
                craw.transform.position += Vector3.down * Time.deltaTime * 0.15f;
                Vector3 p = craw.transform.localPosition;
                if (p.y <= 0.9f)
                {
                    crawState = 4;
                }
            }

            if (crawState == 4)
            {
                // The arms turn toward each other at 6 degrees per second.
                RightCraw.transform.Rotate(new Vector3(0, 0, -1) * Time.deltaTime * 6f);
                LeftCraw.transform.Rotate(new Vector3(0, 0, 1) * Time.deltaTime * 6f);

                Vector3 q = RightCraw.transform.localEulerAngles;

                // From 0, the right arm's z angle wraps to just under 360 and then falls. At 340
                // the arm has closed 20 degrees, which takes about 3.3 seconds. Step 5 follows
                // whether or not a toy was caught.
                if (q.z <= 340)
                {
                    if (catchToy != null)
                    {
                        // The toy stays Untagged while held; only a timed drop restores the Toy
                        // tag.
                        catchToy.tag = "Untagged";

                        Rigidbody rigidbody = catchToy.GetComponent<Rigidbody>();

                        // Without a Rigidbody the toy stays in catchToy but is not attached, and
                        // time stays 0.
                        if (rigidbody != null)
                        {
                            Vector3 tp = catchToy.transform.position;
                            // Distance is measured on the ground plane, ignoring height.
                            tp.y = 0;
                            Vector3 cp = transform.position;
                            cp.y = 0;
                            dist = Vector3.Distance(tp, cp);

                            Debug.Log("dist = " + dist);

                            catchToy.transform.SetParent(transform);

                            // Only the first collider found, checked in the order capsule, sphere,
                            // box, is made a trigger, so it gets no collision response while
                            // joined.
                            if (catchToy.GetComponent<CapsuleCollider>())
                            {
                                catchToy.GetComponent<CapsuleCollider>().isTrigger = true;
                            }
                            else if (catchToy.GetComponent<SphereCollider>())
                            {
                                catchToy.GetComponent<SphereCollider>().isTrigger = true;
                            }
                            else if (catchToy.GetComponent<BoxCollider>())
                            {
                                catchToy.GetComponent<BoxCollider>().isTrigger = true;
                            }

                            joint.connectedBody = rigidbody;

                            // ran is 0 to 9999, and ran2 scales the chosen time by 0.8 to 1.2.
                            int ran = Random.Range(0, 10000);
                            float ran2 = Random.Range(0.8f, 1.2f);

                            time = 0;
                        
                            // Toys farther from the centre slip more often. Over 0.21 they always
                            // get a timer, each closer band needs a higher ran, and at 0.08 or
                            // less the toy is always kept. Example: with dist 0.19 and ran 3500,
                            // the 0.21 and 0.20 tests fail and the 0.18 band matches, so time is
                            // 1.7 and ran2 makes it 1.36 to 2.04 seconds. With ran 2500 no band
                            // matches, so time stays 0.
                            if (dist>0.21f)
                            {
                                time = 1.0f;
                            }
                            else if (dist > 0.20f && ran>2000)
                            {
                                time = 1.4f;
                            }
                            else if (dist > 0.18f && ran > 3000)
                            {
                                time = 1.7f;
                            }
                            else if (dist > 0.15f && ran>4000)
                            {
                                time = 1.9f; 
                            }
                            else if (dist > 0.12f && ran > 4500)
                            {
                                time = 2.0f;
                            }
                            else if (dist > 0.10f && ran > 5000)
                            {
                                time = 2.1f;
                            }
                            else if (dist > 0.09f && ran > 7000)
                            {
                                time = 2.2f;
                            }
                            else if (dist > 0.08f && ran > 9000)
                            {
                                time = 2.6f;
                            }

                            // A time of 0 stays 0, so a kept toy gets no countdown.
                            time *= ran2;
                        }


                    }
                    crawState = 5;
                }
            }

            // Lifts the claw back to the home height of 1.4.
            if (crawState == 5)
            {                
                craw.transform.position += Vector3.up * Time.deltaTime * 0.15f;                
                Vector3 p = craw.transform.localPosition;
                if (p.y >= 1.4f)
                {
                    crawState = 6;
                }
            }

            if (crawState == 6)
            {
                craw.transform.position += craw.transform.right * Time.deltaTime * 0.15f;
                Vector3 p = craw.transform.localPosition;
                // At home x the toy's collider stops being a trigger, so it collides again before
                // the arms open.
                if (p.x >= 0.4f)
                {
                    crawState = 7;
                    if (catchToy != null)
                    {
                        if (catchToy.GetComponent<CapsuleCollider>())
                        {
                            catchToy.GetComponent<CapsuleCollider>().isTrigger = false;
                        }
                        else if (catchToy.GetComponent<SphereCollider>())
                        {
                            catchToy.GetComponent<SphereCollider>().isTrigger = false;
                        }
                        else if (catchToy.GetComponent<BoxCollider>())
                        {
                            catchToy.GetComponent<BoxCollider>().isTrigger = false;
                        }

                    }
                }
            }

            if (crawState == 7)
            {
                // The claw reaches its home z of 0.4 here, completing the return to resetCraw's
                // position.
                craw.transform.position += craw.transform.forward * Time.deltaTime * 0.15f;
                Vector3 p = craw.transform.localPosition;
                if (p.z >= 0.4f)
                {
                    crawState = 8;
                }
            }

            if (crawState == 8)
            {
                // The arms open at 10 degrees per second, faster than they closed.
                RightCraw.transform.Rotate(new Vector3(0, 0, 1) * Time.deltaTime * 10f);
                LeftCraw.transform.Rotate(new Vector3(0, 0, -1) * Time.deltaTime * 10f);

                Vector3 q = RightCraw.transform.localEulerAngles;
                // z climbs from about 340 toward 360, and Unity reports it wrapped to a small
                // value, which the below-300 test catches.
                if (q.z >= 360 || RightCraw.transform.localEulerAngles.z < 300)
                {
                    crawState = 9;
                    // A toy still held here is released over the home position and stays Untagged.
                    if (catchToy != null)
                    {
                        catchToy.tag = "Untagged";
                        dropItem();
                        joint.connectedBody = null;
                    }
                    //取り出し口
                }
            }

            // Returns the claw to home and ends the coroutine. With crawState back at 0,
            // OnTriggerEnter no longer catches toys.
            if (crawState == 9)
            {
                crawState = 0;
                catchToy = null;
                resetCraw();
                joint.connectedBody = null;

                yield break;
            }
            yield return null;
        }
    }

    /// <summary>
    /// Home pose: the claw sits at local (0.4, 1.4, 0.4), the point steps 6 and 7 return to, and
    /// both arms are at zero rotation.
    /// </summary>
    void resetCraw()
    {
        craw.transform.localPosition = new Vector3(0.4f, 1.4f, 0.4f);
        RightCraw.transform.localRotation = Quaternion.EulerAngles(0.0f, 0.0f, 0.0f);
        LeftCraw.transform.localRotation = Quaternion.EulerAngles(0.0f, 0.0f, 0.0f);

    }

    /// <summary>
    /// Does nothing when no toy is held. Otherwise it undoes the parenting, joint link and trigger
    /// setting made at the grab.
    /// </summary>
    void dropItem()
    {

        if(catchToy == null)
        {
            return;
        }

        catchToy.transform.parent = null;
        joint.connectedBody = null;

        if (catchToy.GetComponent<CapsuleCollider>())
        {
            catchToy.GetComponent<CapsuleCollider>().isTrigger = false;
        }
        else if (catchToy.GetComponent<SphereCollider>())
        {
            catchToy.GetComponent<SphereCollider>().isTrigger = false;
        }
        else if (catchToy.GetComponent<BoxCollider>())
        {
            catchToy.GetComponent<BoxCollider>().isTrigger = false;
        }
        catchToy = null;

    }
}
