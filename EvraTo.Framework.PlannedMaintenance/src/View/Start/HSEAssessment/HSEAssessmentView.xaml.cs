/*
 * Code-behind for a WPF user control; it only loads its XAML-defined layout when constructed.
 */
#region ========================================================================= USING =====================================================================

#region USING SYSTEM


#endregion

#region USING CIM

using System.Windows.Controls;

#endregion

#endregion

namespace EvraTo.Framework.PlannedMaintenance.View.Start.HSEAssessment
{
	public partial class HseAssessmentView : UserControl
	{
		public HseAssessmentView()
		{
			// Loads the XAML; named elements stay null until this runs.
			this.InitializeComponent();
		}
	}
}
