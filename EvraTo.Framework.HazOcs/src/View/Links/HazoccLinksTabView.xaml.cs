/*
 * Code-behind for a WPF user control that only loads its XAML-defined content when constructed.
 */
namespace EvraTo.Framework.HazOcs.View.Links
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for HazoccLinksTabView.xaml
    /// </summary>
    public partial class HazoccLinksTabView : UserControl
    {
        public HazoccLinksTabView()
        {
            // Without this call the control's XAML content is never loaded and it renders empty.
            this.InitializeComponent();
        }
    }
}
