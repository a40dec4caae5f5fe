/*
 * Code-behind for a WPF user control that holds no logic beyond loading its XAML layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HazOcs.View.AddHazOcc
{
    /// <summary>
    /// Interaction logic for AddSafeConditionView
    /// </summary>
    public partial class AddSafeConditionView : UserControl
    {
        public AddSafeConditionView()
        {
            InitializeComponent();
        }
    }
}
