/*
 * A user control with no code of its own; its whole layout is declared in XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.Performance.SubTabs {
    /// <summary>
    /// Interaction logic for MainGeneratorCommentsAndAttachmentsSubTabView.xaml
    /// </summary>
    public partial class MainGeneratorCommentsAndAttachmentsSubTabView : UserControl {
        public MainGeneratorCommentsAndAttachmentsSubTabView() {
            // This loads that markup and builds its elements, so it must run first.
            InitializeComponent();
        }
    }
}
