/*
 * WPF user control with no logic of its own; its content is declared in the paired XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.SEEMP.SubViews
{
    /// <summary>
    /// COTargetView.xaml
    /// </summary>
    public partial class COTargetView : UserControl
    {
        public COTargetView()
        {
            InitializeComponent();
        }
    }
}
