/*
 * Plain WPF user control whose content comes entirely from its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.OrderSearch
{
    /// <summary>
    /// Interaction logic for OrderSearchView.xaml
    /// </summary>
    public partial class OrderSearchView : UserControl
    {
        public OrderSearchView()
        {
            this.InitializeComponent();
        }
    }
}
