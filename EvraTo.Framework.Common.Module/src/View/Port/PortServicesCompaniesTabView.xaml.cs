/*
 * Code-behind for a WPF user control defined entirely by its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Media3D;

namespace EvraTo.Framework.Common.Module.View.Port
{
	/// <summary>
	/// Interaction logic for PortServicesCompaniesTabView.xaml
	/// </summary>
	public partial class PortServicesCompaniesTabView : UserControl
	{
		public PortServicesCompaniesTabView()
		{
			// Instantiates the markup's element tree as this control's content.
			InitializeComponent();
		}
	}
}
