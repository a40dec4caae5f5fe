/*
 * A WPF user control whose constructor only builds the element tree from its XAML.
 */
using System.Windows.Controls;
using EvraTo.Framework.Resource.Helpers.Common;

namespace EvraTo.Framework.WorkAndRest.View.Start.WorkAndRestAdmin
{
    /// <summary>
    /// Interaction logic for CrewAddDeleteCommentDialogView.xaml
    /// </summary>
    public partial class CrewAddDeleteCommentDialogView : UserControl
    {
        public CrewAddDeleteCommentDialogView()
        {
            // Named elements from the XAML stay null until this call runs.
            InitializeComponent();
        }
    }
}
