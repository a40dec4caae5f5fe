/*
 * Code-behind that only loads the layout defined in its XAML by calling InitializeComponent,
 * adding no fields, properties or event handlers of its own.
 */
using System.Windows.Controls;
using EvraTo.Framework.Resource.Enums;
using EvraTo.Framework.Resource.EventArgsClasses;
using EvraTo.Framework.Resource.Helpers;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.CreateVesselRequisition
{
    /// <summary>
    /// Interaction logic for AddSparesOrderLineView.xaml
    /// </summary>
    public partial class AddSparesOrderLineView : UserControl
    {
        public AddSparesOrderLineView()
        {
            InitializeComponent();
        }
    }
}
