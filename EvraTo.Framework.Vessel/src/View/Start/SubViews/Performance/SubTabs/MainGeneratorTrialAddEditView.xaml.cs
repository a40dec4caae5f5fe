using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.Performance.SubTabs
{
    /// <summary>
    /// Interaction logic for MainGeneratorTrialAddEditView.xaml
    /// </summary>
    public partial class MainGeneratorTrialAddEditView : UserControl
    {
        #region <=====---[ Constructors ]---=====>

        /// <summary>
        /// main generator trial add edit view
        /// </summary>
        public MainGeneratorTrialAddEditView()
        {
            // Creates the trial entry form's controls from XAML; fields referenced by name are
            // unset until this returns, so constructor logic must come after it.
            InitializeComponent();
        }

        #endregion
    }
}
