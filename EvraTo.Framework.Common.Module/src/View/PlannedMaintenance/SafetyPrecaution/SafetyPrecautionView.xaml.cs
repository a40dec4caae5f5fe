/*
 * A WPF user control whose constructor calls InitializeComponent so the markup in its XAML file is
 * parsed and applied.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.PlannedMaintenance.SafetyPrecaution
{
    /// <summary>
    /// Interaction logic for SafetyPrecautionView.xaml
    /// </summary>
    public partial class SafetyPrecautionView : UserControl
    {
        public SafetyPrecautionView()
        {
            InitializeComponent();
        }
    }
}
