/*
 * Code-behind for a WPF dialog control; the constructor only loads the layout declared in the
 * matching XAML, and no other logic runs here.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.View.Start.Payroll
{
    /// <summary>
    /// Interaction logic for MismatchCrewDetailsDialogView.xaml
    /// </summary>
    public partial class MismatchCrewDetailsDialogView : UserControl
    {
        public MismatchCrewDetailsDialogView()
        {
            InitializeComponent();
        }
    }
}
