/*
 * WPF user control with no code-behind logic beyond loading its markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Spares
{
    /// <summary>
    /// Interaction logic for SparesAccountingTabView.xaml
    /// </summary>
    public partial class SparesAccountingTabView : UserControl
    {
        public SparesAccountingTabView()
        {
            // Creates the declared elements, so code placed before this call would find them
            // unset.
            InitializeComponent();
        }
    }
}
