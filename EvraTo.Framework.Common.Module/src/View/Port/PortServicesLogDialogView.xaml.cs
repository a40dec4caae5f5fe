/*
 * Code-behind for a WPF user control whose structure and appearance are set in XAML rather than in
 * code.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Media3D;
using Telerik.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace EvraTo.Framework.Common.Module.View.Port
{
	/// <summary>
	/// Interaction logic for PortServicesLogDialogView.xaml
	/// </summary>
	public partial class PortServicesLogDialogView : UserControl
	{
		public PortServicesLogDialogView()
		{
			// Reads the XAML into this instance at construction.
			InitializeComponent();
		}
	}
}
