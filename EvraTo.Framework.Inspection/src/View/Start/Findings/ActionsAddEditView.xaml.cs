/*
 * Code-behind for the actions add/edit user control, which loads its markup-defined content when
 * constructed.
 */
using System.Windows.Controls;
using System.Windows;
using EvraTo.Framework.Inspection.ViewModel.Start.Findings;

namespace EvraTo.Framework.Inspection.View.Start.Findings
{
    /// <summary>
    /// Interaction logic for ActionsAddEditView.xaml
    /// </summary>
    public partial class ActionsAddEditView : UserControl
    {
        public ActionsAddEditView()
        {
            // Builds the controls declared in the XAML, so named elements can only be used after
            // this call.
            InitializeComponent();
        }

        private void PathButtonWorkBasket_Click(object sender, RoutedEventArgs e)
        {
        }
    }
}
