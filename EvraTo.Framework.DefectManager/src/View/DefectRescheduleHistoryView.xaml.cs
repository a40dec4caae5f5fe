/*
 * WPF user control code-behind whose constructor only loads its XAML markup through
 * InitializeComponent, adding no logic of its own.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.DefectManager.View
{
    /// <summary>
    /// Interaction logic for DefectRescheduleHistoryView.xaml
    /// /// </summary>
    public partial class DefectRescheduleHistoryView : UserControl
    {
        public DefectRescheduleHistoryView()
        {
            InitializeComponent();
        }
    }
}
