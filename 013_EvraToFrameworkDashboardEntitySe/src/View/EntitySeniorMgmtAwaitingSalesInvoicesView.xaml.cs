using System.Runtime.ExceptionServices;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Client;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Interfaces;
using EvraTo.Framework.Common.Messages;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Report;
using EvraTo.Framework.Ledger.Client;
using EvraTo.Framework.Ledger.ViewModel.Reports;
using EvraTo.Framework.Dashboard.EntitySeniorManager.ViewModel;
using System.Windows.Controls.Primitives;
using EvraTo.Framework.Common.View;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.Constants;
using System.Windows;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Constants.NamedMessages;
using CommonServiceLocator;

namespace EvraTo.Framework.Dashboard.EntitySeniorManager.View
{
    /// <summary>
    /// Interaction logic for EntitySeniorMgmtAwaitingSalesInvoicesView.xaml
    /// </summary>
    public partial class EntitySeniorMgmtAwaitingSalesInvoicesView : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// The XAML defines only the grid and its column headers. No columns have bindings, so rows
        /// stay empty unless an items source and bindings are supplied elsewhere.
        /// </summary>
        public EntitySeniorMgmtAwaitingSalesInvoicesView()
        {
            // This must run before any named element such as GridAwaitingApprovalSalesInvoices is
            // touched. Until it runs, those generated fields are null.
            InitializeComponent();
        }
    }
}
