/*
 * Code-behind for a WPF user control that holds no logic of its own, only a constructor that
 * builds the control from its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.EntityInvoiceManagement;
using System.ComponentModel.Composition;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Resource;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using GalaSoft.MvvmLight.CommandWpf;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.EntityInvoiceManagement
{
    public partial class EntityNonPOInvoiceSideView : UserControl
    {
        public EntityNonPOInvoiceSideView()
        {
            // Any code added to this constructor that touches named elements must come after this
            // call.
            InitializeComponent();
        }
    }
}
