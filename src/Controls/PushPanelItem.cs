namespace Zalteno.Controls
{
	/// <summary>
	/// PushPanel 中的 Item
	/// </summary>
	public class PushPanelItem
	{
	}
}
