/*
 * Code-behind shell for a WPF user control defined in XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewHOB.View.Start.HOBReportManager
{
    /// <summary>
    /// Interaction logic for HOBReportManagerStartItemsView.xaml
    /// </summary>
    public partial class HOBReportManagerStartItemsView : UserControl
    {
        public HOBReportManagerStartItemsView()
        {
            // Creates the markup's elements so the control renders.
            this.InitializeComponent();
        }
    }
}
