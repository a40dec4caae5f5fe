/*
 * Code-behind for a WPF user control; the constructor only builds the layout from markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.LetterTemplateMaintainer
{
    /// <summary>
    /// Interaction logic for LetterTemplateMaintainerStartItemsView.xaml
    /// </summary>
    public partial class LetterTemplateMaintainerStartItemsView : UserControl
    {
        public LetterTemplateMaintainerStartItemsView()
        {
            // Loads the matching XAML, creating the elements and applying bindings and resources
            // declared there.
            InitializeComponent();
        }
    }
}
