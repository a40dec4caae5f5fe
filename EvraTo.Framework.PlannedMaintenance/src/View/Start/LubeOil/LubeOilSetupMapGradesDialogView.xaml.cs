/*
 * WPF user control whose behaviour lives entirely in its XAML; the constructor does nothing except
 * load that markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.LubeOil
{
    /// <summary>
    /// Interaction logic for LubeOilSetupMapGradesDialogView.xaml
    /// </summary>
    public partial class LubeOilSetupMapGradesDialogView : UserControl
    {
        public LubeOilSetupMapGradesDialogView()
        {
            // Creates the XAML-declared element tree and connects named elements, so it must come
            // before any code that uses them.
            InitializeComponent();
        }
    }
}
