/*
 * A WPF UserControl whose constructor loads its XAML-defined content and adds no behaviour of its
 * own.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.ProjectCodeAnalysis
{
    public partial class EntProjectCodeAnalysisView : UserControl
    {
        public EntProjectCodeAnalysisView()
        {
            InitializeComponent();
        }
    }
}
