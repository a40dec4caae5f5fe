/*
 * Wraps one risk assessment detail record so that a view can read and edit its fields through
 * change-notifying properties. Every property reads from and writes to the wrapped Entity and
 * returns a default value when no entity is present. Each setter runs in a fixed order: the
 * Changing hook, a comparison with the stored value, then the write, AddConditionalIsDirty and the
 * Changed hook, all only on a real change, and finally RaisePropertyChanged. The Changing and
 * Changed hooks are partial methods, so another part of this partial class can adjust values or
 * react to edits without touching the setters. Both constructors call OnInitialised last.
 */
#region Namespaces

using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
#endregion


namespace EvraTo.Framework.Common.Module.ViewModel.OfficeManagementOfChange
{
    using MocRiskAssessmentModule = EvraTo.Framework.Common.Model.Marine.OfficeMoc;
    
    public partial class OfficeMOCRiskAssessmentDetailViewModel : BaseEntityWrapper<MocRiskAssessmentModule.OfficeMOCRiskAssessmentDetail>
    {
        #region Properties

        /// <summary>
        /// Every property below repeats this pattern, and only the type and the entity member
        /// differ, so a change to the pattern has to be made in each one to keep them consistent.
        /// </summary>
        public string MrkId
        {
            get
            {
                // With no entity the getter returns null, which a caller cannot tell apart from an
                // entity whose MrkId is null.
                if (Entity == null)
                    return default(string);

                return Entity.MrkId;
            }
            set
            {
                // With no entity the value is dropped without an error, no hook runs and no
                // notification is raised.
                if (Entity == null)
                    return;

				// The hook takes the value by ref, so it can replace it before the comparison. For
				// example, if a hook trims " A " to "A" and the entity already holds "A", nothing
				// is written and nothing is marked dirty.
				OnMrkIdChanging(ref value);
                // object.Equals compares string contents, so an equal string in a new instance
                // counts as no change. Null and "" differ, so setting "" over null is a change and
                // marks the record dirty.
                if (!object.Equals(Entity.MrkId, value))
                {
                    Entity.MrkId = value;
                    // The dirty mark comes after the entity write and before the Changed hook, so
                    // the hook already sees the new value and the dirty call.
                    AddConditionalIsDirty();
                    OnMrkIdChanged();
                }
                // The notification sits outside the if, so listeners are told on every set while
                // an entity exists, including sets that changed nothing.
                RaisePropertyChanged(() => this.MrkId);
            }
        }

        public string ModId
        {
            get
            {
                if (Entity == null)
                    return default(string);

                return Entity.ModId;
            }
            set
            {
                if (Entity == null)
                    return;

				OnModIdChanging(ref value);
                if (!object.Equals(Entity.ModId, value))
                {
                    Entity.ModId = value;
                    AddConditionalIsDirty();
                    OnModIdChanged();
                }
                RaisePropertyChanged(() => this.ModId);
            }
        }

        public string RavId
        {
            get
            {
                if (Entity == null)
                    return default(string);

                return Entity.RavId;
            }
            set
            {
                if (Entity == null)
                    return;

				OnRavIdChanging(ref value);
                if (!object.Equals(Entity.RavId, value))
                {
                    Entity.RavId = value;
                    AddConditionalIsDirty();
                    OnRavIdChanged();
                }
                RaisePropertyChanged(() => this.RavId);
            }
        }

        public string RagId
        {
            get
            {
                if (Entity == null)
                    return default(string);

                return Entity.RagId;
            }
            set
            {
                if (Entity == null)
                    return;

				OnRagIdChanging(ref value);
                if (!object.Equals(Entity.RagId, value))
                {
                    Entity.RagId = value;
                    AddConditionalIsDirty();
                    OnRagIdChanged();
                }
                RaisePropertyChanged(() => this.RagId);
            }
        }

        public string WorkActivityId
        {
            get
            {
                if (Entity == null)
                    return default(string);

                return Entity.WorkActivityId;
            }
            set
            {
                if (Entity == null)
                    return;

				OnWorkActivityIdChanging(ref value);
                if (!object.Equals(Entity.WorkActivityId, value))
                {
                    Entity.WorkActivityId = value;
                    AddConditionalIsDirty();
                    OnWorkActivityIdChanged();
                }
                RaisePropertyChanged(() => this.WorkActivityId);
            }
        }

