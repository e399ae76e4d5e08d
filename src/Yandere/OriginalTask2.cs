namespace Yandere
{
	/// <summary>
	/// The task a character runs when the server calls for it (CmdUpdate "0012"). A fresh one replaces the finished one.
	/// </summary>
	public class OriginalTask2
	{
	}
}
