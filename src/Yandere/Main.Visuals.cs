/*
 * Switches the scene's weather effects, character uniforms, material shaders and UI state, and
 * spawns short-lived attack props. The three weather methods share the whether, whether1 and
 * whether2 fields: each destroys the previous effect objects before spawning new ones, so at most
 * one rain and one lightning object exist at a time. Snow and outline looks are made by swapping
 * shaders on shared material arrays, so a change reaches every renderer using those materials. The
 * attack coroutines spawn a prefab after a delay and destroy it after a lifetime, so they must be
 * run with StartCoroutine.
 */
using System.Collections;
using UnityEngine;

namespace Yandere
{
    public partial class Main : MonoBehaviour
    {
        /// <summary>
        /// Sets whether to 0 and removes any rain or lightning objects. The snow materials are left
        /// as they are. Unity's bool conversion on an Object is false for both null and
        /// already-destroyed objects, so these checks are enough.
        /// </summary>
        private void Sunny()
        {
            whether = 0;

            if (whether1)
            {
                Destroy(whether1);
            }

            if (whether2)
            {
                Destroy(whether2);
            }
        }

        private void Rainny()
        {
            // Clears any snow first: passing 0 makes setSnow put the plain shader back on every
            // snow material.
            setSnow(0);

            whether = 1;

            if (whether1)
            {
                Destroy(whether1);
            }

            if (whether2)
            {
                Destroy(whether2);
            }

            // Parenting the effect to ch[2]'s transform makes it move with that object. The rain
            // prefab must contain children named RainInner and RainOuter that have ParticleSystem
            // components, or the lookups below fail.
            whether1 = Instantiate(Resources.Load("Rain Storm Parent Mobile"), ch[2].transform) as GameObject;

            RainInner = FindDeep2(whether1, "RainInner").GetComponent<ParticleSystem>();

            RainOuter = FindDeep2(whether1, "RainOuter").GetComponent<ParticleSystem>();

            RainInner.Play();

            RainOuter.Play();
        }

        private void ThunderStorm()
        {
            setSnow(0);

            whether = 1;

            if (whether1)
            {
                Destroy(whether1);
            }

            if (whether2)
            {
                Destroy(whether2);
            }

            whether1 = Instantiate(Resources.Load("Rain Storm Parent Mobile"), ch[2].transform) as GameObject;
            // Same as the rain setup, plus a lightning prefab held in whether2 so the next weather
            // change or Sunny destroys it too.
            whether2 = Instantiate(Resources.Load("Lightning Parent Mobile"), ch[2].transform) as GameObject;

            RainInner = FindDeep2(whether1, "RainInner").GetComponent<ParticleSystem>();

            RainOuter = FindDeep2(whether1, "RainOuter").GetComponent<ParticleSystem>();

            RainInner.Play();

            RainOuter.Play();
        }

        /// <summary>
        /// Gives the school uniform to each non-null entry of chcc for which isUniform(i) returns
        /// true. Index 2 is always skipped, which matches the special handling of slot 2 elsewhere
        /// in this file.
        /// </summary>
        private void setupAllUniform()
        {
            for (int i = 0; i < chcc.Count; i++)
            {
                if (!chcc[i])
                {
                    continue;
                }

                if (i == 2)
                {
                    continue;
                }

                if (!chcc[i].isUniform(i))
                {
                    continue;
                }

                chcc[i].setSchoolUniform();
            }
        }

        /// <summary>
        /// Same loop as setupAllUniform without the isUniform check: every non-null entry except
        /// index 2 gets the uniform.
        /// </summary>
        private void setupAllUniformForce()
        {
            for (int i = 0; i < chcc.Count; i++)
            {
                if (!chcc[i])
                {
                    continue;
                }

                if (i == 2)
                {
                    continue;
                }

                chcc[i].setSchoolUniform();
            }
        }

        public IEnumerator FireSystem()
        {
            yield return wait(1);

            Debug.Log("not use");

            yield break;
        }

