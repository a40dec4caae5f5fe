/*
 * WPF user control code-behind whose constructor does nothing but load the control's XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.WorkAndRest.View.Start.WorkAndRestCrew
{
    /// <summary>
    /// ImportDrillDialogView
    /// </summary>
    public partial class ImportDrillDialogView : UserControl
    {
        public ImportDrillDialogView()
        {
            // Builds the elements declared in the XAML; without it the control renders empty.
            InitializeComponent();
        }
    }
}
