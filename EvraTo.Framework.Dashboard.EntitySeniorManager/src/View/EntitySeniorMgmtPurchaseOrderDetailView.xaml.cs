/*
 * Code-behind for a WPF user control defined in XAML. The constructor loads the markup, and no
 * other members are declared here.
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
    /// Interaction logic for EntitySeniorMgmtPurchaseOrderDetailView.xaml
    /// </summary>
    public partial class EntitySeniorMgmtPurchaseOrderDetailView : System.Windows.Controls.UserControl
    {
        public EntitySeniorMgmtPurchaseOrderDetailView()
        {
            // Builds the control's element tree from its XAML. Named elements are only available
            // once this call has finished.
            InitializeComponent();
        }
    }
}
