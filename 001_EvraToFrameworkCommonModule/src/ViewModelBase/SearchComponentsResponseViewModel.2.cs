using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.PMSComponent;
using EvraTo.Framework.Common.Model.VesselHDM;
using EvraTo.Framework.Common.Module.ViewModel.PMSComponent;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HotelDefectManager;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one search row for display and editing. Writes go straight through to the wrapped
    /// SearchComponentsResponse. The icon flags and LandingFormMessage are worked out once, in
    /// OnInitialised, from the landing fields as they were at construction.
    /// </summary>
    public class SearchComponentsResponseViewModel : BaseEntityWrapper<SearchComponentsResponse>
    {

        /// <summary>
        /// Invoked only when ComponentId actually changes. The constructors that accept it assign
        /// it after OnInitialised has run.
        /// </summary>
        private Action _changesAction;
        /// <summary>
        /// Invoked only when ComponentCode actually changes, after IsComponentCodeUpdated has been
        /// recomputed and raised.
        /// </summary>
        public Action RaiseExternalChanges;
        #region NormalProperty
        /// <summary>
        /// Every property in this region follows the same setter rule. With no Entity the write is
        /// dropped and nothing is raised. An equal value neither marks the row dirty nor fires
        /// change hooks, but PropertyChanged is still raised. The entity is updated before the
        /// hooks run, so they read the new value.
        /// </summary>
        public String ComponentId
        {
            get { return Entity?.ComponentId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                        OnComponentIdChanged();
                    }
                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }
        public String ComponentName
        {
            get { return Entity?.ComponentName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                        OnComponentNameChanged();
                    }
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }
        public String ComponentCode
        {
            get { return Entity?.ComponentCode; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ComponentCode, value))
                    {
                        Entity.ComponentCode = value;
                        AddConditionalIsDirty();
                        OnComponentCodeChanged();
                    }
                    RaisePropertyChanged(() => ComponentCode);
                }
            }
        }
        /// <summary>
        /// Compared with Object.Equals, so a nullable holding the same number counts as unchanged.
        /// </summary>
        public Int32? ComponentSequence
        {
            get { return Entity?.ComponentSequence; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ComponentSequence, value))
                    {
                        Entity.ComponentSequence = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentSequence);
                }
            }
        }
        public String Position
        {
            get { return Entity?.Position; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Position, value))
                    {
                        Entity.Position = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Position);
                }
            }
        }
        public String ComponentClassCode
        {
            get { return Entity?.ComponentClassCode; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ComponentClassCode, value))
                    {
                        Entity.ComponentClassCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentClassCode);
                }
            }
        }
        public String ComponentType
        {
            get { return Entity?.ComponentType; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ComponentType, value))
                    {
                        Entity.ComponentType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentType);
                }
            }
        }
        public String Maker
        {
            get { return Entity?.Maker; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Maker, value))
                    {
                        Entity.Maker = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Maker);
                }
            }
        }

        public Byte? IsCritical
        {
            get { return Entity?.IsCritical; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }
        public Boolean? RunningHourCounter
        {
            get { return Entity?.RunningHourCounter; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RunningHourCounter, value))
                    {
                        Entity.RunningHourCounter = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RunningHourCounter);
                }
            }
        }
        public Boolean? RevolutionCounter
        {
            get { return Entity?.RevolutionCounter; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RevolutionCounter, value))
                    {
                        Entity.RevolutionCounter = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RevolutionCounter);
                }
            }
        }
        public Boolean? EventCounter
        {
            get { return Entity?.EventCounter; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.EventCounter, value))
                    {
                        Entity.EventCounter = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EventCounter);
                }
            }
        }
        public String SystemAreaId
        {
            get { return Entity?.SystemAreaId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SystemAreaId, value))
                    {
                        Entity.SystemAreaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SystemAreaId);
                }
            }
        }
        public Boolean? IsActive
        {
            get { return Entity?.IsActive; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsActive);
                }
            }
        }
        /// <summary>
        /// Non-nullable, so a missing Entity reads as 0 rather than null.
        /// </summary>
        public Int32 TotalRecords
        {
            get { return Entity != null ? Entity.TotalRecords : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TotalRecords, value))
                    {
                        Entity.TotalRecords = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalRecords);
                }
            }
        }
        public String ParentComponentId
        {
            get { return Entity?.ParentComponentId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ParentComponentId, value))
                    {
                        Entity.ParentComponentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentComponentId);
                }
            }
        }
        public String Designer
        {
            get { return Entity?.Designer; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Designer, value))
                    {
                        Entity.Designer = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Designer);
                }
            }
        }
        public String SerialNumber
        {
            get { return Entity?.SerialNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SerialNumber, value))
                    {
                        Entity.SerialNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SerialNumber);
                }
            }
        }
        public String AlternativeNumber
        {
            get { return Entity?.AlternativeNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AlternativeNumber, value))
                    {
                        Entity.AlternativeNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AlternativeNumber);
                }
            }
        }
        public String AlternateName
        {
            get { return Entity?.AlternateName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AlternateName, value))
                    {
                        Entity.AlternateName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AlternateName);
                }
            }

        }
        public String MakerId
        {
            get { return Entity?.MakerId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.MakerId, value))
                    {
                        Entity.MakerId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MakerId);
                }
            }
        }
        /// <summary>
        /// Writing this, IsLanded or LfdId updates only the entity. ShowBasketIcon, ShowLandedIcon,
        /// ShowLandingIcon and LandingFormMessage keep their constructed values.
        /// </summary>
        public Boolean? IsAddedToLandingBasket
        {
            get { return Entity?.IsAddedToLandingBasket; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsAddedToLandingBasket, value))
                    {
                        Entity.IsAddedToLandingBasket = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsAddedToLandingBasket);
                }
            }
        }
        public Boolean? IsLanded
        {
            get { return Entity?.IsLanded; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsLanded, value))
                    {
                        Entity.IsLanded = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsLanded);
                }
            }
        }
        public String LfdId
        {
            get { return Entity?.LfdId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LfdId, value))
                    {
                        Entity.LfdId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LfdId);
                }
            }
        }
        public String LandingFormNumber
        {
            get { return Entity?.LandingFormNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LandingFormNumber, value))
                    {
                        Entity.LandingFormNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LandingFormNumber);
                }
            }
        }
        public String LandingPortName
        {
            get { return Entity?.LandingPortName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LandingPortName, value))
                    {
                        Entity.LandingPortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LandingPortName);
                }
            }
        }
        public String LandingCountryName
        {
            get { return Entity?.LandingCountryName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LandingCountryName, value))
                    {
                        Entity.LandingCountryName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LandingCountryName);
                }
            }
        }
        public DateTime? LandingDate
        {
            get { return Entity?.LandingDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LandingDate, value))
                    {
                        Entity.LandingDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LandingDate);
                }
            }
        }
        public String LinkedHDMComponentId
        {
            get { return Entity?.LinkedHDMComponentId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LinkedHDMComponentId, value))
                    {
                        Entity.LinkedHDMComponentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LinkedHDMComponentId);
                }
            }
        }
        /// <summary>
        /// The getter returns null without an Entity. IsvisibleAlternativeNumber treats null as
        /// hidden.
        /// </summary>
        public Int32? AlternativeNoCount
        {
            get { return Entity?.AlternativeNoCount; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AlternativeNoCount, value))
                    {
                        Entity.AlternativeNoCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AlternativeNoCount);
                }
            }
        }

        public String EquipmentCategoryName
        {
            get { return Entity?.EquipmentCategoryName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.EquipmentCategoryName, value))
                    {
                        Entity.EquipmentCategoryName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EquipmentCategoryName);
                }
            }
        }

        public String MlaIdConditionSource
        {
            get { return Entity?.MlaIdConditionSource; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.MlaIdConditionSource, value))
                    {
                        Entity.MlaIdConditionSource = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MlaIdConditionSource);
                }
            }
        }
        public string ConditionSourceId
        {
            get { return Entity?.ConditionSourceId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ConditionSourceId, value))
                    {
                        Entity.ConditionSourceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ConditionSourceId);
                }
            }
        }
        public string PwcId
        {
            get { return Entity?.PwcId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PwcId, value))
                    {
                        Entity.PwcId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PwcId);
                }
            }
        }
        public string ConditionName
        {
            get { return Entity?.ConditionName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ConditionName, value))
                    {
                        Entity.ConditionName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ConditionName);
                }
            }
        }
        public string AlternativePartType
        {
            get { return Entity?.AlternativePartType; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AlternativePartType, value))
                    {
                        Entity.AlternativePartType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AlternativePartType);
                }
            }
        }
        public string AlternativePartNumberDescription
        {
            get { return Entity?.AlternativePartNumberDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AlternativePartNumberDescription, value))
                    {
                        Entity.AlternativePartNumberDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AlternativePartNumberDescription);
                }
            }
        }
        #endregion NormalProperty

        #region ExtendedProperty
        private SpecialisedObservableCollection<ComponentAlternativeNumberResponseViewModel> _alternativeNumberDetail;
        public SpecialisedObservableCollection<ComponentAlternativeNumberResponseViewModel> AlternativeNumberDetail
        {
            get { return _alternativeNumberDetail; }
            set { Set(() => AlternativeNumberDetail, ref _alternativeNumberDetail, value); }
        }
        #endregion

        #region UI Properties
        private bool _isVisibleAlternativeNumber;
        public bool IsvisibleAlternativeNumber
        {
            get { return _isVisibleAlternativeNumber; }
            set { Set(() => IsvisibleAlternativeNumber, ref _isVisibleAlternativeNumber, value); }
        }

        private bool _showLandedIcon;
        public bool ShowLandedIcon
        {
            get { return _showLandedIcon; }
            set { Set(() => ShowLandedIcon, ref _showLandedIcon, value); }
        }

        private bool _showBasketIcon;
        public bool ShowBasketIcon
        {
            get { return _showBasketIcon; }
            set { Set(() => ShowBasketIcon, ref _showBasketIcon, value); }
        }

        private bool _showLandingIcon;
        public bool ShowLandingIcon
        {
            get { return _showLandingIcon; }
            set { Set(() => ShowLandingIcon, ref _showLandingIcon, value); }
        }

        private string _landingFormMessage;
        public string LandingFormMessage
        {
            get { return _landingFormMessage; }
            set { Set(() => LandingFormMessage, ref _landingFormMessage, value); }
        }

        /// <summary>
        /// Plain auto-property with no change notification. It must be set before
        /// ViewHDMComponentDetailsCommand runs, or both HDM loads do nothing.
        /// </summary>
        public string VesselId { get; set; }

        private HDMComponentDetails _hdmComponentDetails;
        public HDMComponentDetails HdmComponentDetails
        {
            get { return _hdmComponentDetails; }
            set { Set(() => HdmComponentDetails, ref _hdmComponentDetails, value); }
        }

        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get { return _componentHierarchy; }
            set { Set(() => ComponentHierarchy, ref _componentHierarchy, value); }
        }

        private string _latestConditionName;
        public string LatestConditionName
        {
            get { return _latestConditionName; }
            set { Set(() => LatestConditionName, ref _latestConditionName, value); }
        }

        private bool _isComponentCodeUpdated;
        public bool IsComponentCodeUpdated
        {
            get { return _isComponentCodeUpdated; }
            set { Set(() => IsComponentCodeUpdated, ref _isComponentCodeUpdated, value); }
        }

        private string _oldComponentCode;
        public string OldComponentCode
        {
            get { return _oldComponentCode; }
            set { Set(() => OldComponentCode, ref _oldComponentCode, value); }
        }

        #region commands
        private RelayCommand _viewHDMComponentDetailsCommand;
        /// <summary>
        /// Created on first use. Cleanup nulls the field, so a later access builds a new command.
        /// </summary>
        public RelayCommand ViewHDMComponentDetailsCommand => _viewHDMComponentDetailsCommand ?? (_viewHDMComponentDetailsCommand = new RelayCommand(ViewHDMComponentDetails));

        private RelayCommand _showAlternativeNumberTypeCommand;
        public RelayCommand ShowAlternativeNumberTypeCommand => _showAlternativeNumberTypeCommand ?? (_showAlternativeNumberTypeCommand = new RelayCommand(ShowAlternativeNumberType));
        #endregion

        #endregion
        #region Constructors

        public SearchComponentsResponseViewModel(SearchComponentsResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps the supplied entity. OnInitialised must run after the base constructor because it
        /// reads the entity through the properties.
        /// </summary>
        public SearchComponentsResponseViewModel(SearchComponentsResponse entity, INavigationContext context, Boolean isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public SearchComponentsResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Starts from a fresh, empty SearchComponentsResponse. Every flag computed in
        /// OnInitialised therefore comes out false, and the message stays null unless landing
        /// fields are present.
        /// </summary>
        public SearchComponentsResponseViewModel(INavigationContext context, Boolean isStartMarkingDirty)
            : base(new SearchComponentsResponse(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }


        /// <summary>
        /// _changesAction is assigned only after the chained constructor, including OnInitialised,
        /// has finished.
        /// </summary>
        public SearchComponentsResponseViewModel(SearchComponentsResponse entity, INavigationContext context, Action changesAction, Boolean isStarmarkDirty)
            : this(entity, context, isStarmarkDirty)
        {
            _changesAction = changesAction;
        }

        public SearchComponentsResponseViewModel(INavigationContext context, Action changesAction, Boolean isStartMarkDirty)
            : this(context, isStartMarkDirty)
        {
            _changesAction = changesAction;
        }

        /// <summary>
        /// Runs no OnInitialised. The icon flags stay false, LandingFormMessage stays null and no
        /// ComponentCode baseline is captured.
        /// </summary>
        public SearchComponentsResponseViewModel()
        {
        }
        #endregion

        #region methods

        private void OnInitialised()
        {
            // Basket and landed can both show at once, because each depends only on its own flag.
            ShowBasketIcon = IsAddedToLandingBasket.HasValue && IsAddedToLandingBasket.Value;
            ShowLandedIcon = IsLanded.HasValue && IsLanded.Value;
            // The landing-form icon excludes the other two. It shows only when the row is neither
            // landed nor in the basket and has a non-blank LfdId.
            ShowLandingIcon = (!IsLanded.HasValue || !IsLanded.Value) && (!IsAddedToLandingBasket.HasValue || !IsAddedToLandingBasket.Value) && !string.IsNullOrWhiteSpace(LfdId);
            // The lifted comparison is already false for null. A count of 1 hides the
            // alternative-number link and a count of 2 shows it.
            IsvisibleAlternativeNumber = AlternativeNoCount > 1 && AlternativeNoCount != null;
            // Captures the baseline that OnComponentCodeChanged compares against. It writes the
            // backing field, so no notification is raised during construction.
            _oldComponentCode = ComponentCode;

            // Must follow the flag assignments, so the icons and the message are both taken from
            // the same entity state.
            SetLandingFormMessage();
        }

        private void OnComponentIdChanged()
        {
            if (_changesAction != null)
            {
                _changesAction?.Invoke();
            }
            AfterComponentIdChanged();
        }

        private void OnComponentNameChanged()
        {
            AfterComponentNameChanged();
        }

        private void OnComponentCodeChanged()
        {
            // The comparison is ordinal and case-sensitive. Typing "ab" over "AB" counts as an
            // update, and restoring the original code clears the flag again.
            if (!string.Equals(_oldComponentCode, ComponentCode))
            {
                _isComponentCodeUpdated = true;
            }
            else
            {
                _isComponentCodeUpdated = false;
            }
            // Raised by hand because the flag is set through its backing field.
            RaisePropertyChanged(() => IsComponentCodeUpdated);

            if (RaiseExternalChanges != null)
            {
                RaiseExternalChanges?.Invoke();
            }
        }

        private void ViewHDMComponentDetails()
        {
            // Starts the load without awaiting it, so the command returns at once.
            _ = GetHDMComponentDetailsAsync();
        }

        private async Task GetHDMComponentDetailsAsync()
        {
            // Each AddIsBusy is matched by the RemoveIsBusy in finally, including when a load is
            // cancelled.
            AddIsBusy();
            // The previous token is released before a new one is made, so each click loads under
            // its own token.
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();

            try
            {
                // Both requests start before anything is awaited, so they run concurrently. Each
                // swallows OperationCanceledException itself, so WhenAll finishes normally on
                // cancellation.
                var tasks = new Task[] {
                    GetComponentHierarchyPath(cancelToken),
                    GetHdmComponentDetails(cancelToken)
                };
                await Task.WhenAll(tasks);
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetHdmComponentDetails(CancellationToken cancelToken)
        {
            try
            {
                // Needs both ids. Without either one, or on cancellation, HdmComponentDetails
                // keeps whatever it held before; it is not cleared.
                if (!string.IsNullOrWhiteSpace(LinkedHDMComponentId) && !string.IsNullOrWhiteSpace(VesselId))
                {
                    IVesselHDMServiceCoreAPI vesselHDMService = VMService.DataService.VesselHDMService;

                    GetHDMComponentRequest request = new GetHDMComponentRequest
                    {
                        VesselId = VesselId,
                        ComponentId = LinkedHDMComponentId
                    };

                    this.HdmComponentDetails = await vesselHDMService.GetHDMComponent(request, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
        }

        private async Task GetComponentHierarchyPath(CancellationToken cancelToken)
        {
            // Starts as an empty list, so a skipped or cancelled request falls through to the null
            // branch below.
            List<ComponentHierarchyResponse> componentHierarchy = new List<ComponentHierarchyResponse>();
            try
            {
                if (!string.IsNullOrWhiteSpace(VesselId) && !string.IsNullOrWhiteSpace(LinkedHDMComponentId))
                {
                    ComponentCategoryTreeRequest treeRequest = new ComponentCategoryTreeRequest
                    {
                        ComponentId = LinkedHDMComponentId,
                        VesselId = VesselId,
                        FunctionalArea = SystemAreaFunctionalType.Maintenance
                    };
                    componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentBreadcrumb(treeRequest, cancelToken);
                }
            }
            catch (OperationCanceledException) { }

            // Also guards against the service returning null.
            if (componentHierarchy != null && componentHierarchy.Any())
            {
                // Each response is wrapped with this row's NavigationContext, then reordered by
                // Index from highest to lowest. Indexes 0, 1, 2 end up as 2, 1, 0. The property is
                // assigned twice, so two change notifications fire.
                ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>(componentHierarchy.Select(x => new ComponentHierarchyResponseViewModel(x, NavigationContext)));
                ComponentHierarchy = ComponentHierarchy.OrderByDescending(x => x.Index).ToList();
            }
            else
            {
                // Uses null, not an empty list, when there is no path to show.
                ComponentHierarchy = null;
            }
        }

        /// <summary>
        /// Hook for derived rows. It runs after _changesAction on every real ComponentId change.
        /// </summary>
        public virtual void AfterComponentIdChanged() { }

        private void ShowAlternativeNumberType()
        {
            // Fetches only while the collection is null or empty. Once rows have loaded, repeated
            // clicks reuse them, but an empty result is retried on the next click.
            if (AlternativeNumberDetail == null || !AlternativeNumberDetail.Any())
            {
                _ = GetAlternativeNumberDetail();
            }
        }
        private async Task GetAlternativeNumberDetail()
        {
            AddIsBusy();

            List<ComponentAlternativeNumberResponse> response = null;
            // Built before the try block. A blank ComponentId yields null, skips the call and
            // leaves an empty collection.
            ComponentAlternativeNumberRequest request = GetComponentAlternativeNumberRequest();
            try
            {
                if (request != null)
                {
                    // Uses the row's current token rather than creating a new one, so it shares
                    // cancellation with whatever else holds that token.
                    response = await this.VMService.DataService.PMSComponentAPI.GetAlternativeNumberDetail(request, GetCurrentCancellationToken());
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // After any load, including a cancelled or failed-empty one, the collection is never
            // null. It holds either the wrapped rows or nothing.
            if (response != null && response.Any())
            {
                AlternativeNumberDetail = new SpecialisedObservableCollection<ComponentAlternativeNumberResponseViewModel>(NavigationContext, response.Select(r => new ComponentAlternativeNumberResponseViewModel(r, NavigationContext)));
            }
            else
            {
                AlternativeNumberDetail = new SpecialisedObservableCollection<ComponentAlternativeNumberResponseViewModel>(NavigationContext);
            }
        }

        private ComponentAlternativeNumberRequest GetComponentAlternativeNumberRequest()
        {
            if (!string.IsNullOrWhiteSpace(ComponentId))
            {
                // The component id is sent as PtrId.
                return new ComponentAlternativeNumberRequest
                {
                    PtrId = ComponentId,
                };
            }
            return null;
        }
        /// <summary>
        /// Hook for derived rows, called on every real ComponentName change.
        /// </summary>
        public virtual void AfterComponentNameChanged() { }

        private void SetLandingFormMessage()
        {
            // The first matching state wins, in the order basket, then landed, then landing form.
            // If none match, the suffixes below are appended to a null message, which concatenates
            // as an empty string.
            if (IsAddedToLandingBasket == true)
            {
                LandingFormMessage = "Component is added to the landing basket";
            }
            else if (IsLanded == true)
            {
                LandingFormMessage = "Component has been landed";
            }
            else if (!string.IsNullOrWhiteSpace(LfdId))
            {
                LandingFormMessage = "Component is added in landing form";
            }

            // Port and country are combined when both are present. For example, basket true with
            // port "P", country "C" and form "F1" gives "Component is added to the landing basket
            // on port - P (C), Landing form number - F1".
            if (!string.IsNullOrWhiteSpace(LandingPortName) && !string.IsNullOrWhiteSpace(LandingCountryName))
            {
                LandingFormMessage = LandingFormMessage + " on port - " + LandingPortName + " (" + LandingCountryName + ")";
            }
            else if (!string.IsNullOrWhiteSpace(LandingPortName))
            {
                LandingFormMessage = LandingFormMessage + " on port - " + LandingPortName;
            }
            else if (!string.IsNullOrWhiteSpace(LandingCountryName))
            {
                LandingFormMessage = LandingFormMessage + " in country - " + LandingCountryName;
            }

            if (LandingDate.HasValue)
            {
                // The month abbreviation follows the current thread culture, because no format
                // provider is passed.
                LandingFormMessage = LandingFormMessage + " on " + LandingDate.Value.ToString("dd MMM yyyy");
            }

            if (!string.IsNullOrWhiteSpace(LandingFormNumber))
            {
                LandingFormMessage = LandingFormMessage + ", Landing form number - " + LandingFormNumber;
            }
        }

        /// <summary>
        /// Reads the icon flags as set at construction. Later landing changes made through the
        /// setters do not affect the result.
        /// </summary>
        public bool CanAddToBasket()
        {
            return !_showBasketIcon && !_showLandedIcon && !_showLandingIcon;
        }

        #endregion

        /// <summary>
        /// Drops references so the row can be collected. base.Cleanup runs last, after this type's
        /// own state is released.
        /// </summary>
        public override void Cleanup()
        {
            _changesAction = null;

            if (_componentHierarchy != null)
            {
                // The list is emptied before the reference is dropped, so any other holder of the
                // same list sees it empty.
                _componentHierarchy.Clear();
                _componentHierarchy = null;
            }

            if (_hdmComponentDetails != null)
            {
                _hdmComponentDetails = null;
            }

            _viewHDMComponentDetailsCommand = null;

            if (_alternativeNumberDetail != null)
            {
                // The collection's own Cleanup runs before the reference is dropped.
                _alternativeNumberDetail.Cleanup();
                _alternativeNumberDetail = null;
            }

            _showAlternativeNumberTypeCommand = null;
            base.Cleanup();
        }
    }
}
