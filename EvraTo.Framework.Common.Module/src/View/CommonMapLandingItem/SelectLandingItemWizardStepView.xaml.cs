using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.CommonMapLandingItem
{
    /// <summary>
    /// Interaction logic for SelectLandingItemWizardStepView.xaml
    /// </summary>
    public partial class  SelectLandingItemWizardStepView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectLandingItemWizardStepView"/> class.
        /// </summary>
        public SelectLandingItemWizardStepView()
        {
            // InitializeComponent builds the tree from the paired XAML. The named elements,
            // GridViewLandingItems and the landing form detail TextBlocks among them, are null
            // until it returns.
            InitializeComponent();
        }

        #endregion Constructor
    }
}
