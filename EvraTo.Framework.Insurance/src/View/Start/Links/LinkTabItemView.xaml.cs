/*
 * WPF user control whose only behaviour is loading its XAML-defined layout on construction.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Insurance.View.Start.Links
{
    /// <summary>
    /// Interaction logic for LinkTabItemView.xaml
    /// </summary>
    public partial class LinkTabItemView : UserControl
    {
        public LinkTabItemView()
        {
            // Builds the XAML visual tree; named elements stay null until this runs.
            this.InitializeComponent();
        }
    }
}
