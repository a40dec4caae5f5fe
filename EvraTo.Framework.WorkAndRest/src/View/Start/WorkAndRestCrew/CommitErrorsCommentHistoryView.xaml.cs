/*
 * Code-behind for a WPF user control that adds no behaviour; everything it shows comes from its
 * XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.WorkAndRest.View.Start.WorkAndRestCrew
{    
    /// <summary>
    /// Interaction logic for CommitErrorsCommentHistoryView.xaml
    /// </summary>
    public partial class CommitErrorsCommentHistoryView : UserControl
    {
        public CommitErrorsCommentHistoryView()
        {
            // Loads and connects the XAML-defined layout; without this call the control stays
            // empty.
            InitializeComponent();
        }
    }
}
