using System.Windows.Controls;

namespace EvraTo.Framework.HazOcs.View.Illness.CrewIllness
{
    /// <summary>
    ///  Represents Crew Treatment Tab View
    /// </summary>
    public partial class CrewTreatmentTabView : UserControl
    {
        /// <summary>
        /// InitializeComponent loads the XAML tree; without it the tab renders empty.
        /// </summary>
        public CrewTreatmentTabView()
        {
            InitializeComponent();
        }

    }
}
