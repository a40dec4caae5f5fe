/*
 * Exposes one IncidentAction entity to a UI as bindable properties, with validation and saving.
 * Each property reads through to the wrapped Entity. Each setter does nothing while Entity is
 * null, writes and marks the wrapper dirty only when the value differs, and then raises a change
 * notification. DateAction is different: it lives in its own field and its setter neither writes
 * to the entity nor marks it dirty. OnInitialised seeds DateAction and then registers the
 * validation rules, including the rule on DateAction. ExecuteSave hands the entity to the data
 * service.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class IncidentActionViewModel : BaseEntityWrapper<IncidentAction>
    {
        /// <summary>
        /// Backing field for DateAction; it is kept apart from the entity's ActionDate and is only
        /// copied from it in OnInitialised.
        /// </summary>
        private DateTime? _dateAction;
        /// <summary>
        /// Every pass-through property below follows the same pattern, so a change to the dirty or
        /// notify behaviour has to be made in each setter.
        /// </summary>
        public string ImrId
        {
            get => Entity?.ImrId;
            set
            {
                // With no entity, the setter returns before notifying, so a binding written while
                // Entity is null receives no PropertyChanged.
                if (Entity == null) return;
                // Object.Equals compares by value here, so writing the same string or boxed
                // bool/DateTime leaves the dirty state untouched.
                if (!Equals(Entity.ImrId, value))
                {
                    Entity.ImrId = value;
                    AddConditionalIsDirty();
                }
                // The notification is raised even when the value did not change, because it sits
                // outside the inequality check.
                RaisePropertyChanged(() => ImrId);
            }
        }
        public string VesselId
        {
            get => Entity?.VesselId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.VesselId, value))
                {
                    Entity.VesselId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => VesselId);
            }
        }
        public bool ClosureLocked
        {
            // Reads false when there is no entity, so the UI never sees a null for this
            // non-nullable flag.
            get => Entity != null && Entity.ClosureLocked;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ClosureLocked, value))
                {
                    Entity.ClosureLocked = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ClosureLocked);
            }
        }
        public string StatusId
        {
            get => Entity?.StatusId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.StatusId, value))
                {
                    Entity.StatusId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => StatusId);
            }
        }
        public string ActionType
        {
            get => Entity?.ActionType;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ActionType, value))
                {
                    Entity.ActionType = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ActionType);
            }
        }
        public DateTime ActionDate
        {
            // With no entity this yields default(DateTime), which is DateTime.MinValue, not null.
            get => Entity?.ActionDate ?? default(DateTime);
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ActionDate, value))
                {
                    Entity.ActionDate = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ActionDate);
            }
        }
        public string ActionPerfBy
        {
            get => Entity?.ActionPerfBy;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ActionPerfBy, value))
                {
                    Entity.ActionPerfBy = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ActionPerfBy);
            }
        }
        public string ActionPerfByName
        {
            get => Entity?.ActionPerfByName;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ActionPerfByName, value))
                {
                    Entity.ActionPerfByName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ActionPerfByName);
            }
        }
        public string ActionTaken
        {
            get => Entity?.ActionTaken;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ActionTaken, value))
                {
                    Entity.ActionTaken = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ActionTaken);
            }
        }
        public string ActionTakenSpecify
        {
            get => Entity?.ActionTakenSpecify;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ActionTakenSpecify, value))
                {
                    Entity.ActionTakenSpecify = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ActionTakenSpecify);
            }
        }
        public string ActionToBeTaken
        {
            get => Entity?.ActionToBeTaken;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ActionToBeTaken, value))
                {
                    Entity.ActionToBeTaken = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ActionToBeTaken);
            }
        }
        public string AssignedTo
        {
            get => Entity?.AssignedTo;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.AssignedTo, value))
                {
                    Entity.AssignedTo = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => AssignedTo);
            }
        }
        public string AssignToName
        {
            get => Entity?.AssignToName;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.AssignToName, value))
                {
                    Entity.AssignToName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => AssignToName);
            }
        }
        /// <summary>
        /// Nullable, so null, true and false are three distinct stored states, and a change between
        /// any two of them marks the wrapper dirty.
        /// </summary>
        public bool? Closure
        {
            get => Entity?.Closure;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.Closure, value))
                {
                    Entity.Closure = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Closure);
            }
        }
        /// <summary>
        /// ActionCode, ActionStatusColor and ActionDesc are all derived from whether this has a
        /// value, so setting or clearing it flips all three.
        /// </summary>
        public DateTime? ClosureDate
        {
            get => Entity?.ClosureDate;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ClosureDate, value))
                {
                    Entity.ClosureDate = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ClosureDate);
            }
        }
        public string CorrActionDesc
        {
            get => Entity?.CorrActionDesc;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.CorrActionDesc, value))
                {
                    Entity.CorrActionDesc = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CorrActionDesc);
            }
        }
        public DateTime? CreatedDate
        {
            get => Entity?.CreatedDate;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.CreatedDate, value))
                {
                    Entity.CreatedDate = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CreatedDate);
            }
        }
        public DateTime? Deadline
        {
            get => Entity?.Deadline;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.Deadline, value))
                {
                    Entity.Deadline = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Deadline);
            }
        }
        public bool? Deleted
        {
            get => Entity?.Deleted;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.Deleted, value))
                {
                    Entity.Deleted = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Deleted);
            }
        }
        public string Description
        {
            get => Entity?.Description;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.Description, value))
                {
                    Entity.Description = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Description);
            }
        }
        public string IadId
        {
            get => Entity?.IadId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IadId, value))
                {
                    Entity.IadId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IadId);
            }
        }
        /// <summary>
        /// OnInitialised tests this value to decide where the initial DateAction comes from.
        /// </summary>
        public string IaeId
        {
            get => Entity?.IaeId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IaeId, value))
                {
                    Entity.IaeId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IaeId);
            }
        }
        public string Number
        {
            get => Entity?.Number;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.Number, value))
                {
                    Entity.Number = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Number);
            }
        }
        public bool? Preventative
        {
            get => Entity?.Preventative;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.Preventative, value))
                {
                    Entity.Preventative = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Preventative);
            }
        }
        public string RecommendationId
        {
            get => Entity?.RecommendationId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.RecommendationId, value))
                {
                    Entity.RecommendationId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => RecommendationId);
            }
        }
        public string Specify
        {
            get => Entity?.Specify;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.Specify, value))
                {
                    Entity.Specify = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Specify);
            }
        }
        public string Status
        {
            get => Entity?.Status;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.Status, value))
                {
                    Entity.Status = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Status);
            }
        }
        /// <summary>
        /// Seeds DateAction first and registers validation second, so the DateAction rule starts
        /// from a populated value rather than null.
        /// </summary>
        private void OnInitialised()
        {
            // A null, empty or whitespace IaeId gives the current local time; otherwise the
            // entity's ActionDate is copied. For example, IaeId "" gives DateTime.Now, and IaeId
            // "X" with ActionDate 2001-01-01 gives that date. The second branch reads Entity
            // without a null check.
            this.DateAction = string.IsNullOrWhiteSpace(IaeId) ? DateTime.Now : Entity.ActionDate;
            CreateValidation();
        }

        /// <summary>
        /// "CL" when ClosureDate has any value, otherwise "OP"; the value of the date itself is not
        /// inspected.
        /// </summary>
        public string ActionCode => ClosureDate.HasValue
                                    ? "CL" : "OP";

        /// <summary>
        /// Closed actions show KPI.Green and open ones KPI.Blue, using the same ClosureDate test as
        /// ActionCode.
        /// </summary>
        public KPI ActionStatusColor => ClosureDate.HasValue
                                        ? KPI.Green : KPI.Blue;

        /// <summary>
        /// Same test again, giving the display text "Closed" or "Open".
        /// </summary>
        public string ActionDesc => ClosureDate.HasValue
                                    ? "Closed" : "Open";

        #region IPersistable
        /// <summary>
        /// Persistence hook of the base wrapper. It saves only the entity argument it is given and
        /// awaits the service, so the caller receives the service's UpdateResponse unchanged. The
        /// token is passed through so the save can be cancelled.
        /// </summary>
        protected override async Task<UpdateResponse<IncidentAction>> ExecuteSave(IncidentAction entity, CancellationToken token)
        {
            return await VMService.DataService.VesselHazoccService.SaveIncidentAction(entity, token);
        }
        #endregion
        #region Validation
        /// <summary>
        /// Registers three rules. Each returns an error message, or string.Empty to mean valid, so
        /// every rule must end with an empty-string return.
        /// </summary>
        private void CreateValidation()
        {
            AddPropertyValidation(() => ActionToBeTaken,
               () =>
               {
                   // Whitespace-only text counts as blank, so "   " fails the same way null does.
                   if (string.IsNullOrWhiteSpace(ActionToBeTaken))
                   {
                       return "Summary cannot be blank";
                   }

                   return string.Empty;
               });

            // Description uses the same blank test as ActionToBeTaken, and its message ends with a
            // period where the summary message does not.
            AddPropertyValidation(() => Description,
              () =>
              {
                  if (string.IsNullOrWhiteSpace(Description))
                  {
                      return "Description cannot be blank.";
                  }

                  return string.Empty;
              });

            // The date rule checks the wrapper's DateAction, not the entity's ActionDate, so it is
            // DateAction that has to be valid before the rule passes.
            AddPropertyValidation(() => DateAction,
               () =>
               {
                   // Null fails, and so does DateTime.MinValue, the value of default(DateTime); a
                   // date such as 0001-01-02 passes.
                   if (DateAction == null || DateAction <= DateTime.MinValue)
                   {
                       return Messages.DateBlankMessage;
                   }
                   return string.Empty;
               });

        }
        #endregion

        /// <summary>
        /// Backed only by _dateAction. Setting it raises a notification, which lets the validation
        /// above re-evaluate, but the entity and its dirty state stay unchanged.
        /// </summary>
        public DateTime? DateAction
        {
            get { return _dateAction; }
            set
            {
                _dateAction = value;
                RaisePropertyChanged(() => DateAction);
            }
        }
    }
}
