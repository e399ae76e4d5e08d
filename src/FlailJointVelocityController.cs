/*
 * Swings each listed hinge joint by scripting its motor's target velocity on a key press: a back
 * swing ramps from 0 to -10000 and back to 0, each leg over SwingBack seconds, and a forward swing
 * jumps to 10000 and eases to 0 over SwingForward. When UponRelease is on and the key is still
 * down, the forward swing is deferred to a coroutine that waits for release and ramps 0 to 10000
 * to 0. Each ramp is a value coroutine whose callback starts the next stage, and isLocked allows
 * one sequence per entry.
 */
using UnityEngine;
using System.Collections;

public class FlailJointVelocityController : MonoBehaviour
{
    [System.Serializable]
    public class AnimState
    {
        public string StateName;
        public HingeJoint hJoin;
        [Range(0, 2)]
        public float SwingBack;
        [Range(0, 2)]
        public float SwingForward;
        [Header("Upon Release")]
        public bool UponRelease;

        [Header("Input Key")]
        public KeyCode InputKey = KeyCode.A;

        /// <summary>
        /// True from the press that starts a sequence until Finish; not shown in the Inspector.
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
        // A press during this entry's running sequence is ignored.
        if (VelocityList[index].isLocked)
            return;
        VelocityList[index].isLocked = true;

        // This is a copy of the struct; the callbacks share this captured copy, change its
        // targetVelocity and assign it back, since editing the copy alone leaves the joint
        // unchanged.
        JointMotor jM = VelocityList[index].hJoin.motor;
        value(

            x =>
            {
                jM.targetVelocity = x;
                VelocityList[index].hJoin.motor = jM;
            },
            0, -10000, VelocityList[index].SwingBack,
            () =>
            {
                //back
                value(
                            x =>
                            {
                                jM.targetVelocity = x;
                                VelocityList[index].hJoin.motor = jM;
                            },
                            -10000, 0, VelocityList[index].SwingBack,
                            () =>
                            {
                                // Decides the forward swing once the back swing has returned to 0.
                                if (!VelocityList[index].UponRelease)
                                {
                                    jM.targetVelocity = 10000;
                                    VelocityList[index].hJoin.motor = jM;

                                    value(
                                                x =>
                                                {
                                                    jM.targetVelocity = x;
                                                    VelocityList[index].hJoin.motor = jM;
                                                },
                                                10000, 0, VelocityList[index].SwingForward,
                                                () =>
                                                {
                                                    //animation finished
                                                    Finish(index);
                                                }
                                               );
                                }
                                else if (Input.GetKey(VelocityList[index].InputKey))
                                {
                                    // The lock stays set while the coroutine waits, so presses are
                                    // ignored until the forward swing finishes.
                                    StartCoroutine(WaitForKeyRelease(index));
                                }
                                else
                                {
                                    // Key released before the back swing ended: the forward swing
                                    // starts right away.
                                    jM.targetVelocity = 10000;
                                    VelocityList[index].hJoin.motor = jM;

                                    value(
                                                x =>
                                                {
                                                    jM.targetVelocity = x;
                                                    VelocityList[index].hJoin.motor = jM;
                                                },
                                                10000, 0, VelocityList[index].SwingForward,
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
        // Unlocks the entry for its next key press.
        VelocityList[forIndex].isLocked = false;
        print("Finished for key " + VelocityList[forIndex].InputKey);
    }

    IEnumerator WaitForKeyRelease(int forIndex)
    {
        yield return new WaitUntil(() => !Input.GetKey(VelocityList[forIndex].InputKey));
        JointMotor jM = VelocityList[forIndex].hJoin.motor;
        // Both halves of this forward swing use SwingForward, so it lasts twice as long as the
        // forward swing in the immediate branch.
        value(
            x =>
            {
                jM.targetVelocity = x;
                VelocityList[forIndex].hJoin.motor = jM;
            },
            0, 10000, VelocityList[forIndex].SwingForward,
            () =>
            {
                value(
                 x =>
                 {
                     jM.targetVelocity = x;
                     VelocityList[forIndex].hJoin.motor = jM;
                 },
                 10000, 0, VelocityList[forIndex].SwingForward,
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
    public void value(System.Action<float> callOnUpdate, float from, float to, float time, System.Action onComplete)
    {
        // The coroutine executes up to its first yield before this returns, so the start value
        // applies this frame.
        StartCoroutine(value1(from, to, time, callOnUpdate, onComplete));
    }

    public IEnumerator value1(float from, float to, float time, System.Action<float> callOnUpdate, System.Action onComplete)
    {
        var timer = 0f;
        // Mathf.Lerp clamps the fraction, so the last call delivers to exactly even if timer
        // passes time; a zero time gives an infinite fraction, clamped to 1.
        while (timer <= time)
        {
            timer += Time.deltaTime;
            // E.g. 10000 to 0 over 0.4 s at 0.1 s frames gives 7500, 5000, 2500, then 0.
            callOnUpdate(Mathf.Lerp(from, to, timer / time));
            yield return null;
        }
        // Called the frame after the final update, starting the next stage.
        onComplete();
    }


}
