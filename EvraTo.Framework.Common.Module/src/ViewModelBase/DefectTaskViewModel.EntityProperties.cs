/*
 * Wraps a DefectTask entity for UI binding. Each task field reads through to the wrapped entity
 * and is written back only when an entity is present; AddConditionalIsDirty is called only when
 * the value actually differs. Expansion state and a collection of mapped work-order view models
 * live in _isExpanded and _defectTask. Constructors either wrap a supplied entity or build a new
 * DefectTask, then set up validation.
 */
#region Using Directives
using System;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Linq.Expressions;
using EvraTo.Framework.Resource;
using GalaSoft.MvvmLight.CommandWpf;
using System.Threading;
using System.Windows;
using EvraTo.DataServices.Shared.Contracts;
#endregion Using Directives


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class DefectTaskViewModel : BaseEntityWrapper<DefectTask>
    {

        #region Delegates
        #endregion Delegates
        #region Private Variables
        #endregion Private Variables

        #region Public Properties

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                // The OnIsExpandedChanged callback runs on every assignment, even when the value
                // is unchanged, because it does not depend on what Set reports.
                Set(() => IsExpanded, ref _isExpanded, value);
                if (OnIsExpandedChanged != null)
                    OnIsExpandedChanged.Invoke(this);
            }
        }

        public SpecialisedObservableCollection<DefectTaskMappedWorkOrderViewModel> DefectTask
        {
            get { return _defectTask; }
            set { Set(() => DefectTask, ref _defectTask, value); }
        }
        #endregion Public Properties

        #region Overriden Methods


        protected override string GetSuccessSaveMessage(DefectTask entity)
        {
            // The update of an existing task maps to the update message, while creation uses the
            // save message.
            return Messages.TaskNameUpdateSuccessMessage;
        }

        protected override string GetSuccessCreateMessage(DefectTask entity)
        {
            return Messages.TaskNameSaveSuccessMessage;
        }

        #endregion Overriden Methods
        #region Private Methods
        #endregion Private Methods
        #region Public Methods
        #endregion Public Methods

        public string DtlId
        {
            // This reads null when no entity is wrapped.
            get { return Entity?.DtlId; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal, so writing null over null does not
                    // mark the wrapper dirty. The change notification below still fires on every
                    // set while an entity exists. With no entity, the write is dropped without
                    // notification.
                    if (!object.Equals(Entity.DtlId, value))
                    {
                        Entity.DtlId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DtlId);
                }
            }
        }
        public string VesId
        {
            get { return Entity?.VesId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }
        public string TaskName
        {
            get { return Entity?.TaskName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TaskName, value))
                    {
                        Entity.TaskName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TaskName);
                }
            }
        }
        public int MappedWorkOrderCount
        {
            // This reads 0 when no entity is wrapped.
            get { return Entity?.MappedWorkOrderCount??0; }
            set
            {
                if (Entity != null)
                {
                    // For example, if the entity holds 3 and 3 is assigned, nothing is marked
                    // dirty, but bindings are still notified.
                    if (!object.Equals(Entity.MappedWorkOrderCount, value))
                    {
                        Entity.MappedWorkOrderCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MappedWorkOrderCount);
                }
            }
        }

        #region Constructor

        /// <summary>
        /// isStartMarkingDirty defaults to true.
        /// </summary>
        public DefectTaskViewModel(DefectTask entity, INavigationContext context) : this(entity, context, true)
        { }

        /// <summary>
        /// The third base argument is false here, but true in the constructor that builds a new
        /// DefectTask.
        /// </summary>
        public DefectTaskViewModel(DefectTask entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public DefectTaskViewModel(INavigationContext context) : this(context, true)
        { }

        public DefectTaskViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new DefectTask(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// This constructor skips OnInitialised, so no validation is created for instances built
        /// this way.
        /// </summary>
        public DefectTaskViewModel()
        {
        }

        private void OnInitialised()
        {
            CreateValidation();
        }
        #endregion Constructor
    }
}
