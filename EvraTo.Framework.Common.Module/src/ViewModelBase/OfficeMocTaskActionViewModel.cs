/*
 * Wraps an OfficeMocTaskAction entity for editing. Each property reads from and writes to the
 * entity, calls AddConditionalIsDirty only when the new value differs, and raises the change
 * notification on every set while an entity is present. With no entity, getters return null, an
 * empty date or false, and setters do nothing. CreateValidations registers rules for the
 * description, the reporting user's id and the action date, each keyed to the property it checks.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.OfficeManagementOfChange;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class OfficeMocTaskActionViewModel : BaseEntityWrapper<OfficeMocTaskAction>
    {
        /// <summary>
        /// String setters compare through the static Equals, so null against a value, or two nulls,
        /// compare without throwing. An empty string and null count as different, so replacing null
        /// with an empty string marks the entity dirty.
        /// </summary>
        public string MtaId
        {
            get
            {
                return Entity == null ? null : Entity.MtaId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MtaId, value))
                    {
                        Entity.MtaId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => MtaId);
                }
            }
        }
        public string VesselId
        {
            get
            {
                return Entity == null ? null : Entity.VesselId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => VesselId);
                }
            }
        }
        public string MtdId
        {
            get
            {
                return Entity == null ? null : Entity.MtdId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MtdId, value))
                    {
                        Entity.MtdId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => MtdId);
                }
            }
        }
        public string ActionDescription
        {
            get
            {
                return Entity == null ? null : Entity.ActionDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActionDescription, value))
                    {
                        Entity.ActionDescription = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => ActionDescription);
                }
            }
        }
        /// <summary>
        /// Nullable Equals treats two nulls as equal and a null against a date as different, so
        /// only a real change of date, or clearing a set date, marks the entity dirty.
        /// </summary>
        public DateTime? ActionDate
        {
            get
            {
                return Entity == null ? new DateTime?() : Entity.ActionDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.ActionDate.Equals(value))
                    {
                        Entity.ActionDate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => ActionDate);
                }
            }
        }
        /// <summary>
        /// This id, not the ReportedBy text, is what the validation checks. The two are set
        /// independently, and nothing here keeps them in step.
        /// </summary>
        public string ReportedByUserId
        {
            get
            {
                return Entity == null ? null : Entity.ReportedByUserId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReportedByUserId, value))
                    {
                        Entity.ReportedByUserId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => ReportedByUserId);
                }
            }
        }
        public string ReportedBy
        {
            get
            {
                return Entity == null ? null : Entity.ReportedBy;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReportedBy, value))
                    {
                        Entity.ReportedBy = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => ReportedBy);
                }
            }
        }
        /// <summary>
        /// The four flags below are independent: no setter here changes another flag, and each
        /// reads as false when no entity is wrapped.
        /// </summary>
        public bool IsCleared
        {
            get
            {
                return Entity == null ? false : Entity.IsCleared;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.IsCleared.Equals(value))
                    {
                        Entity.IsCleared = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsCleared);
                }
            }
        }
        public bool ClearTask
        {
            get
            {
                return Entity == null ? false : Entity.ClearTask;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.ClearTask.Equals(value))
                    {
                        Entity.ClearTask = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => ClearTask);
                }
            }
        }
        public bool IsDeleted
        {
            get
            {
                return Entity == null ? false : Entity.IsDeleted;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.IsDeleted.Equals(value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
        public bool CompleteTask
        {
            get
            {
                return Entity == null ? false : Entity.CompleteTask;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.CompleteTask.Equals(value))
                    {
                        Entity.CompleteTask = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CompleteTask);
                }
            }
        }
        /// <summary>
        /// Each rule returns an error message, or string.Empty when the value passes, and is
        /// registered against the property given in its first expression.
        /// </summary>
        private void CreateValidations()
        {
            // Whitespace-only text counts as blank: "   " fails with the message, while "x"
            // returns string.Empty.
            AddPropertyValidation(() => ActionDescription,
                () => string.IsNullOrWhiteSpace(ActionDescription) ? "Description cannot be blank."
                : string.Empty);

            // Checks the id rather than the display name, so a filled ReportedBy with an empty
            // ReportedByUserId still fails.
            AddPropertyValidation(() => ReportedByUserId,
                () => string.IsNullOrWhiteSpace(ReportedByUserId) ? "Reported by cannot be blank."
                : string.Empty);

            // Only null fails here; any date, past or future, passes. The message comes from the
            // shared Messages class rather than a literal.
            AddPropertyValidation(() => ActionDate,
                () => ActionDate == null ? Messages.DateBlankMessage
                : string.Empty);
        }
    }
}
