/*
 * Code-behind for a WPF user control that adds nothing beyond its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HazOcs.View.AddHazOcc.UnsafeCondition
{
    /// <summary>
    /// Interaction logic for AddUnsafeConditionView
    /// </summary>
    public partial class AddUnsafeConditionView : UserControl
    {
        public AddUnsafeConditionView()
        {
            // Named XAML elements stay null until this call returns.
            InitializeComponent();
        }
    }
}
