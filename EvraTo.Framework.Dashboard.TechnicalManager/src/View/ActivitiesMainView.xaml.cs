/*
 * Code-behind for a WPF UserControl; its constructor only calls InitializeComponent to build the
 * XAML-defined content.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.TechnicalManager.View
{
    /// <summary>
    /// Interaction logic for ActivitiesMainView.xaml
    /// </summary>
    public partial class ActivitiesMainView : UserControl
    {
        public ActivitiesMainView()
        {
            this.InitializeComponent();
        }
    }
}
