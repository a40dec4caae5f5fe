/*
 * WPF user control whose content is defined entirely in its paired XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.CrewHOB.View.Start.HOBReportManager
{
    /// <summary>
    /// Interaction logic for HOBReportManagerStartItemHOBGroupView.xaml
    /// </summary>
    public partial class HOBReportManagerStartItemHOBGroupView : System.Windows.Controls.UserControl
    {
        public HOBReportManagerStartItemHOBGroupView()
        {
            // Builds the element tree from that markup before anything else.
            this.InitializeComponent();
        }
    }
}
