/*
 * Wraps an OfficeAction entity for editing. Most public properties read straight from Entity and
 * write back through one setter pattern: run a Changing hook, store only a differing value, mark
 * the wrapper dirty, run a Changed hook, then raise PropertyChanged. A separate nullable
 * DateAction value sits in front of the non-nullable ActionDate. It is seeded at construction and
 * checked by validation. Three read-only properties derive open or closed values from ClosureDate
 * alone. Saving passes the entity to VesselHazoccService.SaveOfficeAction.
 */
using System;




using System.Linq.Expressions;



using EvraTo.Framework;

using EvraTo.Framework.Common;

using EvraTo.Framework.Common.Model;

using EvraTo.Framework.Common.ViewModel;


using EvraTo.Framework.Common.Model.Marine.OfficeHazOcc;





using EvraTo.DataServices.Shared.Contracts;


using EvraTo.Framework.Common.Services;

using Telerik.Windows.Controls;

using Telerik.Windows.Controls.Input;

using Telerik.Windows.Documents.Model;

using EvraTo.Framework.Common.Events;





namespace EvraTo.Framework.Common.Module.ViewModel.OfficeHazOcc

{
    public partial class OfficeActionViewModel: BaseEntityWrapper<global::EvraTo.Framework.Common.Model.Marine.OfficeHazOcc.OfficeAction>

    {

        #region Fields

            /// <summary>
            /// Backing value for DateAction, kept on the view model rather than the entity so the
            /// date can be empty, which the non-nullable ActionDate cannot represent.
            /// </summary>
            private DateTime? _dateAction;

        #endregion



        #region Method



        /// <summary>
        /// Registers one rule per property with the base class; a rule returns error text, and
        /// string.Empty means the property is valid. It is called once, from OnInitialised, after
        /// DateAction has already been seeded.
        /// </summary>
        private void CreateValidation()

        {

            // IsNullOrWhiteSpace rejects "   " as well as null and "", so text made only of spaces
            // gets the same message as no text.
            AddPropertyValidation(() => this.ActionToBeTaken, () =>

            {

                if (string.IsNullOrWhiteSpace(this.ActionToBeTaken))

                {

                    return "Summary cannot be blank";

                }



                return string.Empty;

            });



            AddPropertyValidation(() => this.DateAction, () =>

            {

                // A DateTime can never be below DateTime.MinValue, so the second test only catches
                // exactly MinValue, the default of an unset DateTime. The HasValue test must come
                // first: a lifted comparison of null with MinValue is false, so on its own it
                // would let an empty date pass.
                if (!this.DateAction.HasValue||this.DateAction <= DateTime.MinValue)

                {

                    return Messages.DateBlankMessage;

                }

                

                return string.Empty;

            });

        }





        /// <summary>
        /// Seeds DateAction before the rules exist, then registers them. Because IaeId is read only
        /// here, setting IaeId later does not reseed DateAction.
        /// </summary>
        private void OnInitialised()

        {

            // A blank or whitespace IaeId gives the current local time; otherwise the entity's
            // stored ActionDate is used. In the stored case the DateAction setter copies the same
            // value back into ActionDate, and object.Equals matches, so nothing is marked dirty
            // and only the notification is raised. If the stored ActionDate was never set,
            // DateAction becomes DateTime.MinValue, which the DateAction rule reports.
            this.DateAction = string.IsNullOrWhiteSpace(this.IaeId) ? DateTime.Now : this.Entity.ActionDate;

           

            // Runs after the seeding assignment, so that first DateAction write happens before any
            // DateAction rule is registered.
            this.CreateValidation();

        }



        #endregion



        #region Method

