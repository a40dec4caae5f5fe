/*
 * WPF UserControl code-behind with no members beyond a constructor that loads its XAML-defined
 * layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.ProjectCodeAnalysis
{
    /// <summary>
    /// Interaction logic for EntProjectCodeOrderTabView.xaml
    /// </summary>
    public partial class EntProjectCodeOrderTabView : UserControl
    {
        public EntProjectCodeOrderTabView()
        {
            // Connects the XAML markup to this instance, so any later constructor code can use
            // named elements.
            InitializeComponent();
        }
    }
}
