/*
 * Code-behind of a markup-only WPF user control.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Media3D;

namespace EvraTo.Framework.Common.Module.View.Port
{
	/// <summary>
	/// Interaction logic for PortServicesAgentsTabView.xaml
	/// </summary>
	public partial class PortServicesAgentsTabView : UserControl
	{
		public PortServicesAgentsTabView()
		{
			// Must run first so that named XAML elements exist before anything uses them.
			InitializeComponent();
		}
	}
}
