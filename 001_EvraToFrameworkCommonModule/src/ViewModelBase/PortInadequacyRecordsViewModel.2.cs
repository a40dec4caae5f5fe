using System;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using Enumerations = EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// ViewModel for the <see cref="PortInadequacyRecords"/> class.
    /// </summary>
    public partial class PortInadequacyRecordsViewModel : BaseEntityWrapper<PortInadequacyRecords>
	{
        #region Methods

        /// <summary>
        /// The order matters here. The editable copies are seeded first, then the validations are
        /// added, and only then is _isInitialised set, so the seeding never counts as an edit.
        /// </summary>
        private void OnInitialised()
        {
            // A stored zero is shown as blank. For example, MaxVolume 0 gives MaxVol null, while
            // MaxVolume 12.5 gives MaxVol 12.5.
            MaxVol = MaxVolume == decimal.Zero ? default(decimal?) : MaxVolume;

            DischargeRejectedVol = DischargeRejectedVolume == decimal.Zero ? default(decimal?) : DischargeRejectedVolume;

            if (!IsNew)
            {
                // For an existing record, the key is derived from the stored Marpol. The
                // MarpolType setter then parses it back to the same enum value.
                MarpolType = Enumerations.EnumsHelper.GetKeyValue(Marpol);
            }

            AddValidations();
            _isInitialised = true;
        }

        private void OnMaxVolumeChanged()
        {
            MaxVol = MaxVolume;
        }

        private void OnDischargeRejectedVolumeChanged()
        {
            DischargeRejectedVol = DischargeRejectedVolume;
        }

        private void OnPortFacilityAvailableChanged()
        {
            RaisePropertyChanged(() => IsPortFacilityAvailable);
            RaisePropertyChanged(() => IsPortFacilityUnAvailable);            

            ResetFieldsOnPortFacilityAvailableChanged();
        }
 

        private void OnIssueReportedChanged()
        {               
            // Both null and false count as not reported here, so either one clears the reporting
            // details.
            if (!IsIssueReported)
            {
                ResponseRecord = null;
                ReportedTo = null;             
            }
            RaisePropertyChanged(() => IsIssueReported);
            RaisePropertyChanged(() => IsIssueUnReported);
        }

        private void ResetFieldsOnPortFacilityAvailableChanged()
        {
            SelectedProblemEncountered = null;
            ProblemEncounteredId = null;
            Comments = null;

            // MaxVol is blanked only when the answer becomes "unavailable". A change to null
            // leaves it as it is.
            if (IsPortFacilityUnAvailable)
            {
                MaxVol = new decimal?();
            }
        }

        private void AddValidations()
        {
            AddPropertyValidation(() => MarpolType, () =>
            {
                if (string.IsNullOrWhiteSpace(MarpolType))
                {
                    return "Marpol cannot be blank";
                }
                return null;
            });

            AddPropertyValidation(() => WasteTypeId, () =>
            {
                if (string.IsNullOrWhiteSpace(WasteTypeId))
                {
                    return "Type cannot be blank";
                }
                return null;
            });

            // MaxVol is checked only when a facility is available. It must then be present and lie
            // in (0, 999999999999.999]. For example, 0 is rejected and 0.001 is accepted.
            AddPropertyValidation(() => MaxVol, () =>
            {
                if (IsPortFacilityAvailable && !MaxVol.HasValue)
                {
                    return "Max. volume cannot be blank";
                }
                
                else if (IsPortFacilityAvailable && MaxVol.Value <= decimal.Zero)
                {
                    return "Max. volume cannot be less than or equal to zero";
                }
                else if (IsPortFacilityAvailable && MaxVol.Value > 999999999999.999m)
                {
                    return "Max. volume cannot be more than 999999999999.999";
                }
                return null;
            });

            AddPropertyValidation(() => ProblemEncounteredId, () =>
            {
                if (string.IsNullOrWhiteSpace(ProblemEncounteredId))
                {
                    return "Problem encountered cannot be blank";
                }
                return null;
            });
        }

        /// <summary>
        /// Perfoms the cleanup tasks associated with this ViewModel.
        /// </summary>
        public override void Cleanup()
        {           
            // Clearing the selections goes through their setters, which also write null to
            // ProblemEncountered and WasteType on the entity.
            if (SelectedProblemEncountered != null)
            {
                SelectedProblemEncountered = null;                                   
            }

            if (SelectedWasteType != null)
            {
                SelectedWasteType = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
