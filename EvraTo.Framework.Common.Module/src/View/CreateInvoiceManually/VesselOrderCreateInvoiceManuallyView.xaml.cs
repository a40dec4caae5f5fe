using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.CreateInvoiceManually
{
    /// <summary>
    /// Interaction logic for VesselOrderCreateInvoiceManuallyView.xaml
    /// </summary>
    public partial class VesselOrderCreateInvoiceManuallyView : UserControl
    {
        #region Constructor

        /// <summary>
        /// View constructor
        /// </summary>
        public VesselOrderCreateInvoiceManuallyView()
        {
            // Every named field, such as the lookup, date picker and amount inputs, stays null
            // until this call loads the markup, so nothing may touch them before it.
            InitializeComponent();
        }

        #endregion
    }
}
