/*
 * WPF user control whose view is declared wholly in its paired XAML file.
 */
using System.Windows.Controls;
using Unity;

namespace EvraTo.Framework.CrewHOB.View.Start.HOBReportManager
{
    /// <summary>
    /// Interaction logic for HOBReportManagerStartView.xaml
    /// </summary>
    public partial class HOBReportManagerStartView : UserControl
    {
        public HOBReportManagerStartView()
        {
            // Loads and attaches the XAML content.
            this.InitializeComponent();
        }
    }
}
