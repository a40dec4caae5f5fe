/*
 * Bare WPF user control code-behind: everything it displays is declared in XAML, and this class
 * adds no logic.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.InspectionManager
{
    /// <summary>
    /// Interaction logic for VesselInspectionNeverDoneDetailView.xaml
    /// </summary>
    public partial class VesselInspectionNeverDoneDetailView : UserControl
    {
        public VesselInspectionNeverDoneDetailView()
        {
            InitializeComponent();
        }
    }
}
