/*
 * WPF user control whose code-behind only loads its XAML, so its layout and bindings live in the
 * markup.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows;
using CommonServiceLocator;

namespace EvraTo.Framework.SalesInvoicing.View.Start.EntitySalesOrders.CreatePart
{
    /// <summary>
    /// Interaction logic for EntitySalesOrderCreatePartView.xaml
    /// </summary>
    public partial class EntitySalesOrderCreatePartView : UserControl
    {
        /// <summary>
        /// Public parameterless constructor, which creating the control from XAML requires.
        /// </summary>
        public EntitySalesOrderCreatePartView()
        {
            // Loads the compiled markup before the control is shown.
            InitializeComponent();
        }
    }
}