        /// <summary>
        /// After delay seconds, attaches a knife under the right hand of chcc[no2] and sets the
        /// static KnifeScript.KnifeCnt to 1. After lifeTimer more seconds it destroys the knife,
        /// unless something else already destroyed it.
        /// </summary>
        public IEnumerator setThrowingKnife(int no2, float delay, float lifeTimer)
        {
            yield return new WaitForSeconds(delay);

            GameObject Knife = Instantiate(Resources.Load("knife_object"), chcc[no2].rightHand.transform) as GameObject;

            KnifeScript.KnifeCnt = 1;

            yield return new WaitForSeconds(lifeTimer);

            if (Knife)
            {
                Destroy(Knife);
            }
        }

        /// <summary>
        /// Spawns the arrow at a fixed world position tilted 80 degrees about X. The no2 argument
        /// is not read here.
        /// </summary>
        public IEnumerator setArrow(int no2, float delay, float lifeTimer)
        {
            yield return new WaitForSeconds(delay);

            GameObject Arrow = Instantiate(Resources.Load("Arrow"), new Vector3(-150, 100, -350), Quaternion.Euler(80, 0, 0)) as GameObject;

            yield return wait(lifeTimer);

            if (Arrow)
            {
                Destroy(Arrow);
            }
        }

        /// <summary>
        /// Chooses the prefab by magicType: 2 gives Fireball2, 3 gives PoisonMagic, and any other
        /// value, including 0 and 1, gives Fireball. Every variant spawns at the same fixed world
        /// position.
        /// </summary>
        public IEnumerator setMagic(int magicType, int no2, float delay, float lifeTimer)
        {
            yield return new WaitForSeconds(delay);

            GameObject Magic;

            if (magicType == 2)
            {
                Magic = Instantiate(Resources.Load("Fireball2"), new Vector3(-150, 100, -350), Quaternion.identity) as GameObject;
            }
            else if (magicType == 3)
            {
                Magic = Instantiate(Resources.Load("PoisonMagic"), new Vector3(-150, 100, -350), Quaternion.identity) as GameObject;
            }
            else
            {
                Magic = Instantiate(Resources.Load("Fireball"), new Vector3(-150, 100, -350), Quaternion.identity) as GameObject;
            }

            yield return new WaitForSeconds(lifeTimer);

            if (Magic)
            {
                Destroy(Magic);
            }
        }

        /// <summary>
        /// Raises the snow amount by 0.1 each frame from 0 to just under 3, about 30 frames. On the
        /// first step i is 0, so that frame gets the plain shader. The snow shader appears from the
        /// second frame, at 0.1.
        /// </summary>
        IEnumerator makeSnow()
        {
            for (float i = 0.0f; i < 3.0f; i += 0.1f)
            {
                setSnow(i);

                yield return null;
            }
        }

        /// <summary>
        /// For 0, puts Mobile/Diffuse back on every snow material. For any other value, swaps in
        /// Custom/Snow2 and writes the value to its _Snow property. The check uses exact equality,
        /// so only exactly 0 restores the plain shader.
        /// </summary>
        private void setSnow(float snow)
        {
            Shader standard = Shader.Find("Mobile/Diffuse");
            Shader snowShader = Shader.Find("Custom/Snow2");

            for (int i = 0; i < snowMaterials.Length; i++)
            {
                if (snow == 0)
                {
                    snowMaterials[i].shader = standard;
                }
                else
                {
                    snowMaterials[i].shader = snowShader;

                    snowMaterials[i].SetFloat("_Snow", snow);
                }
            }
        }

