/*
 * Code-behind for a WPF user control; all its layout comes from the paired XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.View.Start.Maintainer.PayCenter
{
    /// <summary>
    /// Interaction logic for PayCenterLogsTabView.xaml
    /// </summary>
    public partial class PayCenterLogsTabView : UserControl
    {
        public PayCenterLogsTabView()
        {
            // Creates the elements declared in XAML; named fields stay null before this call.
            InitializeComponent();
        }
    }
}
