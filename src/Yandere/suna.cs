using UnityEngine;

namespace Yandere {
	/// <summary>
	/// Holds a counter and a flag for gravel, which itemGetter hands to the player through sunaObj.
	/// </summary>
	public class suna: MonoBehaviour {
		public int count;
		public bool flag;
		
		// Use this for initialization
		void Start() {
			flag = false;
			count = 0;
		}
		
		// Update is called once per frame
		void Update() {
			
		}
	}
}
