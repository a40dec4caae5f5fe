/*
 * Wraps a LinkedDefectsByProjectResponse entity so a view can bind to one linked defect row. Each
 * property reads from and writes to the entity, reports real changes as dirty and raises change
 * notifications. Two commands lead from the row to other screens. One opens the defect editor with
 * its vessel, area and component context, and the other opens its requisitions when the count is
 * positive. Each property setter calls a pair of partial hooks: a Changing hook that may rewrite
 * the incoming value, and a Changed hook that runs only after a real change. The constructor
 * supplies a new empty entity, and Cleanup drops the cached commands before the base cleanup runs.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Framework.Common.Model.Marine.Maintainer.Project;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.ProjectMaintainer
{
    public partial class LinkedDefectsByProjectResponseViewModel : BaseEntityWrapper<LinkedDefectsByProjectResponse>
    {
		/// <summary>
		/// Cached instance behind NavigateViewDefectCommand; it stays null until that command
		/// property is first read.
		/// </summary>
		private RelayCommand _navigateViewDefectCommand;
		/// <summary>
		/// Cached instance behind NavigateLinkedRequistionCommand; unlike the other command, it
		/// carries a can-execute check based on RequisitionCount.
		/// </summary>
		private RelayCommand _navigateLinkedRequistionCommand;

		#region Notice: Do not remove these lines (must have the word "Entity")! If there is a compiler error then you forgot to set the Entity within any constructor.

		/// <summary>
		/// Every property follows the same pattern. With no Entity, reads return the default value
		/// and writes are ignored. The Changing hook can alter the incoming value before it is
		/// compared. Dirty marking and the Changed hook run only when the value differs, but the
		/// change notification is always raised.
		/// </summary>
		public string VesId
        {
            get { return Entity != null ? Entity.VesId : null; }
            set
            {
                if (Entity != null)
                {
                    OnVesIdChanging(ref value);
                    // object.Equals on two strings compares their characters ordinally and
                    // case-sensitively. So "ab" to "AB" counts as a change and marks the wrapper
                    // dirty, two nulls count as equal, and null to an empty string counts as a
                    // change.
                    if (!object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        // The entity is updated and dirty marking is requested before
                        // OnVesIdChanged runs, so the Changed hook reads the new value from
                        // Entity.
                        AddConditionalIsDirty();
                        OnVesIdChanged();
                    }
                    // Because this runs for an equal value too, a binding that writes back the
                    // same text still gets a notification on every assignment.
                    RaisePropertyChanged(() => VesId);
                }
             }
        }
        
        public string VesName
        {
            get { return Entity != null ? Entity.VesName : null; }
            set
            {
                if (Entity != null)
                {
                    OnVesNameChanging(ref value);
                    if (!object.Equals(Entity.VesName, value))
                    {
                        // VesName travels with VesId into the defect editor, so a change here
                        // alters what the editor receives the next time the command runs.
                        Entity.VesName = value;
                        AddConditionalIsDirty();
                        OnVesNameChanged();
                    }
                    RaisePropertyChanged(() => VesName);
                }
             }
        }
        
        public string DwoId
        {
            get { return Entity != null ? Entity.DwoId : null; }
            set
            {
                if (Entity != null)
                {
                    OnDwoIdChanging(ref value);
                    if (!object.Equals(Entity.DwoId, value))
                    {
                        // Both commands read DwoId: it goes to the defect editor and is copied
                        // into the requisition basket, so a change here alters both navigations on
                        // their next run.
                        Entity.DwoId = value;
                        AddConditionalIsDirty();
                        OnDwoIdChanged();
                    }
                    RaisePropertyChanged(() => DwoId);
                }
             }
        }
        
        public string DefectNumber
        {
            get { return Entity != null ? Entity.DefectNumber : null; }
            set
            {
                if (Entity != null)
                {
                    OnDefectNumberChanging(ref value);
                    if (!object.Equals(Entity.DefectNumber, value))
                    {
                        // DefectNumber and DefectName are copied into the basket sent to the
                        // requisition screen, and the copy is taken at the moment the command
                        // runs.
                        Entity.DefectNumber = value;
                        AddConditionalIsDirty();
                        OnDefectNumberChanged();
                    }
                    RaisePropertyChanged(() => DefectNumber);
                }
             }
        }
        
        public string DefectName
        {
            get { return Entity != null ? Entity.DefectName : null; }
            set
            {
                if (Entity != null)
                {
                    OnDefectNameChanging(ref value);
                    if (!object.Equals(Entity.DefectName, value))
                    {
                        Entity.DefectName = value;
                        AddConditionalIsDirty();
                        OnDefectNameChanged();
                    }
                    RaisePropertyChanged(() => DefectName);
                }
             }
        }
        
        public string SiteTypeId
        {
            get { return Entity != null ? Entity.SiteTypeId : null; }
            set
            {
                if (Entity != null)
                {
                    OnSiteTypeIdChanging(ref value);
                    if (!object.Equals(Entity.SiteTypeId, value))
                    {
                        // Neither navigation receives any of the three site type values, so
                        // changing them affects only what the view shows and the dirty state.
                        Entity.SiteTypeId = value;
                        AddConditionalIsDirty();
                        OnSiteTypeIdChanged();
                    }
                    RaisePropertyChanged(() => SiteTypeId);
                }
             }
        }
        
        public string SiteTypeShortCode
        {
            get { return Entity != null ? Entity.SiteTypeShortCode : null; }
            set
            {
                if (Entity != null)
                {
                    OnSiteTypeShortCodeChanging(ref value);
                    if (!object.Equals(Entity.SiteTypeShortCode, value))
                    {
                        Entity.SiteTypeShortCode = value;
                        AddConditionalIsDirty();
                        OnSiteTypeShortCodeChanged();
                    }
                    RaisePropertyChanged(() => SiteTypeShortCode);
                }
             }
        }
        
        public string SiteTypeDescription
        {
            get { return Entity != null ? Entity.SiteTypeDescription : null; }
            set
            {
                if (Entity != null)
                {
                    OnSiteTypeDescriptionChanging(ref value);
                    if (!object.Equals(Entity.SiteTypeDescription, value))
                    {
                        Entity.SiteTypeDescription = value;
                        AddConditionalIsDirty();
                        OnSiteTypeDescriptionChanged();
                    }
                    RaisePropertyChanged(() => SiteTypeDescription);
                }
             }
        }
        
        /// <summary>
        /// Navigation to linked requisitions is allowed only when this count is positive. Changing
        /// the count through this setter does not refresh the command's enabled state.
        /// </summary>
        public int RequisitionCount
        {
            get { return Entity != null ? Entity.RequisitionCount : 0; }
            set
            {
                if (Entity != null)
                {
                    OnRequisitionCountChanging(ref value);
                    // object.Equals boxes both ints and compares them by value, so assigning the
                    // same count does not mark the wrapper dirty.
                    if (!object.Equals(Entity.RequisitionCount, value))
                    {
                        Entity.RequisitionCount = value;
                        AddConditionalIsDirty();
                        OnRequisitionCountChanged();
                    }
                    RaisePropertyChanged(() => RequisitionCount);
                }
             }
        }
        
        public string StatusId
        {
            get { return Entity != null ? Entity.StatusId : null; }
            set
            {
                if (Entity != null)
                {
                    OnStatusIdChanging(ref value);
                    if (!object.Equals(Entity.StatusId, value))
                    {
                        // The status values, like the site type values, are passed to neither
                        // navigation call.
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                        OnStatusIdChanged();
                    }
                    RaisePropertyChanged(() => StatusId);
                }
             }
        }
        
        public string Status
        {
            get { return Entity != null ? Entity.Status : null; }
            set
            {
                if (Entity != null)
                {
                    OnStatusChanging(ref value);
                    if (!object.Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                        OnStatusChanged();
                    }
                    RaisePropertyChanged(() => Status);
                }
             }
        }
        
        public string StatusDescription
        {
            get { return Entity != null ? Entity.StatusDescription : null; }
            set
            {
                if (Entity != null)
                {
                    OnStatusDescriptionChanging(ref value);
                    if (!object.Equals(Entity.StatusDescription, value))
                    {
                        Entity.StatusDescription = value;
                        AddConditionalIsDirty();
                        OnStatusDescriptionChanged();
                    }
                    RaisePropertyChanged(() => StatusDescription);
                }
             }
        }
        
        public string PriorityId
        {
            get { return Entity != null ? Entity.PriorityId : null; }
            set
            {
                if (Entity != null)
                {
                    OnPriorityIdChanging(ref value);
                    if (!object.Equals(Entity.PriorityId, value))
                    {
                        Entity.PriorityId = value;
                        AddConditionalIsDirty();
                        OnPriorityIdChanged();
                    }
                    RaisePropertyChanged(() => PriorityId);
                }
             }
        }
        
        public string Priority
        {
            get { return Entity != null ? Entity.Priority : null; }
            set
            {
                if (Entity != null)
                {
                    OnPriorityChanging(ref value);
                    if (!object.Equals(Entity.Priority, value))
                    {
                        // Priority and AccountCode are copied into the requisition basket along
                        // with the defect name, number, DwoId and count.
                        Entity.Priority = value;
                        AddConditionalIsDirty();
                        OnPriorityChanged();
                    }
                    RaisePropertyChanged(() => Priority);
                }
             }
        }
        
        public string AccountCode
        {
            get { return Entity != null ? Entity.AccountCode : null; }
            set
            {
                if (Entity != null)
                {
                    OnAccountCodeChanging(ref value);
                    if (!object.Equals(Entity.AccountCode, value))
                    {
                        Entity.AccountCode = value;
                        AddConditionalIsDirty();
                        OnAccountCodeChanged();
                    }
                    RaisePropertyChanged(() => AccountCode);
                }
             }
        }
        
        public System.DateTime? EstimatedCompleteDate
        {
            // default(DateTime?) is null, so a missing Entity reads as no date rather than
            // DateTime.MinValue.
            get { return Entity != null ? Entity.EstimatedCompleteDate : default(System.DateTime?); }
            set
            {
                if (Entity != null)
                {
                    OnEstimatedCompleteDateChanging(ref value);
                    // Boxing a null DateTime? gives null, so assigning null over an empty date is
                    // no change. Two set dates compare by DateTime.Equals, which checks ticks
                    // only. The same tick value tagged Utc in one and Local in the other counts as
                    // equal, so it is not stored and does not mark the wrapper dirty.
                    if (!object.Equals(Entity.EstimatedCompleteDate, value))
                    {
                        Entity.EstimatedCompleteDate = value;
                        AddConditionalIsDirty();
                        OnEstimatedCompleteDateChanged();
                    }
                    RaisePropertyChanged(() => EstimatedCompleteDate);
                }
             }
        }
        
        public System.DateTime? ActualCompleteDate
        {
            get { return Entity != null ? Entity.ActualCompleteDate : default(System.DateTime?); }
            set
            {
                if (Entity != null)
                {
                    OnActualCompleteDateChanging(ref value);
                    if (!object.Equals(Entity.ActualCompleteDate, value))
                    {
                        // Going from null to any date is a change here, but the Changing hook runs
                        // first and can turn the incoming date back into null.
                        Entity.ActualCompleteDate = value;
                        AddConditionalIsDirty();
                        OnActualCompleteDateChanged();
                    }
                    RaisePropertyChanged(() => ActualCompleteDate);
                }
             }
        }
        
        /// <summary>
        /// When Entity is null, this reads false.
        /// </summary>
        public bool IsCritical
        {
            get { return Entity != null ? Entity.IsCritical : default(bool); }
            set
            {
                if (Entity != null)
                {
                    OnIsCriticalChanging(ref value);
                    if (!object.Equals(Entity.IsCritical, value))
                    {
                        // Boxed bools compare by value, so writing true over true leaves the
                        // entity untouched but still notifies the view.
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                        OnIsCriticalChanged();
                    }
                    RaisePropertyChanged(() => IsCritical);
                }
             }
        }
        
        public string SystemAreaId
        {
            get { return Entity != null ? Entity.SystemAreaId : null; }
            set
            {
                if (Entity != null)
                {
                    OnSystemAreaIdChanging(ref value);
                    if (!object.Equals(Entity.SystemAreaId, value))
                    {
                        // The defect editor receives SystemAreaId, ComponentId and
                        // ParentComponentId. SystemAreaId and ComponentId go right after ID, and
                        // ParentComponentId comes after the form name.
                        Entity.SystemAreaId = value;
                        AddConditionalIsDirty();
                        OnSystemAreaIdChanged();
                    }
                    RaisePropertyChanged(() => SystemAreaId);
                }
             }
        }
        
        public string ComponentId
        {
            get { return Entity != null ? Entity.ComponentId : null; }
            set
            {
                if (Entity != null)
                {
                    OnComponentIdChanging(ref value);
                    if (!object.Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                        OnComponentIdChanged();
                    }
                    RaisePropertyChanged(() => ComponentId);
                }
             }
        }
        
        public string ParentComponentId
        {
            get { return Entity != null ? Entity.ParentComponentId : null; }
            set
            {
                if (Entity != null)
                {
                    OnParentComponentIdChanging(ref value);
                    if (!object.Equals(Entity.ParentComponentId, value))
                    {
                        Entity.ParentComponentId = value;
                        AddConditionalIsDirty();
                        OnParentComponentIdChanged();
                    }
                    RaisePropertyChanged(() => ParentComponentId);
                }
             }
        }
        
        /// <summary>
        /// When Entity is null, this reads 0, the same as an empty result.
        /// </summary>
        public int TotalRecords
        {
            get { return Entity != null ? Entity.TotalRecords : 0; }
            set
            {
                if (Entity != null)
                {
                    OnTotalRecordsChanging(ref value);
                    if (!object.Equals(Entity.TotalRecords, value))
                    {
                        // No other member of this class reads TotalRecords; the value is exposed
                        // for binding next to the row values.
                        Entity.TotalRecords = value;
                        AddConditionalIsDirty();
                        OnTotalRecordsChanged();
                    }
                    RaisePropertyChanged(() => TotalRecords);
                }
             }
        }

        /// <summary>
        /// Commands are created on first use. Cleanup sets them back to null, so a later access
        /// creates new instances.
        /// </summary>
        public RelayCommand NavigateViewDefectCommand => _navigateViewDefectCommand ?? (_navigateViewDefectCommand = new RelayCommand(NavigateViewDefect));
        /// <summary>
        /// The can-execute delegate is passed here, so the command reports itself as not executable
        /// whenever RequisitionCount is 0 or lower.
        /// </summary>
        public RelayCommand NavigateLinkedRequistionCommand => _navigateLinkedRequistionCommand ?? (_navigateLinkedRequistionCommand = new RelayCommand(NavigateLinkedRequistion, CanNavigateLinkedRequistion));
		#endregion

        /// <summary>
        /// The wrapper always starts with a new, empty response, and the hooks run in a fixed
        /// order: OnCreated, then OnInitialised. Because Entity is never null after this, the null
        /// checks in the properties only matter if the base class replaces it.
        /// </summary>
        public LinkedDefectsByProjectResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new LinkedDefectsByProjectResponse(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Every argument is read when the command runs, so values set through the properties just
        /// before, such as a new ComponentId, are the ones sent. The defect is identified by the
        /// base wrapper's ID, not by DwoId or DefectNumber.
        /// </summary>
        private void NavigateViewDefect()
        {
            // A blank or missing form name from global settings falls back to "Technical Defect".
            // The defect is opened by the wrapper's ID together with the vessel, area and
            // component context.
            VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefect(NavigationContext, ID, SystemAreaId, ComponentId,
                VesId, VesName, DwoId,
                VMService.ModuleService.GlobalSettings != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.GlobalSettings.DefectFormName) ? VMService.ModuleService.GlobalSettings.DefectFormName : "Technical Defect",
                ParentComponentId, false, true);
        }
        /// <summary>
        /// For example, a RequisitionCount of 3 gives true, while 0, a negative count, or a wrapper
        /// with no Entity (which reads 0) gives false.
        /// </summary>
        private bool CanNavigateLinkedRequistion()
        {
            return RequisitionCount > 0;
        }
        /// <summary>
        /// A new basket object is built on each run, so anything the requisition screen changes on
        /// it never flows back into this wrapper's entity. VesId is passed beside the basket rather
        /// than inside it.
        /// </summary>
        private void NavigateLinkedRequistion()
        {
            // Only the fields needed to show requisitions are copied into a new basket response.
            // Any other basket fields keep their default values.
            VMService.ModuleNavigationService.DefectManager.NavigateRequisition(NavigationContext, new DefectWorkBasketResponse()
            {
                DefectName = this.DefectName,
                DefectNumber = this.DefectNumber,
                DwoId = this.DwoId,
                RequisitionCount = this.RequisitionCount,
                Priority = Priority,
                AccountCode = AccountCode
            }, VesId);
        }

        #region Cleanup
        /// <summary>
        /// A control still bound to an old command keeps that instance after this; only later reads
        /// of the command properties get new ones.
        /// </summary>
        public override void Cleanup()
		{
            _navigateLinkedRequistionCommand = null;
            _navigateViewDefectCommand = null;
            base.Cleanup();
		}
		#endregion
		/// <summary>
		/// Partial hooks with no implementing declaration are removed at compile time along with
		/// every call to them, so unused hooks cost nothing. Because the hooks return void, a
		/// Changing hook can affect the stored value only through its ref parameter.
		/// </summary>
		partial void OnVesIdChanging(ref string value);
		partial void OnVesIdChanged();
		partial void OnVesNameChanging(ref string value);
		partial void OnVesNameChanged();
		partial void OnDwoIdChanging(ref string value);
		partial void OnDwoIdChanged();
		partial void OnDefectNumberChanging(ref string value);
		partial void OnDefectNumberChanged();
		partial void OnDefectNameChanging(ref string value);
		partial void OnDefectNameChanged();
		partial void OnSiteTypeIdChanging(ref string value);
		partial void OnSiteTypeIdChanged();
		partial void OnSiteTypeShortCodeChanging(ref string value);
		partial void OnSiteTypeShortCodeChanged();
		partial void OnSiteTypeDescriptionChanging(ref string value);
		partial void OnSiteTypeDescriptionChanged();
		/// <summary>
		/// Whatever value the hook leaves in the ref parameter is what gets compared, stored and
		/// later tested against zero by CanNavigateLinkedRequistion.
		/// </summary>
		partial void OnRequisitionCountChanging(ref int value);
		partial void OnRequisitionCountChanged();
		partial void OnStatusIdChanging(ref string value);
		partial void OnStatusIdChanged();
		partial void OnStatusChanging(ref string value);
		partial void OnStatusChanged();
		partial void OnStatusDescriptionChanging(ref string value);
		partial void OnStatusDescriptionChanged();
		partial void OnPriorityIdChanging(ref string value);
		partial void OnPriorityIdChanged();
		partial void OnPriorityChanging(ref string value);
		partial void OnPriorityChanged();
		partial void OnAccountCodeChanging(ref string value);
		partial void OnAccountCodeChanged();
		/// <summary>
		/// A date hook may set the value to null, which clears the stored date if one was set and
		/// then marks the wrapper dirty.
		/// </summary>
		partial void OnEstimatedCompleteDateChanging(ref System.DateTime? value);
		partial void OnEstimatedCompleteDateChanged();
		partial void OnActualCompleteDateChanging(ref System.DateTime? value);
		partial void OnActualCompleteDateChanged();
		partial void OnIsCriticalChanging(ref bool value);
		partial void OnIsCriticalChanged();
		partial void OnSystemAreaIdChanging(ref string value);
		partial void OnSystemAreaIdChanged();
		partial void OnComponentIdChanging(ref string value);
		partial void OnComponentIdChanged();
		partial void OnParentComponentIdChanging(ref string value);
		partial void OnParentComponentIdChanged();
		/// <summary>
		/// With no implementation, the incoming record count is compared and stored exactly as
		/// given.
		/// </summary>
		partial void OnTotalRecordsChanging(ref int value);
		partial void OnTotalRecordsChanged();
	}
}
