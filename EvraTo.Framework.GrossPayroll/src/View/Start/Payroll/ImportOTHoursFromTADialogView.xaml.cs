/*
 * WPF UserControl code-behind whose visuals come entirely from its XAML markup.
 */
namespace EvraTo.Framework.GrossPayroll.View.Start.Payroll
{
    using System.Windows.Controls;

    public partial class ImportOTHoursFromTADialogView : UserControl
    {
        public ImportOTHoursFromTADialogView()
        {
            // Loads that markup at construction.
            this.InitializeComponent();
        }
    }
}
