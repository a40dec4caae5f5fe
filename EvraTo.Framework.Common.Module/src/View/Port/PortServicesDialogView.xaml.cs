/*
 * Code-behind for a WPF user control; its whole interface lives in XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Media3D;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.Port
{
	/// <summary>
	/// Interaction logic for PortServicesDialogView.xaml
	/// </summary>
	public partial class PortServicesDialogView : UserControl
	{
		public PortServicesDialogView()
		{
			// Loads that markup into the control.
			InitializeComponent();		
		}
	}
}
