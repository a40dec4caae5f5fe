/*
 * WPF user control whose code-behind only loads its XAML-defined layout at construction.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Inspection.View.Start.Screenings {
    
    /// <summary>
    /// ScreeningsTabView
    /// </summary>
    public partial class ScreeningsTabView : UserControl {
        
        public ScreeningsTabView() {
            // Creates the controls declared in markup and assigns any named element fields.
            InitializeComponent();
        }
    }
}
