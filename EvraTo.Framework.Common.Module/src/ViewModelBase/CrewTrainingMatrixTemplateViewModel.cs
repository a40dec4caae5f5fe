/*
 * Exposes a wrapped training-matrix template entity as bindable properties that read from and
 * write straight to the entity held by BaseEntityWrapper. Every setter follows the same order:
 * compare with object.Equals, write the entity, call AddConditionalIsDirty, run a change hook
 * where there is one, then raise PropertyChanged. Only IsAutoAssigned, IsPermanentExclude and
 * ToDate call a hook; the other five properties just store and notify. Because the hook runs
 * before PropertyChanged, anything it changes is already in place when listeners react to the
 * notification.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using EvraTo.Contracts.Custom.Crew;

    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    public partial class CrewTrainingMatrixTemplateViewModel : BaseEntityWrapper<CrewTrainingMatrixTemplate>
    {
        /// <summary>
        /// Wraps a training-matrix template. Setters mark dirty only on a real change and always
        /// raise notification. With no entity, getters return null, false or default and setters do
        /// nothing.
        /// </summary>
        public string TemplateId
        {
            get
            {
                return this.Entity != null ? Entity.TemplateId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // object.Equals compares strings by value and case-sensitively, so "Core"
                    // replaced by "core" counts as a change and marks the record dirty, while two
                    // nulls count as equal.
                    if (!object.Equals(Entity.TemplateId, value))
                    {
                        Entity.TemplateId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TemplateId);
                }
            }
        }

        public string TemplateName
        {
            get
            {
                return this.Entity != null ? Entity.TemplateName : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(Entity.TemplateName, value))
                    {
                        Entity.TemplateName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TemplateName);
                }
            }
        }

        public bool IsCore
        {
            get
            {
                return this.Entity != null ? Entity.IsCore : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Both bools are boxed for object.Equals, which still compares their values,
                    // so writing the same flag again leaves the dirty state alone.
                    if (!object.Equals(Entity.IsCore, value))
                    {
                        Entity.IsCore = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCore);
                }
            }
        }

        public bool IsAutoAssigned
        {
            get
            {
                return this.Entity != null ? Entity.IsAutoAssigned : false;
            }
            // Unlike the plain flags, this setter runs the OnIsAutoAssignedChanged hook, but only
            // when the value really changes.
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(Entity.IsAutoAssigned, value))
                    {
                        Entity.IsAutoAssigned = value;
                        AddConditionalIsDirty();
                        // Called after the entity is updated and marked dirty, so the handler sees
                        // the new value.
                        OnIsAutoAssignedChanged();
                    }
                    RaisePropertyChanged(() => IsAutoAssigned);
                }
            }
        }

        public bool IsPermanentExclude
        {
            get
            {
                return this.Entity != null ? Entity.IsPermanentExclude : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(Entity.IsPermanentExclude, value))
                    {
                        Entity.IsPermanentExclude = value;
                        AddConditionalIsDirty();
                        // Like IsAutoAssigned, the handler runs only on a real change, never when
                        // the same value is set again.
                        OnIsPermanentExcludeChanged();
                    }
                    RaisePropertyChanged(() => IsPermanentExclude);
                }
            }
        }

        public DateTime? ToDate
        {
            get
            {
                return this.Entity != null ? Entity.ToDate : default(DateTime?);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(Entity.ToDate, value))
                    {
                        // The comparison uses the full DateTime value, including the time. For
                        // example, replacing midnight on a date with 10:00 on the same date counts
                        // as a change and runs the hook, even though the calendar day is the same.
                        Entity.ToDate = value;
                        AddConditionalIsDirty();
                        // Runs only when the date actually changes; setting null from a value
                        // counts as a change.
                        OnToDateChanged();
                    }
                    RaisePropertyChanged(() => ToDate);
                }
            }
        }

        public string Remarks
        {
            get
            {
                return this.Entity != null ? Entity.Remarks : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Null and an empty string are different values here, so clearing a null
                    // Remarks to "" marks the record dirty.
                    if (!object.Equals(Entity.Remarks, value))
                    {
                        Entity.Remarks = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Remarks);
                }
            }
        }

        public bool IsTemplateActive
        {
            get
            {
                return this.Entity != null ? Entity.IsTemplateActive : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    // This flag has no change hook, unlike IsAutoAssigned and IsPermanentExclude,
                    // so switching it only marks the record dirty and raises notification.
                    if (!object.Equals(Entity.IsTemplateActive, value))
                    {
                        Entity.IsTemplateActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsTemplateActive);
                }
            }
        }
        /// <summary>
        /// These hooks take no arguments and return nothing, so a handler has to read the new value
        /// from the property itself. It cannot veto the write, because the entity has already been
        /// updated by the time the hook runs.
        /// </summary>
        partial void OnIsAutoAssignedChanged();
        partial void OnIsPermanentExcludeChanged();
        partial void OnToDateChanged();
    }
}
