/*
 * WPF user control whose constructor loads the layout described by its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
namespace EvraTo.Framework.Common.Module.View.EntityPOReports
{
    /// <summary>
    /// Interaction logic for ProductListDialogView.xaml
    /// </summary>
    public partial class ProductListDialogView : UserControl
    {
        public ProductListDialogView()
        {
            // Creates the control's children from XAML; later constructor code depends on it
            // running first.
            InitializeComponent();
        }

    }
}
