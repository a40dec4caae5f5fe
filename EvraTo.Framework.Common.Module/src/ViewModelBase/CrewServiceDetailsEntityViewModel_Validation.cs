/*
 * Registers one validation rule per checked property. Each rule returns an error message, or an
 * empty string when the value passes, and the first failing condition in a rule decides the
 * message. Several rules apply only to onboard services (IsOnboard). Several others compare the
 * current status, sub-status and dates with their on-load snapshots, so that changes are blocked
 * while IsLeaveLockApplicable is set.
 */
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Module.Helper;
using EvraTo.Framework.Common.Module.Helper.Crew;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Resource.Helpers;
using System;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EnumMetadataCache = EvraTo.Framework.Common.Module.Helper.Crew.EnumMetadataCache;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewServiceDetailsEntityViewModel
    {
        #region Private Methods
        /// <summary>
        /// For creating validating ruls.
        /// </summary>
        private void CreateValidationRules()
        {
            // A blank status is reported before any leave-lock check. The leave-lock message says
            // "active" for onboard services and "onshore" otherwise.
            AddPropertyValidation(() => StsId, () =>
            {
                if (string.IsNullOrEmpty(StsId))
                {
                    return "Status cannot be blank.";
                }
                else if (IsLeaveLockApplicable && !object.Equals(_previousStsId, StsId))
                {
                    return string.Format("Update operation can't be performed with updated status of {0} service as the crew is active in the leave management.", IsOnboard ? "active" : "onshore");
                }
                return string.Empty;
            });


            // Sub-status may be blank; it fails only when leave lock is on and the value differs
            // from the load value.
            AddPropertyValidation(() => StxId, () =>
            {
                if (IsLeaveLockApplicable && !object.Equals(_previousStxId, StxId))
                {
                    return string.Format("Update operation can't be performed with updated status of {0} service as the crew is active in the leave management.", IsOnboard ? "active" : "onshore");
                }
                return string.Empty;
            });

            AddPropertyValidation(() => RnkIdBudgeted, () =>
            {
                if (StsId == EnumMetadataCache.EnumMetadataExtensions.GetCachedKey(CrewStatus.Onboard) && string.IsNullOrWhiteSpace(RnkIdBudgeted))
                {
                    return "Rank cannot be blank.";
                }
                return string.Empty;
            });

            // Checks run in this order: blank; later than _serviceExtensionDate for an active
            // service that is not onboard; later than today for onboard; after the end date;
            // overlapping; changed under leave lock. Example: with an extension of 3 days, an
            // active onshore service may start up to three days ahead, and the message names that
            // date.
            AddPropertyValidation(() => SetStartDate, () =>
            {
                if (!SetStartDate.HasValue)
                {
                    return "Start date cannot be blank.";
                }
                else if (SetStartDate.Value.Date > _serviceExtensionDate && !IsOnboard && this.SasId == EnumMetadataCache.EnumMetadataExtensions.GetCachedKeyInt(CrewServiceActiveStatus.Active))
                {
                    string dateString = _serviceExtensionDate.ToString(Constants.ApplicationDateFormat);
                    // The wording without a date is used when the extension date equals today,
                    // which is the case when no extension applies.
                    string message = _serviceExtensionDate == DateTime.Today
                        ? "Start date should be less than or equal to todays date."
                        : $"Start date should be less than or equal to {dateString}.";
                    return message;
                }
                else if (SetStartDate.Value.Date > _currentDate && IsOnboard)
                {
                    return "Start date should be less than or equal to todays date.";
                }
                else if (SetStartDate.HasValue && SetEndDate.HasValue && SetStartDate.Value.Date > SetEndDate.Value.Date)
                {
                    return "Start date should be less than or equal to end date.";
                }
                else if (IsOverlapping && !IsOneDayOvelapPresent)
                {
                    return "Record date overlaps with existing record(s).";
                }
                else if (IsLeaveLockApplicable && !object.Equals(_setStartDateOnLoad, SetStartDate))
                {
                    return IsOnboard ? "Update operation can't be performed with updated date of active service as the crew is active in the leave management." : "Update operation can't be performed with updated date of onshore service as the crew is active in the leave management.";

                }
                return string.Empty;
            });

            // Mirrors the start date rule from the other side. Only onboard services are limited
            // to today, and end dates have no extension limit.
            AddPropertyValidation(() => SetEndDate, () =>
            {
                string message = string.Empty;

                if (!SetEndDate.HasValue)
                {
                    return "End date cannot be blank.";
                }
                else if (SetStartDate.HasValue && SetEndDate.HasValue && SetEndDate.Value.Date < SetStartDate.Value.Date)
                {
                    return "End date should be greater than or equal to start date.";
                }
                else if (IsOnboard && SetEndDate.Value.Date > _currentDate)
                {
                    return "End date cannot be greater than today's date.";
                }
                else if (IsOverlapping && !IsOneDayOvelapPresent)
                {
                    return "Record date overlaps with existing record(s).";
                }
                else if (IsLeaveLockApplicable && !object.Equals(_setEndDateOnLoad, SetEndDate))
                {
                    return IsOnboard ? "Update operation can't be performed with updated date of active service as the crew is active in the leave management." : "Update operation can't be performed with updated date of onshore service as the crew is active in the leave management.";
                }
                return message;
            });

            // Applies to onboard services only, and checks SelectedVmoId rather than VmoId.
            AddPropertyValidation(() => SelectedVmoId, () =>
            {
                if (IsOnboard)
                {
                    if (string.IsNullOrWhiteSpace(SelectedVmoId))
                    {
                        return "Management type cannot be blank.";
                    }
                }
                return string.Empty;
            });

            AddPropertyValidation(() => SetVesClient, () =>
            {
                if (IsOnboard)
                {
                    if (string.IsNullOrEmpty(SetVesClient))
                    {
                        return "Client cannot be blank.";
                    }
                }
                return string.Empty;
            });

            AddPropertyValidation(() => SgtId, () =>
            {
                if (IsOnboard)
                {
                    if (string.IsNullOrEmpty(SgtId))
                    {
                        return "Sign off reason cannot be blank.";
                    }
                }
                return string.Empty;
            });

            // Only onboard services need a vessel.
            AddPropertyValidation(() => VesId, () =>
            {
                if (string.IsNullOrWhiteSpace(VesId) && IsOnboard)
                {
                    if (string.IsNullOrEmpty(VesId))
                    {
                        return "Vessel cannot be blank.";
                    }
                }
                return string.Empty;
            });

            // Only DirectEmployment and ThirdPartyAgency contract types require a company. Other
            // or blank types pass, as does any non-blank company.
            AddPropertyValidation(() => SetContractCompany, () =>
            {
                if (string.IsNullOrWhiteSpace(SetContractCompany))
                {
                    if (!string.IsNullOrWhiteSpace(SetContractType))
                    {
                        if (SetContractType.Equals(EnumMetadataCache.EnumMetadataExtensions.GetCachedKey(CrewEmploymentType.DirectEmployment)))
                        {
                            return "Direct employment cannot be blank.";
                        }
                        if (SetContractType.Equals(EnumMetadataCache.EnumMetadataExtensions.GetCachedKey(CrewEmploymentType.ThirdPartyAgency)))
                        {
                            return "Third party agent cannot be blank.";
                        }
                    }
                }
                return string.Empty;
            });
        }
        #endregion
    } // CrewServiceDetailsEntityViewModel

} // EvraTo.Framework.Common.Module.ViewModelBase
