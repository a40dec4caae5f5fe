/*
 * Backs a WPF user control whose visual content comes wholly from its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Media3D;
using System.Windows.Media.TextFormatting;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.RichTextBoxUI;

namespace EvraTo.Framework.Common.Module.View.Port
{
	/// <summary>
	/// Interaction logic for PortServicesAcknowledgeAlertTabView.xaml
	/// </summary>
	public partial class PortServicesAcknowledgeAlertTabView : UserControl
	{
		public PortServicesAcknowledgeAlertTabView()
		{
			// Builds the elements declared in the XAML; skipping this call leaves the control
			// blank.
			InitializeComponent();
		}
	}
}
