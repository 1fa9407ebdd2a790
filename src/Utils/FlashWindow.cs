using System.Windows.Forms;

namespace Utils
{
	public class FlashWindow
	{
		public FlashWindow()
		{
		}
	}
}
