/*
 * Code-behind for a WPF user control whose constructor does nothing but build the content declared
 * in XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.PlannedMaintenance
{
    /// <summary>
    /// Interaction logic for FurtherControlMeasureGeneralTabView.xaml
    /// </summary>
    public partial class FurtherControlMeasureGeneralTabView : UserControl
    {
        public FurtherControlMeasureGeneralTabView()
        {
            // Without this call the control would stay empty.
            InitializeComponent();
        }
    }
}
