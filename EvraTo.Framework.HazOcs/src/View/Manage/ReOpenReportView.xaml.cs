using System.Windows.Controls;

namespace EvraTo.Framework.HazOcs.View.Manage
{
    /// <summary>
    /// Interaction logic for ReOpenReportView.xaml
    /// </summary>
    public partial class ReOpenReportView : UserControl
    {
        /// <summary>
        /// The XAML sets no bindings or handlers, so labels, data and button actions must be
        /// supplied from outside this view.
        /// </summary>
        public ReOpenReportView()
        {
            InitializeComponent();
        }
    }
}