        /// <summary>
        /// Passes the entity and cancellation token to SaveOfficeAction and returns its
        /// UpdateResponse as is; nothing here validates or maps the entity first.
        /// </summary>
        protected async override System.Threading.Tasks.Task<global::EvraTo.DataServices.Shared.Contracts.UpdateResponse<global::EvraTo.Framework.Common.Model.Marine.OfficeHazOcc.OfficeAction>> ExecuteSave(global::EvraTo.Framework.Common.Model.Marine.OfficeHazOcc.OfficeAction entity, global::System.Threading.CancellationToken token)
        {
            return await this.VMService.DataService.VesselHazoccService.SaveOfficeAction(entity, token);
        }
        #endregion


        /// <summary>
        /// Always starts from a fresh OfficeAction; isStartMarkingDirty is forwarded to the base
        /// while the other flags are fixed at true. OnCreated runs before OnInitialised, so
        /// OnInitialised reads whatever IaeId and ActionDate the entity holds at that point.
        /// </summary>
        public OfficeActionViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new OfficeAction(), context, true,isStartMarkingDirty,true)
        {
            this.OnCreated();
            this.OnInitialised();
        }





        /// <summary>
        /// A null Entity makes the setter return without storing or notifying, so the value is
        /// dropped silently. DateTime equality compares ticks only, so a value with the same ticks
        /// but a different Kind counts as unchanged and is not stored.
        /// </summary>
        public DateTime ActionDate

        {

            // With no entity the getter yields default(DateTime), which is DateTime.MinValue, not
            // null.
            get => this.Entity?.ActionDate ?? default(DateTime);

            set

            {

                if (this.Entity == null)

                {

                    return;

                }



                // The hook receives value by ref; if it rewrites it, the rewritten value is what
                // gets compared and stored below.
                OnActionDateChanging(ref value);

                if (!object.Equals(this.Entity.ActionDate, value))
                {
                    this.Entity.ActionDate = value;
                    // Reached only when the value really differs, so assigning the current value
                    // again never marks the wrapper dirty.
                    this.AddConditionalIsDirty();
                    OnActionDateChanged();

                } 

                // Raised whether or not the value changed, so bindings re-read after every set;
                // only the null-entity return above skips it.
                RaisePropertyChanged(() => ActionDate);

            }

        }

        /// <summary>
        /// For strings object.Equals compares by value and treats null and "" as different, so
        /// writing "" over a null ActionPerfBy stores it and marks the wrapper dirty.
        /// </summary>
        public string ActionPerfBy

        {

            get => this.Entity?.ActionPerfBy;

            set

            {

                if (this.Entity == null)

                {

                    return;

                }



                OnActionPerfByChanging(ref value);

                if (!object.Equals(this.Entity.ActionPerfBy, value))
                {
                    this.Entity.ActionPerfBy = value;
                    this.AddConditionalIsDirty();
                    OnActionPerfByChanged();

                } 

                RaisePropertyChanged(() => ActionPerfBy);

            }

        }

        public string ActionPerfByName

        {

            get => this.Entity?.ActionPerfByName;

            set

            {

                if (this.Entity == null)

                {

                    return;

                }



                OnActionPerfByNameChanging(ref value);

                if (!object.Equals(this.Entity.ActionPerfByName, value))
                {
                    this.Entity.ActionPerfByName = value;
                    this.AddConditionalIsDirty();
                    OnActionPerfByNameChanged();

                } 

                RaisePropertyChanged(() => ActionPerfByName);

            }

        }

        public string ActionTaken

        {

            get => this.Entity?.ActionTaken;

            set

            {

                if (this.Entity == null)

                {

                    return;

                }



                OnActionTakenChanging(ref value);

                if (!object.Equals(this.Entity.ActionTaken, value))
                {
                    this.Entity.ActionTaken = value;
                    this.AddConditionalIsDirty();
                    OnActionTakenChanged();

                } 

                RaisePropertyChanged(() => ActionTaken);

            }

        }

        public string ActionTakenSpecify

        {

            get => this.Entity?.ActionTakenSpecify;

            set

            {

                if (this.Entity == null)

                {

                    return;

                }



                OnActionTakenSpecifyChanging(ref value);

                if (!object.Equals(this.Entity.ActionTakenSpecify, value))
                {
                    this.Entity.ActionTakenSpecify = value;
                    this.AddConditionalIsDirty();
                    OnActionTakenSpecifyChanged();

                } 

                RaisePropertyChanged(() => ActionTakenSpecify);

            }

        }

