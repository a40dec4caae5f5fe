/*
 * WPF user control code-behind that holds no logic beyond loading its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.WorkAndRest.View.Start.WorkAndRestCrew
{
    /// <summary>
    /// SetDefaultHoursView
    /// </summary>
    public partial class SetDefaultHoursView : UserControl
    {
        public SetDefaultHoursView()
        {
            // Builds the elements declared in the XAML; without it the control renders empty.
            InitializeComponent();
        }
    }
}
