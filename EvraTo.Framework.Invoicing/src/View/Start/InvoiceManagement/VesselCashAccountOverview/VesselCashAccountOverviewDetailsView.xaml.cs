/*
 * Code-behind for a WPF user control that shows its content through the XAML it loads. The class
 * keeps no state and subscribes to nothing, so all of its behaviour comes from that markup and
 * from whatever data context the hosting view supplies.
 */
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows.Controls.GridView;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.DragDrop;
using Telerik.Windows.Controls;

using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Invoicing.Model;
using EvraTo.Framework.Invoicing.ViewModel;
using EvraTo.Framework.Resource.Resources;
using System.Windows.Threading;

using Telerik.Windows.Controls.ScheduleView;
using System.Windows.Controls.Primitives;


namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.VesselCashAccountOverview
{
    /// <summary>
    /// Interaction logic for VesselCashAccountOverviewDetailsView.xaml
    /// </summary>
    public partial class VesselCashAccountOverviewDetailsView : UserControl
    {
        
        
        #region Constructor

        /// <summary>
        /// The parameterless constructor is what lets the control be created from XAML.
        /// </summary>
        public VesselCashAccountOverviewDetailsView()
        {
            // Generated from the markup; any code added later that touches named elements must
            // follow this line.
            InitializeComponent();
        }

       
        #endregion
    }
}
