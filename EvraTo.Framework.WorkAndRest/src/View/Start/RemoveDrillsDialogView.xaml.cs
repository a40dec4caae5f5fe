/*
 * Code-behind for the drill-removal dialog; it only loads its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.WorkAndRest.View.Start
{
    /// <summary>
    /// Interaction logic for RemoveDrillsDialogView.xaml
    /// </summary>
    public partial class RemoveDrillsDialogView : UserControl
    {
        public RemoveDrillsDialogView()
        {
            // Builds the controls declared in the XAML; without this call the control shows
            // nothing.
            InitializeComponent();
        }
    }
}
