/*
 * WPF user control whose only code loads its XAML-declared content; it holds no state or behavior.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.WorkAndRest.View.Start.WorkAndRestAdmin
{
    /// <summary>
    /// Interaction logic for AdminCrewILOReportView.xaml
    /// </summary>
    public partial class AdminCrewILOReportView : UserControl
    {
        public AdminCrewILOReportView()
        {
            InitializeComponent();
        }
    }
}
