/*
 * A WPF user control whose code-behind adds nothing beyond the constructor that loads its XAML
 * markup.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.CompleteWorkOrder
{
    /// <summary>
    /// Interaction logic for CompleteFluidAnalysisWorkOrderView.xaml
    /// </summary>
    public partial class CompleteFluidAnalysisWorkOrderView : UserControl
    {
        public CompleteFluidAnalysisWorkOrderView()
        {
            // InitializeComponent parses the XAML and attaches its elements to this control, so
            // any code added later belongs after it.
            InitializeComponent();
        }
    }
}
