namespace Yandere
{
	/// <summary>
	/// Another naming of the state, type and character numbers, used cast to int (Character.FoodBuying; the
	/// values are those of its twin Character.HungryShopTrip).
	/// </summary>
	public static class AI
	{
		public enum ST { WAIT = 0, TOMONI_HOUGA = 24, CAFE = 34 }
		public enum TYPE { OBAKE = 45, ZOM = 50 }
		public enum Yan { ACHI = 0, OSO = 1, EEN = 2 }
	}
}
