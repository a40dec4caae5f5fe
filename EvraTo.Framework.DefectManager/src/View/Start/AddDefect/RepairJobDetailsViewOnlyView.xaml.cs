/*
 * Read-only WPF user control whose content is declared entirely in its XAML, with nothing added in
 * code.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.DefectManager.View.Start.AddDefect
{
    /// <summary>
    /// Interaction logic for RepairJobDetailsViewOnlyView.xaml
    /// </summary>
    public partial class RepairJobDetailsViewOnlyView : UserControl
    {
        public RepairJobDetailsViewOnlyView()
        {
            // Builds the element tree from the XAML; named elements are null until this runs.
            InitializeComponent();
        }
    }
}
