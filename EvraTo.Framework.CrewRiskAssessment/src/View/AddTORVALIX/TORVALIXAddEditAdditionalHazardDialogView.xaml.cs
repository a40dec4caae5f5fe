/*
 * Code-behind with no logic; InitializeComponent must run in the constructor, or the XAML layout
 * and named elements never load.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewRiskAssessment.View.AddTORVALIX
{
    /// <summary>
    /// Interaction logic for TORVALIXAddEditAdditionalHazardDialogView.xaml
    /// </summary>
    public partial class TORVALIXAddEditAdditionalHazardDialogView : UserControl
    {
        public TORVALIXAddEditAdditionalHazardDialogView()
        {
            InitializeComponent();
        }
    }
}
