using System.Windows.Forms;


namespace Zalteno.Controls
{
    /// <summary>
    /// UrlListBox.
    /// </summary>
    public class UrlListBox : ListBoxEx
	{
	
		/// <summary>
		/// Default constructor.
		/// </summary>
		public UrlListBox() : base()
		{
		}


	}
}
