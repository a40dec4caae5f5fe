/*
 * Code-behind for the Engine Log Book start view. Its constructor only loads the XAML markup
 * through InitializeComponent.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EngineLogBook.View.Start
{
    /// <summary>
    /// Interaction logic for EngineLogBookStartView.xaml
    /// </summary>
    public partial class EngineLogBookStartView : UserControl
    {
        public EngineLogBookStartView()
        {
            InitializeComponent();
        }
    }
}
