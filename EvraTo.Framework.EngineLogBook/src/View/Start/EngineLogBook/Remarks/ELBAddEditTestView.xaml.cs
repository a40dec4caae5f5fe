/*
 * WPF user control code-behind with no logic of its own; all content comes from its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EngineLogBook.View.Start.EngineLogBook.Remarks
{
    /// <summary>
    /// Interaction logic for ELBAddEditTestView.xaml
    /// </summary>
    public partial class ELBAddEditTestView : UserControl
    {
        public ELBAddEditTestView()
        {
            // Loads the XAML markup and connects named elements, so it must run first.
            InitializeComponent();
        }
    }
}
