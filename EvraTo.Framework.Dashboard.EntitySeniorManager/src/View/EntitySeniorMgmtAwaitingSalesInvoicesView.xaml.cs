/*
 * Code-behind for a WPF user control whose whole layout lives in the matching XAML. The
 * constructor only calls InitializeComponent, so the control adds no behaviour of its own in C#.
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
    /// Interaction logic for EntitySeniorMgmtAwaitingSalesInvoicesView.xaml
    /// </summary>
    public partial class EntitySeniorMgmtAwaitingSalesInvoicesView : System.Windows.Controls.UserControl
    {
        public EntitySeniorMgmtAwaitingSalesInvoicesView()
        {
            // Builds the elements declared in the XAML. Anything that touches those elements has
            // to come after this call.
            InitializeComponent();
        }
    }
}
