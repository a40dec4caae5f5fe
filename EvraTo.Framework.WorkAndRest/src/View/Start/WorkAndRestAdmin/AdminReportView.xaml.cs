/*
 * Code-behind for a WPF user control that only loads its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.WorkAndRest.View.Start.WorkAndRestAdmin
{
    /// <summary>
    /// Interaction logic for AdminReportView.xaml
    /// </summary>
    public partial class AdminReportView : UserControl
    {
        public AdminReportView()
        {
            // Builds the control's visual tree from its markup.
            InitializeComponent();
        }
    }
}
