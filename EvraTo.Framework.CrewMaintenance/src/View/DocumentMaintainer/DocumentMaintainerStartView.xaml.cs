/*
 * Code-behind that, when constructed, only builds this WPF control's visual tree from its XAML
 * definition.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.DocumentMaintainer
{
    public partial class DocumentMaintainerStartView : UserControl
    {
        public DocumentMaintainerStartView()
        {
            this.InitializeComponent();

        }
    }
}
