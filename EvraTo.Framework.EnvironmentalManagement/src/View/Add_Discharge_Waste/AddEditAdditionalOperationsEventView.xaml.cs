/*
 * WPF user control whose code-behind adds no logic of its own; it only builds the control from its
 * XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.Add_Discharge_Waste
{
    /// <summary>
    /// Interaction logic for AddEditAdditionalOperationsEventView.xaml
    /// </summary>
    public partial class AddEditAdditionalOperationsEventView : UserControl
    {
        public AddEditAdditionalOperationsEventView()
        {
            InitializeComponent();
        }
    }
}
