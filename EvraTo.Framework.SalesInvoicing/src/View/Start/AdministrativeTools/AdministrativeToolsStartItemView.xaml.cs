/*
 * WPF user control code-behind without logic; its constructor just runs InitializeComponent to
 * build the XAML-defined tree.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Resource.Controls;
namespace EvraTo.Framework.SalesInvoicing.View.Start.AdministrativeTools
{
    public partial class AdministrativeToolsStartItemView : UserControl
    {
        public AdministrativeToolsStartItemView()
        {
            InitializeComponent();
        }

    }
}
