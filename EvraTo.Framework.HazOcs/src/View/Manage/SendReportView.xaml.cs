using System.Windows.Controls;

namespace EvraTo.Framework.HazOcs.View.Manage
{
    /// <summary>
    /// Interaction logic for SendReportView.xaml
    /// </summary>
    public partial class SendReportView : UserControl
    {
        /// <summary>
        /// Attachments, manager lookup and buttons get their data and actions from outside; this
        /// view holds only layout.
        /// </summary>
        public SendReportView()
        {
            InitializeComponent();
        }
    }
}
