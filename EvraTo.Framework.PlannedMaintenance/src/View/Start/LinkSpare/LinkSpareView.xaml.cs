/*
 * Code-behind for a WPF user control with no logic of its own; its layout comes from the paired
 * XAML, loaded in the constructor.
 */
#region ========================================================================= USING =====================================================================

#region USING SYSTEM

using System.Windows.Controls;

#endregion

#endregion

namespace EvraTo.Framework.PlannedMaintenance.View.Start.LinkSpare
{
	#region [Class : LinkSpareView]
	/// <summary>
	/// Interaction logic for LinkSpareView.xaml
	/// </summary>
	public partial class LinkSpareView : UserControl
	{
		#region [Constructor : LinkSpareView()]
		/// <summary>
		/// LinkSpareView
		/// </summary>
		public LinkSpareView()
		{
			// Builds the markup's element tree; without it the control renders empty.
			this.InitializeComponent();
		}
		#endregion
	}
	#endregion
}
