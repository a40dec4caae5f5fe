/*
 * Code-behind for a WPF user control, all of whose content comes from the paired XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.InspectionManager
{
    /// <summary>
    /// Interaction logic for AddPortCallActivityAgainstInspectionView.xaml
    /// </summary>
    public partial class AddPortCallActivityAgainstInspectionView : UserControl
    {
        public AddPortCallActivityAgainstInspectionView()
        {
            // Loads that markup; skipping it leaves the control empty.
            InitializeComponent();
        }
    }
}
