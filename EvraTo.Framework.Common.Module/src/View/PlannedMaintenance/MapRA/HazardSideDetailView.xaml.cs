/*
 * A WPF user control whose constructor calls InitializeComponent to build the visual content
 * described in its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.PlannedMaintenance.MapRA
{
    /// <summary>
    /// Interaction logic for HazardSideDetailView.xaml
    /// </summary>
    public partial class HazardSideDetailView : UserControl
    {
        public HazardSideDetailView()
        {
            InitializeComponent();
        }
    }
}
