/*
 * Code-behind for a WPF user control whose content is all in its XAML file. This class only runs
 * the generated loader in its constructor.
 */
using System.Runtime.ExceptionServices;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Dashboard.EntitySeniorManager.ViewModel;
using System.Windows.Controls.Primitives;
using EvraTo.Framework.Common.View;
using EvraTo.Framework.Resource;
using System.Windows;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;

namespace EvraTo.Framework.Dashboard.EntitySeniorManager.View
{
    /// <summary>
    /// Interaction logic for EntitySeniorMgmtSalesInvoiceDetailView.xaml
    /// </summary>
    public partial class EntitySeniorMgmtSalesInvoiceDetailView : System.Windows.Controls.UserControl
    {
        public EntitySeniorMgmtSalesInvoiceDetailView()
        {
            // Loads the XAML and creates its elements. Any further setup that touches them has to
            // follow this call.
            InitializeComponent();
        }
    }
}
