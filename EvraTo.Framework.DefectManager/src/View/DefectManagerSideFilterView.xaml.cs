/*
 * WPF user control whose only code loads its XAML-defined layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.DefectManager.View
{
    public partial class DefectManagerSideFilterView : UserControl
    {
        public DefectManagerSideFilterView()
        {
            InitializeComponent();
        }
    }
}
