using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.Reports.Input
{
    /// <summary>
    /// Interaction logic for ReportCrewSingleSelectDialogView.xaml
    /// </summary>
    public partial class ReportCrewSingleSelectDialogView : UserControl
    {
        public ReportCrewSingleSelectDialogView()
        {
            // InitializeComponent must run first, since it creates TextBoxFirstName; calling Focus
            // before it would hit a null field.
            this.InitializeComponent();

            //Focus to textbox control initially
            this.TextBoxFirstName.Focus();
        }
    }
}
