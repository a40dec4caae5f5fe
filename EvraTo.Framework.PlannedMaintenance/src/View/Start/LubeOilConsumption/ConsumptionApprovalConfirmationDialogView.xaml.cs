/*
 * WPF code-behind for a confirmation dialog whose only logic is loading its XAML. Unlike the
 * control views, it is tagged with message-dialog metadata, a Maintenance header label with help
 * path, and a footer mode of None.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using EvraTo.Framework.Resource.Property;
using EvraTo.Framework.Resource.View;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.LubeOilConsumption
{
    /// <summary>
    /// Interaction logic for ConsumptionApprovalConfirmationDialogView.xaml
    /// </summary>
    [VMessageDialogMetadata(Name = StringLiterals.View.ConsumptionApprovalConfirmationDialogView, Path = ViewLiterals.ConsumptionApprovalConfirmationDialogView)]
    [VHeader(
    Label = StringLiterals.Header.Maintenance,
    HelpPath = StringLiterals.Header.HelpPath)]
    [VFooter(Mode = VFooterMode.None)]
    public partial class ConsumptionApprovalConfirmationDialogView : UserControl
    {
        public ConsumptionApprovalConfirmationDialogView()
        {
            // Creates the elements declared in the dialog's XAML.
            InitializeComponent();
        }
    }
}
