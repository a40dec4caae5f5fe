/*
 * WPF user control whose sole code is a constructor that loads paired XAML via
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.AdministrativeTools.SubViews
{
    public partial class AddEditCopyBasicLineItemDialogView : UserControl
    {
        public AddEditCopyBasicLineItemDialogView()
        {
            InitializeComponent();
        }
    }
}
