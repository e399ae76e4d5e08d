using UnityEngine;

namespace Yandere
{
	/// <summary>
	/// The object "マトリックス": counts the server's orders (addMatrix) and holds the order menu with its prices.
	/// </summary>
	public class Matrix : MonoBehaviour
	{
		public class Menu
		{
			public int _price;
		}

		public static Menu[] menu = new Menu[0];
		public static int mulMoneyNo;
		public int[] matrix = new int[1];

		public void addMatrix(int no, int n)
		{
			matrix[no] += n;
		}
	}
}
