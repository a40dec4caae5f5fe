using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.Performance.SubTabs
{
    /// <summary>
    /// Interaction logic for MainGeneratorDetailSubTabView.xaml
    /// </summary>
    public partial class MainGeneratorDetailSubTabView : UserControl
    {
        #region <=====---[ Constructors ]---=====>

        /// <summary>
        /// main generator detail sub tab view
        /// </summary>
        public MainGeneratorDetailSubTabView()
        {
            // Loads the XAML-defined layout for the generator detail tab; code touching named
            // controls or the DataContext belongs after this call, never before.
            InitializeComponent();
        }

        #endregion
    }
}
