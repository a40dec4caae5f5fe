/*
 * WPF user control; all of its visual content and layout come from the paired XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.SEEMP.SubViews
{
    /// <summary>
    /// EEOITargetView.xaml
    /// </summary>
    public partial class EEOITargetView : UserControl
    {
        public EEOITargetView()
        {
            InitializeComponent();
        }
    }
}
