/*
 * Builds a WPF user control that adds no behaviour beyond loading its markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.View.Start.Payroll
{
    /// <summary> Code-behind for PostAllotmentsView.xaml </summary>
    public partial class PostAllotmentsView : UserControl
    {
        public PostAllotmentsView()
        {
            InitializeComponent();
        }
    }
}
