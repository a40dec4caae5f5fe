/*
 * Code-behind for a view whose constructor only loads its XAML; with no base type declared here,
 * the base comes from the XAML root element.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.EntityInvoiceManagement;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.EntityInvoiceManagement
{
    public partial class EntityNonPOInvoiceTabView
    {
        public EntityNonPOInvoiceTabView()
        {
            // This loads the markup and wires named elements to generated fields.
            this.InitializeComponent();
        }
    }
}
