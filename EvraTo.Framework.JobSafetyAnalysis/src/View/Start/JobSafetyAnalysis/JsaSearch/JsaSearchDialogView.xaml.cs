/*
 * Code-behind for a WPF user control; its layout and elements come solely from the paired XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.JobSafetyAnalysis.View.Start.JobSafetyAnalysis.JsaSearch
{
    /// <summary>
    /// JsaSearchDialogView
    /// </summary>
    public partial class JsaSearchDialogView : UserControl
    {
        public JsaSearchDialogView()
        {
            InitializeComponent();
        }
    }
}
