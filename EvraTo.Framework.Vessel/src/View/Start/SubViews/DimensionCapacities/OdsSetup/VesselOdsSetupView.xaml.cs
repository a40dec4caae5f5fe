/*
 * Defines a WPF user control whose visual content comes from its XAML markup, built once in the
 * constructor.
 */
using System.Windows;
using EvraTo.Framework.Resource;
using Telerik.Windows.Controls;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Common;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.ShipSure.DAL;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.DimensionCapacities.OdsSetup
{
    /// <summary>
    /// Interaction logic for VesselOdsSetupView.xaml
    /// </summary>
    public partial class VesselOdsSetupView : System.Windows.Controls.UserControl
    {
        public VesselOdsSetupView()
        {
            // Creates the XAML-declared elements; anything added here that touches named controls
            // belongs after this line.
            InitializeComponent();
        }
    }
}
