/*
 * Registers a single validation rule that reports a blank service type whenever SericeTypeId is
 * null.
 */
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.ShipsureMaintainer
{
    public partial class CrewAdministrationSupplierDetailsViewModel : BaseEntityWrapper<CrewAdministrationSupplierDetails>
    {
        #region ValidationRules

        private void AddValidationRules()
        {
            AddPropertyValidation(() => SericeTypeId, () => SericeTypeId == null ? "Service type cannot be blank." : string.Empty);
        }
        #endregion
    }
}
