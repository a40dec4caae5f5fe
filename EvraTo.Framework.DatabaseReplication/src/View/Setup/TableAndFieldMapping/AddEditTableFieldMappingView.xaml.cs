/*
 * Code-behind for a WPF user control that loads its XAML layout and provides a keyboard handler
 * that blocks the Backspace key.
 */
using System.Windows.Input;
using System.Windows.Controls;

namespace EvraTo.Framework.DatabaseReplication.View.Setup.TableAndFieldMapping
{
    /// <summary>
    /// Interaction logic for AddEditTableFieldMappingView.xaml
    /// </summary>
    public partial class AddEditTableFieldMappingView : UserControl
    {
        public AddEditTableFieldMappingView()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Setting Handled during the preview (tunnelling) phase stops ordinary KeyDown handlers
        /// from seeing Backspace, so the element it is attached to never acts on that key, while
        /// every other key passes through untouched.
        /// </summary>
        private void PreventBackSpace_OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Back)
            {
                e.Handled = true;
            }
        }
    }
}
