/*
 * Code-behind for a WPF user control whose content is entirely defined in XAML; the constructor
 * does nothing but load that markup.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.Vessel_Adminstrative_Tools.BasicLineItems
{
    /// <summary>
    /// Interaction logic for VesselBasicLineItemsTabView.xaml
    /// </summary>
    public partial class VesselBasicLineItemsTabView : UserControl
    {
        #region Constructors

        public VesselBasicLineItemsTabView()
        {
            // Generated from the XAML, this parses the markup, creates the child elements and
            // wires up named fields and event handlers.
            InitializeComponent();
        }
        #endregion
    }
}