        /// <summary>
        /// The setter stores blank or whitespace text like any other; the rule from
        /// CreateValidation only reports it as an error, it does not block the write.
        /// </summary>
        public string ActionToBeTaken

        {

            get => this.Entity?.ActionToBeTaken;

            set

            {

                if (this.Entity == null)

                {

                    return;

                }



                OnActionToBeTakenChanging(ref value);

                if (!object.Equals(this.Entity.ActionToBeTaken, value))
                {
                    this.Entity.ActionToBeTaken = value;
                    this.AddConditionalIsDirty();
                    OnActionToBeTakenChanged();

                } 

                RaisePropertyChanged(() => ActionToBeTaken);

            }

        }

        public string AssignedTo

        {

            get => this.Entity?.AssignedTo;

            set

            {

                if (this.Entity == null)

                {

                    return;

                }



                OnAssignedToChanging(ref value);

                if (!object.Equals(this.Entity.AssignedTo, value))
                {
                    this.Entity.AssignedTo = value;
                    this.AddConditionalIsDirty();
                    OnAssignedToChanged();

                } 

                RaisePropertyChanged(() => AssignedTo);

            }

        }

        public string AssignToName

        {

            get => this.Entity?.AssignToName;

            set

            {

                if (this.Entity == null)

                {

                    return;

                }



                OnAssignToNameChanging(ref value);

                if (!object.Equals(this.Entity.AssignToName, value))
                {
                    this.Entity.AssignToName = value;
                    this.AddConditionalIsDirty();
                    OnAssignToNameChanged();

                } 

                RaisePropertyChanged(() => AssignToName);

            }

        }

        /// <summary>
        /// Three-state flag: object.Equals treats null and false as different, so setting false on
        /// a null Closure counts as a change. ActionCode, ActionStatusColor and ActionDesc never
        /// read this flag.
        /// </summary>
        public bool? Closure

        {

            get => this.Entity?.Closure;

            set

            {

                if (this.Entity == null)

                {

                    return;

                }



                OnClosureChanging(ref value);

                if (!object.Equals(this.Entity.Closure, value))
                {
                    this.Entity.Closure = value;
                    this.AddConditionalIsDirty();
                    OnClosureChanged();

                } 

                RaisePropertyChanged(() => Closure);

            }

        }

        /// <summary>
        /// The only input of ActionCode, ActionStatusColor and ActionDesc. This setter raises only
        /// the ClosureDate notification.
        /// </summary>
        public DateTime? ClosureDate

        {

            get => this.Entity?.ClosureDate;

            set

            {

                if (this.Entity == null)

                {

                    return;

                }



                OnClosureDateChanging(ref value);

                if (!object.Equals(this.Entity.ClosureDate, value))
                {
                    this.Entity.ClosureDate = value;
                    this.AddConditionalIsDirty();
                    OnClosureDateChanged();

                } 

                RaisePropertyChanged(() => ClosureDate);

            }

        }

        public string CorrActionDesc

        {

            get => this.Entity?.CorrActionDesc;

            set

            {

                if (this.Entity == null)

                {

                    return;

                }



                OnCorrActionDescChanging(ref value);

                if (!object.Equals(this.Entity.CorrActionDesc, value))
                {
                    this.Entity.CorrActionDesc = value;
                    this.AddConditionalIsDirty();
                    OnCorrActionDescChanged();

                } 

                RaisePropertyChanged(() => CorrActionDesc);

            }

        }

        /// <summary>
        /// Nullable, unlike ActionDate; clearing a stored date to null compares unequal and so
        /// marks the wrapper dirty.
        /// </summary>
        public DateTime? CreatedDate

