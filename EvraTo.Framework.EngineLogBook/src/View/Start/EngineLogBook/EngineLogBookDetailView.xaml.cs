/*
 * Code-behind for a WPF user control; the constructor builds the XAML-declared visual tree via
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EngineLogBook.View.Start.EngineLogBook
{
    public partial class EngineLogBookDetailView : UserControl
    {
        public EngineLogBookDetailView()
        {
            this.InitializeComponent();
        }
    }
}
