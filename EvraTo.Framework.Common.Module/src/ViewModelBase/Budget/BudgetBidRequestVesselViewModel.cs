/*
 * Registers validation on VesselName and ImoNumber so that a vessel must have at least one of the
 * two identifiers.
 */
using System.ComponentModel.DataAnnotations;
using EvraTo.Contracts.Custom;
using EvraTo.Contracts.DtoClasses.BidRequestMainTypes;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Budget
{
    public partial class BudgetBidRequestVesselViewModel : BaseEntityWrapper<BudgetBidRequestVessel>
    {

        #region Methods
        private void AddPropertyValidation()
        {
            AddPropertyValidation(() => VesselName, () =>
            {

                // The same condition guards both rules. Filling either field clears the message on
                // both, and leaving both blank or whitespace flags both fields.
                if (string.IsNullOrWhiteSpace(VesselName) && string.IsNullOrWhiteSpace(ImoNumber))
                {
                    return "Vessel Name cannot be blank.";
                }
                else return string.Empty;

            });
            AddPropertyValidation(() => ImoNumber, () =>
            {
                if (string.IsNullOrWhiteSpace(VesselName) && string.IsNullOrWhiteSpace(ImoNumber))
                {
                    return "Imo Number cannot be blank.";
                }
                else return string.Empty;
            });
        }
        #endregion
    }
}
