/*
 * Code-behind for a WPF user control that only builds its element tree from the paired XAML
 * markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HazOcs.View.AddHazOcc.UnsafeCondition
{
    /// <summary>
    /// Interaction logic for AddUnsafeConditionDetailTabView
    /// </summary>
    public partial class AddUnsafeConditionDetailTabView : UserControl
    {
        public AddUnsafeConditionDetailTabView()
        {
            InitializeComponent();
        }
    }
}
