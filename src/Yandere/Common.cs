namespace Yandere
{
	public static class Common
	{
		/// <summary>Turns a volume level of 0 to 100 into an AudioSource volume of 0 to 1.</summary>
		public static float mixvol(float vol)
		{
			return vol / 100f;
		}
	}
}
