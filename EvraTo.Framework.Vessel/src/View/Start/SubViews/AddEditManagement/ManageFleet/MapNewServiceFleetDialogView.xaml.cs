/*
 * Code-behind for a WPF dialog view; its constructor builds the content declared in its markup.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Resource.BaseClasses;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.AddEditManagement.ManageFleet
{
    /// <summary>
    /// Interaction logic for MapNewServiceFleetDialogView.xaml
    /// </summary>
    public partial class MapNewServiceFleetDialogView
    {
        public MapNewServiceFleetDialogView()
        {
            // Named elements stay null until this call returns.
            InitializeComponent();
        }
    }
}
