/*
 * Code-behind for a user control that only loads the content defined in its XAML and has no logic
 * of its own.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.HSEQManager.View.WorkAndRest
{
    /// <summary>
    /// Interaction logic for WorkAndRestDetailsView.xaml
    /// </summary>
    public partial class WorkAndRestDetailsView : UserControl
    {
        public WorkAndRestDetailsView()
        {
            this.InitializeComponent();
        }
    }
}
