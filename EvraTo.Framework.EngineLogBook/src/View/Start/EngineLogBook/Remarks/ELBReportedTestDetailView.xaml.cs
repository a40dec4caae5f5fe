/*
 * WPF user control whose appearance and behaviour are defined entirely in its XAML; code-behind
 * adds nothing.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EngineLogBook.View.Start.EngineLogBook.Remarks
{
    /// <summary>
    /// Interaction logic for ELBReportedTestDetailView.xaml
    /// </summary>
    public partial class ELBReportedTestDetailView : UserControl
    {
        public ELBReportedTestDetailView()
        {
            // Builds the visual tree from the XAML before any named elements become usable.
            InitializeComponent();
        }
    }
}
