/*
 * Code-behind whose constructor only loads the XAML-defined content; it sets no DataContext, so it
 * inherits one from its container unless its markup sets one.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceSearch
{
    /// <summary>
    /// Interaction logic for ComparatorSearchListView.xaml
    /// </summary>
    public partial class ComparatorSearchListView : UserControl
    {
        public ComparatorSearchListView()
        {
            InitializeComponent();
        }
    }
}
