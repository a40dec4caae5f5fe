/*
 * Code-behind for a WPF user control whose content is declared entirely in its XAML; the class
 * itself adds no state or event handling beyond loading that markup.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet.Formatting;
using Telerik.Windows.Controls.GridView;
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows.Controls;
using EvraTo.Contracts;
using EvraTo.Framework.Invoicing.Model;
using EvraTo.Framework.Invoicing.ViewModel;
using EvraTo.Framework.Resource.Resources;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.VesselCashAccountOverview
{
    /// <summary>
    /// Interaction logic for ReviewSubmittedVcaDialogView.xaml
    /// </summary>
    public partial class ReviewSubmittedVcaDialogView : UserControl
    {
       

        #region Constructor
        public ReviewSubmittedVcaDialogView()
        {
            // InitializeComponent is generated from the XAML and builds the element tree, so any
            // constructor code that uses named elements must come after it.
            InitializeComponent();
           
        }
        #endregion
    }
}
