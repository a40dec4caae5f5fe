using System.Windows.Controls;

namespace EvraTo.Framework.HazOcs.View.Personnel.CrewAccident
{
    /// <summary>
    /// Personal details sub tab of a crew accident.
    /// </summary>
    public partial class PersonalDetailsSubTabView : UserControl
    {
        /// <summary>
        /// Loads the markup so BusyIndicator and the lookups exist before use.
        /// </summary>
        public PersonalDetailsSubTabView()
        {
            InitializeComponent();
        }
    }
}
