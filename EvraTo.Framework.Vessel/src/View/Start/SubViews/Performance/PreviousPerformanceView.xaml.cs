/*
 * WPF user control that only loads its XAML-defined content in code-behind.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.Performance
{
    /// <summary>
    /// Interaction logic for PreviousPerformanceView.xaml
    /// </summary>
    public partial class PreviousPerformanceView : UserControl
    {
        public PreviousPerformanceView()
        {
            // Creates the elements declared in XAML and assigns any named fields.
            this.InitializeComponent();
        }
    }
}
