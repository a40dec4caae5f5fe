/*
 * Code-behind for a WPF user control defined in XAML; the class only adds a constructor that
 * builds that markup.
 */
using System.Windows.Controls;



namespace EvraTo.Framework.Insurance.View.Start.DamageReport
{
    /// <summary>
    /// Interaction logic for AddEditDamageReportDialogView.xaml
    /// </summary>
    public partial class AddEditDamageReportDialogView : UserControl
    {
        public AddEditDamageReportDialogView()
        {
            // Builds the elements declared in the XAML; without it the control shows nothing.
            this.InitializeComponent();
        }
    }
}
