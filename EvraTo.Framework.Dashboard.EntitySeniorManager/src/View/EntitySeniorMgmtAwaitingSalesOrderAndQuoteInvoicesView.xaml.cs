/*
 * Code-behind for a WPF user control defined entirely by its XAML markup. No fields, handlers or
 * view-model wiring appear here; the constructor just loads the markup.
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
    /// Interaction logic for EntitySeniorMgmtAwaitingSalesOrderAndQuoteInvoicesView.xaml
    /// </summary>
    public partial class EntitySeniorMgmtAwaitingSalesOrderAndQuoteInvoicesView : System.Windows.Controls.UserControl
    {
        public EntitySeniorMgmtAwaitingSalesOrderAndQuoteInvoicesView()
        {
            // Creates the XAML-declared elements and connects named ones to generated fields. Any
            // code added to the constructor that uses them must follow this line.
            InitializeComponent();
        }
    }
}
