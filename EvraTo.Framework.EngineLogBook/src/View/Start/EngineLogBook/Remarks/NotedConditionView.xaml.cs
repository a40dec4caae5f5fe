/*
 * WPF user control with no code-behind logic; its content is declared in XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EngineLogBook.View.Start.EngineLogBook.Remarks
{
    /// <summary>
    /// Interaction logic for NotedConditionView.xaml
    /// </summary>
    public partial class NotedConditionView : UserControl
    {
        public NotedConditionView()
        {
            // Loads the XAML markup; named elements stay null until this call returns.
            InitializeComponent();
        }
    }
}
