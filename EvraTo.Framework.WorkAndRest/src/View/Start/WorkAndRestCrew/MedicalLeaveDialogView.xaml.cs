/*
 * WPF user control code-behind that holds no logic beyond loading its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.WorkAndRest.View.Start.WorkAndRestCrew
{
    /// <summary>
    /// MedicalLeaveDialogView
    /// </summary>
    public partial class MedicalLeaveDialogView : UserControl
    {
        public MedicalLeaveDialogView()
        {
            // Builds the elements declared in the XAML; without it the control renders empty.
            InitializeComponent();
        }
    }
}
