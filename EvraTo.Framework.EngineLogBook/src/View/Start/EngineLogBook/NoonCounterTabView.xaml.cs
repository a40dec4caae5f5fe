/*
 * Code-behind for a WPF user control whose content all comes from its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.EngineLogBook.View.Start.EngineLogBook
{
    /// <summary>
    /// Interaction logic for NoonCounterTabView.xaml
    /// </summary>
    public partial class NoonCounterTabView : UserControl
    {
        public NoonCounterTabView()
        {
            // Loads the XAML markup; named elements exist only after this call.
            InitializeComponent();
        }
    }
}
