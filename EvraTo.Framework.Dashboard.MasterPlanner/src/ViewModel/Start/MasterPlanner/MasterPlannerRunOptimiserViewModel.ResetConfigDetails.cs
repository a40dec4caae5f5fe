/*
 * Restores the Run Optimiser settings to their starting values. Dates go back to today, a few
 * view-model flags are cleared, and when a request object exists its fields are refilled from
 * `_defaultValueDetails`. Each stored default is found by mapping a
 * `RunOptimiserDefaultValueAttribute` to an attribute id through `_attributeIdByEnum`, then
 * reading the value for the currently selected vessel type code. That value is converted with
 * `ToValue<T>`. Two helpers turn comma-separated defaults into string lists for the entity's berth
 * type and rank category selections.
 */
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.MasterPlanner.ViewModel.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Enumerations.Crew;

namespace EvraTo.Framework.Dashboard.MasterPlanner.ViewModel.Start.MasterPlanner
{
    /// <summary>
    /// Represents the View Model responsible for Run Optimiser
    /// </summary>
    public partial class MasterPlannerRunOptimiserViewModel : BaseNavigationViewModel
    {
		/// <summary>
		/// Reset all other fields except Days Duration no refresh the view
		/// </summary>
		private void ResetConfigDetails()
		{
			// `DateTime.Today` carries `DateTimeKind.Local`. Re-tagging it as Unspecified keeps
			// only the calendar day at midnight, with no time-zone kind attached.
			MobilisationDate = DateTime.SpecifyKind(DateTime.Today, DateTimeKind.Unspecified);
			ReliefStartDate = DateTime.SpecifyKind(DateTime.Today, DateTimeKind.Unspecified);
			// The planning horizon is a fixed literal here, not read from the per-vessel-type
			// defaults used further down.
			PlanningHorizonInDays = 12;
			IsSolveTypeChange = false;
			// This is only a provisional value. When a request object exists, it is overwritten
			// below with the stored default.
			IncludeOptimiser = false;
			IncludeEmptyBerth = true;

            // When there is no request object, only the view-model fields above are reset and
            // every request default is left untouched.
            if (RunOptimiserRequestDetails != null)
			{
				// The vessel type code is read once and captured by the lambda below, so all
				// `getDefaultValue` calls use the same code.
				string selectedVesseltypeCode = GetSelectedVesTypeCode();

				// Does a two-step lookup: enum member to attribute id, then attribute id plus
				// vessel type code to the stored string value.
				Func<RunOptimiserDefaultValueAttribute, string> getDefaultValue = attType => _defaultValueDetails.GetValue(_attributeIdByEnum[attType], selectedVesseltypeCode);

				// This and the other bare `ToValue<int>()` / `ToValue<double>()` assignments keep
				// whatever `ToValue` returns, null included. Lines ending in `GetValueOrDefault()`
				// or `?? default` instead collapse a null to 0, 0.0 or false.
				RunOptimiserRequestDetails.DefaultDocLeadTime = getDefaultValue(RunOptimiserDefaultValueAttribute.DocTimeFlag).ToValue<int>();
                RunOptimiserRequestDetails.COEOverInDays = getDefaultValue(RunOptimiserDefaultValueAttribute.COEOverInDays).ToValue<int>();
                RunOptimiserRequestDetails.COEUnderInDays = getDefaultValue(RunOptimiserDefaultValueAttribute.COEUnderInDays).ToValue<int>();
                RunOptimiserRequestDetails.IsIncludePoolAdherance = getDefaultValue(RunOptimiserDefaultValueAttribute.IncludePoolAdherance).ToValue<bool>() ?? default;
                RunOptimiserRequestDetails.IncludeOptimiser = getDefaultValue(RunOptimiserDefaultValueAttribute.IsIncludeOptimiser).ToValue<bool>() ?? default;
                // Mirrors the request flag onto the view-model property so the screen matches the
                // default just loaded, replacing the false set earlier.
                IncludeOptimiser = RunOptimiserRequestDetails.IncludeOptimiser;
                RunOptimiserRequestDetails.IsIncludeIncompatibility = getDefaultValue(RunOptimiserDefaultValueAttribute.IncludeIncompatibility).ToValue<bool>() ?? default;
                RunOptimiserRequestDetails.WaitingPenaltyValue = getDefaultValue(RunOptimiserDefaultValueAttribute.WaitingPenaltyCriteria).ToValue<double>();

                // The include flags for this group are forced on, while their counts still come
                // from the stored defaults.
                RunOptimiserRequestDetails.IsIncludeOpenAndOpenEsc = true;
                RunOptimiserRequestDetails.IncludeOpenAndOpenEscCount = getDefaultValue(RunOptimiserDefaultValueAttribute.IncludeOpenAndOpenEscCount).ToValue<int>();
                RunOptimiserRequestDetails.IsIncludeSfC = true;

                RunOptimiserRequestDetails.IncludeSfCCount = getDefaultValue(RunOptimiserDefaultValueAttribute.IncludeSfCCount).ToValue<int>();

                RunOptimiserRequestDetails.IsIncludeApplicant = true;
                RunOptimiserRequestDetails.IncludeApplicantCount = getDefaultValue(RunOptimiserDefaultValueAttribute.IncludeApplicantCount).ToValue<int>();

                // Fixed to false rather than read from defaults, unlike most other options in this
                // block.
                RunOptimiserRequestDetails.IncludeSuperRestrictedSf = false;

                RunOptimiserRequestDetails.IsIncludeRecruitedBerth = true;
                // Reads the default directly instead of through `getDefaultValue`, calling
                // `GetSelectedVesTypeCode()` again for the vessel type code. A missing value
                // becomes 0.
                RunOptimiserRequestDetails.AgeRestrictionLimit = _defaultValueDetails.GetValue(_attributeIdByEnum[RunOptimiserDefaultValueAttribute.AgeRestrictionLimit], GetSelectedVesTypeCode()).ToValue<int>().GetValueOrDefault();
                RunOptimiserRequestDetails.IncludeAgeRestriction = true;
                RunOptimiserRequestDetails.IncludeTPACrew = _defaultValueDetails.GetValue(_attributeIdByEnum[RunOptimiserDefaultValueAttribute.IncludeTPACrew], GetSelectedVesTypeCode()).ToValue<bool>() ?? default;
                RunOptimiserRequestDetails.WagesCostValue = getDefaultValue(RunOptimiserDefaultValueAttribute.WagesCostValue).ToValue<double>().GetValueOrDefault();
                RunOptimiserRequestDetails.TravelCostValue = getDefaultValue(RunOptimiserDefaultValueAttribute.TravelCostValue).ToValue<double>().GetValueOrDefault();
                // The cost factors from here on keep their nullable form, unlike the wage and
                // travel cost values just above, which fall back to 0.0.
                RunOptimiserRequestDetails.RecruitmentCostFactor = getDefaultValue(RunOptimiserDefaultValueAttribute.RecruitmentCostFactor).ToValue<double>();
                RunOptimiserRequestDetails.EscalationCostFactor = getDefaultValue(RunOptimiserDefaultValueAttribute.EscalationCostFactor).ToValue<double>();
                RunOptimiserRequestDetails.IsMatchBudgetedNationality = getDefaultValue(RunOptimiserDefaultValueAttribute.IsMatchBudgetedNationality).ToValue<bool>() ?? default;
                RunOptimiserRequestDetails.MatchBudgetedNationalityFactor = getDefaultValue(RunOptimiserDefaultValueAttribute.MatchBudgetedNationalityFactor).ToValue<double>();
                RunOptimiserRequestDetails.IsConsiderForOneUpRank = getDefaultValue(RunOptimiserDefaultValueAttribute.IsConsiderForOneUpRank).ToValue<bool>() ?? default;
                RunOptimiserRequestDetails.ConsiderForOneUpRankFactor = getDefaultValue(RunOptimiserDefaultValueAttribute.ConsiderForOneUpRankFactor).ToValue<double>();
                RunOptimiserRequestDetails.IsConsiderForOneDownRank = getDefaultValue(RunOptimiserDefaultValueAttribute.IsConsiderForOneDownRank).ToValue<bool>() ?? default;
                RunOptimiserRequestDetails.ConsiderForOneDownRankFactor = getDefaultValue(RunOptimiserDefaultValueAttribute.ConsiderForOneDownRankFactor).ToValue<double>();
                RunOptimiserRequestDetails.IsPairedSeafarer = getDefaultValue(RunOptimiserDefaultValueAttribute.IsPairedSeafarer).ToValue<bool>() ?? default;
                RunOptimiserRequestDetails.PairedSeafarerFactor = getDefaultValue(RunOptimiserDefaultValueAttribute.PairedSeafarerFactor).ToValue<double>();
                RunOptimiserRequestDetails.CrewChangePenaltyFactor = getDefaultValue(RunOptimiserDefaultValueAttribute.CrewChangePenaltyFactor).ToValue<double>();
                RunOptimiserRequestDetails.COEOverPenaltyFactor = getDefaultValue(RunOptimiserDefaultValueAttribute.COEOverPenaltyFactor).ToValue<double>();
                RunOptimiserRequestDetails.COEUnderPenaltyFactor = getDefaultValue(RunOptimiserDefaultValueAttribute.COEUnderPenaltyFactor).ToValue<double>();
                RunOptimiserRequestDetails.PreferenceFactorBonusFactor = getDefaultValue(RunOptimiserDefaultValueAttribute.PreferenceFactorBonusFactor).ToValue<double>();
                RunOptimiserRequestDetails.VesselExperienceFactor = getDefaultValue(RunOptimiserDefaultValueAttribute.VesselExperienceFactor).ToValue<double>();
                // The experience settings come in pairs: a double weighting factor and an int
                // minimum value, each read from its own attribute.
                RunOptimiserRequestDetails.VesselExpMinimumValue = getDefaultValue(RunOptimiserDefaultValueAttribute.VesselExperienceMinimumValue).ToValue<int>();
                RunOptimiserRequestDetails.VMSExperienceFactor = getDefaultValue(RunOptimiserDefaultValueAttribute.VesselTypeExperienceFactor).ToValue<double>();
                RunOptimiserRequestDetails.VMSExperienceMinimumValue = getDefaultValue(RunOptimiserDefaultValueAttribute.VesselTypeExperienceMinimumValue).ToValue<int>();
                RunOptimiserRequestDetails.ClientExperienceFactor = getDefaultValue(RunOptimiserDefaultValueAttribute.ClientExperienceFactor).ToValue<double>();
                RunOptimiserRequestDetails.ClientExpMinimumValue = getDefaultValue(RunOptimiserDefaultValueAttribute.ClientExperienceMinimumValue).ToValue<int>();
                RunOptimiserRequestDetails.VesGenTypeExperienceFactor = getDefaultValue(RunOptimiserDefaultValueAttribute.VesGenTypeExperienceFactor).ToValue<double>();
                RunOptimiserRequestDetails.VesGenTypeExpMinimumValue = getDefaultValue(RunOptimiserDefaultValueAttribute.VesGenTypeExperienceMinimumValue).ToValue<int>();
                RunOptimiserRequestDetails.RankExperienceFactor = getDefaultValue(RunOptimiserDefaultValueAttribute.RankExperienceFactor).ToValue<double>();
                RunOptimiserRequestDetails.RankExpMinimumValue = getDefaultValue(RunOptimiserDefaultValueAttribute.RankExperienceMinimumValue).ToValue<int>();
                RunOptimiserRequestDetails.EngineCategoryExperienceFactor = getDefaultValue(RunOptimiserDefaultValueAttribute.EngineCategoryExperienceFactor).ToValue<double>();
                RunOptimiserRequestDetails.EngineCategoryExpMinimumValue = getDefaultValue(RunOptimiserDefaultValueAttribute.EngineCategoryExperienceMinimumValue).ToValue<int>();
                // Replaces the entity's berth type selection with the list parsed from the
                // comma-separated default. It is empty when no default is stored.
                RunOptimiserRequestDetails.Entity.BerthTypeId = GetDefaultBerthList();

                // Rank categories are parsed the same way as the berth types.
                RunOptimiserRequestDetails.Entity.RankCategoryForMinExperienceValues = GetSelectedRankCategoryList();
                RunOptimiserRequestDetails.Entity.MinExperienceOverrideType = getDefaultValue(RunOptimiserDefaultValueAttribute.MinExperienceOverrideType).ToValue<int>().GetValueOrDefault();
                RunOptimiserRequestDetails.Entity.ReliefRuleOverrideType = _defaultValueDetails.GetValue(_attributeIdByEnum[RunOptimiserDefaultValueAttribute.ReliefRuleOverrideType], GetSelectedVesTypeCode()).ToValue<int>().GetValueOrDefault();
                // Template and matrix ids are stored as the raw default strings, with no numeric
                // conversion.
                RunOptimiserRequestDetails.Entity.ReliefRuleSelectedTemplateId = _defaultValueDetails.GetValue(_attributeIdByEnum[RunOptimiserDefaultValueAttribute.ReliefRuleSelectedTemplateId], GetSelectedVesTypeCode());
                RunOptimiserRequestDetails.Entity.CombinedExperiencedOverrideType = _defaultValueDetails.GetValue(_attributeIdByEnum[RunOptimiserDefaultValueAttribute.CombinedExperiencedOverrideType], GetSelectedVesTypeCode()).ToValue<int>().GetValueOrDefault();
                RunOptimiserRequestDetails.Entity.CombinedExperiencedSelectedTemplateId = _defaultValueDetails.GetValue(_attributeIdByEnum[RunOptimiserDefaultValueAttribute.CombinedExperiencedSelectedTemplateId], GetSelectedVesTypeCode());
                RunOptimiserRequestDetails.Entity.CombinedExperienceSelectedMatrixTypeId = _defaultValueDetails.GetValue(_attributeIdByEnum[RunOptimiserDefaultValueAttribute.CombinedExperienceSelectedMatrixTypeId], GetSelectedVesTypeCode());
                // A missing override type falls back to 0 through `GetValueOrDefault()`.
                RunOptimiserRequestDetails.Entity.DocTimeOverrideType = _defaultValueDetails.GetValue(_attributeIdByEnum[RunOptimiserDefaultValueAttribute.DocTimeOverrideType], GetSelectedVesTypeCode()).ToValue<int>().GetValueOrDefault();
            }
        }

