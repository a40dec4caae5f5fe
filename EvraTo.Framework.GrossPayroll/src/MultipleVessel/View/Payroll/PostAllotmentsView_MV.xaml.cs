/*
 * WPF user control code-behind that holds no behaviour of its own.
 */
namespace EvraTo.Framework.GrossPayroll.MultipleVessel.View.Payroll
{
    /// <summary>
    /// Interaction logic for PostAllotmentsView_MV.xaml
    /// </summary>
    public partial class PostAllotmentsView_MV : System.Windows.Controls.UserControl
    {
        public PostAllotmentsView_MV()
        {
            // Builds the control's element tree from the compiled XAML.
            InitializeComponent();
        }
    }
}
