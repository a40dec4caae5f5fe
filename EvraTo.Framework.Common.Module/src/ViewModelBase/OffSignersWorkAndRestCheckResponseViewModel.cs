/*
 * Wraps one work-and-rest check row for display. Reads and writes of the transaction date, status
 * and hour counts pass straight through to the wrapped entity, and dirty tracking is added only on
 * a real change. Construction derives three display values from the status: a short code, a colour
 * and a description. They are kept in plain fields that are not written to the entity. The total
 * of the hours is worked out again on every read from the two counts.
 */
using System;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.CrewOnBoard;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class OffSignersWorkAndRestCheckResponseViewModel : BaseEntityWrapper<OffSignersWorkAndRestCheckResponse>
    {
        /// <summary>
        /// The base constructor runs first, so Entity is already set when OnInitialised reads
        /// Status through it. The status display values are chosen here only once.
        /// </summary>
        public OffSignersWorkAndRestCheckResponseViewModel(OffSignersWorkAndRestCheckResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            // OnInitialised has to come after the base call. With a null entity, Status reads null
            // and the three derived fields keep their defaults.
            OnInitialised();
        }

        #region Private Variables
        /// <summary>
        /// These three values are set only in OnInitialised, and only when the status matches one
        /// of the three handled values.
        /// </summary>
        private KPI _workAndRestStatusColour;
        /// <summary>
        /// Comes from EnumsHelper.GetKeyValue for the matched status.
        /// </summary>
        private string _workAndRestStatusShortCode;
        private string _workAndRestStatusDescription;
        #endregion
        #region Properties
        public DateTime? TransactionDate
        {
            get
            {
                if (Entity != null)
                    return Entity.TransactionDate;
                return default(DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals on the two boxed nullables treats null and null as equal, and
                    // two equal dates as equal. So only a real change marks the wrapper dirty.
                    if (!object.Equals(Entity.TransactionDate, value))
                    {
                        Entity.TransactionDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TransactionDate);
                }

            }
        }
        /// <summary>
        /// Setting Status updates the entity and raises Status alone. The colour, short code and
        /// description keep the values chosen at construction.
        /// </summary>
        public WorkAndRestStatus? Status
        {
            get
            {
                if (Entity != null)
                    return Entity.Status;
                return default(WorkAndRestStatus?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Status);
                }

            }
        }

        /// <summary>
        /// Being nullable, the count can keep fractional hours or be absent. TotalHours reads an
        /// absent count as zero.
        /// </summary>
        public decimal? NormalHourCount
        {
            get
            {
                if (Entity != null)
                    return Entity.NormalHourCount;
                return default(decimal?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NormalHourCount, value))
                    {
                        Entity.NormalHourCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NormalHourCount);
                }

            }
        }
        public decimal? OvertimeHourCount
        {
            get
            {
                if (Entity != null)
                    return Entity.OvertimeHourCount;
                return default(decimal?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OvertimeHourCount, value))
                    {
                        Entity.OvertimeHourCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OvertimeHourCount);
                }

            }
        }
        #endregion
        /// <summary>
        /// Maps the status to a short code, a colour and a description. For a null or unhandled
        /// status nothing is assigned and the fields keep their defaults.
        /// </summary>
        private void OnInitialised()
        {
            // The branches are tested in order, and each one sets all three display values
            // together. The short code, colour and description shown therefore always come from
            // the same status.
            if (Status == WorkAndRestStatus.InCompliance)
            {
                // GetKeyValue and GetDescription are given the same enum value, so the code and
                // the text shown describe one status.
                WorkAndRestStatusShortCode = EnumsHelper.GetKeyValue(WorkAndRestStatus.InCompliance);
                // In compliance shows green.
                WorkAndRestStatusColour = KPI.Green;
                WorkAndRestStatusDescription = EnumsHelper.GetDescription(WorkAndRestStatus.InCompliance);
            }
            else if (Status == WorkAndRestStatus.OnBoarderidentedByPortStateControl)
            {
                WorkAndRestStatusShortCode = EnumsHelper.GetKeyValue(WorkAndRestStatus.OnBoarderidentedByPortStateControl);
                // This status shows amber.
                WorkAndRestStatusColour = KPI.Amber;
                WorkAndRestStatusDescription = EnumsHelper.GetDescription(WorkAndRestStatus.OnBoarderidentedByPortStateControl);
            }
            else if (Status == WorkAndRestStatus.ActionRequired)
            {
                WorkAndRestStatusShortCode = EnumsHelper.GetKeyValue(WorkAndRestStatus.ActionRequired);
                // Action required shows no indicator colour.
                WorkAndRestStatusColour = KPI.IndicateNone;
                WorkAndRestStatusDescription = EnumsHelper.GetDescription(WorkAndRestStatus.ActionRequired);
            }
        }
        /// <summary>
        /// Derived and read-only. It raises no change notification of its own, so a bound view is
        /// not refreshed when the hour counts are edited.
        /// </summary>
        public decimal? TotalHours
        {
            get
            {
                // Missing counts are treated as zero, for example normal 8 and overtime null gives
                // 8. The sum is never null, even when both counts are missing.
                return NormalHourCount.GetValueOrDefault() + OvertimeHourCount.GetValueOrDefault();
            }
        }

        public KPI WorkAndRestStatusColour
        {
            get { return _workAndRestStatusColour; }
            set
            {
                // Unlike the entity-backed properties, this setter stores the value and raises a
                // change even when nothing changed. It does not mark the wrapper dirty.
                _workAndRestStatusColour = value;
                RaisePropertyChanged(() => WorkAndRestStatusColour);
            }
        }

        public string WorkAndRestStatusShortCode
        {
            get { return _workAndRestStatusShortCode; }
            set
            {
                _workAndRestStatusShortCode = value;
                RaisePropertyChanged(() => WorkAndRestStatusShortCode);
            }
        }

        public string WorkAndRestStatusDescription
        {
            get { return _workAndRestStatusDescription; }
            set
            {
                _workAndRestStatusDescription = value;
                RaisePropertyChanged(() => WorkAndRestStatusDescription);
            }
        }
    }
}
