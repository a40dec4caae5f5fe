/*
 * Code-behind for a WPF user control whose constructor loads its XAML-declared layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.DefectManager.View.Start
{
    public partial class DefectManagerPlanningView : UserControl
    {
        public DefectManagerPlanningView()
        {
            this.InitializeComponent();
        }
    }
}
