/*
 * Code-behind for a WPF user control; all its content and any bindings are declared in the
 * matching XAML.
 */
#region Namespace

using System.Windows;
using System.Windows.Controls;

#endregion

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddEditComponent.SubTabView.CBMJobs
{
    using Telerik.Windows.Controls;

    /// <summary>
    /// Interaction logic for ParameterAnalysisDetailView.xaml
    /// </summary>
    public partial class ParameterAnalysisDetailView : UserControl
    {
        public ParameterAnalysisDetailView()
        {
            // Elements named in the markup are assigned here, so code that uses them must run
            // after this call.
            InitializeComponent();
        }

    }
}
