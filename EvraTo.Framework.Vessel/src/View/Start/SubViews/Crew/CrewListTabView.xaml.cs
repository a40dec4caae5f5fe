/*
 * WPF control code-behind whose only work is building the content defined in its XAML through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.Crew
{
    public partial class CrewListTabView : UserControl
    {
        public CrewListTabView()
        {
            this.InitializeComponent();
        }
    }
}
