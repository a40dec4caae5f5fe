/*
 * WPF user control with no code-side logic; everything it shows comes from its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.CrewHOB.View.Start.HOBReportManager
{
    /// <summary>
    /// Interaction logic for HOBReportManagerStartItemView.xaml
    /// </summary>
    public partial class HOBReportManagerStartItemView : System.Windows.Controls.UserControl
    {
        public HOBReportManagerStartItemView()
        {
            // Instantiates the elements declared in the markup.
            this.InitializeComponent();
        }
    }
}
