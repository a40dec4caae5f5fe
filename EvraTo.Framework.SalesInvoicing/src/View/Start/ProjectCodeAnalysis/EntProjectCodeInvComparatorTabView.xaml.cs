/*
 * WPF UserControl code-behind that adds no behavior beyond loading its XAML layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.ProjectCodeAnalysis
{
    public partial class EntProjectCodeInvComparatorTabView : UserControl
    {
        public EntProjectCodeInvComparatorTabView()
        {
            // Elements named in the XAML stay null until this call runs.
            InitializeComponent();
        }
    }
}
