/*
 * Wraps a non-approved crew detail response for display in the multiple-vessel gross payroll
 * views, adding a formatted crew name and a status description, colour and short code to the
 * inherited fields. The entity constructor lets the base constructor fill the inherited fields
 * first, then derives the extra values once from CrewLastName, CrewForeName and CrewStatus;
 * nothing recomputes them if those inherited values change later.
 */
using System;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Data
{
    public class NonApprovedCrewDetailResponseWrapperViewModel_MV : NonApprovedCrewDetailResponseViewModel
    {
        /// <summary>
        /// Backing fields for the derived display values; each property setter goes through the
        /// inherited Set helper instead of assigning the field directly.
        /// </summary>
        private string _statusDescription;
        private KPI _statusColour;
        private string _statusShortCode;
        private string _crewFullName;
        private string _contractCountLabel;

        public string StatusDescription { get => _statusDescription; set => Set(() => StatusDescription, ref _statusDescription, value); }
        public KPI StatusColour { get => _statusColour; set => Set(() => StatusColour, ref _statusColour, value); }
        public string StatusShortCode { get => _statusShortCode; set => Set(() => StatusShortCode, ref _statusShortCode, value); }
        public string CrewFullName { get => _crewFullName; set => Set(() => CrewFullName, ref _crewFullName, value); }

        /// <summary>
        /// Nothing in this class assigns it, so it stays null unless a caller sets it.
        /// </summary>
        public string ContractCountLabel { get => _contractCountLabel; set => Set(() => ContractCountLabel, ref _contractCountLabel, value); }

        /// <summary>
        /// Leaves every derived value null or default, because none of the name or status mapping
        /// runs.
        /// </summary>
        public NonApprovedCrewDetailResponseWrapperViewModel_MV()
            :base()
        { }

        public NonApprovedCrewDetailResponseWrapperViewModel_MV(NonApprovedCrewDetailResponse nonApprovedCrewEntity, INavigationContext navigationContext)
            : base(nonApprovedCrewEntity, navigationContext, false)
        {
           // Example: last "Smith" and fore "Anna" give "Smith, Anna"; a blank forename gives
           // "Smith, " followed by one more space, and both blank give a lone space, never an
           // empty string.
           CrewFullName = (!string.IsNullOrWhiteSpace(CrewLastName) ? CrewLastName + ", " : "") + (!string.IsNullOrWhiteSpace(CrewForeName) ? CrewForeName : " ");
            // When CrewStatus is blank, the description, colour and short code all keep their
            // defaults.
            if (!string.IsNullOrWhiteSpace(this.CrewStatus))
            {
                // CrewStatus holds an enum key value, so it is mapped back to a PayrollStatus
                // member name and parsed; Enum.Parse throws if that name matches no member.
                this.StatusDescription = EnumsHelper.GetDescription((PayrollStatus)Enum.Parse(typeof(PayrollStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(PayrollStatus), this.CrewStatus)));
                // Each branch compares one status's key value with CrewStatus; a status outside
                // these nine leaves the colour and short code at their defaults.
                if (EnumsHelper.GetKeyValue(PayrollStatus.REJECTED_BY_MANAGER).Equals(this.CrewStatus))
                {
                    this.StatusColour = KPI.Red;
                    this.StatusShortCode = "AA";
                }
                else if (EnumsHelper.GetKeyValue(PayrollStatus.NOT_STARTED).Equals(this.CrewStatus))
                {
                    this.StatusColour = KPI.Amber;
                    this.StatusShortCode = "OP";
                }
                else if (EnumsHelper.GetKeyValue(PayrollStatus.AWAITING_MASTER_APPROVAL).Equals(this.CrewStatus))
                {
                    this.StatusColour = KPI.Green;
                    this.StatusShortCode = "PC";
                }
                else if (EnumsHelper.GetKeyValue(PayrollStatus.AWAITING_MANAGER_APPROVAL).Equals(this.CrewStatus))
                {
                    this.StatusColour = KPI.Teal;
                    this.StatusShortCode = "PP";
                }
                else if (EnumsHelper.GetKeyValue(PayrollStatus.PENDING_GROSS_PAYROLL).Equals(this.CrewStatus))
                {
                    this.StatusColour = KPI.Gold;
                    this.StatusShortCode = "PG";
                }
                else if (EnumsHelper.GetKeyValue(PayrollStatus.AWAITING_GROSS_PAYROLL_MANAGER_APPROVAL).Equals(this.CrewStatus))
                {
                    this.StatusColour = KPI.Purple;
                    this.StatusShortCode = "PS";
                }
                else if (EnumsHelper.GetKeyValue(PayrollStatus.CREW_RETURN).Equals(this.CrewStatus))
                {
                    this.StatusColour = KPI.Orange;
                    this.StatusShortCode = "SM";
                }
                else if (EnumsHelper.GetKeyValue(PayrollStatus.CREW_SIGNED_OFF).Equals(this.CrewStatus))
                {
                    this.StatusColour = KPI.Brown;
                    this.StatusShortCode = "VE";
                }
                else if (EnumsHelper.GetKeyValue(PayrollStatus.APPROVED).Equals(this.CrewStatus))
                {
                    this.StatusColour = KPI.Apricot;
                    this.StatusShortCode = "AS";
                }
            }            
        }

    }
}
