/*
 * Code-behind for a WPF user control that holds no logic of its own; all content comes from its
 * XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewRiskAssessment.View.AddTORVALIX
{
    /// <summary>
    /// Interaction logic for AddEditCrewAnswerDetailsDialogView.xaml
    /// </summary>
    public partial class AddEditCrewAnswerDetailsDialogView : UserControl
    {
        public AddEditCrewAnswerDetailsDialogView()
        {
            // Loads and connects the XAML-defined elements; without it the control shows nothing.
            InitializeComponent();
        }
    }
}
