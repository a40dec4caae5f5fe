/*
 * Code-behind for a WPF view; construction builds the content declared in its markup and nothing
 * else.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Resource.BaseClasses;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.AddEditManagement.ManageFleet
{
    /// <summary>
    /// Interaction logic for EditMappedFleetView.xaml
    /// </summary>
    public partial class EditMappedFleetView
    {
        public EditMappedFleetView()
        {
            // Must run before any named element from the markup is used.
            InitializeComponent();
        }
    }
}
