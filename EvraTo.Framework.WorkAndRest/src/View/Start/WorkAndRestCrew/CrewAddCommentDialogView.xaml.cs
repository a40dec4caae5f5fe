/*
 * Code-behind with no logic for a WPF user control; the constructor only loads its XAML-defined
 * content.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.WorkAndRest.View.Start.WorkAndRestCrew
{
    /// <summary>
    /// Interaction logic for CrewAddCommentDialogView.xaml
    /// </summary>
    public partial class CrewAddCommentDialogView : UserControl
    {
        public CrewAddCommentDialogView()
        {
            // Any code added to this constructor must come after this call to reach named
            // elements.
            InitializeComponent();
        }
    }
}
