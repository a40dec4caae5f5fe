/*
 * Wraps a component search result for binding, and adds landing-state display flags, a lazily
 * loaded list of alternative numbers and a linked HDM component lookup. Each simple property reads
 * from and writes to the wrapped entity. OnInitialised turns the landing fields into icon flags
 * and a message once, and CanAddToBasket later reads those flags. The hierarchy breadcrumb and the
 * HDM details are fetched together under one cancellation token and one busy counter. The
 * alternative numbers are fetched only on demand from their command. Cleanup releases the hooks,
 * collections and commands before the base cleanup runs.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model.VesselHDM;
using EvraTo.Framework.Common.Module.ViewModel.PMSComponent;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class SearchComponentsResponseViewModel : BaseEntityWrapper<SearchComponentsResponse>
    {
        /// <summary>
        /// Called, when set, on every component id change, before AfterComponentIdChanged runs.
        /// Cleanup sets it to null.
        /// </summary>
        private Action _changesAction = null;
        /// <summary>
        /// Public hook that is called after each component code change, once IsComponentCodeUpdated
        /// has been raised.
        /// </summary>
        public Action RaiseExternalChanges = null;

        /// <summary>
        /// All of these wrapper properties follow one pattern. They read null when no entity is
        /// wrapped, and a set is ignored without an entity. The entity is written and marked dirty
        /// only when the value differs, but the change notification is raised on every set while an
        /// entity exists.
        /// </summary>
        public int? ComponentSequence
        {
            get => Entity?.ComponentSequence;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentSequence, value))
                    {
                        Entity.ComponentSequence = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ComponentSequence);
                }
            }
        }

        public byte? IsCritical
        {
            get => Entity?.IsCritical;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }

        public bool? RunningHourCounter
        {
            get => Entity?.RunningHourCounter;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RunningHourCounter, value))
                    {
                        Entity.RunningHourCounter = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RunningHourCounter);
                }
            }
        }

        public bool? RevolutionCounter
        {
            get => Entity?.RevolutionCounter;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RevolutionCounter, value))
                    {
                        Entity.RevolutionCounter = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RevolutionCounter);
                }
            }
        }

        public bool? EventCounter
        {
            get => Entity?.EventCounter;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EventCounter, value))
                    {
                        Entity.EventCounter = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EventCounter);
                }
            }
        }

        public bool? IsActive
        {
            get => Entity?.IsActive;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsActive);
                }
            }
        }

        /// <summary>
        /// Read by OnInitialised to set the basket and landing icons and the landing message.
        /// Changing it later does not recompute them here.
        /// </summary>
        public bool? IsAddedToLandingBasket
        {
            get => Entity?.IsAddedToLandingBasket;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsAddedToLandingBasket, value))
                    {
                        Entity.IsAddedToLandingBasket = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsAddedToLandingBasket);
                }
            }
        }

        /// <summary>
        /// Also used by OnInitialised. A true value shows the landed icon and hides the landing
        /// icon.
        /// </summary>
        public bool? IsLanded
        {
            get => Entity?.IsLanded;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsLanded, value))
                    {
                        Entity.IsLanded = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsLanded);
                }
            }
        }

        /// <summary>
        /// When it has a value, SetLandingFormMessage appends it to the landing message.
        /// </summary>
        public DateTime? LandingDate
        {
            get => Entity?.LandingDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LandingDate, value))
                    {
                        Entity.LandingDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LandingDate);
                }
            }
        }

        /// <summary>
        /// The alternative number link is shown only when the count is above 1. Null or 1 hides it,
        /// and 2 shows it.
        /// </summary>
        public int? AlternativeNoCount
        {
            get => Entity?.AlternativeNoCount;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AlternativeNoCount, value))
                    {
                        Entity.AlternativeNoCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AlternativeNoCount);
                }
            }
        }

        /// <summary>
        /// Derives the display state from the entity as it stood when initialised. These flags are
        /// later read by CanAddToBasket.
        /// </summary>
        private void OnInitialised()
        {
            ShowBasketIcon = IsAddedToLandingBasket.HasValue && IsAddedToLandingBasket.Value;
            ShowLandedIcon = IsLanded.HasValue && IsLanded.Value;
            // The landing icon needs all three conditions. For example, basket null, landed false
            // and a non-blank LfdId give true, but a component that is already landed or in the
            // basket gives false.
            ShowLandingIcon = (!IsLanded.HasValue || !IsLanded.Value) &&
                                (!IsAddedToLandingBasket.HasValue || !IsAddedToLandingBasket.Value) &&
                                !string.IsNullOrWhiteSpace(LfdId);
            IsvisibleAlternativeNumber = AlternativeNoCount.HasValue && AlternativeNoCount > 1;
            // Keeps the current code as the baseline that OnComponentCodeChanged compares against.
            _oldComponentCode = ComponentCode;
            SetLandingFormMessage();
        }

        private void OnComponentIdChanged()
        {
            if (_changesAction != null)
            {
                _changesAction();
            }

            AfterComponentIdChanged();
        }

        /// <summary>
        /// Compares the code with the baseline using an ordinal, case-sensitive match. Setting the
        /// code back to its starting value clears the updated flag again.
        /// </summary>
        private void OnComponentCodeChanged()
        {
            if (!String.Equals(_oldComponentCode, ComponentCode))
            {
                _isComponentCodeUpdated = true;
            }
            else
            {
                _isComponentCodeUpdated = false;
            }

            // Raised on every code change, even when the flag keeps the same value.
            RaisePropertyChanged(() => IsComponentCodeUpdated);

            if (RaiseExternalChanges != null)
            {
                RaiseExternalChanges();
            }
        }

        #region Propertyies
        /// <summary>
        /// Stays null until ShowAlternativeNumberType triggers a load. After a load it always holds
        /// a collection, which may be empty.
        /// </summary>
        private SpecialisedObservableCollection<ComponentAlternativeNumberResponseViewModel> _alternativeNumberDetail;

        private bool _isVisibleAlternativeNumber;
        private bool _showLandedIcon;
        private bool _showBasketIcon;
        private bool _showLandingIcon;
        private string _landingFormMessage;
        private HDMComponentDetails _hdmComponentDetails;
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        private string _latestConditionName;
        private bool _isComponentCodeUpdated;
        private string _oldComponentCode;
        private RelayCommand _viewHDMComponentDetailsCommand;
        private RelayCommand _showAlternativeNumberTypeCommand;

        /// <summary>
        /// Each command is created on first access. Cleanup clears the fields, so a later access
        /// builds a new command.
        /// </summary>
        public RelayCommand ViewHDMComponentDetailsCommand => _viewHDMComponentDetailsCommand ?? (_viewHDMComponentDetailsCommand = new RelayCommand(ViewHDMComponentDetails));
        public RelayCommand ShowAlternativeNumberTypeCommand => _showAlternativeNumberTypeCommand ?? (_showAlternativeNumberTypeCommand = new RelayCommand(ShowAlternativeNumberType));

        /// <summary>
        /// Replaces the current cancellation token with a fresh one, then runs both lookups at once
        /// under it. The busy count is added once and removed in finally, so it stays balanced even
        /// if a lookup throws.
        /// </summary>
        private async Task GetHDMComponentDetailsAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();

            try
            {
                // Both lookups swallow OperationCanceledException, so a cancellation lets WhenAll
                // complete normally. Any other exception propagates after the busy count is
                // removed.
                await Task.WhenAll(GetComponentHierarchyPath(cancelToken), GetHdmComponentDetails(cancelToken));
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// The fetch happens only when both ids are non-blank. Otherwise, or after a cancellation,
        /// HdmComponentDetails keeps whatever value it had before.
        /// </summary>
        private async Task GetHdmComponentDetails(CancellationToken cancelToken)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(LinkedHDMComponentId) && !string.IsNullOrWhiteSpace(VesselId))
                {
                    IVesselHDMServiceCoreAPI vesselHdmService = VMService.DataService.VesselHDMService;
                    HdmComponentDetails = await vesselHdmService.GetHDMComponent(new GetHDMComponentRequest { VesselId = VesselId, ComponentId = LinkedHDMComponentId }, cancelToken);
                }
            }
            catch (OperationCanceledException)
            { }
        }

        /// <summary>
        /// Builds the breadcrumb for the linked HDM component within the functional area. Blank
        /// ids, a cancellation, or a null or empty result all set ComponentHierarchy to null.
        /// </summary>
        private async Task GetComponentHierarchyPath(CancellationToken cancelToken)
        {
            List<ComponentHierarchyResponse> componentHierarchy = new List<ComponentHierarchyResponse>();

            try
            {
                if (!string.IsNullOrWhiteSpace(VesselId) && !string.IsNullOrWhiteSpace(LinkedHDMComponentId))
                {
                    ComponentCategoryTreeRequest treeRequest = new ComponentCategoryTreeRequest
                    {
                        ComponentId = LinkedHDMComponentId,
                        VesselId = VesselId,
                        FunctionalArea = SystemAreaFunctionalType.Func
                    };

                    componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentBreadcrumb(treeRequest, cancelToken);
                }
            }
            catch (OperationCanceledException)
            { }

            if (componentHierarchy != null && componentHierarchy.Any())
            {
                ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>(componentHierarchy.Select(x => new ComponentHierarchyResponseViewModel(x, base.NavigationContext)));
                // Orders the wrapped entries by Index, highest first. For example, indexes 0, 1
                // and 2 become 2, 1 and 0.
                ComponentHierarchy = ComponentHierarchy.OrderByDescending(x => x.Index).ToList();
            }
            else
                ComponentHierarchy = null;
        }

        /// <summary>
        /// Loads only when nothing has been loaded yet or the last load came back empty, so an
        /// empty result is fetched again on the next call. The load is started without being
        /// awaited, so the command returns at once.
        /// </summary>
        private void ShowAlternativeNumberType()
        {
            if (AlternativeNumberDetail == null || !AlternativeNumberDetail.Any())
                GetAlternativeNumberDetail();
        }

        /// <summary>
        /// Uses the token that is current at the time instead of creating a new one. A blank
        /// ComponentId means no request is made, and an empty collection is assigned.
        /// </summary>
        private async Task GetAlternativeNumberDetail()
        {
            AddIsBusy();
            List<ComponentAlternativeNumberResponse> response = null;
            ComponentAlternativeNumberRequest request = GetComponentAlternativeNumberRequest();

            try
            {
                if (request != null)
                    response = await VMService.DataService.PMSComponentAPI.GetAlternativeNumberDetail(request, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            // A collection is assigned on every path, so AlternativeNumberDetail is never null
            // once this method has finished.
            if (response != null && response.Any())
            {
                AlternativeNumberDetail = new SpecialisedObservableCollection<ComponentAlternativeNumberResponseViewModel>(NavigationContext, response.Select(r => new ComponentAlternativeNumberResponseViewModel(r, NavigationContext)));
            }
            else
                AlternativeNumberDetail = new SpecialisedObservableCollection<ComponentAlternativeNumberResponseViewModel>(NavigationContext);
        }

        /// <summary>
        /// Returns null for a blank ComponentId, which tells the caller to skip the service call.
        /// </summary>
        private ComponentAlternativeNumberRequest GetComponentAlternativeNumberRequest()
        {
            if (!string.IsNullOrWhiteSpace(ComponentId))
            {
                return new ComponentAlternativeNumberRequest() { PtrId = ComponentId };
            }

            return null;
        }

        /// <summary>
        /// If any parameter is not null setup relevant LandingFormMessage
        /// </summary>
        private void SetLandingFormMessage()
        {
            // setup LandingMessage
            if (IsAddedToLandingBasket == true)
                LandingFormMessage = "Component is added to the landing basket";
            else if (IsLanded == true)
                LandingFormMessage = "Component has been landed";
            else if (!string.IsNullOrWhiteSpace(LfdId))
                LandingFormMessage = "Component is added in landing form";

            // The prefix above is chosen in priority order: basket, then landed, then a non-blank
            // LfdId. The suffixes are then appended to the current value of LandingFormMessage.
            // Port and country together give " on port - P (C)". A port alone or a country alone
            // each gives its own shorter form.
            if (!string.IsNullOrWhiteSpace(LandingPortName) && !string.IsNullOrWhiteSpace(LandingCountryName))
                LandingFormMessage += $" on port - {LandingPortName} ({LandingCountryName})";
            else if (!string.IsNullOrWhiteSpace(LandingPortName))
                LandingFormMessage += $" on port - {LandingPortName}";
            else if (!string.IsNullOrWhiteSpace(LandingCountryName))
                LandingFormMessage += $" in country - {LandingCountryName}";

            // The date is written as a two-digit day, an abbreviated month name and a four-digit
            // year, using the current culture.
            if (LandingDate != null)
                LandingFormMessage += $" on {LandingDate.Value:dd MMM yyyy}";

            if (!string.IsNullOrWhiteSpace(LandingFormNumber))
                LandingFormMessage += $", Landing form number - {LandingFormNumber}";
        }

        /// <summary>
        /// Returns true only when none of the three icons was shown at initialisation. For example,
        /// a landed component or one already in the basket returns false.
        /// </summary>
        public bool CanAddToBasket()
        {
            return !_showBasketIcon && !_showLandedIcon && !_showLandingIcon;
        }

        #endregion

        #region Clean Up
        /// <summary>
        /// The alternative number collection is cleaned up before its field is cleared. The base
        /// cleanup runs last, after all the fields here are released.
        /// </summary>
        public override void Cleanup()
        {
            _changesAction = null;

            if (_componentHierarchy != null)
            {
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
                _alternativeNumberDetail.Cleanup();
                _alternativeNumberDetail = null;
            }
            _showAlternativeNumberTypeCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