        {

            get => this.Entity?.CreatedDate;

            set

            {

                if (this.Entity == null)

                {

                    return;

                }



                OnCreatedDateChanging(ref value);

                if (!object.Equals(this.Entity.CreatedDate, value))
                {
                    this.Entity.CreatedDate = value;
                    this.AddConditionalIsDirty();
                    OnCreatedDateChanged();

                } 

                RaisePropertyChanged(() => CreatedDate);

            }

        }

        public DateTime? Deadline

        {

            get => this.Entity?.Deadline;

            set

            {

                if (this.Entity == null)

                {

                    return;

                }



                OnDeadlineChanging(ref value);

                if (!object.Equals(this.Entity.Deadline, value))
                {
                    this.Entity.Deadline = value;
                    this.AddConditionalIsDirty();
                    OnDeadlineChanged();

                } 

                RaisePropertyChanged(() => Deadline);

            }

        }

        /// <summary>
        /// The setter itself only stores the flag on the entity; it does not remove the entity or
        /// call ExecuteSave.
        /// </summary>
        public bool? Deleted

        {

            get => this.Entity?.Deleted;

            set

            {

                if (this.Entity == null)

                {

                    return;

                }



                OnDeletedChanging(ref value);

                if (!object.Equals(this.Entity.Deleted, value))
                {
                    this.Entity.Deleted = value;
                    this.AddConditionalIsDirty();
                    OnDeletedChanged();

                } 

                RaisePropertyChanged(() => Deleted);

            }

        }

        public string Description

        {

            get => this.Entity?.Description;

            set

            {

                if (this.Entity == null)

                {

                    return;

                }



                OnDescriptionChanging(ref value);

                if (!object.Equals(this.Entity.Description, value))
                {
                    this.Entity.Description = value;
                    this.AddConditionalIsDirty();
                    OnDescriptionChanged();

                } 

                RaisePropertyChanged(() => Description);

            }

        }

        public string IadId

        {

            get => this.Entity?.IadId;

            set

            {

                if (this.Entity == null)

                {

                    return;

                }



                OnIadIdChanging(ref value);

                if (!object.Equals(this.Entity.IadId, value))
                {
                    this.Entity.IadId = value;
                    this.AddConditionalIsDirty();
                    OnIadIdChanged();

                } 

                RaisePropertyChanged(() => IadId);

            }

        }

        /// <summary>
        /// Read by OnInitialised to choose where DateAction's starting value comes from; changes
        /// made through this setter later do not affect DateAction.
        /// </summary>
        public string IaeId

        {

            get => this.Entity?.IaeId;

            set

            {

                if (this.Entity == null)

                {

                    return;

                }



                OnIaeIdChanging(ref value);

                if (!object.Equals(this.Entity.IaeId, value))
                {
                    this.Entity.IaeId = value;
                    this.AddConditionalIsDirty();
                    OnIaeIdChanged();

                } 

                RaisePropertyChanged(() => IaeId);

            }

        }

        public string Number

        {

            get => this.Entity?.Number;

            set

            {

                if (this.Entity == null)

                {

                    return;

                }



                OnNumberChanging(ref value);

                if (!object.Equals(this.Entity.Number, value))
                {
                    this.Entity.Number = value;
                    this.AddConditionalIsDirty();
                    OnNumberChanged();

                } 

                RaisePropertyChanged(() => Number);

            }

        }

        public bool? Preventative

        {

            get => this.Entity?.Preventative;

            set

            {

                if (this.Entity == null)

                {

                    return;

                }



                OnPreventativeChanging(ref value);

                if (!object.Equals(this.Entity.Preventative, value))
                {
                    this.Entity.Preventative = value;
                    this.AddConditionalIsDirty();
                    OnPreventativeChanged();

                } 

                RaisePropertyChanged(() => Preventative);

            }

        }

        public string RecommendationId

