/*
 * Code-behind for the finding causation tab; the constructor only loads the control's XAML-defined
 * content.
 */
using System.Windows.Controls;
using EvraTo.Framework.Inspection.ViewModel.Start.Causation;

namespace EvraTo.Framework.Inspection.View.Start.Causation
{
    public partial class AddEditFindingCausationTabView : UserControl
    {
        public AddEditFindingCausationTabView()
        {
            InitializeComponent();
        }
    }
}
