/*
 * WPF user control with no code-side logic; its constructor just loads the content defined in the
 * matching XAML.
 */
using System.Windows.Controls;


namespace EvraTo.Framework.PlannedMaintenance.View.Start.LubeOil
{
    /// <summary>
    /// Interaction logic for LubeOilViewGradesDialogView.xaml
    /// </summary>
    public partial class LubeOilViewGradesDialogView : UserControl
    {
        public LubeOilViewGradesDialogView()
        {
            // Loads the XAML content and fills the named element fields, which are null before
            // this call.
            InitializeComponent();
        }
    }
}
