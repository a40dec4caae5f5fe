/*
 * WPF user control whose code-behind only loads the layout declared in its paired XAML.
 */
#region Using directives
using System.Windows.Controls;
#endregion

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.View.Payroll
{

    #region Crew On Board Details View
    public partial class CrewOnBoardDetailsView_MV : UserControl
    {

        public CrewOnBoardDetailsView_MV()
        {
            // Builds the XAML-declared elements; without this call the control stays empty.
            InitializeComponent();
        }
    }
    #endregion
}
