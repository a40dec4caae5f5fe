/*
 * A WPF user control with no logic of its own: the constructor just loads its XAML layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.DocumentMaintainer
{
    public partial class DocumentMaintainerStartItemsView : UserControl
    {

        public DocumentMaintainerStartItemsView()
        {
            this.InitializeComponent();
        }
    }
}