        /// <summary>
        /// Reads env1.outline once per material group and gives each group either its outline
        /// shader or its regular shader. Most groups use the Toony Colors pair. Face materials use
        /// the Toon/Face pair, and maleHairFace uses the HairEyeDecal pair.
        /// </summary>
        private void setOutline()
        {
            Shader standard = Shader.Find("Toony Colors Free/Regular");
            Shader outline = Shader.Find("Toony Colors Free/Outline");

            Shader NakaStandard = Shader.Find("Toon/Face");
            Shader NakaOutline = Shader.Find("Toon/FaceOutline");

            Shader NakaStandard2 = Shader.Find("Toon/HairEyeDecal");
            Shader NakaOutline2 = Shader.Find("Toon/HairEyeDecalOutline");

            // The two hair renderers on chcc[2] are handled on their own, each with a null check.
            // The array groups below are changed in place with no null check.
            if (chcc[2].myHair2 != null)
            {
                if (env1.outline)
                {
                    chcc[2].myHair2.material.shader = outline; 
                }
                else
                {
                    chcc[2].myHair2.material.shader = standard;
                }
            }

            if (chcc[2].myHair3 != null)
            {
                if (env1.outline)
                {
                    chcc[2].myHair3.material.shader = outline;
                }
                else
                {
                    chcc[2].myHair3.material.shader = standard;
                }
            }

            for (int i = 0; i < hairMaterials.Length; i++)
            {
                if (env1.outline)
                {
                    hairMaterials[i].shader = outline;
                }
                else
                {
                    hairMaterials[i].shader = standard;
                }
            }

            for (int i = 0; i < costuneMaterials.Length; i++)
            {
                if (env1.outline)
                {
                    costuneMaterials[i].shader = outline;
                }
                else
                {
                    costuneMaterials[i].shader = standard;
                }
            }

            for (int i = 0; i < maleCos.Length; i++)
            {
                if (env1.outline)
                {
                    maleCos[i].shader = outline;
                }
                else
                {
                    maleCos[i].shader = standard;
                }
            }

            for (int i = 0; i < NakahairMaterials.Length; i++)
            {
                if (env1.outline)
                {
                    NakahairMaterials[i].shader = outline;
                }
                else
                {
                    NakahairMaterials[i].shader = standard;
                }
            }

            for (int i = 0; i < hair01.Length; i++)
            {
                if (env1.outline)
                {
                    hair01[i].shader = outline;
                }
                else
                {
                    hair01[i].shader = standard;
                }
            }

            for (int i = 0; i < hair02.Length; i++)
            {
                if (env1.outline)
                {
                    hair02[i].shader = outline;
                }
                else
                {
                    hair02[i].shader = standard;
                }
            }

            for (int i = 0; i < hair03.Length; i++)
            {
                if (env1.outline)
                {
                    hair03[i].shader = outline;
                }
                else
                {
                    hair03[i].shader = standard;
                }
            }

            for (int i = 0; i < hair04.Length; i++)
            {
                if (env1.outline)
                {
                    hair04[i].shader = outline;
                }
                else
                {
                    hair04[i].shader = standard;
                }
            }

            for (int i = 0; i < hair05.Length; i++)
            {
                if (env1.outline)
                {
                    hair05[i].shader = outline;
                }
                else
                {
                    hair05[i].shader = standard;
                }
            }

            for (int i = 0; i < hair06.Length; i++)
            {
                if (env1.outline)
                {
                    hair06[i].shader = outline;
                }
                else
                {
                    hair06[i].shader = standard;
                }
            }

            for (int i = 0; i < hair07.Length; i++)
            {
                if (env1.outline)
                {
                    hair07[i].shader = outline;
                }
                else
                {
                    hair07[i].shader = standard;
                }
            }

            for (int i = 0; i < hair08.Length; i++)
            {
                if (env1.outline)
                {
                    hair08[i].shader = outline;
                }
                else
                {
                    hair08[i].shader = standard;
                }
            }

            for (int i = 0; i < hair09.Length; i++)
            {
                if (env1.outline)
                {
                    hair09[i].shader = outline;
                }
                else
                {
                    hair09[i].shader = standard;
                }
            }

            for (int i = 0; i < hair10.Length; i++)
            {
                if (env1.outline)
                {
                    hair10[i].shader = outline;
                }
                else
                {
                    hair10[i].shader = standard;
                }
            }

            for (int i = 0; i < hair11.Length; i++)
            {
                if (env1.outline)
                {
                    hair11[i].shader = outline;
                }
                else
                {
                    hair11[i].shader = standard;
                }
            }

            for (int i = 0; i < faceMaterials.Length; i++)
            {
                if (env1.outline)
                {
                    faceMaterials[i].shader = NakaOutline;
                }
                else
                {
                    faceMaterials[i].shader = NakaStandard;
                }
            }

            for (int i = 0; i < maleHairFace.Length; i++)
            {
                if (env1.outline)
                {
                    maleHairFace[i].shader = NakaOutline2;
                }
                else
                {
                    maleHairFace[i].shader = NakaStandard2;
                }
            }
        }

