/*
 * Code-behind for a WPF user control adding no behaviour; its constructor only loads the
 * XAML-declared layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.PlannedFor
{
    /// <summary>
    /// Interaction logic for RoundWOPlannedForView.xaml
    /// </summary>
    public partial class RoundWOPlannedForView : UserControl
    {
        public RoundWOPlannedForView()
        {
            InitializeComponent();
        }
    }
}
