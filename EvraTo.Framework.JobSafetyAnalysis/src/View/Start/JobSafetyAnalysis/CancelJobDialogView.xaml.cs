/*
 * Code-behind for a WPF user control whose only work is loading its XAML layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.JobSafetyAnalysis.View.Start.JobSafetyAnalysis
{
    /// <summary>
    /// Interaction logic for CancelJobDialogView.xaml
    /// </summary>
    public partial class CancelJobDialogView : UserControl
    {
        public CancelJobDialogView()
        {
            InitializeComponent();
        }
    }
}
