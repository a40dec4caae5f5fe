/*
 * Plain WPF user control whose code-behind only turns the paired XAML into visual content.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.View.Payroll
{
    /// <summary>
    /// Interaction logic for MismatchCrewDetailsDialogView_MV.xaml
    /// </summary>
    public partial class MismatchCrewDetailsDialogView_MV : UserControl
    {
        public MismatchCrewDetailsDialogView_MV()
        {
            // Must run before any named element is used.
            InitializeComponent();
        }
    }
}
