/*
 * WPF user-control code-behind with no logic beyond loading its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.View.Start.Payroll
{
    public partial class InvalidCrewContractOverdueDialogView : UserControl
    {
        public InvalidCrewContractOverdueDialogView()
        {
            // Named XAML elements stay null until this call has built the tree.
            InitializeComponent();
        }
    }
}
