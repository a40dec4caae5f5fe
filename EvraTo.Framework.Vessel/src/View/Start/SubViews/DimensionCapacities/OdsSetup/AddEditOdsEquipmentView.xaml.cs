/*
 * Defines a WPF user control whose whole content is defined in its XAML markup.
 */
using System.Windows;
using EvraTo.Framework.Resource;
using Telerik.Windows.Controls;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Common;
using EvraTo.DataServices.Shared;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.DimensionCapacities.OdsSetup
{
    /// <summary>
    /// Interaction logic for AddEditOdsEquipmentView.xaml
    /// </summary>
    public partial class AddEditOdsEquipmentView : System.Windows.Controls.UserControl
    {
        public AddEditOdsEquipmentView()
        {
            // Loads the XAML content; named controls are unusable until this call returns.
            InitializeComponent();
        }
    }
}
