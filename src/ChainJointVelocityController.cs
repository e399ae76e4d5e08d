/*
 * Runs a timed swing on a hinge joint motor whenever an entry's key is pressed: the target
 * velocity ramps from 0 to -70000 and back, each leg over SwingBack seconds, then jumps to 70000
 * and decays to 0 over SwingForward. With UponRelease set and the key still held, the forward
 * swing waits for release and ramps up from 0 first. Each ramp is a value coroutine whose
 * completion callback starts the next stage, and isLocked blocks restarts until Finish.
 */
using UnityEngine;
using System.Collections;

public class ChainJointVelocityController : MonoBehaviour
{

    [System.Serializable]
    public class AnimState
    {
        public string StateName;
        public HingeJoint hJoin;
        [Range(0,2)]
        public float SwingBack;
        [Range(0,2)]
        public float SwingForward;
        [Header("Upon Release")]
        public bool UponRelease;

        [Header("Input Key")]
        public KeyCode InputKey = KeyCode.A;

        /// <summary>
        /// Set by AnimateFor and cleared only by Finish; kept out of the Inspector.
        /// </summary>
        [HideInInspector]
        public bool isLocked;
    }

    public AnimState[] VelocityList;

    void Start()
    {
        for (var i = 0; i < VelocityList.Length; i++)
        {
            VelocityList[i].isLocked = false;
        }
    }
    void Update()
    {
        for (var i = 0; i < VelocityList.Length; i++)
        {
            // GetKeyDown fires only on the frame the key goes down, so a held key starts one
            // sequence.
            if (Input.GetKeyDown(VelocityList[i].InputKey))
            {
                print("Key Down " + i);
                AnimateFor(i);
            }
        }
    }

    void AnimateFor(int forIndex)
    {
        int index = forIndex;
        if (VelocityList[index].isLocked)
            return;
        VelocityList[index].isLocked = true;

        // JointMotor is a struct, so this is a copy; all callbacks below edit this one captured
        // copy and assign it back to the motor property, which is what changes the joint.
        JointMotor jM = VelocityList[index].hJoin.motor;
        value(

            x =>
            {
                jM.targetVelocity = x;
                VelocityList[index].hJoin.motor = jM;
            },
            0,-70000,VelocityList[index].SwingBack,
            ()=>
            {
                //back
                value(
                            x =>
                            {
                                jM.targetVelocity = x;
                                VelocityList[index].hJoin.motor = jM;
                            },
                            -70000, 0, VelocityList[index].SwingBack,
                            () =>
                            {
                                // Without UponRelease the forward swing follows at once: velocity
                                // jumps to 70000, then decays to 0 over SwingForward.
                                if (!VelocityList[index].UponRelease)
                                {
                                    jM.targetVelocity = 70000;
                                    VelocityList[index].hJoin.motor = jM;

                                    value(
                                                x =>
                                                {
                                                    jM.targetVelocity = x;
                                                    VelocityList[index].hJoin.motor = jM;
                                                },
                                                70000, 0, VelocityList[index].SwingForward,
                                                () =>
                                                {
                                                    //animation finished
                                                    Finish(index);
                                                }
                                               );
                                }
                                else if (Input.GetKey(VelocityList[index].InputKey))
                                {
                                    // Key still held: the lock stays set while the coroutine waits
                                    // to run the forward swing.
                                    StartCoroutine(WaitForKeyRelease(index));
                                }
                                else
                                {
                                    jM.targetVelocity = 70000;
                                    VelocityList[index].hJoin.motor = jM;

                                    value(
                                                x =>
                                                {
                                                    jM.targetVelocity = x;
                                                    VelocityList[index].hJoin.motor = jM;
                                                },
                                                70000, 0, VelocityList[index].SwingForward,
                                                () =>
                                                {
                                                    //animation finished
                                                    Finish(index);
                                                }
                                               );
                                }
                            }
                           );
            }
        );
    }

    void Finish(int forIndex)
    {
        // Clearing the lock lets the next key press for this entry start a new sequence.
        VelocityList[forIndex].isLocked = false;
        print("Finished for key " + VelocityList[forIndex].InputKey);
    }

    IEnumerator WaitForKeyRelease(int forIndex)
    {
        yield return new WaitUntil(() => !Input.GetKey(VelocityList[forIndex].InputKey));
        // Read fresh here, since this coroutine cannot reach the copy captured in AnimateFor.
        JointMotor jM = VelocityList[forIndex].hJoin.motor;
        value(
            x =>
            {
                jM.targetVelocity = x;
                VelocityList[forIndex].hJoin.motor = jM;
            },
            0, 70000, VelocityList[forIndex].SwingForward,
            () =>
            {
                value(
                 x =>
                 {
                     jM.targetVelocity = x;
                     VelocityList[forIndex].hJoin.motor = jM;
                 },
                 70000, 0, VelocityList[forIndex].SwingForward,
                 () =>
                 {
                     //animation finished
                     Finish(forIndex);
                 }
                );
            }
        );
    }

    // Interpolates from -> to over time, calling callOnUpdate each frame and onComplete at the end.
public void value(System.Action<float> callOnUpdate, float from, float to, float time, System.Action onComplete){ 
	// A coroutine runs up to its first yield inside StartCoroutine, so the first value is applied
	// in the calling frame.
	StartCoroutine(value1(from, to, time, callOnUpdate, onComplete));
}

public IEnumerator value1(float from, float to, float time, System.Action<float> callOnUpdate, System.Action onComplete) { 
	var timer = 0f;
	// Lerp clamps its fraction to 0..1, so the final update lands on to even when timer overshoots
	// time; with time 0 the fraction is infinite and clamps to 1.
	while(timer <= time)
	{
		timer += Time.deltaTime;
		// For example, 0 to -70000 over 0.5 s at 0.1 s frames yields -14000, -28000 and so on down
		// to -70000.
		callOnUpdate(Mathf.Lerp(from, to, timer / time));
		yield return null;
	}
	// Runs one frame after the last update; the next chained stage begins here.
	onComplete();
}

	
}
