/*
 * Code-behind for a WPF user control built entirely from its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.Reports
{
    public partial class ReportView : UserControl
    {
        public ReportView()
        {
            InitializeComponent();
        }
    }
}
