/*
 * Wraps a HobReportDetails entity for data binding. Each property reads from and writes to the
 * entity, marks the wrapper dirty only when the value actually changes, and raises a change
 * notification. Setting HobGroupId or HobReportEndDate also runs a follow-up handler. The end-date
 * handler trims the stored time to midnight, and both handlers then call the OnUpdateName
 * callback, which outside code may assign. Validation rules for group, status, name and the two
 * dates are registered once per instance during construction. With no entity, getters return null
 * or false and setters do nothing.
 */
using System;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Entity, AddConditionalIsDirty and RaisePropertyChanged are used unqualified here without
    /// being declared in this class, so they come from BaseEntityWrapper.
    /// </summary>
    public class HobReportDetailsViewModel : BaseEntityWrapper<HobReportDetails>
    {
        /// <summary>Creates a wrapper for an existing entity.</summary>
        public HobReportDetailsViewModel(HobReportDetails entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public HobReportDetailsViewModel(HobReportDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Registers the validation rules. The two-argument constructors chain into the
            // constructors that call this, so it runs once per instance.
            OnInitialised();
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public HobReportDetailsViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        

        public string HobReportId
        {
            // Returns null instead of throwing when no entity is wrapped; every string and date
            // getter here uses the same null-conditional read.
            get { return Entity?.HobReportId; }
            set
            {
                // With no entity the assignment is dropped, and no notification is raised either.
                if (Entity != null)
                {
                    // The static object.Equals compares strings by value and treats two nulls as
                    // equal, so reassigning identical text does not mark the wrapper dirty.
                    if (!Equals(Entity.HobReportId, value))
                    {
                        Entity.HobReportId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so bindings refresh on every
                    // assignment while an entity exists.
                    RaisePropertyChanged(() => this.HobReportId);
                }
            }
        }

       
        public string HobReportStatusId
        {
            get { return Entity?.HobReportStatusId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HobReportStatusId, value))
                    {
                        Entity.HobReportStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.HobReportStatusId);
                }
            }
        }


        public string HobReportStatusDesc
        {
            get { return Entity?.HobReportStatusDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HobReportStatusDesc, value))
                    {
                        Entity.HobReportStatusDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.HobReportStatusDesc);
                }
            }
        }


        public string HobGroupId
        {
            get { return Entity?.HobGroupId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HobGroupId, value))
                    {
                        Entity.HobGroupId = value;
                        AddConditionalIsDirty();
                        // Runs after the entity already holds the new value, so the handler reads
                        // the updated HobGroupId through the getter.
                        OnHobGroupIdChanged();
                    }
                    // When the value changed to a non-null id, OnHobGroupIdChanged has already
                    // raised one notification for this property, and this is a second one.
                    RaisePropertyChanged(() => this.HobGroupId);
                }
            }
        }


        public string HobGroupName
        {
            get { return Entity?.HobGroupName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HobGroupName, value))
                    {
                        Entity.HobGroupName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.HobGroupName);
                }
            }
        }

        

        public string HobReportCreatedById
        {
            get { return Entity?.HobReportCreatedById; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HobReportCreatedById, value))
                    {
                        Entity.HobReportCreatedById = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.HobReportCreatedById);
                }
            }
        }


        public string HobReportCreatedBy
        {
            get { return Entity?.HobReportCreatedBy; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HobReportCreatedBy, value))
                    {
                        Entity.HobReportCreatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.HobReportCreatedBy);
                }
            }
        }


        public string HobReportName
        {
            get { return Entity?.HobReportName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HobReportName, value))
                    {
                        Entity.HobReportName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.HobReportName);
                }
            }
        }

        

        public string HobReportDescription
        {
            get { return Entity?.HobReportDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HobReportDescription, value))
                    {
                        Entity.HobReportDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.HobReportDescription);
                }
            }
        }


        public DateTime? HobReportStartDate
        {
            get { return Entity?.HobReportStartDate; }
            set
            {
                if (Entity != null)
                {
                    // Equals on the boxed DateTime? values compares the full timestamp, so a
                    // different time on the same day counts as a change.
                    if (!Equals(Entity.HobReportStartDate, value))
                    {
                        Entity.HobReportStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.HobReportStartDate);
                }
            }
        }


        public DateTime? HobReportEndDate
        {
            get { return Entity?.HobReportEndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HobReportEndDate, value))
                    {
                        Entity.HobReportEndDate = value;
                        AddConditionalIsDirty();
                        // Trims the new value to its date. For example, with midnight stored,
                        // assigning 17:30 of the same day is a change: it is marked dirty and then
                        // written back as midnight.
                        OnHobReportEndDateChanged();
                    }
                    RaisePropertyChanged(() => this.HobReportEndDate);
                }
            }
        }


        public bool IsHobReportActive
        {
            // Reports false rather than throwing when no entity is wrapped.
            get { return Entity != null && Entity.IsHobReportActive; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsHobReportActive, value))
                    {
                        Entity.IsHobReportActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsHobReportActive);
                }
            }
        }


        public string HobReportUpdatedById
        {
            get { return Entity?.HobReportUpdatedById; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HobReportUpdatedById, value))
                    {
                        Entity.HobReportUpdatedById = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.HobReportUpdatedById);
                }
            }
        }


        public string HobReportUpdatedBy
        {
            get { return Entity?.HobReportUpdatedBy; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HobReportUpdatedBy, value))
                    {
                        Entity.HobReportUpdatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.HobReportUpdatedBy);
                }
            }
        }


        public DateTime? HobReportUpdatedOn
        {
            get { return Entity?.HobReportUpdatedOn; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HobReportUpdatedOn, value))
                    {
                        Entity.HobReportUpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.HobReportUpdatedOn);
                }
            }
        }

        public string ParentHrpId
        {
            get { return Entity?.ParentHrpId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParentHrpId, value))
                    {
                        Entity.ParentHrpId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ParentHrpId);
                }
            }
        }


        /// <summary>
        /// Wraps a newly created HobReportDetails. It passes true as the third base argument, where
        /// the existing-entity constructor passes false.
        /// </summary>
        public HobReportDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new HobReportDetails(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        #region OnPropertyChanged
        /// <summary>
        /// Callback invoked after HobGroupId or HobReportEndDate changes. It is a public field that
        /// outside code assigns, and it may stay null, hence the null-conditional invokes.
        /// </summary>
        public Action OnUpdateName;
        private void OnHobGroupIdChanged()
        {
            // Skipped when the new id is null, so clearing the group raises no extra notification
            // here.
            if (Entity!=null && HobGroupId != null)
            {
                Entity.HobGroupId = HobGroupId;
                RaisePropertyChanged(() => HobGroupId);
            }
            // Invoked whether or not the id is null, so subscribers are also told when the group
            // is cleared.
            OnUpdateName?.Invoke();
        }

        private void OnHobReportEndDateChanged()
        {
            // A null end date skips trimming and is kept as the setter stored it.
            if (Entity != null && HobReportEndDate!=null)
            {
                // Writes the entity directly rather than through the setter, so this neither
                // re-enters OnHobReportEndDateChanged nor marks dirty a second time. A 17:30 value
                // becomes midnight of the same day.
                Entity.HobReportEndDate = HobReportEndDate.Value.Date;
                RaisePropertyChanged(() => this.HobReportEndDate);
            }
            // Also runs when the end date was cleared to null.
            OnUpdateName?.Invoke();
        }
        #endregion

        #region ValidationRules
        /// <summary>
        /// Only the two constructors that call the base constructor call this.
        /// </summary>
        private void OnInitialised()
        {
            CreateValidationRules();
        }

        private void CreateValidationRules()
        {
            #region Property Validations
            // Each rule pairs a property with a lambda. The lambda yields string.Empty when its
            // checks pass, or a message otherwise. IsNullOrWhiteSpace rejects null, empty and
            // whitespace-only ids alike.
            this.AddPropertyValidation(() => this.HobGroupId, () =>
            {
                var result = string.Empty;
                if (string.IsNullOrWhiteSpace(HobGroupId))
                {
                    result = "GroupId cannot be blank";
                }
                return result;
            });

            this.AddPropertyValidation(() => this.HobReportStatusId, () =>
            {
                var result = string.Empty;
                if (string.IsNullOrWhiteSpace(HobReportStatusId))
                {
                    result = "Status cannot be blank";
                }
                return result;
            });


            this.AddPropertyValidation(() => this.HobReportName, () =>
            {
                var result = string.Empty;
                if (string.IsNullOrWhiteSpace(HobReportName))
                {
                    result = "Report Name cannot be blank.";
                }
                return result;
            });
            
            // The start and end rules use the same order test, each attached to its own property,
            // so an out-of-order pair flags both fields. A start on day 10 with an end on day 9
            // gives one message on each.
            this.AddPropertyValidation(() => this.HobReportStartDate, () =>
            {
                var result = string.Empty;
                if (HobReportStartDate==null)
                {
                    result = "Start date cannot be blank.";
                }
                // The comparison uses only the date part, since the end date has been trimmed to
                // midnight. A start at 09:00 on the same day as the end therefore passes. The check
                // is skipped while either date is null, so the
                // blank-date message stands alone.
                if (HobReportStartDate!=null && HobReportEndDate!=null && (HobReportStartDate.Value.Date > HobReportEndDate.Value.Date))
                {
                    result = "Start Date cannot be greater than the End Date";
                }
                return result;
            });

            // Mirrors the start-date rule. The blank message and the order message cannot both
            // fire, because the order test needs a non-null end.
            this.AddPropertyValidation(() => this.HobReportEndDate, () =>
            {
                var result = string.Empty;
                if (HobReportEndDate == null)
                {
                    result = "End Date cannot be blank.";
                }
                // Compares date parts only. Equal days pass, so a report that starts and ends on
                // the same day is accepted.
                if (HobReportStartDate != null && HobReportEndDate != null && (HobReportStartDate.Value.Date > HobReportEndDate.Value.Date))
                {
                    result = "End Date cannot be less than the Start Date";
                }
                return result;
            });
            


            #endregion
        }
        #endregion
    }
}
