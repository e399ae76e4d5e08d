/*
 * Shows a floating text label that rises and keeps facing away from the main camera, then removes
 * itself.
 */
using UnityEngine;

namespace Yandere {
	public class point:MonoBehaviour {
		public string text;
		public Color col;
		
		// Use this for initialization
		void Start () {	
			// A random offset of up to 0.1 on each axis keeps labels spawned at the same spot from
			// overlapping.
			transform.position += new Vector3(Random.Range(-0.1f,0.1f),Random.Range(-0.1f,0.1f),Random.Range(-0.1f,0.1f));
			timer = 3;
			mainCameraTransform = Camera.main.transform;
			GetComponent<TextMesh>().text = text;
			GetComponent<TextMesh>().color = col;
		}
		
		private float timer;
		private Transform mainCameraTransform;
		
		// Update is called once per frame
		void Update () {
			transform.position += Vector3.up * Time.deltaTime * 0.15f;
			// The label's forward axis points from the camera to the label, so the text reads
			// correctly from the camera.
			transform.rotation = Quaternion.LookRotation( transform.position - mainCameraTransform.position );
			
			if (timer > 0) {
				timer -= Time.deltaTime;
			} else {
				// The object is removed about 3.3 seconds after Start.
				Destroy(gameObject, 0.3f);
			}
		}
	}
}
