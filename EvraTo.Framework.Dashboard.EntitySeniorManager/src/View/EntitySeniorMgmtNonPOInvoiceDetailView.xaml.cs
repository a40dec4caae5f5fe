/*
 * Code-behind for a WPF user control whose layout and bindings are all declared in XAML. The
 * constructor does nothing beyond loading that markup.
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
    /// Interaction logic for EntitySeniorMgmtNonPOInvoiceDetailView.xaml
    /// </summary>
    public partial class EntitySeniorMgmtNonPOInvoiceDetailView : System.Windows.Controls.UserControl
    {
        public EntitySeniorMgmtNonPOInvoiceDetailView()
        {
            // Creates the XAML-declared element tree. Code that reads those elements must be
            // placed after this call.
            InitializeComponent();
        }
    }
}
