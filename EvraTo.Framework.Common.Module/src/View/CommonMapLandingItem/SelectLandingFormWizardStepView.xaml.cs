using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.CommonMapLandingItem
{
    /// <summary>
    /// Interaction logic for SelectLandingFormWizardStepView.xaml
    /// </summary>
    public partial class  SelectLandingFormWizardStepView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectLandingFormWizardStepView"/> class.
        /// </summary>
        public SelectLandingFormWizardStepView()
        {
            // InitializeComponent loads the paired XAML and assigns its named elements, such as
            // GridViewLandingForms and the four header ContentPresenters. None of those fields
            // exist until it has run.
            InitializeComponent();
        }

        #endregion Constructor
    }
}
