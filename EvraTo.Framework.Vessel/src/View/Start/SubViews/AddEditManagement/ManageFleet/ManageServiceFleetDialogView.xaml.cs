/*
 * Code-behind for a WPF dialog view whose only work is building its markup-declared content on
 * construction.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Resource.BaseClasses;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.AddEditManagement.ManageFleet
{
    /// <summary>
    /// Interaction logic for ManageServiceFleetDialogView.xaml
    /// </summary>
    public partial class ManageServiceFleetDialogView
    {
        public ManageServiceFleetDialogView()
        {
            // Creates the element tree from the compiled markup.
            InitializeComponent();
        }

    }
}
