/*
 * WPF user control whose code-behind holds only a constructor; its whole content is defined in
 * markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.WorkAndRest.View.Start.WorkAndRestCrew
{    
    /// <summary>
    /// Interaction logic for CommitErrorsDialogView.xaml
    /// </summary>
    public partial class CommitErrorsDialogView : UserControl
    {
        public CommitErrorsDialogView()
        {
            // Builds the element tree declared in the paired XAML file for this instance.
            InitializeComponent();
        }
    }
}
