/*
 * Code-behind for the crew tab; its constructor loads the control's layout from XAML.
 */
using System.Windows.Controls;
using EvraTo.Framework.Inspection.ViewModel.Start.Crew;

namespace EvraTo.Framework.Inspection.View.Start.Crew
{
    public partial class CrewTabView : UserControl
    {
        public CrewTabView()
        {
            InitializeComponent();
        }
    }
}
