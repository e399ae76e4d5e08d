namespace Yandere
{
	/// <summary>
	/// Names for the character type and state numbers (compared with the int fields type and state).
	/// The values are the raw numbers the twin routines use (Character.Zombies, Character.HungryShopTrip/EscapeRepeat).
	/// </summary>
	public static class Student
	{
		public const int MAIN = 2; // the player's index
		public static class Type
		{
			public const int 玉城 = 0, 教師 = 1, 蝶子 = 5, たかし = 45, 霊能者 = 47, サムライゾンビ = 50, ゾンビ = 51, ゾンビボス = 54;
		}
		public static class State
		{
			public const int Idle = 0, 逃げ2 = 1;
		}
	}
}
