/*
 * Wraps a VesselPayrollClientDetails entity so a view can bind to its client, pay period, payroll
 * status, pay scale type and pay scale counts, and derives display values from them. Entity-backed
 * properties read from and write through to the wrapped Entity, returning null or 0 when there is
 * none. Two private methods compute the derived values: one maps StatusId to a description, a KPI
 * colour and a two-letter code, and the other picks a pay scale colour string from the names, the
 * type and the assigned count. The derived values live in private fields rather than in the
 * entity. They change only when those methods run or their setters are called, not when StatusId
 * or the other inputs change.
 */
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselPayrollClientDetailsViewModel : BaseEntityWrapper<VesselPayrollClientDetails>
    {
        /// <summary>
        /// Each entity-backed setter follows one pattern: with no Entity it does nothing and raises
        /// no notification; with an unchanged value it skips AddConditionalIsDirty but still raises
        /// PropertyChanged; only a real change writes the entity and calls AddConditionalIsDirty.
        /// </summary>
        public string ClientDescription
        {
            get { return Entity != null ? Entity.ClientDescription : null; }
            set { if (Entity != null) { if (!Equals(Entity.ClientDescription, value)) { Entity.ClientDescription = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ClientDescription); } }
        }
        public string PayPeriodName
        {
            get { return Entity != null ? Entity.PayPeriodName : null; }
            set { if (Entity != null) { if (!Equals(Entity.PayPeriodName, value)) { Entity.PayPeriodName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => PayPeriodName); } }
        }
        /// <summary>
        /// Holds the payroll status as an id string; GetPayrollStatusColorCodes converts it to a
        /// PayrollStatus with EnumsHelper.GetEnumById.
        /// </summary>
        public string StatusId
        {
            get { return Entity != null ? Entity.StatusId : null; }
            set { if (Entity != null) { if (!Equals(Entity.StatusId, value)) { Entity.StatusId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => StatusId); } }
        }
        public string PayScaleType
        {
            get { return Entity != null ? Entity.PayScaleType : null; }
            set { if (Entity != null) { if (!Equals(Entity.PayScaleType, value)) { Entity.PayScaleType = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => PayScaleType); } }
        }
        /// <summary>
        /// The count getters fall back to 0 when there is no Entity, so a missing entity reads the
        /// same as zero pay scales.
        /// </summary>
        public int PayscalesAssignedCount
        {
            get { return Entity != null ? Entity.PayscalesAssignedCount : 0; }
            set { if (Entity != null) { if (!Equals(Entity.PayscalesAssignedCount, value)) { Entity.PayscalesAssignedCount = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => PayscalesAssignedCount); } }
        }
        public int ExpiredPayscalesCount
        {
            get { return Entity != null ? Entity.ExpiredPayscalesCount : 0; }
            set { if (Entity != null) { if (!Equals(Entity.ExpiredPayscalesCount, value)) { Entity.ExpiredPayscalesCount = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ExpiredPayscalesCount); } }
        }
        public int PayscalesWithCBAMissingCount
        {
            get { return Entity != null ? Entity.PayscalesWithCBAMissingCount : 0; }
            set { if (Entity != null) { if (!Equals(Entity.PayscalesWithCBAMissingCount, value)) { Entity.PayscalesWithCBAMissingCount = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => PayscalesWithCBAMissingCount); } }
        }
        /// <summary>
        /// Backing fields for the derived display values; because they sit outside Entity, setting
        /// them never calls AddConditionalIsDirty.
        /// </summary>
        private string _payrollStatusDescription;
        private KPI _payrollStatusColour;
        private string _payrollStatusShortCode;
        private string _payscaleStatusColour;
        /// <summary>
        /// Does nothing when StatusId is null or whitespace, so the earlier description, colour and
        /// code stay in place. Otherwise the description is always updated, but colour and short
        /// code are set only for the statuses listed below; any other status keeps whatever values
        /// were set before.
        /// </summary>
        private void GetPayrollStatusColorCodes()
        {
            if (!string.IsNullOrWhiteSpace(StatusId))
            {
                var status = EnumsHelper.GetEnumById<EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus>(StatusId);
                PayrollStatusDescription = EnumsHelper.GetDescription(status);
                switch (status)
                {
                    case EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus.Open:
                        PayrollStatusColour = KPI.ExceptionSeverity1; PayrollStatusShortCode = "OP";
                        break;
                    case EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus.Submitted:
                        PayrollStatusColour = KPI.ExceptionSeverity2; PayrollStatusShortCode = "SM";
                        break;
                    // These two statuses share one colour and the code PP.
                    case EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus.PartiallyPosted:
                    case EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus.PostedWithErrors:
                        PayrollStatusColour = KPI.Incomplete; PayrollStatusShortCode = "PP";
                        break;
                    case EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus.PendingSeafarersActionRequired:
                        PayrollStatusColour = KPI.Seafarer; PayrollStatusShortCode = "PS";
                        break;
                    case EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus.Cancelled:
                        PayrollStatusColour = KPI.ExceptionSeverity3; PayrollStatusShortCode = "PC";
                        break;
                    case EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus.Posted:
                        PayrollStatusColour = KPI.AchievedComplete; PayrollStatusShortCode = "PG";
                        break;
                    case EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus.PostingAccepted:
                        PayrollStatusColour = KPI.ExceptionSeverity4; PayrollStatusShortCode = "PA";
                        break;
                }
            }
        }

        private void GetPayscaleStatusColor()
        {
            // This check comes first, so a blank pay period or client name decides the colour
            // regardless of pay scale type or counts.
            if (string.IsNullOrWhiteSpace(PayPeriodName) || string.IsNullOrWhiteSpace(ClientDescription))
            {
                PayscaleStatusColour = "#F0777777";
            }
            else if (PayScaleType == EnumsHelper.GetDescription(CrewWageScaleRequiredType.G) && (PayscalesAssignedCount > 0) && !string.IsNullOrWhiteSpace(PayPeriodName))
            {
                // Reached only when both names are present, PayScaleType equals the description of
                // CrewWageScaleRequiredType.G and at least one pay scale is assigned. For example,
                // type G with PayscalesAssignedCount 2 gives this value, while the same type with
                // 0 falls to the else branch.
                PayscaleStatusColour = "#FF52A829";
            }
            else
            {
                // Covers every other case with both names present, such as a different pay scale
                // type or no assigned pay scales; ExpiredPayscalesCount and
                // PayscalesWithCBAMissingCount play no part in the choice.
                PayscaleStatusColour = "#FFCA2B";
            }
        }

        /// <summary>
        /// Unlike the entity-backed properties, these derived setters raise PropertyChanged on
        /// every assignment, even when the value is equal, and never call AddConditionalIsDirty.
        /// </summary>
        public string PayrollStatusDescription
        {
            get { return _payrollStatusDescription; }
            set
            {
                _payrollStatusDescription = value;
                RaisePropertyChanged(() => PayrollStatusDescription);
            }
        }

        public KPI PayrollStatusColour
        {
            get { return _payrollStatusColour; }
            set
            {
                _payrollStatusColour = value;
                RaisePropertyChanged(() => PayrollStatusColour);
            }
        }

        public string PayrollStatusShortCode
        {
            get { return _payrollStatusShortCode; }
            set
            {
                _payrollStatusShortCode = value;
                RaisePropertyChanged(() => PayrollStatusShortCode);
            }
        }

        public string PayscaleStatusColour
        {
            get { return _payscaleStatusColour; }
            set
            {
                _payscaleStatusColour = value;
                RaisePropertyChanged(() => PayscaleStatusColour);
            }
        }
    }
}
