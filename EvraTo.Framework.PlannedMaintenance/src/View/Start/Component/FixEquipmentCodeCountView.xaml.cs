/*
 * WPF user control whose code-behind does nothing but build the content declared in its XAML.
 */
using System.Windows.Controls;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Component
{
    /// <summary>
    /// Interaction logic for FixEquipmentCodeCountView.xaml
    /// </summary>
    public partial class FixEquipmentCodeCountView : UserControl
    {
        public FixEquipmentCodeCountView()
        {
            // Without this call, none of the control's XAML elements are created.
            InitializeComponent();
        }
    }
}
