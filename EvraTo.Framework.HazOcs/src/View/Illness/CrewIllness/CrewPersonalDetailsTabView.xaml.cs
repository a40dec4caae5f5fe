/*
 * Code-behind for a WPF user control whose constructor just loads the control's XAML-defined
 * layout.
 */
using System.Windows.Controls;


namespace EvraTo.Framework.HazOcs.View.Illness.CrewIllness
{
    /// <summary>
    /// Represents CrewPersonalDetailsTabView
    /// </summary>
    public partial class CrewPersonalDetailsTabView : UserControl
    {
        public CrewPersonalDetailsTabView()
        {
            // Builds the elements declared in the XAML, so named elements exist only after this
            // call.
            InitializeComponent();
        }
    }
}