        public string WorkActivityDescription
        {
            get
            {
                if (Entity == null)
                    return default(string);

                return Entity.WorkActivityDescription;
            }
            set
            {
                if (Entity == null)
                    return;

				OnWorkActivityDescriptionChanging(ref value);
                if (!object.Equals(Entity.WorkActivityDescription, value))
                {
                    Entity.WorkActivityDescription = value;
                    AddConditionalIsDirty();
                    OnWorkActivityDescriptionChanged();
                }
                RaisePropertyChanged(() => this.WorkActivityDescription);
            }
        }

        public string SystemAreaId
        {
            get
            {
                if (Entity == null)
                    return default(string);

                return Entity.SystemAreaId;
            }
            set
            {
                if (Entity == null)
                    return;

				OnSystemAreaIdChanging(ref value);
                if (!object.Equals(Entity.SystemAreaId, value))
                {
                    Entity.SystemAreaId = value;
                    AddConditionalIsDirty();
                    OnSystemAreaIdChanged();
                }
                RaisePropertyChanged(() => this.SystemAreaId);
            }
        }

        public string SystemAreaDescription
        {
            get
            {
                if (Entity == null)
                    return default(string);

                return Entity.SystemAreaDescription;
            }
            set
            {
                if (Entity == null)
                    return;

				OnSystemAreaDescriptionChanging(ref value);
                if (!object.Equals(Entity.SystemAreaDescription, value))
                {
                    Entity.SystemAreaDescription = value;
                    AddConditionalIsDirty();
                    OnSystemAreaDescriptionChanged();
                }
                RaisePropertyChanged(() => this.SystemAreaDescription);
            }
        }

        public string Originator
        {
            get
            {
                if (Entity == null)
                    return default(string);

                return Entity.Originator;
            }
            set
            {
                if (Entity == null)
                    return;

				OnOriginatorChanging(ref value);
                if (!object.Equals(Entity.Originator, value))
                {
                    Entity.Originator = value;
                    AddConditionalIsDirty();
                    OnOriginatorChanged();
                }
                RaisePropertyChanged(() => this.Originator);
            }
        }

        /// <summary>
        /// The int is boxed for object.Equals, which compares the numbers. With no entity the
        /// getter returns 0, the same as a stored 0.
        /// </summary>
        public int RefNumber
        {
            get
            {
                if (Entity == null)
                    return default(int);

                return Entity.RefNumber;
            }
            set
            {
                if (Entity == null)
                    return;

				OnRefNumberChanging(ref value);
                if (!object.Equals(Entity.RefNumber, value))
                {
                    Entity.RefNumber = value;
                    AddConditionalIsDirty();
                    OnRefNumberChanged();
                }
                RaisePropertyChanged(() => this.RefNumber);
            }
        }

        /// <summary>
        /// Nothing in this setter checks the range of the value, so negative or zero intervals are
        /// stored as given unless OnIntervalChanging rewrites them.
        /// </summary>
        public int Interval
        {
            get
            {
                if (Entity == null)
                    return default(int);

                return Entity.Interval;
            }
            set
            {
                if (Entity == null)
                    return;

				OnIntervalChanging(ref value);
                if (!object.Equals(Entity.Interval, value))
                {
                    Entity.Interval = value;
                    AddConditionalIsDirty();
                    OnIntervalChanged();
                }
                RaisePropertyChanged(() => this.Interval);
            }
        }

        public DateTime? LastAssessment
        {
            get
            {
                // A missing entity and an entity with no date both read as null.
                return Entity == null ? default(DateTime?) : Entity.LastAssessment;
            }
            set
            {
                if (Entity == null)
                    return;

				OnLastAssessmentChanging(ref value);
                // A boxed null DateTime? equals null, so null over null is no change. With two
                // values, DateTime equality compares ticks only, so the same instant marked Utc
                // and Local counts as unchanged and the new Kind is not written.
                if (!object.Equals(Entity.LastAssessment, value))
                {
                    Entity.LastAssessment = value;
                    AddConditionalIsDirty();
                    OnLastAssessmentChanged();
                }
                RaisePropertyChanged(() => this.LastAssessment);
            }
        }

