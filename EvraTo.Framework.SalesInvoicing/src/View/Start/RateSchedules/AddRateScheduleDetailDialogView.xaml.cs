/*
 * Code-behind that only loads its paired XAML, leaving the dialog's content and behavior to that
 * markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.RateSchedules
{
    /// <summary>
    /// Interaction logic for AddRateScheduleDetailDialogView.xaml
    /// </summary>
    public partial class AddRateScheduleDetailDialogView : UserControl
    {
        public AddRateScheduleDetailDialogView()
        {
            // Builds the controls declared in the XAML.
            InitializeComponent();
        }
    }
}
