/*
 * Code-behind for a WPF user control; all layout and behavior come from its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.QuestionLibrary
{
    /// <summary>
    /// Interaction logic for AddEditUserDefinedListView.xaml
    /// </summary>
    public partial class AddEditUserDefinedListView : UserControl
    {
        public AddEditUserDefinedListView()
        {
            // Builds the element tree declared in the markup.
            this.InitializeComponent();
        }
    }
}