        /// <summary>
        /// Returns the default berth type ids as strings. A null or blank default gives an empty
        /// list.
        /// </summary>
        private List<string> GetDefaultBerthList()
        {
            var selectedPoolId = _defaultValueDetails.GetValue(_attributeIdByEnum[RunOptimiserDefaultValueAttribute.BerthTypeId], GetSelectedVesTypeCode());
            // Because `IsNullOrWhiteSpace` is false here, the value is non-empty and contains at
            // least one non-blank character.
            if (!string.IsNullOrWhiteSpace(selectedPoolId) && !string.IsNullOrEmpty(selectedPoolId))
            {
                // Splits on commas with no trimming or filtering. For example, "3,7" gives
                // ["3","7"], "3, 7" gives ["3"," 7"], and "3,,7" keeps an empty middle entry.
                return selectedPoolId.Split(',').ToList();
            }
            // A new list is returned on each call, so the entity never shares an instance with
            // another caller.
            return new List<string>();
        }

        /// <summary>
        /// Builds the rank category id list from its default in the same way as
        /// `GetDefaultBerthList`, using the `RankCategoryList` attribute.
        /// </summary>
        private List<string> GetSelectedRankCategoryList()
        {
            var selectedRankId = _defaultValueDetails.GetValue(_attributeIdByEnum[RunOptimiserDefaultValueAttribute.RankCategoryList], GetSelectedVesTypeCode());
            if (!string.IsNullOrWhiteSpace(selectedRankId) && !string.IsNullOrEmpty(selectedRankId))
            {
                // Entries are returned exactly as split, so surrounding spaces and empty items
                // survive.
                return selectedRankId.Split(',').ToList();
            }
            // A null, empty or whitespace-only default yields an empty list rather than null.
            return new List<string>();

        }
    }
}