        {

            get => this.Entity?.RecommendationId;

            set

            {

                if (this.Entity == null)

                {

                    return;

                }



                OnRecommendationIdChanging(ref value);

                if (!object.Equals(this.Entity.RecommendationId, value))
                {
                    this.Entity.RecommendationId = value;
                    this.AddConditionalIsDirty();
                    OnRecommendationIdChanged();

                } 

                RaisePropertyChanged(() => RecommendationId);

            }

        }

        public string Specify

        {

            get => this.Entity?.Specify;

            set

            {

                if (this.Entity == null)

                {

                    return;

                }



                OnSpecifyChanging(ref value);

                if (!object.Equals(this.Entity.Specify, value))
                {
                    this.Entity.Specify = value;
                    this.AddConditionalIsDirty();
                    OnSpecifyChanged();

                } 

                RaisePropertyChanged(() => Specify);

            }

        }

        public string Status

        {

            get => this.Entity?.Status;

            set

            {

                if (this.Entity == null)

                {

                    return;

                }



                OnStatusChanging(ref value);

                if (!object.Equals(this.Entity.Status, value))
                {
                    this.Entity.Status = value;
                    this.AddConditionalIsDirty();
                    OnStatusChanged();

                } 

                RaisePropertyChanged(() => Status);

            }

        }

        public string ImrId

        {

            get => this.Entity?.ImrId;

            set

            {

                if (this.Entity == null)

                {

                    return;

                }



                OnImrIdChanging(ref value);

                if (!object.Equals(this.Entity.ImrId, value))
                {
                    this.Entity.ImrId = value;
                    this.AddConditionalIsDirty();
                    OnImrIdChanged();

                } 

                RaisePropertyChanged(() => ImrId);

            }

        }

        public string VesselId

        {

            get => this.Entity?.VesselId;

            set

            {

                if (this.Entity == null)

                {

                    return;

                }



                OnVesselIdChanging(ref value);

                if (!object.Equals(this.Entity.VesselId, value))
                {
                    this.Entity.VesselId = value;
                    this.AddConditionalIsDirty();
                    OnVesselIdChanged();

                } 

                RaisePropertyChanged(() => VesselId);

            }

        }

        /// <summary>
        /// Non-nullable, unlike Closure; with no entity the getter falls back to false.
        /// </summary>
        public bool ClosureLocked

        {

            get => this.Entity?.ClosureLocked ?? default(bool);

            set

            {

                if (this.Entity == null)

                {

                    return;

                }



                OnClosureLockedChanging(ref value);

                if (!object.Equals(this.Entity.ClosureLocked, value))
                {
                    this.Entity.ClosureLocked = value;
                    this.AddConditionalIsDirty();
                    OnClosureLockedChanged();

                } 

                RaisePropertyChanged(() => ClosureLocked);

            }

        }

        public string StatusId

        {

            get => this.Entity?.StatusId;

            set

            {

                if (this.Entity == null)

                {

                    return;

                }



                OnStatusIdChanging(ref value);

                if (!object.Equals(this.Entity.StatusId, value))
                {
                    this.Entity.StatusId = value;
                    this.AddConditionalIsDirty();
                    OnStatusIdChanged();

                } 

                RaisePropertyChanged(() => StatusId);

            }

        }

        public string ActionType

        {

            get => this.Entity?.ActionType;

            set

            {

                if (this.Entity == null)

                {

                    return;

                }



                OnActionTypeChanging(ref value);

                if (!object.Equals(this.Entity.ActionType, value))
                {
                    this.Entity.ActionType = value;
                    this.AddConditionalIsDirty();
                    OnActionTypeChanged();

                } 

                RaisePropertyChanged(() => ActionType);

            }

        }



        /// <summary>
        /// Null ClosureDate gives "OP", any date gives "CL". For example, Closure = true with
        /// ClosureDate null still yields "OP", and with no entity ClosureDate reads null, so the
        /// result is "OP".
        /// </summary>
        public string ActionCode

        {

            get

            {

                return ((this.ClosureDate == null) ? "OP" : "CL");

            }

        }

