/*
 * WPF user control code-behind whose constructor does nothing but load the control's XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.WorkAndRest.View.Start.WorkAndRestCrew
{
    /// <summary>
    /// ViewRegimeDialogView
    /// </summary>
    public partial class ViewRegimeDialogView : UserControl
    {
        public ViewRegimeDialogView()
        {
            // Builds the elements declared in the XAML; without it the control renders empty.
            InitializeComponent();
        }
    }
}
