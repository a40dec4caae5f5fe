/*
 * Derives the display state for one crew list row: travel indicators and route texts for the
 * onboard and reliever crew, recruitment status colours, slot date validation rules, column
 * visibility flags, planning status short codes and formatted names. The methods read properties
 * of the row and of the wrapped Entity, write results into properties or private _is... fields,
 * and then raise property change notifications by hand so bound views refresh.
 * SetTravelFlagsToShowStatus calls the two Update...TravelDetails methods to reset route texts
 * when the provider is not 30, and SetPlannedCrewForDraftRecruitment ends by rebuilding the full
 * names. SetStatusColumnVisibilities reads IsRecruitmentStatusVisible and
 * IsEndorsedRecruitmentStatusVisible, which SetRelieverColumnVisibilities announces after updating
 * its fields, so the order of those two calls can change the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewListDetailViewModel : BaseEntityWrapper<CrewListDetail>, IDragData
    {
        /// <summary>
        /// Computes three indicators for each side: confirmed, status and cancelled. The chain of
        /// checks leaves exactly one of the three true for the onboard crew and exactly one for the
        /// reliever.
        /// </summary>
        private void SetTravelFlagsToShowStatus()
        {
            // A row counts as confirmed when the crew has flight details, or when provider and
            // status id are both 30. A null flight flag counts as false through GetValueOrDefault.
            // Example: no flight details, provider 30 and status 30 give confirmed true, status
            // false and cancelled false.
            if (!IsOnboardCrewHasFlightDetail.GetValueOrDefault()
                && !(OnboardTravelProvider == 30
                && OnboardTravelStatusId == 30))
                CanShowOnboardTravelConfirmed = false;
            else
                CanShowOnboardTravelConfirmed = true;

            // Status is shown only for provider 30 rows that are not confirmed. Example: no flight
            // details, provider 30 and any status id other than 30 give confirmed false, status
            // true and cancelled false.
            if (!CanShowOnboardTravelConfirmed && OnboardTravelProvider == 30)
                CanShowOnboardTravelStatus = true;
            else
                CanShowOnboardTravelStatus = false;

            // Cancelled takes the remaining case. Example: no flight details and a provider other
            // than 30 give confirmed false, status false and cancelled true.
            CanShowOnboardTravelCancelled = (!CanShowOnboardTravelConfirmed && !CanShowOnboardTravelStatus);


            // Same three rules as above, applied to the reliever properties.
            if (!IsRelieverCrewHasFlightDetail.GetValueOrDefault()
                && !(RelieverTravelProvider == 30
                && RelieverTravelStatusId == 30))
                CanShowRelieverTravelConfirmed = false;
            else
                CanShowRelieverTravelConfirmed = true;

            if (!CanShowRelieverTravelConfirmed && RelieverTravelProvider == 30)
                CanShowRelieverTravelStatus = true;
            else
                CanShowRelieverTravelStatus = false;

            CanShowRelieverTravelCancelled = (!CanShowRelieverTravelConfirmed && !CanShowRelieverTravelStatus);

            // For providers other than 30, the null time is skipped, so the travel time is kept.
            // The route codes are rebuilt from the stored from and to values. The onboard
            // description becomes null, while the reliever description falls back to its codes.
            if (OnboardTravelProvider != 30)
            {
                UpdateOnboardTravelDetails(null, null, null);
            }

            if (RelieverTravelProvider != 30)
            {
                UpdateRelieverTravelDetails(null, null, null);
            }
        }

        /// <summary>
        /// Sets the onboard travel time and two route texts. One text is built from the passed
        /// airport descriptions, the other from the stored OnboardTravelFrom and OnboardTravelTo
        /// codes.
        /// </summary>
        public void UpdateOnboardTravelDetails(int? travelTime, string fromAirportDesc, string toAirportDesc)
        {
            // A null time leaves the existing OnboardTravelTime untouched. A value of 135 becomes
            // 2:15:00.
            if (travelTime.HasValue)
            {
                OnboardTravelTime = TimeSpan.FromMinutes(travelTime.Value);
            }
            // Both parts must be non-blank to be joined; for example, "A" and "B" give "A - B".
            if (!String.IsNullOrWhiteSpace(fromAirportDesc) && !String.IsNullOrWhiteSpace(toAirportDesc))
            {
                OnboardAirportCodesDesc = fromAirportDesc + " - " + toAirportDesc;
            }
            else
            {
                // Otherwise the first non-null argument is used as is. A whitespace-only from
                // value, for example " " with "B", still gives " ", and two nulls give null.
                OnboardAirportCodesDesc = fromAirportDesc ?? toAirportDesc;
            }
            // Same join rule, applied to the stored codes and independent of the arguments.
            if (!String.IsNullOrWhiteSpace(OnboardTravelFrom) && !String.IsNullOrWhiteSpace(OnboardTravelTo))
            {
                OnboardAirportCodes = OnboardTravelFrom + " - " + OnboardTravelTo;
            }
            else
            {
                OnboardAirportCodes = OnboardTravelFrom ?? OnboardTravelTo;
            }
        }

        /// <summary>
        /// Reliever counterpart using the same rules, plus a description fallback at the end.
        /// </summary>
        public void UpdateRelieverTravelDetails(int? travelTime, string fromAirportDesc, string toAirportDesc)
        {
            if (travelTime.HasValue)
            {
                RelieverTravelTime = TimeSpan.FromMinutes(travelTime.Value);
            }
            if (!String.IsNullOrWhiteSpace(fromAirportDesc) && !String.IsNullOrWhiteSpace(toAirportDesc))
            {
                RelieverAirportCodesDesc = fromAirportDesc + " - " + toAirportDesc;
            }
            else
            {
                RelieverAirportCodesDesc = fromAirportDesc ?? toAirportDesc;
            }
            if (!String.IsNullOrWhiteSpace(RelieverTravelFrom) && !String.IsNullOrWhiteSpace(RelieverTravelTo))
            {
                RelieverAirportCodes = RelieverTravelFrom + " - " + RelieverTravelTo;
            }
            else
            {
                RelieverAirportCodes = RelieverTravelFrom ?? RelieverTravelTo;
            }
            // When no usable description came in, the reliever description shows the joined codes
            // instead. Example: null descriptions with codes "A" and "B" give a description of "A
            // - B". If the codes are also blank, the description stays blank or null.
            if (String.IsNullOrWhiteSpace(RelieverAirportCodesDesc))
            {
                RelieverAirportCodesDesc = RelieverAirportCodes;
            }
        }

        /// <summary>
        /// Applies a contract detail update only when service id and crew id are non-blank on both
        /// sides and match under String.Equals, which is ordinal and case-sensitive. A null
        /// argument or a differing id leaves the row untouched.
        /// </summary>
        private void OnLineUpCrewContractDetailsUpdated(CrewContractDetailMain crewContractDetails)
        {
            //if crew service id and crew id are same, then only update the crew contract detail id present in crew list ui
            if (
                crewContractDetails != null &&
                    !String.IsNullOrWhiteSpace(crewContractDetails.ServiceId) &&
                    !String.IsNullOrWhiteSpace(CrewServiceId) &&
                    String.Equals(CrewServiceId, crewContractDetails.ServiceId) &&
                    !String.IsNullOrWhiteSpace(crewContractDetails.CrewId) &&
                    !String.IsNullOrWhiteSpace(CrewId) &&
                    String.Equals(CrewId, crewContractDetails.CrewId)
                )
            {
                CrewContractDetailId = crewContractDetails.ContractDetailId;

                // The notification is raised after the assignment so bound views pick up the new
                // id.
                RaisePropertyChanged(() => CrewContractDetailId);
            }

        }

        /// <summary>
        /// Maps CrewRequirementStatus to a short code, a description and a background colour taken
        /// from RecruitmentStatusColorCodeList. Nothing happens when the status is null or the list
        /// is null or empty. For a status outside the four handled values, or when no entry
        /// matches, the three outputs keep their earlier values.
        /// </summary>
        private void SetRecruitmentStatus()
        {
            if (CrewRequirementStatus.HasValue && RecruitmentStatusColorCodeList != null && RecruitmentStatusColorCodeList.Any())
            {
                CrewStatusColorDetail crewStatusDetails = null;

                // The status is compared as text: its ToString result must equal the key string of
                // the enum member. The same key then selects the colour-code entry by
                // ColorCodeType.
                if (CrewRequirementStatus.ToString() == EnumsHelper.GetKeyValue<RecruitmentStatus>(RecruitmentStatus.ContractStarted))
                {
                    // FirstOrDefault takes the first entry when several share the type and returns
                    // null when none does; the null check below skips that case.
                    crewStatusDetails = RecruitmentStatusColorCodeList.Where(x => x.ColorCodeType == EnumsHelper.GetKeyValue<RecruitmentStatus>(RecruitmentStatus.ContractStarted)).FirstOrDefault();
                    if (crewStatusDetails != null)
                    {
                        RequirementStatusShortCode = crewStatusDetails.ColorCodeMatchId;
                        RequirementStatus = crewStatusDetails.ColorCodeDescription;
                        RecruitmentStatusColor = crewStatusDetails.BackgroundColor;
                    }
                }
                else if (CrewRequirementStatus.ToString() == EnumsHelper.GetKeyValue<RecruitmentStatus>(RecruitmentStatus.JoiningPapersIssued))
                {
                    crewStatusDetails = RecruitmentStatusColorCodeList.Where(x => x.ColorCodeType == EnumsHelper.GetKeyValue<RecruitmentStatus>(RecruitmentStatus.JoiningPapersIssued)).FirstOrDefault();
                    if (crewStatusDetails != null)
                    {
                        RequirementStatusShortCode = crewStatusDetails.ColorCodeMatchId;
                        RequirementStatus = crewStatusDetails.ColorCodeDescription;
                        RecruitmentStatusColor = crewStatusDetails.BackgroundColor;
                    }
                }
                else if (CrewRequirementStatus.ToString() == EnumsHelper.GetKeyValue<RecruitmentStatus>(RecruitmentStatus.On))
                {
                    crewStatusDetails = RecruitmentStatusColorCodeList.Where(x => x.ColorCodeType == EnumsHelper.GetKeyValue<RecruitmentStatus>(RecruitmentStatus.On)).FirstOrDefault();
                    if (crewStatusDetails != null)
                    {
                        RequirementStatusShortCode = crewStatusDetails.ColorCodeMatchId;
                        RequirementStatus = crewStatusDetails.ColorCodeDescription;
                        RecruitmentStatusColor = crewStatusDetails.BackgroundColor;
                    }
                }
                else if (CrewRequirementStatus.ToString() == EnumsHelper.GetKeyValue<RecruitmentStatus>(RecruitmentStatus.Cancelled))
                {
                    crewStatusDetails = RecruitmentStatusColorCodeList.Where(x => x.ColorCodeType == EnumsHelper.GetKeyValue<RecruitmentStatus>(RecruitmentStatus.Cancelled)).FirstOrDefault();
                    if (crewStatusDetails != null)
                    {
                        RequirementStatusShortCode = crewStatusDetails.ColorCodeMatchId;
                        RequirementStatus = crewStatusDetails.ColorCodeDescription;
                        RecruitmentStatusColor = crewStatusDetails.BackgroundColor;
                    }
                }
            }
        }

        /// <summary>
        /// Calls ResetValidation, then registers one rule on CrewSignOn and one on CrewDueRelief.
        /// Each rule returns an error text, or null when the value passes.
        /// </summary>
        public void ResetAndAddValidationForConfigureSlotLOC()
        {
            ResetValidation();
            // A blank start date is reported first. Otherwise the start must not be after
            // CrewDueRelief; this comparison is skipped while the end date is null. Example: a
            // start on the 10th with an end on the 5th returns the second message.
            AddPropertyValidation(() => CrewSignOn, () =>
            {
                if (CrewSignOn == null)
                {
                    return "Slot start date cannot be blank";
                }
                else if (CrewDueRelief != null && CrewSignOn != null && CrewSignOn > CrewDueRelief)
                {
                    return "Slot start date cannot be greater than or equal to Slot end date.";
                }
                return null;
            });

            // Mirror rule for the end date. A null end date is reported even when the start is
            // set, and a null start skips the ordering check.
            AddPropertyValidation(() => CrewDueRelief, () =>
            {
                if (CrewDueRelief == null)
                {
                    return "Slot end date cannot be blank";
                }
                else if (CrewDueRelief != null && CrewSignOn != null && CrewDueRelief < CrewSignOn)
                {
                    return "Slot end date cannot be less than or equal to Slot start date.";
                }
                return null;
            });
        }

        /// <summary>
        /// Sets four reliever-related visibility fields, announces them, and may then call
        /// SetTBASlotName.
        /// </summary>
        public void SetRelieverColumnVisibilities()
        {
            // The name column shows when there is at most one berth planned record and any of the
            // first, middle or last names is non-blank. With 2 records it is hidden even when
            // names are present.
            _isRelieverNameVisible = ((BerthPlannedRecords <= 1) && ((!String.IsNullOrWhiteSpace(RelieverFirstName) || !String.IsNullOrWhiteSpace(RelieverMiddleName)) || !String.IsNullOrWhiteSpace(RelieverLastName)));

            // This field is only ever set to true here; a count of 0 leaves it at its previous
            // value.
            if (RecruitmentIdCount >= 1)
            {
                _isEndorsedRecruitmentStatusVisible = true;
            }

            if (RequirementStatus == EnumsHelper.GetDescription(RecruitmentStatusDescription.Endorsed))
            {
                _isRecruitmentStatusVisible = CrewRequirementStatus != null;
            }
            else
            {
                _isRecruitmentStatusVisible = CrewRequirementStatus != null;
            }

            // The separator shows only when the reliever is not required and at least one of the
            // recruitment status or name columns is visible.
            _isRelieverSeperatorVisible = IsRelieverNotRequired && (_isRecruitmentStatusVisible || _isRelieverNameVisible);

            RaisePropertyChanged(() => IsRelieverNameVisible);
            RaisePropertyChanged(() => IsRecruitmentStatusVisible);
            RaisePropertyChanged(() => IsRelieverSeperatorVisible);
            RaisePropertyChanged(() => IsEndorsedRecruitmentStatusVisible);

            // A drafted row with exactly one record, a required reliever and no recruitment status
            // shown gets a slot name from SetTBASlotName. This condition reads the public
            // properties after their notifications were raised.
            if (PlanningStatusId == EnumsHelper.GetKeyValue<CrewPlanningStatus>(CrewPlanningStatus.Drafted) &&
             BerthPlannedRecords == 1 && !IsRelieverNotRequired && !IsRecruitmentStatusVisible && !IsEndorsedRecruitmentStatusVisible)
            {
                SetTBASlotName();
            }
        }

        /// <summary>
        /// Sets four planning-related visibility fields and then announces them.
        /// </summary>
        public void SetStatusColumnVisibilities()
        {
            // When PlanningStatusId is null, the negated first clause is true, and the second
            // check uses != so it is safe on a null value.
            if ((!String.IsNullOrWhiteSpace(RelieverId) && BerthPlannedRecords == 1 &&
                                            (!((PlanningStatusId != null) && (PlanningStatusId.Equals(EnumsHelper.GetKeyValue<CrewStatus>(CrewStatus.Optimised)))) &&
                                            PlanningStatusId != EnumsHelper.GetKeyValue<CrewPlanningStatus>(CrewPlanningStatus.Drafted))))
            {
                // The short-code flag is only set to true here. It applies to rows with a reliever
                // id, exactly one record, and a status that is neither the CrewStatus Optimised
                // key nor Drafted; all other rows keep their previous value. The search-type flag
                // follows whether PlanningSearchType is not null.
                _isPlanningStatusShortCodeVisible = true;
                _isPlanningSearchTypeShortCodeVisible = PlanningSearchType != null;
            }

            // The overlap column shows for the CrewStatus Optimised key when there are zero or one
            // records. A null status gives false.
            _isOverlapStatusVisible = ((PlanningStatusId != null) && (PlanningStatusId.Equals(EnumsHelper.GetKeyValue<CrewStatus>(CrewStatus.Optimised)) && (BerthPlannedRecords <= 1)));


            // Example: 3 records give true, and 1 record with the reliever not required also gives
            // true.
            if ((BerthPlannedRecords) > 1 || (BerthPlannedRecords == 1 && IsRelieverNotRequired))
            {
                _isPlanningDetailsVisible = true;
            }
            else if ((BerthPlannedRecords == 0 && String.IsNullOrWhiteSpace(RelieverId)) ||
                (PlanningStatusId == EnumsHelper.GetKeyValue<CrewPlanningStatus>(CrewPlanningStatus.Drafted) && BerthPlannedRecords == 1 && !IsRelieverNotRequired && !IsRecruitmentStatusVisible && !IsEndorsedRecruitmentStatusVisible))
            {
                // Reached for 0 records with no reliever id, or for the drafted single-record case
                // that SetRelieverColumnVisibilities uses for the TBA slot name. Any other case,
                // such as 0 records with a reliever id, keeps the previous value.
                _isPlanningDetailsVisible = false;
            }
            RaisePropertyChanged(() => IsPlanningStatusShortCodeVisible);
            RaisePropertyChanged(() => IsPlanningSearchTypeShortCodeVisible);
            RaisePropertyChanged(() => IsOverlapStatusVisible);
            RaisePropertyChanged(() => IsPlanningDetialsVisible);
        }

        /// <summary>
        /// Clears the reliever fields on Entity in two cases. The first: the recruitment status is
        /// one of the four handled in SetRecruitmentStatus, and the row has more than one record, a
        /// reliever id and no endorsed-candidate origin. The second: the reliever is not required.
        /// A null Entity skips everything.
        /// </summary>
        private void SetPlannedCrewForDraftRecruitment()
        {
            if (Entity != null && ((CrewRequirementStatus != null
                && (CrewRequirementStatus.ToString() == EnumsHelper.GetKeyValue<RecruitmentStatus>(RecruitmentStatus.ContractStarted)
                || CrewRequirementStatus.ToString() == EnumsHelper.GetKeyValue<RecruitmentStatus>(RecruitmentStatus.Cancelled)
                || CrewRequirementStatus.ToString() == EnumsHelper.GetKeyValue<RecruitmentStatus>(RecruitmentStatus.JoiningPapersIssued)
                || CrewRequirementStatus.ToString() == EnumsHelper.GetKeyValue<RecruitmentStatus>(RecruitmentStatus.On))
                && BerthPlannedRecords > 1 && !String.IsNullOrWhiteSpace(RelieverId) && !IsPlannedRecordFromEndorsedCandidates)
                || IsRelieverNotRequired == true))
            {
                // These writes go to Entity directly, so the matching property notifications are
                // raised by hand afterwards.
                Entity.RelieverId = null;
                Entity.PlanningSearchType = null;
                Entity.RelieverLastName = null;
                Entity.RelieverMiddleName = null;
                Entity.RelieverFirstName = null;

                RaisePropertyChanged(() => BerthPlannedRecords);
                RaisePropertyChanged(() => RelieverId);
                RaisePropertyChanged(() => PlanningSearchType);
                RaisePropertyChanged(() => RelieverLastName);
                RaisePropertyChanged(() => RelieverFirstName);
                RaisePropertyChanged(() => RelieverMiddleName);
                // Rebuilds the name texts; with the reliever last name now null, RelieverFullName
                // becomes empty.
                SetRelieverAndCrewFullName();
            }
        }

        /// <summary>
        /// Method to check if Crew has active tasks - used to display Crew Task List
        /// </summary>
        private bool CanShowCrewTasksList(bool isCalledFromCrewList)
        {
            // Any nonzero TotalTaskCount, including a negative one, gives true; zero gives false.
            return (TotalTaskCount == 0 ? false : true);
        }
        /// <summary>
        /// Formats both names as "last, first middle" and adds a TPA suffix to the export variants.
        /// </summary>
        private void SetRelieverAndCrewFullName()
        {
            // A blank last name yields an empty string even when the other name parts exist.
            // Example: "L", "F" and a null middle name give "L, F " with a trailing space.
            RelieverFullName = string.IsNullOrWhiteSpace(RelieverLastName) ? string.Empty : RelieverLastName + ", " + RelieverFirstName + " " + RelieverMiddleName;
            CrewFullName = string.IsNullOrWhiteSpace(CrewLastName) ? string.Empty : CrewLastName + ", " + CrewFirstName + " " + CrewMiddleName;

            string tpaString = " (TPA)";
            // The suffix is appended only when the flag equals true, so a flagged row with an
            // empty name still exports " (TPA)".
            CrewFullNameForExport = IsOnboardCrewTpacrew == true ? CrewFullName + tpaString : CrewFullName;
            RelieverFullNameForExport = IsRelieverCrewTpacrew == true ? RelieverFullName + tpaString : RelieverFullName;
        }

        /// <summary>
        /// Maps PlanningStatusId to a short code and a description. The first matching branch wins,
        /// and a null or unmatched id leaves both values unchanged.
        /// </summary>
        public void SetStatusShortCode()
        {
            if (PlanningStatusId != null)
            {
                // For CrewPlanningStatus members, the GetDescription text becomes the short code
                // and the member name becomes the description. For example, Confirmed gets its
                // description text and "Confirmed".
                if (PlanningStatusId == (EnumsHelper.GetKeyValue<CrewPlanningStatus>(CrewPlanningStatus.Optimised)))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription<CrewPlanningStatus>(CrewPlanningStatus.Optimised); 
                    PlanningStatusDescription = CrewPlanningStatus.Optimised.ToString();
                }
                else if (PlanningStatusId == (EnumsHelper.GetKeyValue<CrewPlanningStatus>(CrewPlanningStatus.Confirmed)))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription<CrewPlanningStatus>(CrewPlanningStatus.Confirmed);
                    PlanningStatusDescription  = CrewPlanningStatus.Confirmed.ToString();
                }
                else if (PlanningStatusId == (EnumsHelper.GetKeyValue<CrewPlanningStatus>(CrewPlanningStatus.NoLongerReplacing)))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription<CrewPlanningStatus>(CrewPlanningStatus.NoLongerReplacing); 
                    PlanningStatusDescription = CrewPlanningStatus.NoLongerReplacing.ToString();
                }
                else if (PlanningStatusId == (EnumsHelper.GetKeyValue<CrewPlanningStatus>(CrewPlanningStatus.Active)))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription<CrewPlanningStatus>(CrewPlanningStatus.Active);
                    PlanningStatusDescription=CrewPlanningStatus.Active.ToString();
                }
                else if (PlanningStatusId == (EnumsHelper.GetKeyValue<CrewPlanningStatus>(CrewPlanningStatus.OverlapApproved)))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription<CrewPlanningStatus>(CrewPlanningStatus.OverlapApproved);
                    PlanningStatusDescription = CrewPlanningStatus.OverlapApproved.ToString();
                }
                else if (PlanningStatusId == (EnumsHelper.GetKeyValue<CrewPlanningStatus>(CrewPlanningStatus.Standby)))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription<CrewPlanningStatus>(CrewPlanningStatus.Standby);
                    PlanningStatusDescription = CrewPlanningStatus.Standby.ToString();
                }
                else if (PlanningStatusId == (EnumsHelper.GetKeyValue<CrewPlanningStatus>(CrewPlanningStatus.Onhold)))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription<CrewPlanningStatus>(CrewPlanningStatus.Onhold);
                    PlanningStatusDescription = CrewPlanningStatus.Onhold.ToString();
                }
                else if (PlanningStatusId == (EnumsHelper.GetKeyValue<CrewPlanningStatus>(CrewPlanningStatus.Reserved)))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription<CrewPlanningStatus>(CrewPlanningStatus.Reserved);
                    PlanningStatusDescription = CrewPlanningStatus.Reserved.ToString();
                }
                else if (PlanningStatusId == (EnumsHelper.GetKeyValue<CrewPlanningStatus>(CrewPlanningStatus.Booked)))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription<CrewPlanningStatus>(CrewPlanningStatus.Booked);
                    PlanningStatusDescription = CrewPlanningStatus.Booked.ToString();
                }
                else if (PlanningStatusId == (EnumsHelper.GetKeyValue<CrewPlanningStatus>(CrewPlanningStatus.Released)))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription<CrewPlanningStatus>(CrewPlanningStatus.Released);
                    PlanningStatusDescription = CrewPlanningStatus.Released.ToString();
                }
                else if (PlanningStatusId.Equals(EnumsHelper.GetKeyValue<CrewStatus>(CrewStatus.Optimised)))
                {
                    // CrewStatus.Optimised uses the opposite mapping: its key becomes the short
                    // code and its GetDescription text the description. It is checked after
                    // CrewPlanningStatus.Optimised, so if both keys are equal the earlier branch
                    // takes the row.
                    PlanningStatusShortCode = EnumsHelper.GetKeyValue<CrewStatus>(CrewStatus.Optimised);
                    PlanningStatusDescription = EnumsHelper.GetDescription<CrewStatus>(CrewStatus.Optimised);
                }
                else if (PlanningStatusId == EnumsHelper.GetKeyValue<CrewPlanningStatus>(CrewPlanningStatus.Drafted))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription<CrewPlanningStatus>(CrewPlanningStatus.Drafted);
                    PlanningStatusDescription = CrewPlanningStatus.Drafted.ToString();
                }
                else if (PlanningStatusId.Equals(EnumsHelper.GetKeyValue<OptimiserPublishDiscardStatus>(OptimiserPublishDiscardStatus.Optimised)))
                {
                    // The last branch uses fixed texts rather than enum lookups.
                    PlanningStatusShortCode = "O";
                    PlanningStatusDescription = "Optimised";
                }
            }
        }

        /// <summary>
        /// A null, empty or whitespace-only PersonalCompanyNumber gives KPI.Red; any other value
        /// gives KPI.Green.
        /// </summary>
        public void SetPcnForegroundColor()
        {
            if (string.IsNullOrWhiteSpace(PersonalCompanyNumber))
            {
                PcnForegroundColor = KPI.Red;               
            }
            else
            {
                PcnForegroundColor = KPI.Green;
            }
        }
    }
}
