using System.Windows.Controls;

namespace EvraTo.Framework.HazOcs.View.AddHazOcc
{
    /// <summary>
    /// Interaction logic for AddIllnessView
    /// </summary>
    public partial class AddIllnessView : UserControl
    {
        public AddIllnessView()
        {
            // InitializeComponent loads the XAML and assigns the named fields such as
            // LookupControlCrew and ButtonSave; any access to them before this call sees null.
            InitializeComponent();
        }
    }
}
