/*
 * Wraps a conditional trigger job entity for a planned-maintenance view, pairing the entity's
 * stored ids with a job and a task condition chosen from lists the caller supplies. The
 * list-taking constructor finds SelectedJob from the entity's PstIdTrigger, or from a given job id
 * when copying, and finds SelectedCondition from TcmId. It sets the backing fields directly and
 * then raises change notifications. Changing the selected job or condition copies its display text
 * into JobName or Condition, and a real change to either string fires the ConditionalValuesChanged
 * callback. Entity-backed setters mark the wrapper dirty and notify; a TcmId change also refreshes
 * ConditionColor, which maps the condition id to a KPI colour.
 */
using EvraTo.Contracts.Base;
using EvraTo.Framework.Common.ViewModel;
using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared;
using EvraTo.Contracts;
using System.Linq;
using SD.LLBLGen.Pro.ORMSupportClasses;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class CBMConditionalTriggerJobViewModel : BaseEntityWrapper<CBMConditionalTriggerJob>
    {
        #region Public Properties
        /// <summary>
        /// This is a plain delegate field, not an event, so any holder can replace or clear it. It
        /// is invoked only when JobName or Condition actually changes, and Cleanup sets it to null.
        /// </summary>
        public Action ConditionalValuesChanged;
        private JobsToTriggerViewModel _selectedJob;
        private string _jobName;
        private CBMTaskConditionViewModel _selectedCondition;
        private string _condition;
        private KPI _conditionColor;
        public JobsToTriggerViewModel SelectedJob
        {
            get { return _selectedJob; }
            set
            {
                // Set returns true only when the value differs, so JobName is copied only on a
                // real change. A null job sets JobName to null, which fires
                // ConditionalValuesChanged if the name was not already null.
                if (Set(() => SelectedJob, ref _selectedJob, value))
                {
                    JobName = value?.JobName;
                }
            }
        }
        public string JobName
        {
            get { return _jobName; }
            set
            {
                // Notification reaches listeners only on an actual change, so assigning the same
                // name twice fires ConditionalValuesChanged once.
                if (Set(() => JobName, ref _jobName, value))
                {
                    RaiseConditionalValuesChanged();
                }
            }
        }
        public CBMTaskConditionViewModel SelectedCondition
        {
            get { return _selectedCondition; }
            set
            {

                // This follows the SelectedJob pattern: a changed condition pushes its
                // TcmDescription into Condition, and null clears it. The entity's TcmId is not
                // touched here; only the display text follows the selection.
                if (Set(() => SelectedCondition, ref _selectedCondition, value))
                {
                    Condition = value?.TcmDescription;
                }
            }
        }
        public string Condition
        {
            get { return _condition; }
            set
            {
                if (Set(() => Condition, ref _condition, value))
                {
                    RaiseConditionalValuesChanged();
                }
            }
        }
        public KPI ConditionColor
        {
            get
            {
                // The colour is recomputed from TcmId on every read. A binding only picks up a new
                // colour when PropertyChanged is raised for ConditionColor, which OnTcmIdChanged
                // does.
                return _conditionColor = GetConditonColour();
            }
        }
        #endregion

        public string CtjId
        {
            get
            {
                // With no wrapped entity, the getter yields null and the setter does nothing, not
                // even raise a notification.
                return (Entity != null ? Entity.CtjId : default(string));
            }
            set
            {
                if (Entity != null)
                {
                    // The hook may rewrite value before it is compared. It is empty here, so the
                    // incoming value is used unchanged.
                    OnCtjIdChanging(ref value);
                    // Dirty marking and the changed hook run only on a real change, but
                    // PropertyChanged is raised after any assignment while an entity is present,
                    // even when the value is equal.
                    if (!object.Equals(Entity.CtjId, value))
                    {
                        Entity.CtjId = value;
                        AddConditionalIsDirty();
                        OnCtjIdChanged();
                    }
                    RaisePropertyChanged(() => CtjId);
                }
            }
        }
        public string TcmId
        {
            get
            {
                return (Entity != null ? Entity.TcmId : default(string));
            }
            set
            {
                if (Entity != null)
                {
                    OnTcmIdChanging(ref value);
                    // This uses the same guarded pattern as CtjId. A changed condition id also
                    // runs OnTcmIdChanged, which refreshes ConditionColor.
                    if (!object.Equals(Entity.TcmId, value))
                    {
                        Entity.TcmId = value;
                        AddConditionalIsDirty();
                        OnTcmIdChanged();
                    }
                    RaisePropertyChanged(() => TcmId);
                }
            }
        }
        public string PstIdTrigger
        {
            get
            {
                return (Entity != null ? Entity.PstIdTrigger : default(string));
            }
            set
            {
                if (Entity != null)
                {
                    OnPstIdTriggerChanging(ref value);
                    if (!object.Equals(Entity.PstIdTrigger, value))
                    {
                        Entity.PstIdTrigger = value;
                        AddConditionalIsDirty();
                        OnPstIdTriggerChanged();
                    }
                    RaisePropertyChanged(() => PstIdTrigger);
                }
            }
        }
        public bool IsDeleted
        {
            get
            {
                return (Entity != null ? Entity.IsDeleted : default(bool));
            }
            set
            {
                if (Entity != null)
                {
                    OnIsDeletedChanging(ref value);
                    // object.Equals boxes both bools and compares their values, so assigning true
                    // over true counts as no change.
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                        OnIsDeletedChanged();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        #region Constructor
        public CBMConditionalTriggerJobViewModel(CBMConditionalTriggerJob entity, INavigationContext context)
            : this(entity, context, true)
        {
        }
        /// <summary>
        /// Wraps an existing entity and picks the job and condition from the supplied lists.
        /// Neither list may be null, because LINQ is called on them without a null check.
        /// </summary>
        public CBMConditionalTriggerJobViewModel(CBMConditionalTriggerJob entity, INavigationContext context, SpecialisedObservableCollection<JobsToTriggerViewModel> jobList, SpecialisedObservableCollection<CBMTaskConditionViewModel> conditionsList, string selectedJobId = null, bool isCopy = false)
            : this(entity, context, true)
        {
            // Backing fields are assigned directly, so the setters' handlers, including
            // ConditionalValuesChanged, do not run during construction. The explicit notifications
            // below refresh bindings instead.
            if (_selectedJob == null)
            {
                if (!isCopy)
                {
                    // When isCopy is true, selectedJobId is matched against PjbId instead of
                    // matching the entity's PstIdTrigger against PstId. If nothing matches in
                    // either case, SelectedJob and JobName stay null and the "Job cannot be
                    // blank." rule reports an error.
                    _selectedJob = jobList.FirstOrDefault(x => x.PstId == entity.PstIdTrigger);
                }
                else
                {
                    _selectedJob = jobList.FirstOrDefault(x => x.PjbId == selectedJobId);

                }
                _jobName = _selectedJob?.JobName;
            }
            RaisePropertyChanged(() => ConditionColor);
            RaisePropertyChanged(() => SelectedJob);
            RaisePropertyChanged(() => JobName);

            // The entity's TcmId chooses the condition. For example, a TcmId absent from
            // conditionsList leaves SelectedCondition and Condition null.
            if (SelectedCondition == null)
            {
                _selectedCondition = conditionsList.Where(x => x.TcmId == this.TcmId).FirstOrDefault();
                _condition = _selectedCondition?.TcmDescription;
                RaisePropertyChanged(() => SelectedCondition);
                RaisePropertyChanged(() => Condition);
            }
        }
        /// <summary>
        /// Validation rules are registered through OnInitialised, which runs after the base
        /// constructor.
        /// </summary>
        public CBMConditionalTriggerJobViewModel(CBMConditionalTriggerJob entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised(); // User code initialization
        }
        public CBMConditionalTriggerJobViewModel(INavigationContext context)
            : this(context, true)
        {
        }
        /// <summary>
        /// Builds a new, empty entity. OnCreated runs before OnInitialised.
        /// </summary>
        public CBMConditionalTriggerJobViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CBMConditionalTriggerJob(), context, true, isStartMarkingDirty, true)
        {
            OnCreated(); // User code initialization            
            OnInitialised(); // User code initialization
        }
        /// <summary>
        /// This constructor skips OnInitialised, so no blank-field validation is registered for
        /// instances built this way.
        /// </summary>
        public CBMConditionalTriggerJobViewModel()
            : base()
        {
        }

        /// <summary>
        /// Compares TcmId with the key values of four standard conditions in order and returns the
        /// first match's KPI. Any other id, including null, gives Blue; for example, a TcmId equal
        /// to the Service key gives Amber.
        /// </summary>
        private KPI GetConditonColour()
        {
            if (TcmId == EnumsHelper.GetKeyValue(CbmStandardCondition.AsFound))
            {
                return KPI.Red;
            }
            else if (TcmId == EnumsHelper.GetKeyValue(CbmStandardCondition.Service))
            {
                return KPI.Amber;
            }
            else if (TcmId == EnumsHelper.GetKeyValue(CbmStandardCondition.Alarm))
            {
                return KPI.AmberBlinking;
            }
            else if (TcmId == EnumsHelper.GetKeyValue(CbmStandardCondition.Shutdown))
            {
                return KPI.RedBlinking;
            }
            return KPI.Blue;
        }
        private void RaiseConditionalValuesChanged()
        {
            ConditionalValuesChanged?.Invoke();
        }
        #endregion

        #region User Code
        /// <summary>
        /// Occurs after the instance was allocated in memory and before any fields are initialised
        /// </summary>
        private void OnCreated()
        {
        }

        /// <summary>
        /// Occurs after all fields are initialised in the constructor.
        /// </summary>
        private void OnInitialised()
        {
            // An empty string means the field is valid; a null selection returns the message.
            AddPropertyValidation(() => SelectedCondition, () =>
            {
                return SelectedCondition == null ? "Condition cannot be blank." : string.Empty;
            });
            AddPropertyValidation(() => SelectedJob, () =>
            {
                return SelectedJob == null ? "Job cannot be blank." : string.Empty;
            });
        }
        /// <summary>
        /// Occurs just before the property value changes forms a user interface
        /// </summary>
        private void OnCtjIdChanging(ref string value)
        {
        }

        /// <summary>
        /// Occurs after the property value changed from a user interface
        /// </summary>
        private void OnCtjIdChanged()
        {
        }

        /// <summary>
        /// Occurs just before the property value changes forms a user interface
        /// </summary>
        private void OnTcmIdChanging(ref string value)
        {
        }

        /// <summary>
        /// Occurs after the property value changed from a user interface
        /// </summary>
        private void OnTcmIdChanged()
        {
            // ConditionColor has no setter, so this notification is how a TcmId change reaches
            // bindings on the colour.
            RaisePropertyChanged(() => ConditionColor);
        }
        /// <summary>
        /// Occurs just before the property value changes forms a user interface
        /// </summary>
        private void OnPstIdTriggerChanging(ref string value)
        {
        }

        /// <summary>
        /// Occurs after the property value changed from a user interface
        /// </summary>
        private void OnPstIdTriggerChanged()
        {
        }

        /// <summary>
        /// Occurs just before the property value changes forms a user interface
        /// </summary>
        private void OnIsDeletedChanging(ref bool value)
        {
        }

        /// <summary>
        /// Occurs after the property value changed from a user interface
        /// </summary>
        private void OnIsDeletedChanged()
        {
        }
        #endregion

        #region Cleanup
        /// <summary>
        /// Clears the callback first, so nulling SelectedJob and SelectedCondition through their
        /// setters clears JobName and Condition without invoking ConditionalValuesChanged. Each
        /// selected child is cleaned up before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (ConditionalValuesChanged != null)
            {
                ConditionalValuesChanged = null;
            }
            if (SelectedJob != null)
            {
                SelectedJob.Cleanup();
                SelectedJob = null;
            }
            if (SelectedCondition != null)
            {
                SelectedCondition.Cleanup();
                SelectedCondition = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
