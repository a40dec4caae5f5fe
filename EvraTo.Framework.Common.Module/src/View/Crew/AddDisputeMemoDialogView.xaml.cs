/*
 * A user control whose entire content is declared in XAML; the constructor does nothing else.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.Crew
{
    /// <summary>
    /// Interaction logic for AddDisputeMemoDialogView.xaml
    /// </summary>
    public partial class AddDisputeMemoDialogView : UserControl
    {
        public AddDisputeMemoDialogView()
        {
            InitializeComponent();
        }
    }
}
