/*
 * Code-behind for a WPF user control whose layout lives entirely in the matching XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Inspection.View.Start.Overview
{
    /// <summary>
    /// Interaction logic for DeleteInspectionReasonView.xaml
    /// </summary>
    public partial class DeleteInspectionReasonView : UserControl
    {
        public DeleteInspectionReasonView()
        {
            // Must run first so that the elements named in the markup exist.
            InitializeComponent();
        }
    }
}
