/*
 * WPF user control with no code-behind logic; its content comes entirely from its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.RateSchedules
{
    /// <summary>
    /// Interaction logic for AddInvoiceRateScheduleDetailDialogView.xaml
    /// </summary>
    public partial class AddInvoiceRateScheduleDetailDialogView : UserControl
    {
        #region Constructor

        public AddInvoiceRateScheduleDetailDialogView()
        {
            // Without this call the markup is never loaded.
            this.InitializeComponent();
        }

        #endregion
    }
}
