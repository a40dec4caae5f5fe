/*
 * WPF user control code-behind holding only a constructor that builds the element tree from
 * markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.View.Payroll
{
    /// <summary>
    /// Interaction logic for InvalidCrewContractDetailsDialogView_MV.xaml
    /// </summary>
    public partial class InvalidCrewContractDetailsDialogView_MV : UserControl
    {
        public InvalidCrewContractDetailsDialogView_MV()
        {
            // Without this call, the control shows nothing.
            InitializeComponent();
        }
    }
}
