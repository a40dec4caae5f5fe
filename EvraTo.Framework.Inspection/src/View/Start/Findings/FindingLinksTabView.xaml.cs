/*
 * WPF user control whose layout and content live only in its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Inspection.View.Start.Findings
{
    /// <summary>
    /// Interaction logic for FindingLinksTabView.xaml
    /// </summary>
    public partial class FindingLinksTabView : UserControl
    {
        public FindingLinksTabView()
        {
            // Must run in the constructor so named XAML elements exist afterwards.
            this.InitializeComponent();
        }
    }
}
