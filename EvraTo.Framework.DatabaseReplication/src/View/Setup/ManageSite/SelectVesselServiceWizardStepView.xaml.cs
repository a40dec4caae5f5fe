/*
 * Code-behind for a WPF user control that adds nothing beyond the layout loaded from its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.DatabaseReplication.View.Setup.ManageSite
{
    /// <summary>
    /// Interaction logic for SelectVesselServiceWizardStepView.xaml
    /// </summary>
    public partial class SelectVesselServiceWizardStepView : UserControl
    {
        #region Constructor

        public SelectVesselServiceWizardStepView()
        {
            // Child elements from the XAML exist only after this call.
            InitializeComponent();
        }

        #endregion
    }
}
