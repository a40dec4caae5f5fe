/*
 * Code-behind for a WPF user control that holds no logic of its own. The constructor just builds
 * the control from its paired XAML definition.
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
    /// Interaction logic for EntitySeniorMgmtPOInvoiceDetailView.xaml
    /// </summary>
    public partial class EntitySeniorMgmtPOInvoiceDetailView : System.Windows.Controls.UserControl
    {
        public EntitySeniorMgmtPOInvoiceDetailView()
        {
            // Instantiates everything the XAML declares. Logic that depends on those elements
            // belongs after this call.
            InitializeComponent();
        }
    }
}
