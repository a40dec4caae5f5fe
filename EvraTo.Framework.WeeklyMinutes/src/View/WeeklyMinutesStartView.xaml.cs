/*
 * Code-behind for the module's start view, registered in ModuleInit. It only loads its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.WeeklyMinutes.View
{
    /// <summary>
    /// WeeklyMinutesStartView.xaml 的交互逻辑
    /// </summary>
    public partial class WeeklyMinutesStartView : UserControl
    {
        public WeeklyMinutesStartView()
        {
            InitializeComponent();
        }
    }
}
