/*
 * Code-behind for a WPF user control whose layout and bindings live in its XAML. The class holds
 * no fields or handlers of its own, so changes to what the control shows or does belong in that
 * markup.
 */
using GalaSoft.MvvmLight.Messaging;
using SD.LLBLGen.Pro.ORMSupportClasses;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Invoicing.Model;
using EvraTo.Framework.Invoicing.ViewModel;
using EvraTo.Framework.Resource.Resources;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Data;
using Telerik.Windows.Documents.Spreadsheet.Formatting;


namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.VesselCashAccountOverview
{
    /// <summary>
    /// Interaction logic for VesselCashAccountCodeValidationDialog.xaml
    /// </summary>
    public partial class VesselCashAccountCodeValidationDialog : UserControl
    {
        #region Constructor

        /// <summary>
        /// Sets no DataContext of its own, so WPF lets the control inherit one from the element
        /// that hosts it.
        /// </summary>
        public VesselCashAccountCodeValidationDialog()
        {
            // Builds the elements declared in the XAML, which makes them usable only after this
            // call.
            InitializeComponent();
        }

        #endregion
    }
}
