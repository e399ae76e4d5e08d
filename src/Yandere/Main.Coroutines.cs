/*
 * Coroutines on the main game component that spread slow or networked work over frames: building a
 * stone fence one piece at a time, capturing and sharing screenshots, glass-shard and firework
 * effects, and HTTP calls for chat and a number-guessing lottery. Most network coroutines create a
 * WWW request and wait on CheckTimeOut with a 5-second argument before reading the reply. Lottery
 * results change chcc money and talk text, save through envSave, then release the wait and isKuji
 * flags after delays. webApiChatRoom starts ChatUpdateNow once its request succeeds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using iRobi;

namespace Yandere
{
    public partial class Main : MonoBehaviour {

	IEnumerator makeFence() {
		yield return null;
		// The prefab is loaded once and reused by all five loops; if the Fence2 parent is not
		// found, parent.transform throws on the first Instantiate.
		GameObject wall = (GameObject)Resources.Load ("StoneFence_Wall_LOD2");
		GameObject parent = GameObject.Find ("/SCHOOL_ALL/Fence2");
		GameObject ob;
		// Every loop steps 3 units and yields twice per piece, so the fence appears gradually.
		// This run makes 51 pieces, with local z going from -152 (i=0) to -2 (i=50) at x=50.
		for (int i = 0; i <= 50; i++) {
			ob = Instantiate (wall, Vector3.zero, Quaternion.identity, parent.transform);
			ob.name = ob.name.Replace ("(Clone)", string.Empty);
			yield return null;
			// Position is set after a frame has passed, and in local space, so placement is
			// relative to Fence2.
			ob.transform.localPosition = new Vector3 (50f, 0f, -152f + i * 3);
			ob.transform.localRotation = Quaternion.Euler (0f, 0f, 0f);
			yield return null;
		}
		// 31 pieces along x from -42 to 48 at z=-153.26, turned -90 degrees about y to run
		// crosswise.
		for (int i = 0; i <= 30; i++) {
			ob = Instantiate (wall, Vector3.zero, Quaternion.identity, parent.transform);
			ob.name = ob.name.Replace ("(Clone)", string.Empty);
			yield return null;
			ob.transform.localPosition = new Vector3 (-42 + i * 3, 0f, -153.26f);
			ob.transform.localRotation = Quaternion.Euler (0f, -90f, 0f);
			yield return null;
		}
		// Same 31-piece row as the previous loop, at z=33 instead.
		for (int i = 0; i <= 30; i++) {
			ob = Instantiate (wall, Vector3.zero, Quaternion.identity, parent.transform);
			ob.name = ob.name.Replace ("(Clone)", string.Empty);
			yield return null;
			ob.transform.localPosition = new Vector3 (-42 + i * 3, 0f, 33f);
			ob.transform.localRotation = Quaternion.Euler (0f, -90f, 0f);
			yield return null;
		}
		// 32 pieces at x=-44, z from -152 to -59 (i=31).
		for (int i = 0; i <= 31; i++) {
			ob = Instantiate (wall, Vector3.zero, Quaternion.identity, parent.transform);
			ob.name = ob.name.Replace ("(Clone)", string.Empty);
			yield return null;
			ob.transform.localPosition = new Vector3 (-44f, 0f, -152f + i * 3);
			ob.transform.localRotation = Quaternion.Euler (0f, 0f, 0f);
			yield return null;
		}
		// Starting at i=-1 gives 29 pieces, z from -53 to 31, continuing the x=-44 side past where
		// the previous loop stopped.
		for (int i = -1; i <= 27; i++) {
			ob = Instantiate (wall, Vector3.zero, Quaternion.identity, parent.transform);
			ob.name = ob.name.Replace ("(Clone)", string.Empty);
			yield return null;
			ob.transform.localPosition = new Vector3 (-44f, 0f, -50f + i * 3);
			ob.transform.localRotation = Quaternion.Euler (0f, 0f, 0f);
			yield return null;
		}
	}

	IEnumerator shareScreenShot() {
		string imgName = "image.png";
		// The share path joins persistentDataPath with the same file name passed to the capture,
		// so both must stay identical.
		string imgPath = Application.persistentDataPath + "/" + imgName;
		Application.CaptureScreenshot (imgName);
		yield return new WaitForEndOfFrame ();
		// Waiting for the end of the frame and then a further second gives the capture time to be
		// written before Share reads imgPath.
		yield return new WaitForSeconds (1f);
		SocialConnector.SocialConnector.Share ("#SchoolGirlsSimulator", string.Empty, imgPath);
	}

	IEnumerator saveScreenShot() {
		string imgName = "image.png";
		Application.CaptureScreenshot (imgName);
		yield return new WaitForEndOfFrame ();
	}

	/// <summary>
	/// Spawns max shards, one per frame; each GlassBreak prefab must carry a Rigidbody or the
	/// AddForce line throws.
	/// </summary>
	public IEnumerator doReBreak(GameObject ob, Vector3 pos, int max) {
		for (int i=0; i<max; i++) {
			GameObject gg = Instantiate (Resources.Load ("GlassBreak")) as GameObject;
			gg.name = gg.name.Replace ("(Clone)", string.Empty);
			// Random factor 0.5–1.3 on the base size: x and y range from 0.15 to 0.39, and z stays
			// thin.
			gg.transform.localScale = new Vector3 (0.3f, 0.3f, 0.03f) * UnityEngine.Random.Range (0.5f, 1.3f);
			Vector3 v = new Vector3 (UnityEngine.Random.Range (-1f, 1f), UnityEngine.Random.Range (-1f, 1f), UnityEngine.Random.Range (-1f, 1f));
			// Scatter radius grows with max: with max=10 each axis is offset by up to ±1 from pos.
			gg.transform.position = pos + v * max / 10;
			gg.transform.Rotate (UnityEngine.Random.Range (-20f, 20f), 0, 0);
			v = new Vector3 (UnityEngine.Random.Range (-1f, 1f), UnityEngine.Random.Range (0.5f, 1.5f), UnityEngine.Random.Range (-1f, 1f));
			// The y component of v is 0.5–1.5, so each impulse has an upward push of 0.15–0.45.
			gg.GetComponent<Rigidbody> ().AddForce (v * 0.3f, ForceMode.Impulse);
			yield return null;
		}
	}

        IEnumerator doFireWorksRandom(int type, Vector3 pos) {
            // Runs type*2 bursts: type=3 gives 6. Zero or negative type fires nothing.
            for (int i = 0; i <= type * 2 - 1; i++)
            {
                // The integer Range excludes 5, giving 0–4; 4 is the only value that reaches the
                // final else.
                int r = UnityEngine.Random.Range(0, 5);
                if (r == 0)
                {
                    doFireWorks("Eff_FireWorks_00_oneShot", pos);
                }
                else if (r == 1)
                {
                    doFireWorks("Eff_FireWorks_01_oneShot", pos);
                }
                else if (r == 2)
                {
                    doFireWorks("Eff_FireWorks_02_oneShot", pos);
                }
                else if (r == 3)
                {
                    doFireWorks("Eff_FireWorks_26_oneShot", pos);
                }
                else
                {
                    doFireWorks("Eff_FireWorks_27_oneShot", pos);
                }
                // Each burst is followed by a random 2–3 second pause.
                yield return new WaitForSeconds(UnityEngine.Random.Range(2f, 3f));
            }
        }

        public IEnumerator ChatViewUpdate() {
            string url = "http://share-server.example/share.cgi?act=chat&no="+env1.chatRoomNo;

            WWW www = new WWW (url);
		float time = Time.time;
		// Polls once per frame for up to 5 seconds of game time. After a timeout isDone is still
		// false, so ChatText keeps its old content.
		while (!www.isDone ) {
			if ((Time.time - time) > 5f ) {
				break;
			}
			yield return null;
		}
            if (www.isDone && (www.error == null))
            {
                ChatText.text = www.text;
            }
        }
        public IEnumerator ChatUpdate(string text) {
            // The text is escaped so spaces, & and other reserved characters cannot break the
            // query string.
            string url = "http://share-server.example/share.cgi?act=unset&no="+env1.chatRoomNo+"&val="+WWW.EscapeURL(text);

            WWW www = new WWW (url);
            // The coroutine ends after one frame and never reads the reply.
            yield return null;
        }
        public IEnumerator webApi(string url)
        {
            Debug.Log(url);
            WWW www = new WWW(url);
            yield return StartCoroutine(CheckTimeOut(www, 5f));
            if (www.error == null)
            {
                // The raw reply is replaced by display text. "upper" and "lower" cost chcc[2] 500,
                // and "好" pays 2000 + kujiPrize*100: kujiPrize=3 pays 2300. Any other reply shows
                // a failure message and changes no money.
                kujiRet = www.text;
                if (English)
                {
                    if (kujiRet == "upper")
                    {
                        kujiRet = "The answer \nis upper than \n" + kujiNumber;
                        chcc[2].money -= 500;
                    }
                    else if (kujiRet == "lower")
                    {
                        kujiRet = "The answer \n is lower than \n" + kujiNumber;
                        chcc[2].money -= 500;
                    }
                    else if (kujiRet == "好")
                    {
                        kujiRet = "Correct!\nprize is $"+(20+kujiPrize);
                        chcc[2].money += 2000 + kujiPrize * 100;
                        chcc [reimuNo].anim.SetTrigger ("Joy");
                    }
                    else
                    {
                        kujiRet = "failed";
                    }
                }
                else
                {
                    if (kujiRet == "upper")
                    {
                        kujiRet = "正解は\n" + kujiNumber + "より\nもっと上よ";
                        chcc[2].money -= 500;
                    }
                    else if (kujiRet == "lower")
                    {
                        kujiRet = "正解は\n" + kujiNumber + "より\nもっと下よ";
                        chcc[2].money -= 500;
                    }
                    else if (kujiRet == "好")
                    {
                        kujiRet = "正解！\n賞金" + (2000 + kujiPrize * 100) + "円\nおめでとう";
                        chcc[2].money += 2000 + kujiPrize * 100;
                        chcc[reimuNo].anim.SetTrigger("Joy");
                    }
                    else
                    {
                        kujiRet = "失敗";
                    }
                }
                // Runs for every successful reply, including the failure text.
                chcc[reimuNo].showTalkText(kujiRet);
                System.DateTime dt = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
                // Whole seconds since 1970 measured with DateTime.Now; adding 3600 stores a point
                // one hour later in env1.kujiTimer2, persisted by envSave.
                long ret = (long)(System.DateTime.Now - dt).TotalSeconds;
                env1.kujiTimer2 = ret+3600;
                envSave();
                yield return new WaitForSeconds(3);
                // chcc[2] is released after 3 seconds and chcc[reimuNo] after 8 in total. On a
                // request error neither flag is cleared here.
                chcc [2].wait = false;
                chcc[2].isKuji = false;
                yield return new WaitForSeconds(5);
                chcc [reimuNo].wait = false;
                chcc[reimuNo].isKuji = false;
                Debug.Log("webApi success:" + www.text);
            }
            else
            {
                Debug.Log("webApi error:" + www.error);
            }
        }

        IEnumerator webApiKuji(string url)
        {
            Debug.Log(url);
            WWW www = new WWW(url);
             yield return StartCoroutine(CheckTimeOut(www, 5f));
            if (www.error == null)
            {
                // Leaves early when the lottery panel is absent, before kujiPrize and kujiLevel
                // are overwritten.
                if (GameObject.Find("/Canvas/Kuji/Text") == null)
                {
                    yield break;
                }
                    // Expects "prize/level", e.g. "3/12" gives prize 3 and level 12. A reply
                    // without '/' or with non-numeric parts throws from indexing or int.Parse.
                    string[] ret = www.text.Split('/');
                    kujiPrize = int.Parse(ret[0]);
                    kujiLevel = int.Parse(ret[1]);
                if (English)
                {
                    GameObject.Find("/Canvas/Kuji/Text").GetComponent<Text>().text = kujiLevel + "th lottery $5\nCorrect prize $"+(20+kujiPrize)+"\nchallenge " + kujiPrize + "";
                }
                else
                {
                    // The amount shown uses the same 2000 + kujiPrize*100 formula that webApi pays
                    // out in Japanese mode.
                    GameObject.Find("/Canvas/Kuji/Text").GetComponent<Text>().text = "第" + kujiLevel + "回宝くじ 1回500円\n正解番号で" + (2000 + kujiPrize * 100) + "円\n通算" + kujiPrize + "回";
                }
                Debug.Log("webApi success:" + www.text);
            }
            else
            {
                Debug.Log("webApi error:" + www.error);
            }
        }

        IEnumerator webApiChat(string url)
        {
            Debug.Log(url);
            WWW www = new WWW(url);
             yield return StartCoroutine(CheckTimeOut(www, 5f));
            // Only the outcome is logged; the reply is not used otherwise.
            if (www.error == null)
            {
                Debug.Log("webApi success:" + www.text);
            }
            else
            {
                Debug.Log("webApi error:" + www.error);
            }
        }

        IEnumerator webApiChatRoom(string url)
        {
            Debug.Log(url);
            WWW www = new WWW(url);
             yield return StartCoroutine(CheckTimeOut(www, 5f));
            if (www.error == null)
            {
                Debug.Log("webApi success:" + www.text);
                // The room request is sent first, and only after it succeeds does ChatUpdateNow
                // run.
                StartCoroutine (ChatUpdateNow ());
            }
            else
            {
                Debug.Log("webApi error:" + www.error);
            }
        }

}

}
