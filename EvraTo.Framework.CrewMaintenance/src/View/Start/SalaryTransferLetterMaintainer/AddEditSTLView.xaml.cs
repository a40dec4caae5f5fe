/*
 * Plain WPF user control code-behind; the constructor only builds the control from its XAML.
 */
using System.Windows.Controls;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.SalaryTransferLetterMaintainer
{
    /// <summary>
    /// Interaction logic for AddEditSTLView.xaml
    /// </summary>
    public partial class AddEditSTLView : UserControl
    {
        public AddEditSTLView()
        {
            // Without this call the control would show nothing.
            InitializeComponent();
        }
    }
}
