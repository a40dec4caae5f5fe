/*
 * A WPF user control whose constructor only loads its XAML layout, leaving every visual and
 * binding to the markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.CompleteWorkOrder
{
    /// <summary>
    /// Interaction logic for CompleteFluidAnalysisWorkOrderParameterTabView.xaml
    /// </summary>
    public partial class CompleteFluidAnalysisWorkOrderParameterTabView : UserControl
    {
        public CompleteFluidAnalysisWorkOrderParameterTabView()
        {
            // Loading the markup here means anything setting up this control after construction
            // sees its full element tree.
            InitializeComponent();
        }
    }
}
