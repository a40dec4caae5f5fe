/*
 * Code-behind for a WPF user control; its layout is built from the paired XAML file.
 */
namespace EvraTo.Framework.SalesInvoicing.View.Start.RateSchedules
{
    using System.Windows.Controls;

    public partial class CopyRateScheduleDialogView : UserControl
    {
        public CopyRateScheduleDialogView()
        {
            this.InitializeComponent();
        }
    }
}
