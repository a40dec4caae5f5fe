/*
 * Code-behind for a WPF user control whose constructor only loads its XAML layout.
 */
namespace EvraTo.Framework.Dashboard.HSEQManager.View.HazOcc
{
	using System.Windows.Markup;
	using System.Windows.Controls;

	public partial class HazardousOccurrencesView : UserControl
	{
		public HazardousOccurrencesView()
		{
			InitializeComponent();
		}
	}
}
