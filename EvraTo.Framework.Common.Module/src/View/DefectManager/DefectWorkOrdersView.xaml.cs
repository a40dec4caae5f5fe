/*
 * Code-behind with no handlers or state.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.DefectManager
{
    /// <summary>
    /// Interaction logic for DefectWorkOrdersView.xaml
    /// </summary>
    public partial class DefectWorkOrdersView : UserControl
    {
        public DefectWorkOrdersView()
        {
            // Instantiates the XAML-declared tree and sets fields for named elements.
            InitializeComponent();
        }
    }
}
