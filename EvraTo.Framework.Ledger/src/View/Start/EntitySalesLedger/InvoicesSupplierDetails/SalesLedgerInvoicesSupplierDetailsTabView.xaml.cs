/*
 * Code-behind for a WPF user control whose constructor only loads the control's layout from its
 * XAML markup, so everything it displays and does is defined in that markup.
 */
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.Input;
using Storyboard = System.Windows.Media.Animation.Storyboard;
using DoubleAnimation = System.Windows.Media.Animation.DoubleAnimation;
using ThicknessAnimation = System.Windows.Media.Animation.ThicknessAnimation;
using UserControl = System.Windows.Controls.UserControl;
using MessageBox = System.Windows.MessageBox;
using ComboBox = Telerik.Windows.Controls.RadComboBox;
using CheckBox = System.Windows.Controls.CheckBox;
using TabControl = System.Windows.Controls.TabControl;
using EvraTo.Framework.Common;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Controls;
using Telerik.Windows.Controls.GridView.CellValidation;

namespace EvraTo.Framework.Ledger.View.Start.EntitySalesLedger.InvoicesSupplierDetails
{
    /// <summary>
    /// Interaction logic for SalesLedgerInvoicesSupplierDetailsTabView.xaml
    /// </summary>
    public partial class SalesLedgerInvoicesSupplierDetailsTabView : UserControl
    {
        /// <summary>
        /// Takes no parameters, which lets XAML markup or a designer create the control directly.
        /// </summary>
        public SalesLedgerInvoicesSupplierDetailsTabView()
        {
            // Builds the visual tree from the XAML and assigns the named element fields, so any
            // code that touches named elements must run after this call, or those fields are still
            // null.
            InitializeComponent();
        }
    }
}
