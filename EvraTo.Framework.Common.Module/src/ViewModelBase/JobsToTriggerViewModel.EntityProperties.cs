/*
 * Holds the entity side of JobsToTriggerViewModel: it exposes the fields of a JobsToTrigger entity
 * as bindable properties and adds two properties that live only on the view model. Each entity
 * property reads through to the entity and returns null or 0 when no entity is attached. Its
 * setter writes only a value that differs, calls AddConditionalIsDirty on a change, and raises
 * PropertyChanged after every assignment made while an entity is present. The two constructors
 * that do the real set-up both call OnInitialised after the base constructor has taken the entity,
 * and the shorter overloads reach them through chaining, so it runs once per construction; the
 * parameterless constructor skips it. IsTriggerDateReadOnly and SelectedVessel are backed by
 * fields of the view model rather than of the entity, and SelectedVessel's setter makes no
 * AddConditionalIsDirty call.
 */
using System;
using System.Windows.Forms;
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Net.Configuration;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class JobsToTriggerViewModel : BaseEntityWrapper<JobsToTrigger>
    {

        /// <summary>
        ///generated summary for JobsToTrigger.PstId <see cref="JobsToTrigger.PstId"/>
        /// </summary>
        public string PstId
        {
            // With no entity this yields null, which a binding can't tell apart from a stored null
            // id.
            get { return Entity != null ? Entity.PstId : null; }
            set
            {
                // The guard comes first, so neither the entity nor the notification is touched
                // when no entity is attached; an assignment made then is lost rather than kept for
                // later.
                if (Entity != null)
                {
                    // Strings are compared by content, so assigning an equal but separately built
                    // string is treated as no change.
                    if (!Equals(Entity.PstId, value))
                    {
                        Entity.PstId = value;
                        // Runs before the notification, so whatever AddConditionalIsDirty records
                        // is already in place when PropertyChanged handlers run.
                        AddConditionalIsDirty();
                    }
                    // Fires on every assignment while an entity is present, including one that
                    // repeats the current value.
                    RaisePropertyChanged(() => PstId);
                }
            }
        }
        /// <summary>
        ///generated summary for JobsToTrigger.JobClassShortCode <see cref="JobsToTrigger.JobClassShortCode"/>
        /// </summary>
        public string JobClassShortCode
        {
            get { return Entity != null ? Entity.JobClassShortCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobClassShortCode, value))
                    {
                        Entity.JobClassShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobClassShortCode);
                }
            }
        }
        /// <summary>
        ///generated summary for JobsToTrigger.JobClass <see cref="JobsToTrigger.JobClass"/>
        /// </summary>
        public string JobClass
        {
            get { return Entity != null ? Entity.JobClass : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobClass, value))
                    {
                        Entity.JobClass = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobClass);
                }
            }
        }
        /// <summary>
        ///generated summary for JobsToTrigger.IntervalValue <see cref="JobsToTrigger.IntervalValue"/>
        /// </summary>
        public int IntervalValue
        {
            // The only numeric property here: with no entity attached it reads as 0, the default
            // for int, which looks the same as a real interval of 0.
            get { return Entity != null ? Entity.IntervalValue : default(int); }
            set
            {
                if (Entity != null)
                {
                    // The int values are boxed and compared by value; setting 12 over a stored 12
                    // leaves the entity alone and skips AddConditionalIsDirty, while setting 12
                    // over 6 writes the entity and calls it.
                    if (!Equals(Entity.IntervalValue, value))
                    {
                        Entity.IntervalValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IntervalValue);
                }
            }
        }
        /// <summary>
        ///generated summary for JobsToTrigger.IntervalName <see cref="JobsToTrigger.IntervalName"/>
        /// </summary>
        public string IntervalName
        {
            get { return Entity != null ? Entity.IntervalName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IntervalName, value))
                    {
                        Entity.IntervalName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IntervalName);
                }
            }
        }
        /// <summary>
        ///generated summary for JobsToTrigger.JobName <see cref="JobsToTrigger.JobName"/>
        /// </summary>
        public string JobName
        {
            get { return Entity != null ? Entity.JobName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobName, value))
                    {
                        Entity.JobName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobName);
                }
            }
        }
        /// <summary>
        ///generated summary for JobsToTrigger.PjbId <see cref="JobsToTrigger.PjbId"/>
        /// </summary>
        public string PjbId
        {
            // Id properties such as this one are plain strings, so the setter accepts any text,
            // including null and empty, without checking its form.
            get { return Entity != null ? Entity.PjbId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PjbId, value))
                    {
                        Entity.PjbId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PjbId);
                }
            }
        }
        /// <summary>
        ///generated summary for JobsToTrigger.ConditionColor <see cref="JobsToTrigger.ConditionColor"/>
        /// </summary>
        public string ConditionColor
        {
            get { return Entity != null ? Entity.ConditionColor : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ConditionColor, value))
                    {
                        Entity.ConditionColor = value;
                        AddConditionalIsDirty();
                    }
                    // Each setter announces only its own name, so setting ConditionColor and
                    // ConditionDescription one after the other produces two separate
                    // notifications.
                    RaisePropertyChanged(() => ConditionColor);
                }
            }
        }
        /// <summary>
        ///generated summary for JobsToTrigger.ConditionDescription <see cref="JobsToTrigger.ConditionDescription"/>
        /// </summary>
        public string ConditionDescription
        {
            get { return Entity != null ? Entity.ConditionDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ConditionDescription, value))
                    {
                        Entity.ConditionDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ConditionDescription);
                }
            }
        }
        /// <summary>
        ///generated summary for JobsToTrigger.PwoId <see cref="JobsToTrigger.PwoId"/>
        /// </summary>
        public string PwoId
        {
            get { return Entity != null ? Entity.PwoId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PwoId, value))
                    {
                        Entity.PwoId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PwoId);
                }
            }
        }
        /// <summary>
        ///generated summary for JobsToTrigger.PjiId <see cref="JobsToTrigger.PjiId"/>
        /// </summary>
        public string PjiId
        {
            get { return Entity != null ? Entity.PjiId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PjiId, value))
                    {
                        Entity.PjiId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PjiId);
                }
            }
        }
        /// <summary>
        ///generated summary for JobsToTrigger.PorId <see cref="JobsToTrigger.PorId"/>
        /// </summary>
        public string PorId
        {
            get { return Entity != null ? Entity.PorId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PorId, value))
                    {
                        Entity.PorId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PorId);
                }
            }
        }
        /// <summary>
        ///generated summary for JobsToTrigger.ComponentId <see cref="JobsToTrigger.ComponentId"/>
        /// </summary>
        public string ComponentId
        {
            get { return Entity != null ? Entity.ComponentId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }
        /// <summary>
        ///generated summary for JobsToTrigger.StatusId <see cref="JobsToTrigger.StatusId"/>
        /// </summary>
        public string StatusId
        {
            get { return Entity != null ? Entity.StatusId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                    }
                    // StatusId, StatusShortCode and StatusDescription are independent entity
                    // fields, and changing one here does not update the other two.
                    RaisePropertyChanged(() => StatusId);
                }
            }
        }
        /// <summary>
        ///generated summary for JobsToTrigger.StatusShortCode <see cref="JobsToTrigger.StatusShortCode"/>
        /// </summary>
        public string StatusShortCode
        {
            get { return Entity != null ? Entity.StatusShortCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusShortCode, value))
                    {
                        Entity.StatusShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusShortCode);
                }
            }
        }
        /// <summary>
        ///generated summary for JobsToTrigger.StatusDescription <see cref="JobsToTrigger.StatusDescription"/>
        /// </summary>
        public string StatusDescription
        {
            get { return Entity != null ? Entity.StatusDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusDescription, value))
                    {
                        Entity.StatusDescription = value;
                        AddConditionalIsDirty();
                    }
                    // An equal value skips the entity write but still reaches this line, so
                    // listeners can't use the notification alone to detect an edit.
                    RaisePropertyChanged(() => StatusDescription);
                }
            }
        }

        /// <summary>
        /// generated constructor for JobsToTriggerViewModel
        /// </summary>
        /// <param name="entity">JobsToTrigger object</param>
        /// <param name="context">navigationContext</param>
        public JobsToTriggerViewModel(JobsToTrigger entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// generated constructor for JobsToTriggerViewModel
        /// </summary>
        /// <param name="entity">JobsToTrigger object</param>
        /// <param name="context">navigationContext</param>
        ///<param name="isStartMarkingDirty">Start marking as dirty.</param>
        public JobsToTriggerViewModel(JobsToTrigger entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has taken the supplied entity, so OnInitialised can
            // read the entity's fields; the two-argument overload that takes an entity arrives
            // here with isStartMarkingDirty set to true.
            OnInitialised();
        }

        /// <summary>
        /// generated constructor for JobsToTriggerViewModel
        /// </summary>
        /// <param name="context">navigationContext</param>
        public JobsToTriggerViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// generated constructor for JobsToTriggerViewModel
        /// </summary>
        /// <param name="context">navigationContext</param>
        /// <param name="isStartMarkingDirty">Start marking as dirty.</param>
        public JobsToTriggerViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new JobsToTrigger(), context, true, isStartMarkingDirty, true)
        {
            // The same hook for a newly created empty JobsToTrigger; here the base receives true
            // as its third argument, where a supplied entity gets false, and the one-argument
            // overload comes through this constructor with isStartMarkingDirty set to true.
            OnInitialised();
        }

        /// <summary>
        /// generated constructor for JobsToTriggerViewModel
        /// </summary>
        public JobsToTriggerViewModel() { }

        /// <summary>
        /// Is read only for due date.
        /// </summary>
        public bool IsTriggerDateReadOnly
        {
            // Read-only to bindings: there is no setter, so the value changes only through its
            // backing field, and this property raises no change notification.
            get { return _isTriggerDateReadOnly; }
        }

        /// <summary>
        /// generated property SelectedVessel for JobsToTrigger (only to be used for MARS)
        /// </summary>
        public UserMenuItem SelectedVessel
        {
            // Stored on the view model rather than the entity, so choosing a vessel makes no
            // AddConditionalIsDirty call and leaves the JobsToTrigger as it was.
            get { return _selectedVessel; }
            // Set is handed the backing field by reference so it can write it in place, and the
            // lambda supplies the property name to notify.
            set { Set(() => SelectedVessel, ref _selectedVessel, value); }
        }
    }
}
