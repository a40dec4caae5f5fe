#region Namespaces
using System.Windows.Controls;
using EvraTo.Framework.Common.Module.Provider;
using EvraTo.Framework.Common.Module.ViewModel.Voyage.CIIWithCorrection;
#endregion

namespace EvraTo.Framework.Common.Module.View.Voyage.CIIWithCorrection
{
    /// <summary>
    /// View that represents CII With Correction Dialog View
    /// </summary>
    public partial class CIIWithCorrectionDialogView : UserControl
    {
        #region Constructor
        /// <summary>
        ///  Initializes a new instance of the <see cref="CIIWithCorrectionDialogView" /> class
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        public CIIWithCorrectionDialogView(EvraTo.Framework.Common.Module.ViewModel.Voyage.CIIWithCorrection.CIIWithCorrectionDialogViewModel viewModel)
        {
            // The view model is concatenated into the log text, so its ToString result is what
            // gets written; a null view model logs an empty value.
            ProviderFactory.Logging.Debug("CIIWithCorrectionDialogView entered with ICIIWithCorrectionDialogViewModelViewModel:" + viewModel);
            InitializeComponent();
            // The cancel caption is set after InitializeComponent, since ButtonCancel only exists
            // once the XAML is loaded.
            ButtonCancel.Content= VResourceHelper.GetResourceValue("CANCEL");
            // Bindings in the dialog resolve against this view model from here on; the grid,
            // footers and header texts stay empty until it is set.
            this.DataContext = viewModel;
            ProviderFactory.Logging.Debug("ViewVFormsDefaultOperationalPlanCPView exited with ICII_WC_DialogViewModelViewModel:" + viewModel);
        }
        #endregion
    }
}
