/*
 * WPF code-behind for a user control with no logic or state of its own; its constructor only
 * builds the XAML-defined layout.
 */
using System.Windows.Controls;

using Telerik.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.Add_Discharge_Waste
{
    /// <summary>
    /// Interaction logic for AddAccidentalOrExceptionalDischargeView.xaml
    /// </summary>
    public partial class AddAccidentalOrExceptionalDischargeView : UserControl
    {
        public AddAccidentalOrExceptionalDischargeView()
        {
            // Named elements from the markup are null until this call loads the XAML, so any added
            // constructor code touching them must follow it.
            InitializeComponent();  
        }
    }
}
