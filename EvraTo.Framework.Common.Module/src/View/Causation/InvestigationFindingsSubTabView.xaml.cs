/*
 * WPF user control code-behind for a sub-tab whose layout is declared wholly in its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.Causation
{
    /// <summary>
    /// Interaction logic for InvestigationFindingsSubTabView.xaml
    /// </summary>
    public partial class InvestigationFindingsSubTabView : UserControl
    {
        public InvestigationFindingsSubTabView()
        {
            // Creates the declared child elements; they stay null until this has run.
            this.InitializeComponent();
        }
    }
}
