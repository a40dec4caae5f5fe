/*
 * WPF user control code-behind; construction does nothing beyond loading the control's markup
 * through InitializeComponent.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.Equipment
{
    public partial class AddEditEquipmentDialogView : UserControl
    {
        public AddEditEquipmentDialogView()
        {
            InitializeComponent();
        }
    }
}
