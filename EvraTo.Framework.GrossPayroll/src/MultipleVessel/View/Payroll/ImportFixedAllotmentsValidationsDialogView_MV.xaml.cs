/*
 * WPF user control that holds no logic here; its layout and content are declared in its XAML.
 */
using System.Windows.Controls;
using EvraTo.Framework.GrossPayroll.MultipleVessel.View.Payroll;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.View.Payroll
{
    /// <summary>
    /// Interaction logic for ImportFixedAllotmentsValidationsDialogView_MV.xaml
    /// </summary>
    public partial class ImportFixedAllotmentsValidationsDialogView_MV : UserControl
    {
        public ImportFixedAllotmentsValidationsDialogView_MV()
        {
            // Loads the XAML-defined content; it must run before any named element of this control
            // is used.
            InitializeComponent();
        }
    }
}
