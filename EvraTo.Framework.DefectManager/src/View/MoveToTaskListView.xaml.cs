/*
 * WPF user control code-behind; the constructor's InitializeComponent call builds the
 * XAML-declared content.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.DefectManager.View
{
    public partial class MoveToTaskListView : UserControl
    {
        public MoveToTaskListView()
        {
            this.InitializeComponent();
        }
    }
}
