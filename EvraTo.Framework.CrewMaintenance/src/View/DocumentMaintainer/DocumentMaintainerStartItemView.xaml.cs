/*
 * Code-behind for a WPF user control; construction does nothing beyond loading its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.DocumentMaintainer
{
    public partial class DocumentMaintainerStartItemView : UserControl
    {

        public DocumentMaintainerStartItemView()
        {
            InitializeComponent();
        }
    }
}