        /// <summary>
        /// Nullable date used in place of ActionDate and checked by the DateAction rule.
        /// </summary>
        public DateTime? DateAction
        {
            get => this._dateAction;

            set
            {
                // ActionDate is written only when Set returns true and the new value is not null,
                // so clearing DateAction leaves the entity's ActionDate as it was.
                if (this.Set(() => this.DateAction, ref this._dateAction, value))
                {
                    if (value.HasValue)
                    {
                        // Goes through ActionDate so its Changing and Changed hooks, dirty
                        // marking and the ActionDate notification all run.
                        this.ActionDate = value.Value;
                    }
                }
                
            }
        }


        /// <summary>
        /// Orange while ClosureDate is null, Green once it holds any date; it uses the same test as
        /// ActionCode and ActionDesc, so all three always agree.
        /// </summary>
        public KPI ActionStatusColor
        {

            get
            {

                return ((this.ClosureDate == null) ? KPI.Orange : KPI.Green);
            }

        }

        /// <summary>
        /// Same ClosureDate test as ActionCode, returning "Open" or "Closed".
        /// </summary>
        public string ActionDesc

        {

            get

            {

                return ((this.ClosureDate == null) ? "Open" : "Closed");

            }

        }

        /// <summary>
        /// Hooks called from the setters above. A partial method with no implementing declaration
        /// anywhere in the class has no effect when called. The Changing hooks take value by ref so
        /// an implementation can alter what is stored.
        /// </summary>
        partial void OnActionDateChanging(ref DateTime value);
        partial void OnActionDateChanged();
        partial void OnActionPerfByChanging(ref string value);
        partial void OnActionPerfByChanged();
        partial void OnActionPerfByNameChanging(ref string value);
        partial void OnActionPerfByNameChanged();
        partial void OnActionTakenChanging(ref string value);
        partial void OnActionTakenChanged();
        partial void OnActionTakenSpecifyChanging(ref string value);
        partial void OnActionTakenSpecifyChanged();
        partial void OnActionToBeTakenChanging(ref string value);
        partial void OnActionToBeTakenChanged();
        partial void OnAssignedToChanging(ref string value);
        partial void OnAssignedToChanged();
        partial void OnAssignToNameChanging(ref string value);
        partial void OnAssignToNameChanged();
        partial void OnClosureChanging(ref bool? value);
        partial void OnClosureChanged();
        partial void OnClosureDateChanging(ref DateTime? value);
        partial void OnClosureDateChanged();
        partial void OnCorrActionDescChanging(ref string value);
        partial void OnCorrActionDescChanged();
        partial void OnCreatedDateChanging(ref DateTime? value);
        partial void OnCreatedDateChanged();
        partial void OnDeadlineChanging(ref DateTime? value);
        partial void OnDeadlineChanged();
        partial void OnDeletedChanging(ref bool? value);
        partial void OnDeletedChanged();
        partial void OnDescriptionChanging(ref string value);
        partial void OnDescriptionChanged();
        partial void OnIadIdChanging(ref string value);
        partial void OnIadIdChanged();
        partial void OnIaeIdChanging(ref string value);
        partial void OnIaeIdChanged();
        partial void OnNumberChanging(ref string value);
        partial void OnNumberChanged();
        partial void OnPreventativeChanging(ref bool? value);
        partial void OnPreventativeChanged();
        partial void OnRecommendationIdChanging(ref string value);
        partial void OnRecommendationIdChanged();
        partial void OnSpecifyChanging(ref string value);
        partial void OnSpecifyChanged();
        partial void OnStatusChanging(ref string value);
        partial void OnStatusChanged();
        partial void OnImrIdChanging(ref string value);
        partial void OnImrIdChanged();
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnClosureLockedChanging(ref bool value);
        partial void OnClosureLockedChanged();
        partial void OnStatusIdChanging(ref string value);
        partial void OnStatusIdChanged();
        partial void OnActionTypeChanging(ref string value);
        partial void OnActionTypeChanged();
    }

}