        /// <summary>
        /// The setters do not derive this value from LastAssessment and Interval. Any such link
        /// would have to come from the partial hooks.
        /// </summary>
        public DateTime? NextAssessment
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.NextAssessment;
            }
            set
            {
                if (Entity == null)
                    return;

				OnNextAssessmentChanging(ref value);
                if (!object.Equals(Entity.NextAssessment, value))
                {
                    Entity.NextAssessment = value;
                    AddConditionalIsDirty();
                    OnNextAssessmentChanged();
                }
                RaisePropertyChanged(() => this.NextAssessment);
            }
        }

        /// <summary>
        /// With no entity this reads false, the same as a stored false.
        /// </summary>
        public bool IsActive
        {
            get
            {
                if (Entity == null)
                    return default(bool);

                return Entity.IsActive;
            }
            set
            {
                if (Entity == null)
                    return;

				OnIsActiveChanging(ref value);
                if (!object.Equals(Entity.IsActive, value))
                {
                    Entity.IsActive = value;
                    AddConditionalIsDirty();
                    OnIsActiveChanged();
                }
                RaisePropertyChanged(() => this.IsActive);
            }
        }

        public string MaxRiskFactorDescription
        {
            get
            {
                if (Entity == null)
                    return default(string);

                return Entity.MaxRiskFactorDescription;
            }
            set
            {
                if (Entity == null)
                    return;

				OnMaxRiskFactorDescriptionChanging(ref value);
                if (!object.Equals(Entity.MaxRiskFactorDescription, value))
                {
                    Entity.MaxRiskFactorDescription = value;
                    AddConditionalIsDirty();
                    OnMaxRiskFactorDescriptionChanged();
                }
                RaisePropertyChanged(() => this.MaxRiskFactorDescription);
            }
        }

        /// <summary>
        /// This value is an int, while AverageRiskCount is a double, so fractional averages fit
        /// only in the other property.
        /// </summary>
        public int MaxRiskCount
        {
            get
            {
                if (Entity == null)
                    return default(int);

                return Entity.MaxRiskCount;
            }
            set
            {
                if (Entity == null)
                    return;

				OnMaxRiskCountChanging(ref value);
                if (!object.Equals(Entity.MaxRiskCount, value))
                {
                    Entity.MaxRiskCount = value;
                    AddConditionalIsDirty();
                    OnMaxRiskCountChanged();
                }
                RaisePropertyChanged(() => this.MaxRiskCount);
            }
        }

        public string AverageRiskFactorDescription
        {
            get
            {
                if (Entity == null)
                    return default(string);

                return Entity.AverageRiskFactorDescription;
            }
            set
            {
                if (Entity == null)
                    return;

				OnAverageRiskFactorDescriptionChanging(ref value);
                if (!object.Equals(Entity.AverageRiskFactorDescription, value))
                {
                    Entity.AverageRiskFactorDescription = value;
                    AddConditionalIsDirty();
                    OnAverageRiskFactorDescriptionChanged();
                }
                RaisePropertyChanged(() => this.AverageRiskFactorDescription);
            }
        }

        /// <summary>
        /// Double equality through object.Equals treats NaN as equal to NaN and 0.0 as equal to
        /// -0.0, so setting either of those pairs over its partner neither writes nor marks the
        /// record dirty.
        /// </summary>
        public double AverageRiskCount
        {
            get
            {
                if (Entity == null)
                    return default(double);

                return Entity.AverageRiskCount;
            }
            set
            {
                if (Entity == null)
                    return;

				OnAverageRiskCountChanging(ref value);
                if (!object.Equals(Entity.AverageRiskCount, value))
                {
                    Entity.AverageRiskCount = value;
                    AddConditionalIsDirty();
                    OnAverageRiskCountChanged();
                }
                RaisePropertyChanged(() => this.AverageRiskCount);
            }
        }

        /// <summary>
        /// This only sets the flag on the entity, as the other setters do. Nothing here removes the
        /// record or hides it from a list.
        /// </summary>
        public bool IsDeleted
        {
            get
            {
                if (Entity == null)
                    return default(bool);

                return Entity.IsDeleted;
            }
            set
            {
                if (Entity == null)
                    return;

				OnIsDeletedChanging(ref value);
                if (!object.Equals(Entity.IsDeleted, value))
                {
                    Entity.IsDeleted = value;
                    AddConditionalIsDirty();
                    OnIsDeletedChanged();
                }
                RaisePropertyChanged(() => this.IsDeleted);
            }
        }

        public string StatusId
        {
            get
            {
                if (Entity == null)
                    return default(string);

                return Entity.StatusId;
            }
            set
            {
                if (Entity == null)
                    return;

				OnStatusIdChanging(ref value);
                if (!object.Equals(Entity.StatusId, value))
                {
                    Entity.StatusId = value;
                    AddConditionalIsDirty();
                    OnStatusIdChanged();
                }
                RaisePropertyChanged(() => this.StatusId);
            }
        }       

        #endregion

        #region Constructor

        /// <summary>
        /// Starts from a new, empty entity, then runs OnCreated before OnInitialised, so setup in
        /// OnCreated is in place when OnInitialised runs.
        /// </summary>
        public OfficeMOCRiskAssessmentDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new MocRiskAssessmentModule.OfficeMOCRiskAssessmentDetail(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Wraps an existing entity and skips OnCreated. It passes false in the third base
        /// argument, where the other constructor passes true. If entity is null, every getter
        /// returns its default and every setter is ignored.
        /// </summary>
        public OfficeMOCRiskAssessmentDetailViewModel(MocRiskAssessmentModule.OfficeMOCRiskAssessmentDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        #endregion
        /// <summary>
        /// Every property has a Changing hook that can rewrite the value by ref and a Changed hook
        /// that runs only after a real change. Where no body is given for a hook, C# drops the call
        /// together with its argument evaluation, and the setter acts as if the hook were absent.
        /// </summary>
        partial void OnMrkIdChanging(ref string value);
        partial void OnMrkIdChanged();
        partial void OnModIdChanging(ref string value);
        partial void OnModIdChanged();
        partial void OnRavIdChanging(ref string value);
        partial void OnRavIdChanged();
        partial void OnRagIdChanging(ref string value);
        partial void OnRagIdChanged();
        partial void OnWorkActivityIdChanging(ref string value);
        partial void OnWorkActivityIdChanged();
        partial void OnWorkActivityDescriptionChanging(ref string value);
        partial void OnWorkActivityDescriptionChanged();
        partial void OnSystemAreaIdChanging(ref string value);
        partial void OnSystemAreaIdChanged();
        partial void OnSystemAreaDescriptionChanging(ref string value);
        partial void OnSystemAreaDescriptionChanged();
        partial void OnOriginatorChanging(ref string value);
        partial void OnOriginatorChanged();
        partial void OnRefNumberChanging(ref int value);
        partial void OnRefNumberChanged();
        partial void OnIntervalChanging(ref int value);
        partial void OnIntervalChanged();
        partial void OnLastAssessmentChanging(ref DateTime? value);
        partial void OnLastAssessmentChanged();
        partial void OnNextAssessmentChanging(ref DateTime? value);
        partial void OnNextAssessmentChanged();
        partial void OnIsActiveChanging(ref bool value);
        partial void OnIsActiveChanged();
        partial void OnMaxRiskFactorDescriptionChanging(ref string value);
        partial void OnMaxRiskFactorDescriptionChanged();
        partial void OnMaxRiskCountChanging(ref int value);
        partial void OnMaxRiskCountChanged();
        partial void OnAverageRiskFactorDescriptionChanging(ref string value);
        partial void OnAverageRiskFactorDescriptionChanged();
        partial void OnAverageRiskCountChanging(ref double value);
        partial void OnAverageRiskCountChanged();
        partial void OnIsDeletedChanging(ref bool value);
        partial void OnIsDeletedChanged();
        partial void OnStatusIdChanging(ref string value);
        partial void OnStatusIdChanged();
    }
}
