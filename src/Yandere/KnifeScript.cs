using UnityEngine;

namespace Yandere
{
	/// <summary>
	/// The thrown knife (Resources "knife_object"); setThrowingKnife sets KnifeCnt to 1 on each throw.
	/// </summary>
	public class KnifeScript : MonoBehaviour
	{
		public static int KnifeCnt;
	}
}
