/*
 * Code-behind for a WPF user control that keeps no state; its layout lives in XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.CrewHOB.View.Start.HOBReportManager
{
    /// <summary>
    /// Interaction logic for HOBReportManagerStartItemHOBView.xaml
    /// </summary>
    public partial class HOBReportManagerStartItemHOBView : System.Windows.Controls.UserControl
    {
        public HOBReportManagerStartItemHOBView()
        {
            // Loads the XAML into this instance.
            this.InitializeComponent();
        }
    }
}
