using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.Performance.SubTabs
{
    /// <summary>
    /// Interaction logic for MainGeneratorCylinderSubTabView.xaml
    /// </summary>
    public partial class MainGeneratorCylinderSubTabView : UserControl
    {
        #region <=====---[ Constructors ]---=====>

        /// <summary>
        /// main generator cylinder sub tab view
        /// </summary>
        public MainGeneratorCylinderSubTabView()
        {
            // Builds the visual tree declared in the XAML for this tab; named elements and
            // bindings stay null until this call runs, so any setup added here must follow it.
            InitializeComponent();
        }

        #endregion
    }
}
