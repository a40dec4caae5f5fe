/*
 * Plain WPF user control whose whole content is declared in its XAML file.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.RateSchedules
{
    /// <summary>
    /// Interaction logic for AddRateScheduleDialogView.xaml
    /// </summary>
    public partial class AddRateScheduleDialogView : UserControl
    {
        public AddRateScheduleDialogView()
        {
            // Parses the XAML markup and connects its named elements to fields.
            InitializeComponent();
        }
    }
}
