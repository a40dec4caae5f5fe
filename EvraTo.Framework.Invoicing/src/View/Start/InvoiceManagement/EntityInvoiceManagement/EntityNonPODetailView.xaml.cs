/*
 * Code-behind for a WPF user control whose layout and behaviour come from its XAML; the
 * constructor only loads that markup.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Resource;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.EntityInvoiceManagement;
using System.ComponentModel.Composition;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.Framework.Common;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.DataServices.ShipSure.DAL.FactoryClasses;
using EvraTo.DataServices.Shared.Constants;
using Telerik.Windows.Data;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.EntityInvoiceManagement
{
    public partial class EntityNonPODetailView : UserControl
    {
        public EntityNonPODetailView()
        {
            // InitializeComponent is generated from the XAML at build time; it builds the element
            // tree, so no named element exists before it runs.
            InitializeComponent();
        }
    }
}
