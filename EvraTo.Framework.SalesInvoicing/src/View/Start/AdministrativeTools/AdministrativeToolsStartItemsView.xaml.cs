/*
 * Builds WPF user control from its XAML in the constructor; the code-behind adds no behavior.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.AdministrativeTools
{
    public partial class AdministrativeToolsStartItemsView : UserControl
    {
        public AdministrativeToolsStartItemsView()
        {
            InitializeComponent();
        }
    }
}
