/*
 * Wraps a corrective-action entity for editing in the UI. Each entity-backed property forwards to
 * the entity, runs its changing and changed hooks, marks the wrapper dirty on a real change and
 * raises change notification. Validation rules are registered at initialisation, and some of them
 * depend on view-only flags such as IsRankSelected and IsClosureView. When built with a
 * links-loaded callback and a non-blank MacId, it fetches five kinds of linked records in parallel
 * and wraps each non-empty result in a collection of child view models whose delete hooks recount
 * LinksCount through SetCount; then it calls the callback. Cleanup releases those collections and
 * the attachment collections, and drops the callbacks.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using System.Threading;
using EvraTo.Framework.Common.Module.ViewModel.Marine.DrillCampaignMaintainer;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.DefectManager;
using VesselModuleAssociationTable = EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable;
using LinkedOrderRequisitionDetailViewModel = EvraTo.Framework.Common.Module.ViewModel.PMSOrders.LinkedOrderRequisitionDetailViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.DefectManager
{
    public partial class MarineCorrectiveActionDetailViewModel : BaseEntityWrapper<MarineCorrectiveActionDetail>
    {
        /// <summary>
        /// Chains to the three-argument constructor with isStartMarkingDirty set to true, so it
        /// behaves the same as passing true explicitly.
        /// </summary>
        public MarineCorrectiveActionDetailViewModel(MarineCorrectiveActionDetail entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps an existing entity. It passes false as the third base argument, where the
        /// constructor that builds a fresh entity passes true. OnCreated runs before OnInitialised,
        /// so whatever OnCreated sets up is in place before the validation rules are registered and
        /// the responsibility text is computed.
        /// </summary>
        public MarineCorrectiveActionDetailViewModel(MarineCorrectiveActionDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Shared pattern for every entity-backed property. With no entity the getter returns null
        /// or the type default, and the setter does nothing at all. The changing hook receives the
        /// value by ref and may replace it before the comparison. Only a value that differs from
        /// the stored one is written, marks the wrapper dirty and fires the changed hook. The
        /// property notification is raised on every set while an entity exists, even when the value
        /// is equal.
        /// </summary>
        public string MacId
        {
            // Empty or whitespace MacId stops the constructor that takes a callback from loading
            // links, and stops every link fetch method from calling the server.
            get { return Entity != null ? Entity.MacId : null; }
            set
            {
                if (Entity != null)
                {
                    OnMacIdChanging(ref value);
                    if (!object.Equals(Entity.MacId, value))
                    {
                        Entity.MacId = value;
                        AddConditionalIsDirty();
                        OnMacIdChanged();
                    }
                    RaisePropertyChanged(() => MacId);
                }
            }
        }

        /// <summary>
        /// VesId is copied into every link request and into most child view models as their
        /// VesselId.
        /// </summary>
        public string VesId
        {
            get { return Entity != null ? Entity.VesId : null; }
            set
            {
                if (Entity != null)
                {
                    OnVesIdChanging(ref value);
                    if (!object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                        OnVesIdChanged();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        public string VlkIdSourceType
        {
            get { return Entity != null ? Entity.VlkIdSourceType : null; }
            set
            {
                if (Entity != null)
                {
                    OnVlkIdSourceTypeChanging(ref value);
                    if (!object.Equals(Entity.VlkIdSourceType, value))
                    {
                        Entity.VlkIdSourceType = value;
                        AddConditionalIsDirty();
                        OnVlkIdSourceTypeChanged();
                    }
                    RaisePropertyChanged(() => VlkIdSourceType);
                }
            }
        }

        public string SourceId
        {
            get { return Entity != null ? Entity.SourceId : null; }
            set
            {
                if (Entity != null)
                {
                    OnSourceIdChanging(ref value);
                    if (!object.Equals(Entity.SourceId, value))
                    {
                        Entity.SourceId = value;
                        AddConditionalIsDirty();
                        OnSourceIdChanged();
                    }
                    RaisePropertyChanged(() => SourceId);
                }
            }
        }

        /// <summary>
        /// Must be non-blank to pass validation. It is also the gate for SetResponsibilityName:
        /// while it is blank, the Responsibility text is never computed.
        /// </summary>
        public string VlkIdResponsibility
        {
            get { return Entity != null ? Entity.VlkIdResponsibility : null; }
            set
            {
                if (Entity != null)
                {
                    OnVlkIdResponsibilityChanging(ref value);
                    if (!object.Equals(Entity.VlkIdResponsibility, value))
                    {
                        Entity.VlkIdResponsibility = value;
                        AddConditionalIsDirty();
                        OnVlkIdResponsibilityChanged();
                    }
                    RaisePropertyChanged(() => VlkIdResponsibility);
                }
            }
        }

        /// <summary>
        /// Rank, role and third-party position are three alternative responsibility holders.
        /// SetResponsibilityName checks them in that order, so a non-blank RankId wins over the
        /// other two.
        /// </summary>
        public string RankId
        {
            get { return Entity != null ? Entity.RankId : null; }
            set
            {
                if (Entity != null)
                {
                    OnRankIdChanging(ref value);
                    if (!object.Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                        OnRankIdChanged();
                    }
                    RaisePropertyChanged(() => RankId);
                }
            }
        }

        /// <summary>
        /// Only the text shown to the user; SetResponsibilityName copies it into Responsibility
        /// when RankId is non-blank.
        /// </summary>
        public string RankName
        {
            get { return Entity != null ? Entity.RankName : null; }
            set
            {
                if (Entity != null)
                {
                    OnRankNameChanging(ref value);
                    if (!object.Equals(Entity.RankName, value))
                    {
                        Entity.RankName = value;
                        AddConditionalIsDirty();
                        OnRankNameChanged();
                    }
                    RaisePropertyChanged(() => RankName);
                }
            }
        }

        public string RoleId
        {
            get { return Entity != null ? Entity.RoleId : null; }
            set
            {
                if (Entity != null)
                {
                    OnRoleIdChanging(ref value);
                    if (!object.Equals(Entity.RoleId, value))
                    {
                        Entity.RoleId = value;
                        AddConditionalIsDirty();
                        OnRoleIdChanged();
                    }
                    RaisePropertyChanged(() => RoleId);
                }
            }
        }

        /// <summary>
        /// Copied into Responsibility only when RankId is blank and RoleId is not.
        /// </summary>
        public string RoleName
        {
            get { return Entity != null ? Entity.RoleName : null; }
            set
            {
                if (Entity != null)
                {
                    OnRoleNameChanging(ref value);
                    if (!object.Equals(Entity.RoleName, value))
                    {
                        Entity.RoleName = value;
                        AddConditionalIsDirty();
                        OnRoleNameChanged();
                    }
                    RaisePropertyChanged(() => RoleName);
                }
            }
        }

        public string ThirdPartyPosition
        {
            get { return Entity != null ? Entity.ThirdPartyPosition : null; }
            set
            {
                if (Entity != null)
                {
                    OnThirdPartyPositionChanging(ref value);
                    if (!object.Equals(Entity.ThirdPartyPosition, value))
                    {
                        Entity.ThirdPartyPosition = value;
                        AddConditionalIsDirty();
                        OnThirdPartyPositionChanged();
                    }
                    RaisePropertyChanged(() => ThirdPartyPosition);
                }
            }
        }

        /// <summary>
        /// Besides being required, the title is passed as AdditionalDetail to the requisition,
        /// finding, work order and drill child view models when they are created. Changing it later
        /// does not update children that already exist.
        /// </summary>
        public string ActionTitle
        {
            get { return Entity != null ? Entity.ActionTitle : null; }
            set
            {
                if (Entity != null)
                {
                    OnActionTitleChanging(ref value);
                    if (!object.Equals(Entity.ActionTitle, value))
                    {
                        Entity.ActionTitle = value;
                        AddConditionalIsDirty();
                        OnActionTitleChanged();
                    }
                    RaisePropertyChanged(() => ActionTitle);
                }
            }
        }

        public string Description
        {
            get { return Entity != null ? Entity.Description : null; }
            set
            {
                if (Entity != null)
                {
                    OnDescriptionChanging(ref value);
                    if (!object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                        OnDescriptionChanged();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }

        /// <summary>
        /// object.Equals treats two null dates as equal and compares two set dates by value, so
        /// assigning null over null raises notification only.
        /// </summary>
        public DateTime? DueDate
        {
            get { return Entity != null ? Entity.DueDate : null; }
            set
            {
                if (Entity != null)
                {
                    OnDueDateChanging(ref value);
                    if (!object.Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                        OnDueDateChanged();
                    }
                    RaisePropertyChanged(() => DueDate);
                }
            }
        }

        public DateTime? CreatedDate
        {
            get { return Entity != null ? Entity.CreatedDate : null; }
            set
            {
                if (Entity != null)
                {
                    OnCreatedDateChanging(ref value);
                    if (!object.Equals(Entity.CreatedDate, value))
                    {
                        Entity.CreatedDate = value;
                        AddConditionalIsDirty();
                        OnCreatedDateChanged();
                    }
                    RaisePropertyChanged(() => CreatedDate);
                }
            }
        }

        public string VlkIdStatus
        {
            get { return Entity != null ? Entity.VlkIdStatus : null; }
            set
            {
                if (Entity != null)
                {
                    OnVlkIdStatusChanging(ref value);
                    if (!object.Equals(Entity.VlkIdStatus, value))
                    {
                        Entity.VlkIdStatus = value;
                        AddConditionalIsDirty();
                        OnVlkIdStatusChanged();
                    }
                    RaisePropertyChanged(() => VlkIdStatus);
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

        public DateTime? ClosureDate
        {
            get { return Entity != null ? Entity.ClosureDate : null; }
            set
            {
                if (Entity != null)
                {
                    OnClosureDateChanging(ref value);
                    if (!object.Equals(Entity.ClosureDate, value))
                    {
                        Entity.ClosureDate = value;
                        AddConditionalIsDirty();
                        OnClosureDateChanged();
                    }
                    RaisePropertyChanged(() => ClosureDate);
                }
            }
        }

        public string ClosedBy
        {
            get { return Entity != null ? Entity.ClosedBy : null; }
            set
            {
                if (Entity != null)
                {
                    OnClosedByChanging(ref value);
                    if (!object.Equals(Entity.ClosedBy, value))
                    {
                        Entity.ClosedBy = value;
                        AddConditionalIsDirty();
                        OnClosedByChanged();
                    }
                    RaisePropertyChanged(() => ClosedBy);
                }
            }
        }

        /// <summary>
        /// Unlike the other properties, a real change here also updates IsCommentVisible. The
        /// update happens before the dirty mark, so comment visibility already matches the new text
        /// when the changed hook runs.
        /// </summary>
        public string ClosureComments
        {
            get { return Entity != null ? Entity.ClosureComments : null; }
            set
            {
                if (Entity != null)
                {
                    OnClosureCommentsChanging(ref value);
                    if (!object.Equals(Entity.ClosureComments, value))
                    {
                        Entity.ClosureComments = value;
                        IsCommentVisible = !string.IsNullOrWhiteSpace(Entity.ClosureComments);
                        AddConditionalIsDirty();
                        OnClosureCommentsChanged();
                    }
                    RaisePropertyChanged(() => ClosureComments);
                }
            }
        }

        /// <summary>
        /// Without an entity the getter returns false, because default for bool is false.
        /// </summary>
        public bool IsDeleted
        {
            get { return Entity != null ? Entity.IsDeleted : default; }
            set
            {
                if (Entity != null)
                {
                    OnIsDeletedChanging(ref value);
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

        /// <summary>
        /// SetCount recomputes this value; each assignment made there goes through this setter. As
        /// a result, a recount that changes the total also marks the wrapper dirty.
        /// </summary>
        public int LinksCount
        {
            get { return Entity != null ? Entity.LinksCount : default; }
            set
            {
                if (Entity != null)
                {
                    OnLinksCountChanging(ref value);
                    if (!object.Equals(Entity.LinksCount, value))
                    {
                        Entity.LinksCount = value;
                        AddConditionalIsDirty();
                        OnLinksCountChanged();
                    }
                    RaisePropertyChanged(() => LinksCount);
                }
            }
        }

        /// <summary>
        /// Without an entity the getter returns Guid.Empty.
        /// </summary>
        public Guid RowIdentifier
        {
            get { return Entity != null ? Entity.RowIdentifier : default; }
            set
            {
                if (Entity != null)
                {
                    OnRowIdentifierChanging(ref value);
                    if (!object.Equals(Entity.RowIdentifier, value))
                    {
                        Entity.RowIdentifier = value;
                        AddConditionalIsDirty();
                        OnRowIdentifierChanged();
                    }
                    RaisePropertyChanged(() => RowIdentifier);
                }
            }
        }

        /// <summary>
        /// object.Equals on two lists compares references. Assigning the same list instance, even
        /// after changing its contents, is not treated as a change and does not mark the wrapper
        /// dirty.
        /// </summary>
        public List<VesModuleAssociationDetail> ModuleAssociations
        {
            get { return Entity != null ? Entity.ModuleAssociations : null; }
            set
            {
                if (Entity != null)
                {
                    OnModuleAssociationsChanging(ref value);
                    if (!object.Equals(Entity.ModuleAssociations, value))
                    {
                        Entity.ModuleAssociations = value;
                        AddConditionalIsDirty();
                        OnModuleAssociationsChanged();
                    }
                    RaisePropertyChanged(() => ModuleAssociations);
                }
            }
        }

        public string StatusColor
        {
            get { return Entity != null ? Entity.StatusColor : null; }
            set
            {
                if (Entity != null)
                {
                    OnStatusColorChanging(ref value);
                    if (!object.Equals(Entity.StatusColor, value))
                    {
                        Entity.StatusColor = value;
                        AddConditionalIsDirty();
                        OnStatusColorChanged();
                    }
                    RaisePropertyChanged(() => StatusColor);
                }
            }
        }

        /// <summary>
        /// Public callback field invoked from OnIsDirtyChanged before the base handling runs;
        /// Cleanup sets it to null.
        /// </summary>
        public Action OnValueChange;


        /// <summary>
        /// Set only by the constructor that takes a callback; LoadLinksData invokes it after the
        /// five link fetches finish or are cancelled.
        /// </summary>
        private Action _onLinksDataLoaded;

        /// <summary>
        /// View-only flag, not stored on the entity. While it is true, a blank RankId fails
        /// validation.
        /// </summary>
        private bool _isRankSelected;
        public bool IsRankSelected
        {
            get { return _isRankSelected; }
            set { Set(() => IsRankSelected, ref _isRankSelected, value); }
        }

        private bool _isRoleSelected;
        public bool IsRoleSelected
        {
            get { return _isRoleSelected; }
            set { Set(() => IsRoleSelected, ref _isRoleSelected, value); }
        }

        /// <summary>
        /// While it is true, a blank ThirdPartyPosition fails validation.
        /// </summary>
        private bool _isPositionSelected;
        public bool IsPositionSelected
        {
            get { return _isPositionSelected; }
            set { Set(() => IsPositionSelected, ref _isPositionSelected, value); }
        }

        /// <summary>
        /// Display text for whoever holds the responsibility. It is filled only by
        /// SetResponsibilityName and never written back to the entity.
        /// </summary>
        private string _responsibility;
        public string Responsibility
        {
            get { return _responsibility; }
            set { Set(() => Responsibility, ref _responsibility, value); }
        }

        /// <summary>
        /// While it is true, ClosureDate and ClosureComments become required.
        /// </summary>
        private bool _isClosureView;
        public bool IsClosureView
        {
            get { return _isClosureView; }
            set { Set(() => IsClosureView, ref _isClosureView, value); }
        }

        /// <summary>
        /// Tracks whether ClosureComments has non-whitespace text. It is set in OnInitialised and
        /// again in the ClosureComments setter.
        /// </summary>
        private bool _isCommentVisible;
        public bool IsCommentVisible
        {
            get { return _isCommentVisible; }
            set { Set(() => IsCommentVisible, ref _isCommentVisible, value); }
        }

        /// <summary>
        /// Stays null until GetLinkedRequisition finds at least one linked order. That null check
        /// is also what stops a second load from calling the server again.
        /// </summary>
        private SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel> _linkedRequisition;
        public SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel> LinkedRequisition
        {
            get { return _linkedRequisition; }
            set { Set<SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel>>(() => LinkedRequisition, ref _linkedRequisition, value); }
        }

        private SpecialisedObservableCollection<LinkedInspectionFindingsResponseViewModel> _linkedFinding;
        public SpecialisedObservableCollection<LinkedInspectionFindingsResponseViewModel> LinkedFinding
        {
            get { return _linkedFinding; }
            set { Set<SpecialisedObservableCollection<LinkedInspectionFindingsResponseViewModel>>(() => LinkedFinding, ref _linkedFinding, value); }
        }

        /// <summary>
        /// Backing field for LinkedWorkOrder; Cleanup releases it under this name.
        /// </summary>
        private SpecialisedObservableCollection<LinkedWorkOrderDetailViewModel> _lilnkedWorkOrderList;
        public SpecialisedObservableCollection<LinkedWorkOrderDetailViewModel> LinkedWorkOrder
        {
            get { return _lilnkedWorkOrderList; }
            set { Set<SpecialisedObservableCollection<LinkedWorkOrderDetailViewModel>>(() => LinkedWorkOrder, ref _lilnkedWorkOrderList, value); }
        }

        private SpecialisedObservableCollection<LinkedDrillCampaignResponseViewModel> _linkedDrills;

        public SpecialisedObservableCollection<LinkedDrillCampaignResponseViewModel> LinkedDrills
        {
            get { return _linkedDrills; }
            set { Set<SpecialisedObservableCollection<LinkedDrillCampaignResponseViewModel>>(() => LinkedDrills, ref _linkedDrills, value); }
        }

        private SpecialisedObservableCollection<LinkedDocumentManagerResponseViewModel> _linkedTechnicalCircular;
        public SpecialisedObservableCollection<LinkedDocumentManagerResponseViewModel> LinkedTechnicalCircular
        {
            get { return _linkedTechnicalCircular; }
            set { Set<SpecialisedObservableCollection<LinkedDocumentManagerResponseViewModel>>(() => LinkedTechnicalCircular, ref _linkedTechnicalCircular, value); }
        }

        /// <summary>
        /// Set returns true only when the stored reference actually changes. Only then is the
        /// wrapper marked dirty, so assigning the same collection again does nothing.
        /// </summary>
        private DocumentDetailCollectionViewModel _actionAttachment;
        public DocumentDetailCollectionViewModel ActionAttachment
        {
            get { return _actionAttachment; }
            set
            {
                if (Set(() => ActionAttachment, ref _actionAttachment, value))
                {
                    AddConditionalIsDirty();
                }
            }
        }
        private DocumentDetailCollectionViewModel _actionClosureAttachment;
        public DocumentDetailCollectionViewModel ActionClosureAttachment
        {
            get { return _actionClosureAttachment; }
            set
            {
                if (Set(() => ActionClosureAttachment, ref _actionClosureAttachment, value))
                {
                    AddConditionalIsDirty();
                }
            }
        }

        /// <summary>
        /// Created on first access and reused after that. The command parameter is the detail to
        /// show, and it is handed to LinksCountView.
        /// </summary>
        private RelayCommand<MarineCorrectiveActionDetailViewModel> _linksCountCommand;
        public RelayCommand<MarineCorrectiveActionDetailViewModel> LinksCountCommand
        {
            get { return _linksCountCommand ?? (_linksCountCommand = new RelayCommand<MarineCorrectiveActionDetailViewModel>(LinksCountView)); }
        }

        /// <summary>
        /// Builds a new, empty entity rather than wrapping an existing one, and passes true as the
        /// third base argument.
        /// </summary>
        public MarineCorrectiveActionDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new MarineCorrectiveActionDetail(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// The chained constructor runs first, so OnCreated, OnInitialised and validation setup are
        /// already done. The callback is stored before the load starts so LoadLinksData can find
        /// it. The returned Task is discarded, and the constructor returns while the fetches are
        /// still pending.
        /// </summary>
        public MarineCorrectiveActionDetailViewModel(MarineCorrectiveActionDetail entity, INavigationContext context, Action onLinksDataLoaded) : this(entity, context)
        {
            _onLinksDataLoaded = onLinksDataLoaded;
            if (!string.IsNullOrWhiteSpace(MacId))
            {
                var unused = LoadLinksData();
            }
        }


        /// <summary>
        /// Reads the entity's closure comments to set visibility first, then registers the
        /// validation rules, then derives the Responsibility text from whatever the entity already
        /// holds.
        /// </summary>
        public void OnInitialised()
        {
            IsCommentVisible = !string.IsNullOrWhiteSpace(ClosureComments);
            CreateValidation();
            SetResponsibilityName();

        }

        /// <summary>
        /// Each rule returns an error message or null, and null means the property is valid.
        /// Example for the rank rule: if IsRankSelected is false, a blank RankId gives null; if it
        /// is true and RankId is blank, the result is "Rank cannot be blank."
        /// </summary>
        private void CreateValidation()
        {
            AddPropertyValidation(() => ActionTitle, () => string.IsNullOrWhiteSpace(ActionTitle) ? "Title cannot be blank." : null);
            AddPropertyValidation(() => VlkIdResponsibility, () => string.IsNullOrWhiteSpace(VlkIdResponsibility) ? $"Responsibility is mandatory" : null);
            AddPropertyValidation(() => RankId, () => IsRankSelected && string.IsNullOrWhiteSpace(RankId) ? "Rank cannot be blank." : null);
            AddPropertyValidation(() => RoleId, () => IsRoleSelected && string.IsNullOrWhiteSpace(RoleId) ? "Role cannot be blank." : null);
            AddPropertyValidation(() => ThirdPartyPosition, () => IsPositionSelected && string.IsNullOrWhiteSpace(ThirdPartyPosition) ? "Third party position cannot be blank." : null);
            AddPropertyValidation(() => Description, () => string.IsNullOrWhiteSpace(Description) ? "Description cannot be blank." : null);
            AddPropertyValidation(() => DueDate, () => !DueDate.HasValue ? $"Due date is mandatory" : null);
            AddPropertyValidation(() => ClosureDate, () => IsClosureView && !ClosureDate.HasValue ? $"Closure date is mandatory" : null);
            // string.Format turns this into "Closure Comments cannot be blank."
            AddPropertyValidation(() => ClosureComments, () => IsClosureView && string.IsNullOrWhiteSpace(ClosureComments) ? string.Format("{0} cannot be blank.", "Closure Comments") : null);
        }

        /// <summary>
        /// The id fields decide which case applies, but it is the name fields that are shown.
        /// Example: RankId "R1" with RankName "Master", plus a non-blank RoleId, gives "Master".
        /// When VlkIdResponsibility is blank, or all three id fields are blank, Responsibility
        /// keeps its previous value instead of being cleared.
        /// </summary>
        public void SetResponsibilityName()
        {
            if (!string.IsNullOrWhiteSpace(VlkIdResponsibility))
            {
                if (!string.IsNullOrWhiteSpace(RankId))
                {
                    Responsibility = RankName;
                }
                else if (!string.IsNullOrWhiteSpace(RoleId))
                {
                    Responsibility = RoleName;
                }
                else if (!string.IsNullOrWhiteSpace(ThirdPartyPosition))
                {
                    Responsibility = ThirdPartyPosition;
                }
            }
        }

        /// <summary>
        /// Packs the given detail into a start parameter and navigates with this view model's own
        /// NavigationContext, whichever detail was passed in.
        /// </summary>
        private void LinksCountView(MarineCorrectiveActionDetailViewModel detail)
        {
            var param = new DefectManagerStartParameter()
            {
                MarineCorrectiveAction = detail
            };
            VMService.ModuleNavigationService.DefectManager.NavigateToDefectCorrectiveActionViewLiksView(NavigationContext, param);
        }

        /// <summary>
        /// Marks the view model busy, then starts all five fetches with one shared token and waits
        /// for all of them. Each fetch runs its own request, so one that finishes early can fill
        /// its collection while the others are still running.
        /// </summary>
        private async Task LoadLinksData()
        {
            AddIsBusy();
            try
            {
                // One token is shared by all five fetches, so a single cancellation stops them
                // together.
                CancellationToken token = GetCurrentCancellationToken();
                await Task.WhenAll(GetLinkedFinding(token),
                              GetLinkedRequisition(token),
                              GetLinkedWorkOrderList(token),
                              GetLinkedDrills(token),
                              GetLinkedTechnicalCircularList(token));
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                // In finally, so the busy marker is removed on success, on cancellation and on any
                // other exception.
                RemoveIsBusy();
            }
            // Runs after finally only when no exception escaped the try block. An exception other
            // than cancellation propagates past this point, and the callback is then not invoked.
            if (_onLinksDataLoaded != null)
            {
                _onLinksDataLoaded();
            }
        }


        /// <summary>
        /// Runs only when requisitions have not been loaded and MacId is non-blank. This corrective
        /// action is named as the related side, not the source, with the order header table as the
        /// other side of the link.
        /// </summary>
        private async Task GetLinkedRequisition(CancellationToken token)
        {
            if (LinkedRequisition == null && !string.IsNullOrWhiteSpace(MacId))
            {
                List<EvraTo.Framework.Common.Model.Marine.PMSOrders.LinkedOrderRequisitionDetail> linkedOrderRequisitionDetails = null;
                var request = new EvraTo.Contracts.Custom.Common.LinkedModuleDetailRequest()
                {
                    VesselId = VesId,
                    IsSource = false,
                    SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.MarineCorrectiveActionDetail),
                    SourceId = MacId,
                    RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.CoreOrderHeader),
                    AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.CARequisitionLink)
                };
                try
                {
                    // On cancellation the result stays null, so no collection is created and
                    // LinkedRequisition remains null.
                    linkedOrderRequisitionDetails = await VMService.DataService.InspectionManagerAPI.GetLinkedOrders(request, token);
                }
                catch (OperationCanceledException)
                {
                }
                // An empty result leaves LinkedRequisition null rather than setting an empty
                // collection, so the UI cannot tell "none found" apart from "not loaded".
                if (linkedOrderRequisitionDetails != null && linkedOrderRequisitionDetails.Any())
                {
                    // The collection is assigned before its items are added, so listeners on
                    // LinkedRequisition first see an empty collection that then fills.
                    LinkedRequisition = new SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel>(NavigationContext);
                    // Each child gets SetCount as its delete-change hook, so toggling a child's
                    // deletion recounts LinksCount across all five collections.
                    LinkedRequisition.AddRange(linkedOrderRequisitionDetails.Select(x => new LinkedOrderRequisitionDetailViewModel(x, NavigationContext)
                    {
                        VesselId = VesId,
                        OnDeletedChanged = SetCount,
                        AdditionalDetail = ActionTitle
                    }));
                }
            }
        }

        /// <summary>
        /// Linked findings are looked up by a one-element list of primary keys holding MacId, the
        /// corrective-action table name and the finding association type.
        /// </summary>
        private async Task GetLinkedFinding(CancellationToken token)
        {
            if (LinkedFinding == null && !string.IsNullOrWhiteSpace(MacId))
            {
                List<EvraTo.Framework.Common.Model.Marine.InspectionManager.LinkedInspectionFindingsResponse> linkedFindingDetails = null;
                var request = new EvraTo.Framework.Common.Model.Marine.InspectionManager.LinkedInspectionFindingsRequest()
                {
                    VesselId = VesId,
                    LinkedPkIds = new List<string> { MacId },
                    VlkIdAssociationType = EnumsHelper.GetKeyValue(VesselModuleAssociationType.CAToInspectionFinding),
                    LinkedTable = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.MarineCorrectiveActionDetail)
                };
                try
                {
                    linkedFindingDetails = await VMService.DataService.InspectionManagerAPI.GetLinkedInspectionFindingDetails(request, token);
                }
                catch (OperationCanceledException)
                {
                }

                if (linkedFindingDetails != null && linkedFindingDetails.Any())
                {
                    LinkedFinding = new SpecialisedObservableCollection<LinkedInspectionFindingsResponseViewModel>(NavigationContext);
                    LinkedFinding.AddRange(linkedFindingDetails.Select(x => new LinkedInspectionFindingsResponseViewModel(x, NavigationContext)
                    {
                        OnDeleted = SetCount,
                        VesselId = VesId,
                        AdditionalDetail = ActionTitle
                    }));
                }
            }
        }

        /// <summary>
        /// Asks the PMS service for work orders linked from this corrective action as source, using
        /// the work order association type.
        /// </summary>
        private async Task GetLinkedWorkOrderList(CancellationToken token)
        {
            if (LinkedWorkOrder == null && !string.IsNullOrWhiteSpace(MacId))
            {
                var request = new Contracts.Custom.Common.LinkedModuleDetailRequest()
                {
                    AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.MarineCorrectiveActionDetailtoWorkOrder),
                    RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.WorkOrder),
                    SourceId = MacId,
                    SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.MarineCorrectiveActionDetail),
                    VesselId = VesId
                };
                List<Contracts.Custom.Common.LinkedWorkOrderDetail> result = null;
                try
                {
                    // MacId was already checked above, so this inner check only guards a MacId
                    // changed while the request was being built.
                    if (!string.IsNullOrWhiteSpace(MacId))
                    {
                        result = await VMService.DataService.VesselPMSService.GetLinkedWorkOrders(request, token);
                    }

                }
                catch (OperationCanceledException)
                {
                }
                if (result != null && result.Any())
                {
                    LinkedWorkOrder = new SpecialisedObservableCollection<LinkedWorkOrderDetailViewModel>(NavigationContext);
                    LinkedWorkOrder.AddRange(result.Select(wo => new LinkedWorkOrderDetailViewModel(wo, NavigationContext)
                    {
                        OnDeletedChanged = SetCount,
                        VesselId = VesId,
                        AdditionalDetail = ActionTitle
                    }));
                }
            }
        }
        /// <summary>
        /// Technical circulars are looked up through the document manager API in the same key-list
        /// shape as findings.
        /// </summary>
        private async Task GetLinkedTechnicalCircularList(CancellationToken token)
        {
            if (LinkedTechnicalCircular == null && !string.IsNullOrWhiteSpace(MacId))
            {
                var request = new EvraTo.Framework.Common.Model.DocumentManager.LinkedDocumentManagerRequest()
                {
                    VesselId = VesId,
                    LinkedPkIds = new List<string> { MacId },
                    VlkIdAssociationType = EnumsHelper.GetKeyValue(VesselModuleAssociationType.CaToTechnicalCircular),
                    LinkedTable = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.MarineCorrectiveActionDetail)
                };

                List<EvraTo.Framework.Common.Model.DocumentManager.LinkedDocumentManagerResponse> responses = null;
                try
                {
                    responses = await VMService.DataService.DocumentManagerAPI.GetLinkedDocumentManagerDetails(request, token);
                }
                catch (OperationCanceledException)
                {
                }
                if (responses != null && responses.Any())
                {
                    LinkedTechnicalCircular = new SpecialisedObservableCollection<LinkedDocumentManagerResponseViewModel>(NavigationContext);
                    // These children get only the delete hook; unlike the other link kinds they
                    // receive no VesselId or AdditionalDetail.
                    LinkedTechnicalCircular.AddRange(responses.Select(x => new LinkedDocumentManagerResponseViewModel(x, NavigationContext)
                    {
                        OnDeletedChanged = SetCount
                    }));
                }
            }
        }

        /// <summary>
        /// Loads drill campaigns linked to this corrective action in the same key-list request
        /// shape as findings.
        /// </summary>
        private async Task GetLinkedDrills(CancellationToken token)
        {
            if (LinkedDrills == null && !string.IsNullOrWhiteSpace(MacId))
            {
                List<EvraTo.Framework.Common.Model.Marine.DrillCampaignMaintainer.LinkedDrillCampaignResponse> result = null;
                var request = new EvraTo.Framework.Common.Model.Marine.DrillCampaignMaintainer.LinkedDrillCampaignRequest()
                {
                    VesselId = VesId,
                    LinkedPkIds = new List<string> { MacId },
                    VlkIdAssociationType = EnumsHelper.GetKeyValue(VesselModuleAssociationType.CATODrillMaintainer),
                    LinkedTable = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.MarineCorrectiveActionDetail)
                };
                try
                {
                    result = await VMService.DataService.SSDrillCampaignMaintainerAPI.GetLinkedDrillCampaignDetails(request, token);
                }
                catch (OperationCanceledException)
                {

                }
                // Checks LinkedDrills again after the await, so a collection assigned while the
                // request was pending is not replaced.
                if (result != null && result.Any() && LinkedDrills == null)
                {
                    LinkedDrills = new SpecialisedObservableCollection<LinkedDrillCampaignResponseViewModel>(NavigationContext);
                    LinkedDrills.AddRange(result.Select(drill => new LinkedDrillCampaignResponseViewModel(drill, NavigationContext)
                    {
                        OnDeletedChanged = SetCount,
                        VesselId = VesId,
                        AdditionalDetail = ActionTitle,

                    }));
                }
            }
        }

        /// <summary>
        /// Recounts every loaded link kind from zero, counting only children not marked deleted.
        /// Example: two requisitions with one deleted plus three work orders gives 0 + 1 + 3 = 4.
        /// Collections that are still null add nothing. Loading links does not call this method;
        /// only child delete hooks do.
        /// </summary>
        public void SetCount()
        {
            // Each step of the recount assigns through the LinksCount setter, so listeners see the
            // intermediate totals as the sum builds up.
            LinksCount = 0;
            if (LinkedRequisition != null && LinkedRequisition.Any())
            {
                LinksCount += LinkedRequisition.Count(x => !x.IsDeleted);
            }
            if (LinkedFinding != null && LinkedFinding.Any())
            {
                LinksCount += LinkedFinding.Count(x => !x.IsDeleted);
            }
            if (LinkedWorkOrder != null && LinkedWorkOrder.Any())
            {
                LinksCount += LinkedWorkOrder.Count(x => !x.IsDeleted);
            }
            if (LinkedDrills != null && LinkedDrills.Any())
            {
                LinksCount += LinkedDrills.Count(x => !x.IsDeleted);
            }
            if (LinkedTechnicalCircular != null && LinkedTechnicalCircular.Any())
            {
                LinksCount += LinkedTechnicalCircular.Count(x => !x.IsDeleted);
            }
            // Called after the final total is set, so command availability is re-evaluated against
            // the new count.
            RaiseCommandChanges();
        }


        /// <summary>
        /// The external callback runs before the base class handles the dirty change.
        /// </summary>
        protected override void OnIsDirtyChanged()
        {
            if (OnValueChange != null)
            {
                OnValueChange();
            }
            base.OnIsDirtyChanged();
        }

        /// <summary>
        /// Each child collection and attachment collection is cleaned up before its field is
        /// cleared. The fields are written directly, so no property change notifications are raised
        /// here. The base cleanup runs last, after all owned objects have been released.
        /// </summary>
        public override void Cleanup()
        {
            if (OnValueChange != null)
            {
                OnValueChange = null;
            }
            if (_responsibility != null)
            {
                _responsibility = null;
            }
            if (_linkedRequisition != null)
            {
                _linkedRequisition.Cleanup();
                _linkedRequisition = null;
            }
            if (_linkedFinding != null)
            {
                _linkedFinding.Cleanup();
                _linkedFinding = null;
            }
            if (_lilnkedWorkOrderList != null)
            {
                _lilnkedWorkOrderList.Cleanup();
                _lilnkedWorkOrderList = null;
            }
            if (_linkedDrills != null)
            {
                _linkedDrills.Cleanup();
                _linkedDrills = null;
            }
            if (_linkedTechnicalCircular != null)
            {
                _linkedTechnicalCircular.Cleanup();
                _linkedTechnicalCircular = null;
            }
            if (_onLinksDataLoaded != null)
            {
                _onLinksDataLoaded = null;
            }
            if (_actionAttachment != null)
            {
                _actionAttachment.Cleanup();
                _actionAttachment = null;
            }
            if (_actionClosureAttachment != null)
            {
                _actionClosureAttachment.Cleanup();
                _actionClosureAttachment = null;
            }
            base.Cleanup();
        }
        /// <summary>
        /// Partial hook declarations for every entity-backed property. A hook with no implementing
        /// declaration does nothing, and the value passed by ref to a Changing hook is then left as
        /// it was.
        /// </summary>
        partial void OnMacIdChanging(ref string value);
        partial void OnMacIdChanged();
        partial void OnVesIdChanging(ref string value);
        partial void OnVesIdChanged();
        partial void OnVlkIdSourceTypeChanging(ref string value);
        partial void OnVlkIdSourceTypeChanged();
        partial void OnSourceIdChanging(ref string value);
        partial void OnSourceIdChanged();
        partial void OnVlkIdResponsibilityChanging(ref string value);
        partial void OnVlkIdResponsibilityChanged();
        partial void OnRankIdChanging(ref string value);
        partial void OnRankIdChanged();
        partial void OnRankNameChanging(ref string value);
        partial void OnRankNameChanged();
        partial void OnRoleIdChanging(ref string value);
        partial void OnRoleIdChanged();
        partial void OnRoleNameChanging(ref string value);
        partial void OnRoleNameChanged();
        partial void OnThirdPartyPositionChanging(ref string value);
        partial void OnThirdPartyPositionChanged();
        partial void OnActionTitleChanging(ref string value);
        partial void OnActionTitleChanged();
        partial void OnDescriptionChanging(ref string value);
        partial void OnDescriptionChanged();
        partial void OnDueDateChanging(ref DateTime? value);
        partial void OnDueDateChanged();
        partial void OnCreatedDateChanging(ref DateTime? value);
        partial void OnCreatedDateChanged();
        partial void OnVlkIdStatusChanging(ref string value);
        partial void OnVlkIdStatusChanged();
        partial void OnStatusChanging(ref string value);
        partial void OnStatusChanged();
        partial void OnClosureDateChanging(ref DateTime? value);
        partial void OnClosureDateChanged();
        partial void OnClosedByChanging(ref string value);
        partial void OnClosedByChanged();
        partial void OnClosureCommentsChanging(ref string value);
        partial void OnClosureCommentsChanged();
        partial void OnIsDeletedChanging(ref bool value);
        partial void OnIsDeletedChanged();
        partial void OnLinksCountChanging(ref int value);
        partial void OnLinksCountChanged();
        partial void OnRowIdentifierChanging(ref Guid value);
        partial void OnRowIdentifierChanged();
        partial void OnModuleAssociationsChanging(ref List<VesModuleAssociationDetail> value);
        partial void OnModuleAssociationsChanged();
        partial void OnStatusColorChanging(ref string value);
        partial void OnStatusColorChanged();
    }
}
