/*
 * A thrown projectile that flies along fw at 15 units per second. The first trigger it hits on a
 * "chair" or an "f02_h" root is made kinematic and parented to it. It then reverses toward slot
 * 2's playerHipmaster. On reaching an "f02_h_tomoka" or "m01_h_satosi" root it releases the target
 * and destroys itself.
 */
using UnityEngine;

namespace Yandere
{
	public class Wire : MonoBehaviour
	{
		public Vector3 fw;
		public int owner;
		float timer;
		GameObject ps;
		bool firstFlag;
		GameObject target;
		bool rev;

		// Use this for initialization
		void Start ()
		{
			rev = false;
			firstFlag = true;
		}
	
		// Update is called once per frame
		void Update ()
		{
			float d=Vector3.Distance(transform.position, Main.chcc[2].playerHipmaster.transform.position);
			if (rev && d > 1)
			{
				// Speed is distance times 5, so at d = 4 it moves 20 units per second. It slows as
				// it nears and stops moving once d is 1 or less.
				transform.position += (Main.chcc[2].playerHipmaster.transform.position - transform.position).normalized * Time.deltaTime * d * 5f;
			}
			if (rev)
				return;
			transform.position += fw * Time.deltaTime * 15f;
		}
		
		void OnTriggerEnter (Collider other)
		{
			GameObject g = other.gameObject.transform.root.gameObject;
			// Roots are compared by name, so any collider on those bodies counts. Outbound contact
			// with them is ignored.
			if (g.name == "f02_h_tomoka" || g.name == "m01_h_satosi")
			{
				if (rev)
				{
					target.transform.parent = null;
					target.GetComponent<Rigidbody>().isKinematic = false;
					Destroy (gameObject);
				}
				return;
			}
			// firstFlag limits the projectile to one grab. "chair" is matched on the collider's
			// own name, not its root.
			if (firstFlag && other.name == "chair")
			{
				firstFlag = false;
				target = other.gameObject;
				target.GetComponent<Rigidbody>().isKinematic = true;
				rev = true;
				other.transform.SetParent (gameObject.transform);
			}
			else if (firstFlag && g.name == "f02_h")
			{
				firstFlag = false;
				rev = true;
				target = g.gameObject;
				target.GetComponent<Rigidbody>().isKinematic = true;
				target.transform.SetParent (gameObject.transform);
			}
		}
	}
}
