using System.Windows.Controls;

namespace EvraTo.Framework.HazOcs.View.Illness.CrewIllness
{
    /// <summary>
    ///  Represents Crew Doctors Report Tab View
    /// </summary>
    public partial class CrewDoctorsReportTabView : UserControl
    {
        /// <summary>
        /// Built from its XAML; InitializeComponent must run first or the tab's named controls and
        /// bindings stay null.
        /// </summary>
        public CrewDoctorsReportTabView()
        {
            InitializeComponent();
        }

    }
}
