/*
 * Registers two required-comment validations for a delete work order request: in request mode the
 * request comment must not be blank, otherwise the approver comment must not be.
 */
#region Namespaces
using System.Windows.Controls;
using System.Windows.Media.Effects;
using EvraTo.Contracts.Custom.PlannedMaintenance;
#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class DeleteWorkOrderRequestViewModel : Common.ViewModel.BaseEntityWrapper<DeleteWorkOrderRequest>
    {
        #region Variables
        private bool _isRequestMode;
        #endregion

        #region Methods
        private void CreateValidations()
        {
            // Each rule yields its message only when its mode applies and the text is blank, and
            // an empty string otherwise.
            AddPropertyValidation(() => RequestComment, () => (IsRequestMode && string.IsNullOrWhiteSpace(RequestComment)) ? "Reason cannot be blank." : string.Empty);
            AddPropertyValidation(() => ApproverComment, () => (!IsRequestMode && string.IsNullOrWhiteSpace(ApproverComment)) ? "Approver comments cannot be blank." : string.Empty);
        }
        #endregion
    }
}
