#region using statements

using System.Reflection;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.InspectionManager;
using EvraTo.Framework.Common.Model.VesselSharedService;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Threading.Tasks;
using System.ComponentModel;
using System.Linq.Expressions;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;

#endregion using statements

namespace EvraTo.Framework.Common.Module.ViewModel.DefectManager
{
    /// <summary>
    /// Provides a wrapper around Model and Services
    /// </summary>
    public partial class LinkedInspectionFindingsResponseViewModel : BaseEntityWrapper<LinkedInspectionFindingsResponse>
    {
        /// <summary>
        /// Chains to the three-argument constructor and passes true for isStartMarkingDirty.
        /// </summary>
        public LinkedInspectionFindingsResponseViewModel(LinkedInspectionFindingsResponse entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps an existing entity and passes false as the third base argument, where the
        /// constructor that creates its own entity passes true; isStartMarkingDirty is passed
        /// through unchanged.
        /// </summary>
        public LinkedInspectionFindingsResponseViewModel(LinkedInspectionFindingsResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            // OnCreated runs before OnInitialised in every constructor; both are partial hooks, so
            // they do nothing unless another part of this class implements them.
            this.OnCreated();
            this.OnInitialised();
        }

        #region properties

        /// <summary>
        /// Held only in this view model; no entity property is read or written for it, and
        /// SetManageActionColor is what assigns it from the action counts.
        /// </summary>
        private KPI _manageActionColor;
        /// <summary>
        /// Sets and gets the ManageActionColor which wraps value of LinkedInspectionFindingsResponse.ManageActionColor
        /// </summary>
        public KPI ManageActionColor
        {
            get => _manageActionColor;
            // Set receives the property expression for the change notification; unlike the
            // entity-backed properties below, these locally held values never call
            // AddConditionalIsDirty.
            set => Set(() => ManageActionColor, ref _manageActionColor, value);
        }

        /// <summary>
        /// Set to true in the local branch of DeleteFinding; while it is true CanDeleteFinding
        /// returns false, so DeleteFindingCommand cannot run again for this row.
        /// </summary>
        private bool _isDeleted;
        /// <summary>
        /// Sets and gets the IsDeleted which will be updated when user click on delete of any association
        /// </summary>
        public bool IsDeleted
        {
            get => _isDeleted;
            set => Set(() => IsDeleted, ref _isDeleted, value);
        }

        /// <summary>
        /// Feeds the vessel filter of both navigation methods and the VesId of the delete request;
        /// View and NavigateManageActions read the field directly, which holds the same value as
        /// the property.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Sets and gets the VesselId
        /// </summary>
        public string VesselId
        {
            get => _vesselId;
            set => Set(() => VesselId, ref _vesselId, value);
        }

        private string _vesselName;
        /// <summary>
        /// Sets and gets the VesselName
        /// </summary>
        public string VesselName
        {
            get => _vesselName;
            set => Set(() => VesselName, ref _vesselName, value);
        }

        /// <summary>
        /// AdditionalDetail and its row identifier are plain notifying values held here, with no
        /// entity backing.
        /// </summary>
        private string _additionalDetail;
        /// <summary>
        /// Sets and gets the AdditionalDetail
        /// </summary>
        public string AdditionalDetail
        {
            get => _additionalDetail;
            set => Set(() => AdditionalDetail, ref _additionalDetail, value);
        }

        private System.Guid _additionalDetailRowIdentifier;
        /// <summary>
        /// Sets and gets the AdditionalDetailRowIdentifier
        /// </summary>
        public System.Guid AdditionalDetailRowIdentifier
        {
            get => _additionalDetailRowIdentifier;
            set => Set(() => AdditionalDetailRowIdentifier, ref _additionalDetailRowIdentifier, value);
        }

        /// <summary>
        /// Written by SetResponsibilityName, which only ever assigns a non-blank source value, so
        /// an earlier Responsibility stays when none of its sources is filled.
        /// </summary>
        private string _responsibility;
        /// <summary>
        /// Sets and gets the Responsibility
        /// </summary>
        public string Responsibility
        {
            get => _responsibility;
            set => Set(() => Responsibility, ref _responsibility, value);
        }

        /// <summary>
        /// Sent as VlkId in the request built by DeleteInspectionFindingModuleAssociationAsync.
        /// </summary>
        private string _associationTypeId;
        /// <summary>
        /// Sets and gets the AssociationTypeId
        /// </summary>
        public string AssociationTypeId
        {
            get => _associationTypeId;
            set => Set(() => AssociationTypeId, ref _associationTypeId, value);
        }

        /// <summary>
        /// Selects the unlink path in DeleteFinding: when true and VmaId is non-blank the link is
        /// deleted through the vessel service, otherwise the row is only flagged deleted locally.
        /// </summary>
        private bool _isFinalDelete;
        /// <summary>
        /// Sets and gets the IsFinalDelete
        /// </summary>
        public bool IsFinalDelete
        {
            get => _isFinalDelete;
            set => Set(() => IsFinalDelete, ref _isFinalDelete, value);
        }
        /// <summary>
        /// Sets and gets the VmaId which wraps value of LinkedInspectionFindingsResponse.VmaId
        /// </summary>
        public string VmaId
        {
            // Every entity-backed getter falls back to null, default, false or 0 when no entity is
            // wrapped, so a binding read never dereferences a missing entity.
            get {return (this.Entity == null ? null : this.Entity.VmaId);}
            set
            {
                // Setter pattern shared by every entity-backed property: with no entity the value
                // is dropped and no notification is raised; otherwise the Changing hook may
                // rewrite the value by ref, and only a value that differs from the entity's
                // current one is stored, marks the wrapper dirty and runs the Changed hook.
                if((this.Entity != null))
                {
                    this.OnVmaIdChanging(ref value);
                    // object.Equals compares strings and boxed nullables by value, so setting
                    // VmaId to a different string instance with the same characters counts as
                    // unchanged and does not dirty the wrapper.
                    if((object.Equals(this.Entity.VmaId, value) == false))
                    {
                        this.Entity.VmaId = value;
                        this.AddConditionalIsDirty();
                        this.OnVmaIdChanged();
                    }
                    // Raised even when the value was equal and nothing was stored, so listeners
                    // are notified on every set while an entity exists.
                    this.RaisePropertyChanged<System.String>(() => VmaId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the VmaSourcePkId which wraps value of LinkedInspectionFindingsResponse.VmaSourcePkId
        /// </summary>
        public string VmaSourcePkId
        {
            get {return (this.Entity == null ? null : this.Entity.VmaSourcePkId);}
            set
            {
                if((this.Entity != null))
                {
                    this.OnVmaSourcePkIdChanging(ref value);
                    if((object.Equals(this.Entity.VmaSourcePkId, value) == false))
                    {
                        this.Entity.VmaSourcePkId = value;
                        this.AddConditionalIsDirty();
                        this.OnVmaSourcePkIdChanged();
                    }
                    this.RaisePropertyChanged<System.String>(() => VmaSourcePkId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the VmaRelatedPkId which wraps value of LinkedInspectionFindingsResponse.VmaRelatedPkId
        /// </summary>
        public string VmaRelatedPkId
        {
            get {return (this.Entity == null ? null : this.Entity.VmaRelatedPkId);}
            set
            {
                if((this.Entity != null))
                {
                    this.OnVmaRelatedPkIdChanging(ref value);
                    if((object.Equals(this.Entity.VmaRelatedPkId, value) == false))
                    {
                        this.Entity.VmaRelatedPkId = value;
                        this.AddConditionalIsDirty();
                        this.OnVmaRelatedPkIdChanged();
                    }
                    this.RaisePropertyChanged<System.String>(() => VmaRelatedPkId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the InspectionId which wraps value of LinkedInspectionFindingsResponse.InspectionId
        /// </summary>
        public string InspectionId
        {
            // Passed to both navigation methods as the inspection to open.
            get {return (this.Entity == null ? null : this.Entity.InspectionId);}
            set
            {
                if((this.Entity != null))
                {
                    this.OnInspectionIdChanging(ref value);
                    if((object.Equals(this.Entity.InspectionId, value) == false))
                    {
                        this.Entity.InspectionId = value;
                        this.AddConditionalIsDirty();
                        this.OnInspectionIdChanged();
                    }
                    this.RaisePropertyChanged<System.String>(() => InspectionId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the FindingId which wraps value of LinkedInspectionFindingsResponse.FindingId
        /// </summary>
        public string FindingId
        {
            // A non-blank FindingId also makes both navigation methods set IsFindingTabSelected to
            // true.
            get {return (this.Entity == null ? null : this.Entity.FindingId);}
            set
            {
                if((this.Entity != null))
                {
                    this.OnFindingIdChanging(ref value);
                    if((object.Equals(this.Entity.FindingId, value) == false))
                    {
                        this.Entity.FindingId = value;
                        this.AddConditionalIsDirty();
                        this.OnFindingIdChanged();
                    }
                    this.RaisePropertyChanged<System.String>(() => FindingId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the VesselReferenceNo which wraps value of LinkedInspectionFindingsResponse.VesselReferenceNo
        /// </summary>
        public string VesselReferenceNo
        {
            get {return (this.Entity == null ? null : this.Entity.VesselReferenceNo);}
            set
            {
                if((this.Entity != null))
                {
                    this.OnVesselReferenceNoChanging(ref value);
                    if((object.Equals(this.Entity.VesselReferenceNo, value) == false))
                    {
                        this.Entity.VesselReferenceNo = value;
                        this.AddConditionalIsDirty();
                        this.OnVesselReferenceNoChanged();
                    }
                    this.RaisePropertyChanged<System.String>(() => VesselReferenceNo);
                }
            }
        }

        /// <summary>
        /// Sets and gets the InspectionReferenceNo which wraps value of LinkedInspectionFindingsResponse.InspectionReferenceNo
        /// </summary>
        public string InspectionReferenceNo
        {
            get {return (this.Entity == null ? null : this.Entity.InspectionReferenceNo);}
            set
            {
                if((this.Entity != null))
                {
                    this.OnInspectionReferenceNoChanging(ref value);
                    if((object.Equals(this.Entity.InspectionReferenceNo, value) == false))
                    {
                        this.Entity.InspectionReferenceNo = value;
                        this.AddConditionalIsDirty();
                        this.OnInspectionReferenceNoChanged();
                    }
                    this.RaisePropertyChanged<System.String>(() => InspectionReferenceNo);
                }
            }
        }

        /// <summary>
        /// Sets and gets the CategoryId which wraps value of LinkedInspectionFindingsResponse.CategoryId
        /// </summary>
        public string CategoryId
        {
            get {return (this.Entity == null ? null : this.Entity.CategoryId);}
            set
            {
                if((this.Entity != null))
                {
                    this.OnCategoryIdChanging(ref value);
                    if((object.Equals(this.Entity.CategoryId, value) == false))
                    {
                        this.Entity.CategoryId = value;
                        this.AddConditionalIsDirty();
                        this.OnCategoryIdChanged();
                    }
                    this.RaisePropertyChanged<System.String>(() => CategoryId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the CategoryName which wraps value of LinkedInspectionFindingsResponse.CategoryName
        /// </summary>
        public string CategoryName
        {
            get {return (this.Entity == null ? null : this.Entity.CategoryName);}
            set
            {
                if((this.Entity != null))
                {
                    this.OnCategoryNameChanging(ref value);
                    if((object.Equals(this.Entity.CategoryName, value) == false))
                    {
                        this.Entity.CategoryName = value;
                        this.AddConditionalIsDirty();
                        this.OnCategoryNameChanged();
                    }
                    this.RaisePropertyChanged<System.String>(() => CategoryName);
                }
            }
        }

        /// <summary>
        /// Sets and gets the Description which wraps value of LinkedInspectionFindingsResponse.Description
        /// </summary>
        public string Description
        {
            get {return (this.Entity == null ? null : this.Entity.Description);}
            set
            {
                if((this.Entity != null))
                {
                    this.OnDescriptionChanging(ref value);
                    if((object.Equals(this.Entity.Description, value) == false))
                    {
                        this.Entity.Description = value;
                        this.AddConditionalIsDirty();
                        this.OnDescriptionChanged();
                    }
                    this.RaisePropertyChanged<System.String>(() => Description);
                }
            }
        }

        /// <summary>
        /// Sets and gets the AssignedToName which wraps value of LinkedInspectionFindingsResponse.AssignedToName
        /// </summary>
        public string AssignedToName
        {
            // Becomes Responsibility only when VlkIdResponsibility is blank.
            get {return (this.Entity == null ? null : this.Entity.AssignedToName);}
            set
            {
                if((this.Entity != null))
                {
                    this.OnAssignedToNameChanging(ref value);
                    if((object.Equals(this.Entity.AssignedToName, value) == false))
                    {
                        this.Entity.AssignedToName = value;
                        this.AddConditionalIsDirty();
                        this.OnAssignedToNameChanged();
                    }
                    this.RaisePropertyChanged<System.String>(() => AssignedToName);
                }
            }
        }

        /// <summary>
        /// Sets and gets the DueDate which wraps value of LinkedInspectionFindingsResponse.DueDate
        /// </summary>
        public System.Nullable<System.DateTime> DueDate
        {
            // default here is a null DateTime?, so with no entity the getter returns null rather
            // than DateTime.MinValue.
            get {return (this.Entity == null ? default : this.Entity.DueDate);}
            set
            {
                if((this.Entity != null))
                {
                    this.OnDueDateChanging(ref value);
                    // Two nulls compare equal, so clearing an already empty due date neither
                    // stores anything nor marks the wrapper dirty.
                    if((object.Equals(this.Entity.DueDate, value) == false))
                    {
                        this.Entity.DueDate = value;
                        this.AddConditionalIsDirty();
                        this.OnDueDateChanged();
                    }
                    this.RaisePropertyChanged<System.Nullable<System.DateTime>>(() => DueDate);
                }
            }
        }

        /// <summary>
        /// Sets and gets the InspectionTypeId which wraps value of LinkedInspectionFindingsResponse.InspectionTypeId
        /// </summary>
        public string InspectionTypeId
        {
            get {return (this.Entity == null ? null : this.Entity.InspectionTypeId);}
            set
            {
                if((this.Entity != null))
                {
                    this.OnInspectionTypeIdChanging(ref value);
                    if((object.Equals(this.Entity.InspectionTypeId, value) == false))
                    {
                        this.Entity.InspectionTypeId = value;
                        this.AddConditionalIsDirty();
                        this.OnInspectionTypeIdChanged();
                    }
                    this.RaisePropertyChanged<System.String>(() => InspectionTypeId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the InspectionTypeName which wraps value of LinkedInspectionFindingsResponse.InspectionTypeName
        /// </summary>
        public string InspectionTypeName
        {
            get {return (this.Entity == null ? null : this.Entity.InspectionTypeName);}
            set
            {
                if((this.Entity != null))
                {
                    this.OnInspectionTypeNameChanging(ref value);
                    if((object.Equals(this.Entity.InspectionTypeName, value) == false))
                    {
                        this.Entity.InspectionTypeName = value;
                        this.AddConditionalIsDirty();
                        this.OnInspectionTypeNameChanged();
                    }
                    this.RaisePropertyChanged<System.String>(() => InspectionTypeName);
                }
            }
        }

        /// <summary>
        /// Sets and gets the IsRootAndDirectClauseMandatory which wraps value of LinkedInspectionFindingsResponse.IsRootAndDirectClauseMandatory
        /// </summary>
        public bool IsRootAndDirectClauseMandatory
        {
            get {return (this.Entity == null ? false : this.Entity.IsRootAndDirectClauseMandatory);}
            set
            {
                if((this.Entity != null))
                {
                    this.OnIsRootAndDirectClauseMandatoryChanging(ref value);
                    if((object.Equals(this.Entity.IsRootAndDirectClauseMandatory, value) == false))
                    {
                        this.Entity.IsRootAndDirectClauseMandatory = value;
                        this.AddConditionalIsDirty();
                        this.OnIsRootAndDirectClauseMandatoryChanged();
                    }
                    this.RaisePropertyChanged<System.Boolean>(() => IsRootAndDirectClauseMandatory);
                }
            }
        }

        /// <summary>
        /// Sets and gets the ManageActionCount which wraps value of LinkedInspectionFindingsResponse.ManageActionCount
        /// </summary>
        public int ManageActionCount
        {
            // Returns 0 when no entity is wrapped; CanNavigateManageActions and
            // SetManageActionColor both treat 0 as having no actions.
            get {return (this.Entity == null ? 0 : this.Entity.ManageActionCount);}
            set
            {
                if((this.Entity != null))
                {
                    this.OnManageActionCountChanging(ref value);
                    if((object.Equals(this.Entity.ManageActionCount, value) == false))
                    {
                        this.Entity.ManageActionCount = value;
                        this.AddConditionalIsDirty();
                        this.OnManageActionCountChanged();
                    }
                    this.RaisePropertyChanged<System.Int32>(() => ManageActionCount);
                }
            }
        }

        /// <summary>
        /// Sets and gets the ClearedActionCount which wraps value of LinkedInspectionFindingsResponse.ClearedActionCount
        /// </summary>
        public System.Nullable<int> ClearedActionCount
        {
            // Null when no entity is wrapped or the entity holds no value; SetManageActionColor
            // then gives Red for a positive ManageActionCount and Gray for 0.
            get {return (this.Entity == null ? default : this.Entity.ClearedActionCount);}
            set
            {
                if((this.Entity != null))
                {
                    this.OnClearedActionCountChanging(ref value);
                    if((object.Equals(this.Entity.ClearedActionCount, value) == false))
                    {
                        this.Entity.ClearedActionCount = value;
                        this.AddConditionalIsDirty();
                        this.OnClearedActionCountChanged();
                    }
                    this.RaisePropertyChanged<System.Nullable<System.Int32>>(() => ClearedActionCount);
                }
            }
        }

        /// <summary>
        /// Sets and gets the VlkIdResponsibility which wraps value of LinkedInspectionFindingsResponse.VlkIdResponsibility
        /// </summary>
        public string VlkIdResponsibility
        {
            // A non-blank value makes SetResponsibilityName pick from rank, role or third-party
            // position and ignore AssignedToName.
            get {return (this.Entity == null ? null : this.Entity.VlkIdResponsibility);}
            set
            {
                if((this.Entity != null))
                {
                    this.OnVlkIdResponsibilityChanging(ref value);
                    if((object.Equals(this.Entity.VlkIdResponsibility, value) == false))
                    {
                        this.Entity.VlkIdResponsibility = value;
                        this.AddConditionalIsDirty();
                        this.OnVlkIdResponsibilityChanged();
                    }
                    this.RaisePropertyChanged<System.String>(() => VlkIdResponsibility);
                }
            }
        }

        /// <summary>
        /// Sets and gets the RankId which wraps value of LinkedInspectionFindingsResponse.RankId
        /// </summary>
        public string RankId
        {
            get {return (this.Entity == null ? null : this.Entity.RankId);}
            set
            {
                if((this.Entity != null))
                {
                    this.OnRankIdChanging(ref value);
                    if((object.Equals(this.Entity.RankId, value) == false))
                    {
                        this.Entity.RankId = value;
                        this.AddConditionalIsDirty();
                        this.OnRankIdChanged();
                    }
                    this.RaisePropertyChanged<System.String>(() => RankId);
                }
            }
        }

        /// <summary>
        /// Sets and gets the RankName which wraps value of LinkedInspectionFindingsResponse.RankName
        /// </summary>
        public string RankName
        {
            // First choice for Responsibility when VlkIdResponsibility is set.
            get {return (this.Entity == null ? null : this.Entity.RankName);}
            set
            {
                if((this.Entity != null))
                {
                    this.OnRankNameChanging(ref value);
                    if((object.Equals(this.Entity.RankName, value) == false))
                    {
                        this.Entity.RankName = value;
                        this.AddConditionalIsDirty();
                        this.OnRankNameChanged();
                    }
                    this.RaisePropertyChanged<System.String>(() => RankName);
                }
            }
        }

        /// <summary>
        /// Sets and gets the RoleName which wraps value of LinkedInspectionFindingsResponse.RoleName
        /// </summary>
        public string RoleName
        {
            // Second choice for Responsibility, used when VlkIdResponsibility is set and RankName
            // is blank.
            get {return (this.Entity == null ? null : this.Entity.RoleName);}
            set
            {
                if((this.Entity != null))
                {
                    this.OnRoleNameChanging(ref value);
                    if((object.Equals(this.Entity.RoleName, value) == false))
                    {
                        this.Entity.RoleName = value;
                        this.AddConditionalIsDirty();
                        this.OnRoleNameChanged();
                    }
                    this.RaisePropertyChanged<System.String>(() => RoleName);
                }
            }
        }

        /// <summary>
        /// Sets and gets the ThirdPartyPosition which wraps value of LinkedInspectionFindingsResponse.ThirdPartyPosition
        /// </summary>
        public string ThirdPartyPosition
        {
            // Third choice for Responsibility, used only when VlkIdResponsibility is set and both
            // RankName and RoleName are blank.
            get {return (this.Entity == null ? null : this.Entity.ThirdPartyPosition);}
            set
            {
                if((this.Entity != null))
                {
                    this.OnThirdPartyPositionChanging(ref value);
                    if((object.Equals(this.Entity.ThirdPartyPosition, value) == false))
                    {
                        this.Entity.ThirdPartyPosition = value;
                        this.AddConditionalIsDirty();
                        this.OnThirdPartyPositionChanged();
                    }
                    this.RaisePropertyChanged<System.String>(() => ThirdPartyPosition);
                }
            }
        }

        #endregion properties

        #region events

        /// <summary>
        /// Deleted action
        /// </summary>
        public System.Action OnDeleted;
        /// <summary>
        /// unmapped of finding
        /// </summary>
        public System.Action<bool> OnFindingUnmapped;
        #endregion events
        #region backing

        /// <summary>
        /// Backing fields for the lazily built commands; each stays null until its property is
        /// first read and is reset to null by Cleanup.
        /// </summary>
        private RelayCommand _viewCommand;
        private RelayCommand _navigateManageActionsCommand;
        private RelayCommand _deleteFindingCommand;

        #endregion backing

        #region commands

        /// <summary>
        /// Provides Command View, which supports binding in the view
        /// </summary>
        public RelayCommand ViewCommand
        {
            get
            {
                // Built on first read and reused afterwards; no can-execute delegate is given, so
                // this RelayCommand reports itself executable at all times.
                return _viewCommand ?? (_viewCommand = new RelayCommand(View));
            }
        }

        /// <summary>
        /// Provides Command NavigateManageActions, which supports binding in the view
        /// </summary>
        public RelayCommand NavigateManageActionsCommand
        {
            get
            {
                // Paired with CanNavigateManageActions, so the command can execute only when
                // ManageActionCount is above 0.
                return _navigateManageActionsCommand ?? (_navigateManageActionsCommand = new RelayCommand(NavigateManageActions, CanNavigateManageActions));
            }
        }

        /// <summary>
        /// Provides Command DeleteFinding, which supports binding in the view
        /// </summary>
        public RelayCommand DeleteFindingCommand
        {
            get
            {
                // Paired with CanDeleteFinding, which stops the command from executing once
                // IsDeleted is true.
                return _deleteFindingCommand ?? (_deleteFindingCommand = new RelayCommand(DeleteFinding, CanDeleteFinding));
            }
        }

        /// <summary>
        /// navigate to inspections
        /// </summary>
        private void View()
        {
            // DueDate is passed as both the start and the end date, and the vessel id serves both
            // as the vessel parameter and as the identifier of a vessel-type menu filter.
            InspectionsStartParameters navParams = new InspectionsStartParameters(DueDate, DueDate, this._vesselId, this.InspectionId, InspectionsFilter.AllInspections,
                new UserMenuItem()
                {
                    UserMenuItemType = UserMenuItemType.Vessel,
                    Identifier = this._vesselId
                },
                string.Empty, string.Empty)
            {
                // Initializer assignments run after the constructor, so InspectionId set here
                // replaces the constructor's value with the same one; IsFindingTabSelected is true
                // only for a non-blank FindingId, for example null or "  " gives false.
                InspectionId = this.InspectionId,
                FindingId = this.FindingId,
                IsFindingTabSelected = !string.IsNullOrWhiteSpace(this.FindingId)
            };
            // Hands the parameters to the inspection navigation service; nothing is returned or
            // checked here.
            VMService.ModuleNavigationService.Inspection.InspectionNavigateStartExisting(navParams);
        }

        /// <summary>
        /// can navigate
        /// </summary>
        private bool CanNavigateManageActions()
        {
            // Example: ManageActionCount 2 gives true; 0, including the 0 returned when no entity
            // is wrapped, gives false.
            return ManageActionCount > 0;
        }

        /// <summary>
        /// navigate to insepction manage actions
        /// </summary>
        private void NavigateManageActions()
        {
            // Carries the same dates, vessel, filter, inspection and finding values as View, set
            // through the object initializer instead of the constructor, and differs by setting
            // IsManageActionsSelected to true.
            InspectionsStartParameters navParams = new InspectionsStartParameters
            {
                FromDate = DueDate,
                ToDate = DueDate,
                VesselId = this._vesselId,
                InspectionId = this.InspectionId,
                InspectionFilter = InspectionsFilter.AllInspections,
                Filter = new UserMenuItem()
                {
                    UserMenuItemType = UserMenuItemType.Vessel,
                    Identifier = this._vesselId
                },
                FindingId = this.FindingId,
                IsFindingTabSelected = !string.IsNullOrWhiteSpace(this.FindingId),
                IsManageActionsSelected = true
            };
            VMService.ModuleNavigationService.Inspection.InspectionNavigateStartExisting(navParams);
        }

        /// <summary>
        /// A finding can be unlinked until it is deleted.
        /// </summary>
        private bool CanDeleteFinding()
        {
            // Only the local unlink branch sets IsDeleted, so after a successful server-side
            // unlink this still returns true.
            return !IsDeleted;
        }

        /// <summary>
        /// delete finding
        /// </summary>
        private void DeleteFinding()
        {
            // The callback receives a nullable bool; only an explicit true continues, so a false
            // or null answer leaves the link untouched.
            VMService.DialogService.Confirm("Do you want to unlink selected link?", isResult =>
            {
                if (isResult.HasValue && isResult.Value)
                {
                    // Both conditions are needed for the server call; for example IsFinalDelete
                    // true with a null or blank VmaId falls through and only flags the row.
                    if (IsFinalDelete && !string.IsNullOrWhiteSpace(VmaId))
                    {
                        // Started without await inside the callback, so the callback returns while
                        // the request is still running; busy state, alerts and callbacks are all
                        // handled inside the called method.
                        DeleteInspectionFindingModuleAssociationAsync();
                    }
                    else
                    {
                        // Flagged before OnDeleted runs, so a subscriber already sees IsDeleted
                        // true and CanDeleteFinding returning false.
                        IsDeleted = true;
                        // OnDeleted is a public delegate field; the null check skips the call when
                        // nothing has been assigned to it, as is the case after Cleanup.
                        if (this.OnDeleted != null)
                        {
                            this.OnDeleted();
                        }
                    }
                }
            });
        }

        // Delete
        private async Task DeleteInspectionFindingModuleAssociationAsync()
        {
            // Starts as null so that a cancelled request, whose exception is caught below, ends in
            // the failure alert.
            UpdateResponse<bool> response = null;
            // The cancellation token is fetched only after ReleaseCurrentCancelationToken has run,
            // and that token is the one handed to the delete call.
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            // Maps VesselId to VesId and AssociationTypeId to VlkId; DeleteFinding, the only
            // caller here, reaches this method only with a non-blank VmaId.
            var request = new DeleteVesModuleAssociationLinkRequest
            {
                VesId = VesselId,
                VmaId = VmaId,
                VlkId = AssociationTypeId
            };

            // AddIsBusy is matched by RemoveIsBusy in the finally block, so the busy state is
            // removed whether the call returns, is cancelled or throws.
            AddIsBusy();
            try
            {
                // Any exception other than OperationCanceledException leaves the method from this
                // await once the finally block has run, and no alert is shown for it.
                response = await VMService.DataService.VesselServiceCoreAPI.DeleteVesModuleAssociationLink(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A response counts as success only when its bool payload says the link was deleted.
            if (response != null && response.Result)
            {
                // On success the steps run in this order: success alert, then
                // OnFindingUnmapped(true), then the messenger broadcast.
                VMService.DialogService.AlertOnUI(MessageType.Success, "Inspection Finding unmapped successfully.");
                if (this.OnFindingUnmapped != null)
                {
                    this.OnFindingUnmapped(true);
                }
                // Sends the bool true through Messenger.Default to recipients registered for bool
                // messages with the token RefreshLinkedListing; recipients registered with another
                // token or none are not reached.
                Messenger.Default.Send(true, "RefreshLinkedListing");
            }
            else
            {
                // Shown when the response is null, as after cancellation, or when Result is false.
                VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to unmap Inspection Finding.");
            }
        }

        /// <summary>
        /// SetManageActionColor
        /// </summary>
        private void SetManageActionColor()
        {
            // Example: ManageActionCount 3 and ClearedActionCount 3 give Green; a
            // ClearedActionCount of 2 or null with the same count gives Red. The count above 0
            // test keeps 0 and 0 from matching here, so that pair reaches the Gray branch.
            if (ClearedActionCount != null && ManageActionCount > 0 && ManageActionCount == ClearedActionCount)
            {
                ManageActionColor = KPI.Green;
            }
            else if (ManageActionCount == 0)
            {
                // Reached for a ManageActionCount of 0 whatever ClearedActionCount holds, so 0
                // with null and 0 with 0 both give Gray.
                ManageActionColor = KPI.Gray;
            }
            else
            {
                // Every other case lands here, including a negative ManageActionCount or a
                // ClearedActionCount that differs from a positive count.
                ManageActionColor = KPI.Red;
            }
        }

        /// <summary>
        /// SetResponsibilityName
        /// </summary>
        private void SetResponsibilityName()
        {
            // Example: VlkIdResponsibility set, RankName blank and RoleName "Master" give
            // Responsibility "Master"; if rank, role and third-party position are all blank,
            // Responsibility keeps its previous value and AssignedToName is not consulted.
            if (!string.IsNullOrWhiteSpace(VlkIdResponsibility))
            {
                if (!string.IsNullOrWhiteSpace(RankName))
                {
                    Responsibility = RankName;
                }
                else if (!string.IsNullOrWhiteSpace(RoleName))
                {
                    Responsibility = RoleName;
                }
                else if (!string.IsNullOrWhiteSpace(ThirdPartyPosition))
                {
                    Responsibility = ThirdPartyPosition;
                }
            }
            else if (!string.IsNullOrWhiteSpace(AssignedToName))
            {
                // Used only when VlkIdResponsibility is blank; if AssignedToName is blank as well,
                // Responsibility is left as it was.
                Responsibility = AssignedToName;
            }
        }
        #endregion commands
        #region construction and destruction

        /// <summary>
        /// Creates a new instance of the LinkedInspectionFindingsResponseViewModel class, and creates the underlying Entity using 'new'
        /// </summary>
        /// <param name="context">NavigationContext which will be used to create the VMService member of this class</param>
        /// <param name="isStartMarkingDirty">Whether instance should start marking itself as Dirty. Used when this instance is created during a props set operation, so new record will then start as dirty.</param>
        public LinkedInspectionFindingsResponseViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new LinkedInspectionFindingsResponse(), context, true, isStartMarkingDirty, true)
        {
            // Creates a fresh LinkedInspectionFindingsResponse for the base, passes true as the
            // third base argument, then runs the same two hooks in the same order as the wrapping
            // constructors.
            this.OnCreated();
            this.OnInitialised();
        }

        /// <summary>
        /// This code runs when the instance is created.
        /// </summary>
        partial void OnCreated();

        /// <summary>
        /// This code runs after initialisation, and after relationship wrappers (if any) are set,
        /// to any observable reference.
        /// </summary>
        partial void OnInitialised();

        /// <summary>
        /// Drops both callback delegates and the cached commands before the base cleanup; a command
        /// property read afterwards builds a new RelayCommand through its ?? getter.
        /// </summary>
        public override void Cleanup()
        {
            if (this.OnDeleted != null)
            {
                this.OnDeleted = null;
            }
           
            if (this._viewCommand != null)
            {
                this._viewCommand = null;
            }

            if (this._navigateManageActionsCommand != null)
            {
                this._navigateManageActionsCommand = null;
            }

            if (this._deleteFindingCommand != null)
            {
                this._deleteFindingCommand = null;
            }

            if (this.OnFindingUnmapped != null)
            {
                this.OnFindingUnmapped = null;
            }

            // Runs last, after this class has released its own references.
            base.Cleanup();
        }
        #endregion construction and destruction
        /// <summary>
        /// Changing hooks take the value by ref so an implementation can replace it before the
        /// equality check in the setter; partial methods with no implementation are no-ops under C#
        /// rules.
        /// </summary>
        partial void OnVmaIdChanging(ref string value);
        partial void OnVmaIdChanged();
        partial void OnVmaSourcePkIdChanging(ref string value);
        partial void OnVmaSourcePkIdChanged();
        partial void OnVmaRelatedPkIdChanging(ref string value);
        partial void OnVmaRelatedPkIdChanged();
        partial void OnInspectionIdChanging(ref string value);
        partial void OnInspectionIdChanged();
        partial void OnFindingIdChanging(ref string value);
        partial void OnFindingIdChanged();
        partial void OnVesselReferenceNoChanging(ref string value);
        partial void OnVesselReferenceNoChanged();
        partial void OnInspectionReferenceNoChanging(ref string value);
        partial void OnInspectionReferenceNoChanged();
        partial void OnCategoryIdChanging(ref string value);
        partial void OnCategoryIdChanged();
        partial void OnCategoryNameChanging(ref string value);
        partial void OnCategoryNameChanged();
        partial void OnDescriptionChanging(ref string value);
        partial void OnDescriptionChanged();
        partial void OnAssignedToNameChanging(ref string value);
        partial void OnAssignedToNameChanged();
        partial void OnDueDateChanging(ref System.Nullable<System.DateTime> value);
        partial void OnDueDateChanged();
        partial void OnInspectionTypeIdChanging(ref string value);
        partial void OnInspectionTypeIdChanged();
        partial void OnInspectionTypeNameChanging(ref string value);
        partial void OnInspectionTypeNameChanged();
        partial void OnIsRootAndDirectClauseMandatoryChanging(ref bool value);
        partial void OnIsRootAndDirectClauseMandatoryChanged();
        partial void OnManageActionCountChanging(ref int value);
        partial void OnManageActionCountChanged();
        partial void OnClearedActionCountChanging(ref System.Nullable<int> value);
        partial void OnClearedActionCountChanged();
        partial void OnVlkIdResponsibilityChanging(ref string value);
        partial void OnVlkIdResponsibilityChanged();
        partial void OnRankIdChanging(ref string value);
        partial void OnRankIdChanged();
        partial void OnRankNameChanging(ref string value);
        partial void OnRankNameChanged();
        partial void OnRoleNameChanging(ref string value);
        partial void OnRoleNameChanged();
        partial void OnThirdPartyPositionChanging(ref string value);
        partial void OnThirdPartyPositionChanged();
        /// <summary>
        /// Link display state held only in this view model; it has no entity backing and changing
        /// it never marks the wrapper dirty.
        /// </summary>
        private bool _showUnlinkButton;
        private bool _showLinkTypeTag;
        private string _tagText;
        private string _actionTitle;
        private bool _showActionTitle;

        #region Link display

        /// <summary>
        /// This property and the four after it only store a value and notify through Set; no method
        /// in this class reads or writes them.
        /// </summary>
        public bool ShowUnlinkButton
        {
            get { return _showUnlinkButton; }
            set { Set(() => ShowUnlinkButton, ref _showUnlinkButton, value); }
        }

        public bool ShowLinkTypeTag
        {
            get { return _showLinkTypeTag; }
            set { Set(() => ShowLinkTypeTag, ref _showLinkTypeTag, value); }
        }

        public string TagText
        {
            get { return _tagText; }
            set { Set(() => TagText, ref _tagText, value); }
        }

        public string ActionTitle
        {
            get { return _actionTitle; }
            set { Set(() => ActionTitle, ref _actionTitle, value); }
        }

        public bool ShowActionTitle
        {
            get { return _showActionTitle; }
            set { Set(() => ShowActionTitle, ref _showActionTitle, value); }
        }
        #endregion
    }
}
