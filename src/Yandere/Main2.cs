using UnityEngine;

namespace Yandere
{
	/// <summary>
	/// The scene object /Main2: way points and the seats of the library, the council room, the sea
	/// and the men's toilets. Each ...Own entry holds the number of the character on that seat, -1 when free.
	/// </summary>
	public class Main2 : MonoBehaviour
	{
		public GameObject[] wayPoints;
		public GameObject[] libChairs;
		public GameObject[] CouncilChairs;
		public GameObject[] SeaChairs;
		public GameObject[] mensToilets;
		public int[] libChairsOwn;
		public int[] CouncilChairsOwn;
		public int[] SeaChairsOwn;
		public int[] mensToiletsOwn;

		void Awake()
		{
			libChairsOwn = freeSeats(libChairs);
			CouncilChairsOwn = freeSeats(CouncilChairs);
			SeaChairsOwn = freeSeats(SeaChairs);
			mensToiletsOwn = freeSeats(mensToilets);
		}

		static int[] freeSeats(GameObject[] seats)
		{
			int[] own = new int[seats.Length];
			for (int i = 0; i < own.Length; i++)
			{
				own[i] = -1;
			}
			return own;
		}
	}
}
