/*
 * WPF user control code-behind; its constructor just builds the content declared in its markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.Equipment
{
    public partial class EquipmentTabView : UserControl
    {
        public EquipmentTabView()
        {
            InitializeComponent();
        }
    }
}
