/*
 * User control with all of its content in XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for MapMaintainerRiskAssessmentsDialogView.xaml
    /// </summary>
    public partial class MapMaintainerRiskAssessmentsDialogView : UserControl
    {
        public MapMaintainerRiskAssessmentsDialogView()
        {
            // Instantiates the markup's elements; named-element fields are null until this runs.
            InitializeComponent();
        }
    }
}
