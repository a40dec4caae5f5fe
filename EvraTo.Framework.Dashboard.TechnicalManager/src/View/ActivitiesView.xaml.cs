/*
 * WPF UserControl code-behind whose constructor just runs InitializeComponent to load its XAML
 * layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.TechnicalManager.View
{
    /// <summary>
    /// Interaction logic for ActivitiesView.xaml
    /// </summary>
    public partial class ActivitiesView : UserControl
    {
        public ActivitiesView()
        {
            this.InitializeComponent();
        }
    }
}
