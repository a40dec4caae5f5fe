/*
 * Code-behind for a WPF user control whose whole content is declared in XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EngineLogBook.View.Start.EngineLogBook.Remarks
{
    /// <summary>
    /// Interaction logic for UpdateCommentView.xaml
    /// </summary>
    public partial class UpdateCommentView : UserControl
    {
        public UpdateCommentView()
        {
            // Loads the XAML and wires named elements, which are unusable before this call.
            InitializeComponent();
        }
    }
}
