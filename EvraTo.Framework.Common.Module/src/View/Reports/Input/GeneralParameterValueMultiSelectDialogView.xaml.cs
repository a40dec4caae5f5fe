/*
 * Constructing this control builds the element tree its XAML describes, and there is no other
 * logic here.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.Reports.Input
{
    /// <summary>
    /// Interaction logic for GeneralParameterValueMultiSelectDialogView.xaml
    /// </summary>
    public partial class GeneralParameterValueMultiSelectDialogView : UserControl
    {
        public GeneralParameterValueMultiSelectDialogView()
        {
            // Named elements from the markup stay null until this generated call has run.
            InitializeComponent();
        }
    }
}
