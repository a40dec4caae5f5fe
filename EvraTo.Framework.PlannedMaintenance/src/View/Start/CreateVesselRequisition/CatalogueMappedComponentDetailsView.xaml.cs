/*
 * Code-behind whose only work is calling InitializeComponent in its constructor to load the layout
 * defined in its XAML; the class declares no other members, so the view's content and behaviour
 * come from outside this code.
 */
using Telerik.Windows.Controls;
using System.Windows;
using EvraTo.Framework.Resource.Helpers;
using EvraTo.Framework.Resource.EventArgsClasses;
using EvraTo.Framework.Resource.Controls;
using System.Windows.Controls;
using EvraTo.DataServices.Shared;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.CreateVesselRequisition
{
    /// <summary>
    /// Interaction logic for CatalogueMappedComponentDetailsView.xaml
    /// </summary>
    public partial class CatalogueMappedComponentDetailsView : UserControl
    {
        public CatalogueMappedComponentDetailsView()
        {
            InitializeComponent();
        }
    }
}
