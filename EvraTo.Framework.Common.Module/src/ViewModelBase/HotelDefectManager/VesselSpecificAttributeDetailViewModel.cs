/*
 * Wraps a vessel-specific alternate name and validates it against duplicates and against the
 * system area's own name.
 */
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.HotelDefectManager
{
    public partial class VesselSpecificAttributeDetailViewModel : BaseEntityWrapper<VesselSpecificAttributeDetail>
    {
        #region Private Members
        private string _systemAreaName;
        private bool _isDuplicate;
        #endregion
        private void CreateValidations()
        {
            // The duplicate check is tested first, and blank values pass. "Galley " against
            // "galley" trims and lower-cases to equal text, which gives the same-name message.
            AddPropertyValidation(() => AttributeValue, () => (!string.IsNullOrWhiteSpace(AttributeValue) && IsDuplicate) ? "Alternate name already exists." :
           !string.IsNullOrWhiteSpace(AttributeValue) && !string.IsNullOrWhiteSpace(SystemAreaName) ? AttributeValue.Trim().ToLower().Equals(SystemAreaName.Trim().ToLower()) ? "Name & alternate name cannot be same." : string.Empty : string.Empty);
        }
    }
}
