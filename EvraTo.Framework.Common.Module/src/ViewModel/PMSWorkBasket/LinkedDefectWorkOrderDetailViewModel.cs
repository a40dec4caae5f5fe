/*
 * Wraps a LinkedDefectWorkOrderDetail entity as a bindable row for a defect linked to a work
 * order. Each wrapped property reads from and writes through to Entity, marks the row dirty on a
 * real change and raises change notification. Alongside these it keeps view-only state (deletion
 * flag, additional detail, add-button flag, CoC requirement). It also offers two commands: one
 * opens the linked defect, the other flags the row as deleted after the user confirms. The owner
 * of the row learns of that flag through the OnDeletedChanged callback. IsCocRequired is worked
 * out once, at construction, from DalIdCocStatus.
 */
using System;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Marine.PMSWorkBasket;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Contracts.Custom.Common;
using VesModuleAssociationDetail = EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail;
namespace EvraTo.Framework.Common.Module.ViewModel.PMSWorkBasket
{
    public partial class LinkedDefectWorkOrderDetailViewModel : BaseEntityWrapper<LinkedDefectWorkOrderDetail>
    {
        #region "Variables"
        /// <summary>
        /// Callback assigned by whoever holds this row; it is invoked from OnIsDeletedChanged only
        /// when IsDeleted really changes value, and an unassigned callback is simply skipped.
        /// </summary>
        public Action OnDeletedChanged;
        /// <summary>
        /// Set to true by Unlink after confirmation; it lives only in this view model and is not
        /// written to Entity.
        /// </summary>
        private bool _isDeleted;
        private string _additionalDetail;
        private Guid _additionalDetailRowIdentifier;
        private bool _isAddButton;
        /// <summary>
        /// Written only by OnInitialised and exposed without a setter, so it keeps its
        /// construction-time value even if DalIdCocStatus is changed later.
        /// </summary>
        private bool _isCocRequired;
        #endregion
        #region Wrapped Object Properties
        /// <summary>
        /// All wrapped properties follow this pattern. The getter yields null when there is no
        /// Entity, and the setter is ignored in that case. The Changing hook may rewrite the value
        /// by ref before it is compared. Only a real difference writes the entity, marks dirty and
        /// calls the Changed hook. Notification is raised even when nothing changed, for example
        /// when "A" is set over "A", so bindings refresh to any value the hook adjusted.
        /// </summary>
        public string DefectNo
        {
            get
            {
                return Entity == null ? null : Entity.DefectNo;
            }
            set
            {
                if (Entity != null)
                {
                    OnDefectNoChanging(ref value);

                    if (!Equals(Entity.DefectNo, value))
                    {
                        Entity.DefectNo = value; AddConditionalIsDirty();
                        OnDefectNoChanged();
                    }
                    RaisePropertyChanged(() => DefectNo);
                }
            }
        }
        public string DefectTitle
        {
            get
            {
                return Entity == null ? null : Entity.DefectTitle;
            }
            set
            {
                if (Entity != null)
                {
                    OnDefectTitleChanging(ref value);

                    if (!Equals(Entity.DefectTitle, value))
                    {
                        Entity.DefectTitle = value; AddConditionalIsDirty();
                        OnDefectTitleChanged();
                    }
                    RaisePropertyChanged(() => DefectTitle);
                }
            }
        }
        /// <summary>
        /// Equals on nullable dates compares the values, so assigning the same date twice neither
        /// marks dirty nor calls the Changed hook.
        /// </summary>
        public DateTime? CurrentDueDate
        {
            get
            {
                return Entity == null ? null : Entity.CurrentDueDate;
            }
            set
            {
                if (Entity != null)
                {
                    OnCurrentDueDateChanging(ref value);

                    if (!Equals(Entity.CurrentDueDate, value))
                    {
                        Entity.CurrentDueDate = value; AddConditionalIsDirty();
                        OnCurrentDueDateChanged();
                    }
                    RaisePropertyChanged(() => CurrentDueDate);
                }
            }
        }
        public DateTime? DateCompleted
        {
            get
            {
                return Entity == null ? null : Entity.DateCompleted;
            }
            set
            {
                if (Entity != null)
                {
                    OnDateCompletedChanging(ref value);

                    if (!Equals(Entity.DateCompleted, value))
                    {
                        Entity.DateCompleted = value; AddConditionalIsDirty();
                        OnDateCompletedChanged();
                    }
                    RaisePropertyChanged(() => DateCompleted);
                }
            }
        }
        public string DefectStatus
        {
            get
            {
                return Entity == null ? null : Entity.DefectStatus;
            }
            set
            {
                if (Entity != null)
                {
                    OnDefectStatusChanging(ref value);

                    if (!Equals(Entity.DefectStatus, value))
                    {
                        Entity.DefectStatus = value; AddConditionalIsDirty();
                        OnDefectStatusChanged();
                    }
                    RaisePropertyChanged(() => DefectStatus);
                }
            }
        }
        public string DefectId
        {
            get
            {
                return Entity == null ? null : Entity.DefectId;
            }
            set
            {
                if (Entity != null)
                {
                    OnDefectIdChanging(ref value);

                    if (!Equals(Entity.DefectId, value))
                    {
                        Entity.DefectId = value; AddConditionalIsDirty();
                        OnDefectIdChanged();
                    }
                    RaisePropertyChanged(() => DefectId);
                }
            }
        }
        /// <summary>
        /// Unlike the other wrapped properties, this one has no Changing or Changed hook, so its
        /// value is stored exactly as given. It is one of the two values NavigateToDefectView
        /// requires.
        /// </summary>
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
                        Entity.VesselId = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        public string VmaId
        {
            get
            {
                return Entity == null ? null : Entity.VmaId;
            }
            set
            {
                if (Entity != null)
                {
                    OnVmaIdChanging(ref value);

                    if (!Equals(Entity.VmaId, value))
                    {
                        Entity.VmaId = value; AddConditionalIsDirty();
                        OnVmaIdChanged();
                    }
                    RaisePropertyChanged(() => VmaId);
                }
            }
        }
        public string AssociationRelatedId
        {
            get
            {
                return Entity == null ? null : Entity.AssociationRelatedId;
            }
            set
            {
                if (Entity != null)
                {
                    OnAssociationRelatedIdChanging(ref value);

                    if (!Equals(Entity.AssociationRelatedId, value))
                    {
                        Entity.AssociationRelatedId = value; AddConditionalIsDirty();
                        OnAssociationRelatedIdChanged();
                    }
                    RaisePropertyChanged(() => AssociationRelatedId);
                }
            }
        }
        public string PlannedFor
        {
            get
            {
                return Entity == null ? null : Entity.PlannedFor;
            }
            set
            {
                if (Entity != null)
                {
                    OnPlannedForChanging(ref value);

                    if (!Equals(Entity.PlannedFor, value))
                    {
                        Entity.PlannedFor = value; AddConditionalIsDirty();
                        OnPlannedForChanged();
                    }
                    RaisePropertyChanged(() => PlannedFor);
                }
            }
        }
        /// <summary>
        /// Null and 0 count as different values here, so setting 0 over a null count marks the row
        /// dirty.
        /// </summary>
        public int? LinkedRequisitionCount
        {
            get
            {
                return Entity == null ? null : Entity.LinkedRequisitionCount;
            }
            set
            {
                if (Entity != null)
                {
                    OnLinkedRequisitionCountChanging(ref value);

                    if (!Equals(Entity.LinkedRequisitionCount, value))
                    {
                        Entity.LinkedRequisitionCount = value; AddConditionalIsDirty();
                        OnLinkedRequisitionCountChanged();
                    }
                    RaisePropertyChanged(() => LinkedRequisitionCount);
                }
            }
        }
        public string DefectCategory
        {
            get
            {
                return Entity == null ? null : Entity.DefectCategory;
            }
            set
            {
                if (Entity != null)
                {
                    OnDefectCategoryChanging(ref value);

                    if (!Equals(Entity.DefectCategory, value))
                    {
                        Entity.DefectCategory = value; AddConditionalIsDirty();
                        OnDefectCategoryChanged();
                    }
                    RaisePropertyChanged(() => DefectCategory);
                }
            }
        }
        public string DwcId
        {
            get
            {
                return Entity == null ? null : Entity.DwcId;
            }
            set
            {
                if (Entity != null)
                {
                    OnDwcIdChanging(ref value);

                    if (!Equals(Entity.DwcId, value))
                    {
                        Entity.DwcId = value; AddConditionalIsDirty();
                        OnDwcIdChanged();
                    }
                    RaisePropertyChanged(() => DwcId);
                }
            }
        }
        /// <summary>
        /// OnInitialised reads this at construction to decide IsCocRequired; later assignments
        /// update the entity but do not recompute that flag.
        /// </summary>
        public string DalIdCocStatus
        {
            get
            {
                return Entity == null ? null : Entity.DalIdCocStatus;
            }
            set
            {
                if (Entity != null)
                {
                    OnDalIdCocStatusChanging(ref value);

                    if (!Equals(Entity.DalIdCocStatus, value))
                    {
                        Entity.DalIdCocStatus = value; AddConditionalIsDirty();
                        OnDalIdCocStatusChanged();
                    }
                    RaisePropertyChanged(() => DalIdCocStatus);
                }
            }
        }
        public string Responsibility
        {
            get
            {
                return Entity == null ? null : Entity.Responsibility;
            }
            set
            {
                if (Entity != null)
                {
                    OnResponsibilityChanging(ref value);

                    if (!Equals(Entity.Responsibility, value))
                    {
                        Entity.Responsibility = value; AddConditionalIsDirty();
                        OnResponsibilityChanged();
                    }
                    RaisePropertyChanged(() => Responsibility);
                }
            }
        }
        public string ComponentName
        {
            get
            {
                return Entity == null ? null : Entity.ComponentName;
            }
            set
            {
                if (Entity != null)
                {
                    OnComponentNameChanging(ref value);

                    if (!Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value; AddConditionalIsDirty();
                        OnComponentNameChanged();
                    }
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }

        #endregion
        #region "Properties"
        /// <summary>
        /// Set returns true only when the value differs, so OnDeletedChanged fires once per real
        /// transition; setting true twice fires it once.
        /// </summary>
        public bool IsDeleted
        {
            get
            {
                return _isDeleted;
            }
            set
            {
                if (Set(() => IsDeleted, ref _isDeleted, value))
                {
                    OnIsDeletedChanged();
                }
            }
        }

        /// <summary>
        /// Held in this view model rather than on Entity, so it is not part of the wrapped entity's
        /// data.
        /// </summary>
        public string AdditionalDetail
        {
            get
            {
                return _additionalDetail;
            }
            set
            {
                Set(() => AdditionalDetail, ref _additionalDetail, value);
            }
        }

        public Guid AdditionalDetailRowIdentifier
        {
            get
            {
                return _additionalDetailRowIdentifier;
            }
            set
            {
                Set(() => AdditionalDetailRowIdentifier, ref _additionalDetailRowIdentifier, value);
            }
        }

        /// <summary>
        /// Plain view flag stored only here; nothing in this class reads it.
        /// </summary>
        public bool IsAddButton
        {
            get
            {
                return _isAddButton;
            }
            set
            {
                Set(() => IsAddButton, ref _isAddButton, value);
            }
        }

        /// <summary>
        /// Read-only: true when the CoC status at construction was Pending or Escalated, otherwise
        /// false.
        /// </summary>
        public bool IsCocRequired
        {
            get
            {
                return _isCocRequired;
            }
        }

        /// <summary>
        /// Created on first access and cached; Cleanup clears the cache, so a later access builds a
        /// fresh command.
        /// </summary>
        private RelayCommand _navigateToDefectViewCommand;
        public RelayCommand NavigateToDefectViewCommand
        {
            get
            {
                return _navigateToDefectViewCommand ?? (_navigateToDefectViewCommand = new RelayCommand(NavigateToDefectView));
            }
        }

        /// <summary>
        /// Same lazy caching as the navigation command; binding to it runs Unlink.
        /// </summary>
        private RelayCommand _unlinkCommand;
        public RelayCommand UnlinkCommand
        {
            get
            {
                return _unlinkCommand ?? (_unlinkCommand = new RelayCommand(Unlink));
            }
        }

        #endregion
        /// <summary>
        /// Wraps an existing entity and starts dirty tracking immediately by passing true for
        /// isStartMarkingDirty.
        /// </summary>
        public LinkedDefectWorkOrderDetailViewModel(LinkedDefectWorkOrderDetail entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps an existing entity; compared with the constructor for new rows, it passes false
        /// where that one names isNew: true. It lets the caller choose whether dirty tracking
        /// starts at once.
        /// </summary>
        public LinkedDefectWorkOrderDetailViewModel(LinkedDefectWorkOrderDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Builds a new empty entity. OnCreated runs before OnInitialised, so any values it places
        /// on the entity are seen by the CoC check.
        /// </summary>
        public LinkedDefectWorkOrderDetailViewModel(INavigationContext navigationContext, bool isStartMarkingDirty) : base(new LinkedDefectWorkOrderDetail(), navigationContext, isNew: true, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Example: a status equal to the key of DefectCocStatus.Pending sets the flag and
        /// notifies; a null, blank or any other status leaves it false, and no notification is
        /// raised.
        /// </summary>
        private void OnInitialised()
        {
            // The blank check short-circuits first, so a null or whitespace status never reaches
            // the enum key comparisons.
            if (!string.IsNullOrWhiteSpace(DalIdCocStatus) && (DalIdCocStatus == EnumsHelper.GetKeyValue(DefectCocStatus.Pending) || DalIdCocStatus == EnumsHelper.GetKeyValue(DefectCocStatus.Escalated)))
            {
                _isCocRequired = true;
                RaisePropertyChanged(() => IsCocRequired);
            }
        }

        /// <summary>
        /// Bridges the IsDeleted setter to the external callback; the null check lets rows with no
        /// subscriber be flagged without error.
        /// </summary>
        private void OnIsDeletedChanged()
        {
            if (OnDeletedChanged != null)
            {
                OnDeletedChanged();
            }
        }

        /// <summary>
        /// Removes nothing itself: it only flags IsDeleted, leaving the owner to act through
        /// OnDeletedChanged.
        /// </summary>
        private void Unlink()
        {
            VMService.DialogService.Confirm("Do you want to unlink selected link?", confirmed =>
            {
                // The dialog result is nullable; a dismissed dialog (null) or a "no" (false)
                // leaves the row unchanged.
                if (confirmed.HasValue && confirmed.Value)
                {
                    IsDeleted = true;
                }
            });
        }

        /// <summary>
        /// Does nothing when either VesselId or DefectId is null or blank, since both are needed to
        /// identify the defect.
        /// </summary>
        private void NavigateToDefectView()
        {
            if(!string.IsNullOrWhiteSpace(VesselId) && !string.IsNullOrWhiteSpace(DefectId))
            {
                // The form name falls back to Constant.Tec01 when GlobalSettings is missing or its
                // DefectFormName is blank. Otherwise the configured name is passed on. The defect
                // opens editable, and no association detail is passed.
                VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefect(NavigationContext, ID, vesselId:VesselId,
                    defectId:DefectId, closeTabNavigationDetail: VMService.ModuleService.GlobalSettings == null || string.IsNullOrWhiteSpace(VMService.ModuleService.GlobalSettings.DefectFormName) ? Constant.Tec01 : VMService.ModuleService.GlobalSettings.DefectFormName, isEditable:true, associationModuleDetail: null);
            }
        }

        /// <summary>
        /// Drops the cached command instances before the base cleanup runs; a later read of either
        /// command property creates a new one.
        /// </summary>
        public override void Cleanup()
        {
            if(_unlinkCommand != null)
            {
                _unlinkCommand = null;
            }
            
            if(_navigateToDefectViewCommand != null)
            {
                _navigateToDefectViewCommand = null;
            }
            base.Cleanup();
        }
        /// <summary>
        /// Per-property hooks for other parts of this partial class: each Changing hook sees the
        /// incoming value by ref before comparison, and each Changed hook runs after the entity is
        /// updated and marked dirty. A hook with no implementation has no effect.
        /// </summary>
        partial void OnDefectNoChanging(ref string value);
        partial void OnDefectNoChanged();
        partial void OnDefectTitleChanging(ref string value);
        partial void OnDefectTitleChanged();
        partial void OnCurrentDueDateChanging(ref DateTime? value);
        partial void OnCurrentDueDateChanged();
        partial void OnDateCompletedChanging(ref DateTime? value);
        partial void OnDateCompletedChanged();
        partial void OnDefectStatusChanging(ref string value);
        partial void OnDefectStatusChanged();
        partial void OnDefectIdChanging(ref string value);
        partial void OnDefectIdChanged();
        /// <summary>
        /// The VmaId hooks may alter the value before the entity comparison, like the others;
        /// VesselId has no such pair.
        /// </summary>
        partial void OnVmaIdChanging(ref string value);
        partial void OnVmaIdChanged();
        partial void OnAssociationRelatedIdChanging(ref string value);
        partial void OnAssociationRelatedIdChanged();
        partial void OnPlannedForChanging(ref string value);
        partial void OnPlannedForChanged();
        partial void OnLinkedRequisitionCountChanging(ref int? value);
        partial void OnLinkedRequisitionCountChanged();
        partial void OnDefectCategoryChanging(ref string value);
        partial void OnDefectCategoryChanged();
        partial void OnDwcIdChanging(ref string value);
        partial void OnDwcIdChanged();
        /// <summary>
        /// Any implementation of these hooks runs on later changes only; IsCocRequired is not
        /// recomputed here unless a hook does so itself.
        /// </summary>
        partial void OnDalIdCocStatusChanging(ref string value);
        partial void OnDalIdCocStatusChanged();
        partial void OnResponsibilityChanging(ref string value);
        partial void OnResponsibilityChanged();
        partial void OnComponentNameChanging(ref string value);
        partial void OnComponentNameChanged();
    }
}
