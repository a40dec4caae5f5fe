/*
 * Code-behind for a WPF user control that adds nothing but construction to its XAML-defined
 * content.
 */
#region Namespace

using System.Windows;
using System.Windows.Controls;

#endregion

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddEditComponent.SubTabView.CBMJobs
{
    using Microsoft.Win32;
    using Telerik.Windows.Controls;

    /// <summary>
    /// Interaction logic for ThermographicDetailsView.xaml
    /// </summary>
    public partial class ThermographicDetailsView : UserControl
    {
        public ThermographicDetailsView()
        {
            // Builds the visual tree from the XAML; without this call the control is blank and its
            // named fields stay null.
            InitializeComponent();
        }
    }
}
