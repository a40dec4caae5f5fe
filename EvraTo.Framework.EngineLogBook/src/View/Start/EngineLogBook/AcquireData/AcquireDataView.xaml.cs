/*
 * Code-behind for the acquire-data user control, whose constructor only calls InitializeComponent
 * to build it from its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EngineLogBook.View.Start.EngineLogBook.AcquireData
{
    /// <summary>
    /// Interaction logic for AcquireDataView.xaml
    /// </summary>
    public partial class AcquireDataView : UserControl
    {
        public AcquireDataView()
        {
            InitializeComponent();
        }
    }
}
