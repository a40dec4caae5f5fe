/*
 * WPF user control whose whole content is declared in its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HazOcs.View.Personnel.CrewAccident
{
    /// <summary>
    /// Crew accident tab.
    /// </summary>
    public partial class CrewAccidentTabView : UserControl
    {
        public CrewAccidentTabView()
        {
            // Builds the visual tree declared in the XAML for this control.
            InitializeComponent();
        }
    }
}