        /// <summary>
        /// Builds a rectangle of fence segments on a 3-unit grid under the root object named
        /// Fence2, which must exist or Parent.transform throws. Each segment is created at the
        /// origin and then given a localPosition, so the coordinates are in the parent's space.
        /// </summary>
        void setFence()
        {
            int x0, z0, x1, z1;

            x0 = -14;
            z0 = -41;
            x1 = 16;
            z1 = 11;

            GameObject Parent = GameObject.Find("/Fence2");

            GameObject fenceWall = Resources.Load("StoneFence_Wall_LOD2") as GameObject;
            Debug.Log(Parent);
            Debug.Log(fenceWall);
            Quaternion qNaka1 = Quaternion.identity;
            Quaternion qNaka2 = Quaternion.Euler(0, -90, 0);

            int i, j;

            // First row, with j = -41: x runs from -14 to 16, giving 31 segments at local z =
            // -41*3-1 = -124 and x from -42 to 48. Row segments are turned -90 degrees about Y.
            j = z0;

            for (i = x0; i <= x1; i++)
            {
                Vector3 NakaVC = new Vector3(i * 3, 0, j * 3 - 1);
                GameObject tempPrefab = Instantiate(fenceWall, Vector3.zero, qNaka2, Parent.transform) as GameObject;
                // Removing the "(Clone)" suffix gives each segment the prefab's plain name.
                tempPrefab.name = tempPrefab.name.Replace("(Clone)", string.Empty);
                tempPrefab.transform.localPosition = NakaVC;
            }

            // Second row, with j = 11: 31 more segments at local z = 33.
            j = z1;

            for (i = x0; i <= x1; i++)
            {
                Vector3 NakaVC = new Vector3(i * 3, 0, j * 3);
                GameObject tempPrefab = Instantiate(fenceWall, Vector3.zero, qNaka2, Parent.transform) as GameObject;
                tempPrefab.name = tempPrefab.name.Replace("(Clone)", string.Empty);
                tempPrefab.transform.localPosition = NakaVC;
            }

            // West column at i = -15, so x = -15*3+1 = -44. j runs from -41 to 10, giving 52
            // segments at z from -122 to 31, unrotated.
            i = x0 - 1;

            for (j = z0; j <= z1 - 1; j++)
            {
                Vector3 NakaVC = new Vector3(i * 3 + 1, 0, j * 3 + 1);
                GameObject tempPrefab = Instantiate(fenceWall, Vector3.zero, qNaka1, Parent.transform) as GameObject;
                tempPrefab.name = tempPrefab.name.Replace("(Clone)", string.Empty);
                tempPrefab.transform.localPosition = NakaVC;
            }

            // East column at i = 17, so x = 17*3-1 = 49+1 = 50. It has 52 segments like the west
            // one, so the whole fence has 31*2+52*2 = 166 segments.
            i = x1 + 1;

            for (j = z0; j <= z1 - 1; j++)
            {
                Vector3 NakaVC = new Vector3(i * 3 - 1, 0, j * 3 + 1);
                GameObject tempPrefab = Instantiate(fenceWall, Vector3.zero, qNaka1, Parent.transform) as GameObject;
                tempPrefab.name = tempPrefab.name.Replace("(Clone)", string.Empty);
                tempPrefab.transform.localPosition = NakaVC;
            }
        }

        /// <summary>
        /// Stops sound through stopSound2, turns chat off, and then hides seven named children of
        /// canvas. Hiding one that is already hidden is simply set again.
        /// </summary>
        void allWindowFalse()
        {
            stopSound2();

            chatOff();

            SetActive(canvas, "SmartPhone", false);
            SetActive(canvas, "SetupMenu", false);
            SetActive(canvas, "Move", false);
            SetActive(canvas, "Mission", false);
            SetActive(canvas, "Kakunin", false);
            SetActive(canvas, "Chat", false);
            SetActive(canvas, "Ghost", false);
        }
    }
}
