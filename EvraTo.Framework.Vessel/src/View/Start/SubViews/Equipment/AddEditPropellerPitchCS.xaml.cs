/*
 * WPF user control code-behind whose constructor only loads the markup-defined content of
 * AddEditPropellerPitch.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.Equipment
{
    public partial class AddEditPropellerPitch : UserControl
    {
        public AddEditPropellerPitch()
        {
            InitializeComponent();
        }
    }
}
