/*
 * Code-behind for the findings add/edit user control; its constructor only loads the controls
 * declared in the matching XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Inspection.View.Start.Findings
{
    /// <summary>
    /// Interaction logic for FindingsAddEditView.xaml
    /// </summary>
    public partial class FindingsAddEditView : UserControl
    {
        public FindingsAddEditView()
        {
            InitializeComponent();
        }
    }
}
