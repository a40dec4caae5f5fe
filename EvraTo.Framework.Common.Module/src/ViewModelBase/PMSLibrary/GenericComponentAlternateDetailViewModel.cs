/*
 * Sets up the validation rules for one alternate part entry. The alternative part type must not be
 * blank and must not be flagged as a duplicate, and the alternative part value must not be blank.
 */
using GalaSoft.MvvmLight.Command;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Marine.WorkPermit;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Localization;
using EvraTo.Contracts.Custom.PMSLibrary;

namespace EvraTo.Framework.Common.Module.ViewModelBase.PMSLibrary
{
    public partial class GenericComponentAlternateDetailViewModel : BaseEntityWrapper<GenericComponentAlternateDetail>
    {
        private bool _isDuplicate;
        private void CreateValidations()
        {
            AddPropertyValidation(() => MlaIdAlternativeNumber, () =>
            {
                if (string.IsNullOrWhiteSpace(MlaIdAlternativeNumber))
                {
                    return "Alternative part type cannot be blank.";
                }
                else if (!string.IsNullOrWhiteSpace(MlaIdAlternativeNumber) && IsDuplicate == true)
                {
                    return "Alternate part type already exists.";
                }
                return string.Empty;
            });
            AddPropertyValidation(() => AlternateDescription, () =>
            {
                return string.IsNullOrWhiteSpace(AlternateDescription) ? "Alternative part value cannot be blank." : string.Empty;
            });
        }
    }
}
