/*
 * Presents a PayrollAuditLogResponse entity to bindings as an audit log row: four text fields, a
 * status id, three timestamps and one computed colour. Stored properties read through to the
 * entity and write back only when an entity is attached. They call AddConditionalIsDirty for a
 * differing value and raise property-changed in every case. PayrollWarningTypeColor has no backing
 * field and is recomputed from PalStatusId on each read. The two constructors differ only in
 * whether an isNew flag is passed to the base wrapper, and neither registers validation.
 */
using System;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{

    /// <summary>
    /// A single audit log row. The three timestamps read default(DateTime) when no entity is
    /// attached, not null.
    /// </summary>
    public class PayrollAuditLogResponseViewModel : BaseEntityWrapper<PayrollAuditLogResponse>
    {
        #region Public Properties

        public string LogDescription
        {
            // Returns null, not an empty string, while no entity is attached, so text bindings
            // show nothing.
            get { return Entity?.LogDescription; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals on strings is ordinal and case-sensitive, so changing only
                    // letter case counts as a change and marks the wrapper dirty.
                    if (!object.Equals(Entity.LogDescription, value))
                    {
                        Entity.LogDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LogDescription);
                }
            }
        }

        public string Event
        {
            get { return Entity?.Event; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Event, value))
                    {
                        Entity.Event = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Event);
                }
            }
        }

        public string UpdatedBy
        {
            // UpdatedBy and UpdatorRole are stored independently; setting one neither fills nor
            // checks the other.
            get { return Entity?.UpdatedBy; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UpdatedBy, value))
                    {
                        Entity.UpdatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedBy);
                }
            }
        }

        public string UpdatorRole
        {
            get { return Entity?.UpdatorRole; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UpdatorRole, value))
                    {
                        Entity.UpdatorRole = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatorRole);
                }
            }
        }

        /// <summary>
        /// LogDate and LogDateUTC are separate stored values; neither one is converted from the
        /// other here.
        /// </summary>
        public DateTime LogDate
        {
            // new DateTime() equals DateTime.MinValue, midnight on 1 January of year 1, so a row
            // with no entity formats as that date rather than as a blank.
            get { return Entity != null ? Entity.LogDate : new DateTime(); }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks and ignores Kind, so a value that differs
                    // only in Kind counts as unchanged and is not stored.
                    if (!object.Equals(Entity.LogDate, value))
                    {
                        Entity.LogDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LogDate);
                }
            }
        }
        public DateTime LogDateUTC
        {
            // The same MinValue fallback applies here; only that value tells a missing entity
            // apart from a real UTC stamp.
            get { return Entity != null ? Entity.LogDateUTC : new DateTime(); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LogDateUTC, value))
                    {
                        Entity.LogDateUTC = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LogDateUTC);
                }
            }
        }
        /// <summary>
        /// The only input to PayrollWarningTypeColor. Changing it does not raise change
        /// notification for the colour, so a bound colour keeps showing the old value until it is
        /// read again.
        /// </summary>
        public string PalStatusId
        {
            get { return Entity?.PalStatusId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PalStatusId, value))
                    {
                        Entity.PalStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PalStatusId);
                }
            }
        }
        
        public DateTime LogUpdatedDate
        {
            // This timestamp is non-nullable like the other two, so an absent update time can only
            // appear as some DateTime value, such as MinValue.
            get { return Entity != null ? Entity.LogUpdatedDate : new DateTime(); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LogUpdatedDate, value))
                    {
                        Entity.LogUpdatedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LogUpdatedDate);
                }
            }
        }
        /// <summary>
        /// Returns Informative only when the status id equals the key of PayrollStatus.Completed;
        /// every other status, including null, returns Healthy.
        /// </summary>
        public KPI PayrollWarningTypeColor
        {
            // This property has no setter, so it never marks the wrapper dirty, and nothing in
            // this class raises its name.
            get
            {
                // A plain string equality test, so the comparison is case-sensitive and a null key
                // never matches a non-null status id.
                if (this.PalStatusId == PayrollStatus.Completed.GetKeyValue())
                    return KPI.Informative;
                else
                    return KPI.Healthy;

            }
        }
        #endregion

        /// <summary>
        /// Passes isNew on to the base wrapper, which the other overload does not do.
        /// </summary>
        public PayrollAuditLogResponseViewModel(PayrollAuditLogResponse entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isNew)
            : base(entity, context, isNew)
        {
        }

        /// <summary>
        /// Takes the same entity and context but no isNew argument, so that flag is left to
        /// whatever the base two-argument constructor sets.
        /// </summary>
        public PayrollAuditLogResponseViewModel(PayrollAuditLogResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }
    }
}
