/*
 * Code-behind for a WPF user control; all layout comes from its XAML, and this class adds no
 * logic.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewHOB.View.Start.HOBReportManager
{
    /// <summary>
    /// Interaction logic for AddEditHOBReportDialogView.xaml
    /// </summary>
    public partial class AddEditHOBReportDialogView : UserControl
    {
        public AddEditHOBReportDialogView()
        {
            InitializeComponent();
        }
    }
}
