/*
 * Crew lookup that searches onboard crew page by page, filtered by vessel, transaction date and
 * department, and can open a separate advanced lookup view. GetItems copies the typed search text
 * into one shared OnboardCrewSearchRequest and wraps each response row as a scroll item. Lookup
 * sends that request and this instance's ID to the advanced view, whose choice comes back as a
 * SelectionMessage matched on that ID. OnSelectedItemChanged stamps the vessel id on the chosen
 * crew and calls the selection callback, except for selections arriving from the advanced view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class HDMCrewLookupControlViewModel : BaseLookupViewModel<BaseScrollItem<OnboardCrewSearchResponseViewModel>>
    {

        #region Fields

        /// <summary>
        /// One request object is shared by typed search, advanced lookup and department changes, so
        /// a filter set by one is seen by the others; Cleanup sets it to null.
        /// </summary>
        private OnboardCrewSearchRequest _crewSearchRequest;

        private string _vesselId;
        private DateTime _selectedTransactionDate;        
        private string _departmentId;
        /// <summary>
        /// True only while SelectedItemChanged assigns a message's selection, which stops
        /// OnSelectedItemChanged from calling _selectionAction for it.
        /// </summary>
        private bool _crewChangedUsingAdvanceLookup;

        private Action<BaseScrollItem<OnboardCrewSearchResponseViewModel>> _selectionAction;
        #endregion

        #region Properties

        public string VesselId
        {
            get { return _vesselId; }
            set { Set(() => VesselId, ref _vesselId, value); }
        }

        public DateTime SelectedTransactionDate
        {
            get { return _selectedTransactionDate; }
        }

        public string DepartmentId
        {
            get { return _departmentId; }
            set
            {
                // Set returns true only for a real change, so the request's DepId is rewritten
                // only when the department differs.
                if (Set(() => DepartmentId, ref _departmentId, value))
                {
                    OnDepartmentIdChanged();
                }
            }
        }
        public bool CrewChangedUsingAdvanceLookup
        {
            get
            {
                return _crewChangedUsingAdvanceLookup;
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Registers for advanced-lookup selection messages, which Cleanup unregisters. This
        /// overload also asks for temporary crew.
        /// </summary>
        public HDMCrewLookupControlViewModel(INavigationContext context, Action<BaseScrollItem<OnboardCrewSearchResponseViewModel>> SelectionAction)
            : base(context, SelectionAction,false)
        {
            AllowLookup = true;

            _crewSearchRequest = new OnboardCrewSearchRequest()
            {
                IsFromHotelMaintenance=true,
                IsTempCrewRequired=true,
                DepartmentUsedInMarine=false,
            };

            Messenger.Default.Register<SelectionMessage<BaseScrollItem<OnboardCrewSearchResponseViewModel>>>(this, SelectedItemChanged);

            _selectionAction = SelectionAction;
        }

        public HDMCrewLookupControlViewModel(INavigationContext context, BaseScrollItem<OnboardCrewSearchResponseViewModel> selectedItem, Action<BaseScrollItem<OnboardCrewSearchResponseViewModel>> SelectionAction)
            : base(context, SelectionAction,false)
        {            
            // Assigning the field bypasses the SelectedItem setter, so its change handling does
            // not run for the initial crew.
            _selectedItem = selectedItem;
            AllowLookup = true;

            // Unlike the other constructor, IsTempCrewRequired is left at its default.
            _crewSearchRequest = new OnboardCrewSearchRequest()
            {
                IsFromHotelMaintenance = true,                
                DepartmentUsedInMarine = false,
            };

            Messenger.Default.Register<SelectionMessage<BaseScrollItem<OnboardCrewSearchResponseViewModel>>>(this, SelectedItemChanged);

            _selectionAction = SelectionAction;

        }

        #endregion

        #region Data handling

        protected override async Task<ScrollResult<List<BaseScrollItem<OnboardCrewSearchResponseViewModel>>>> GetItems(PagedRequest request, string searchText, System.Threading.CancellationToken token)
        {
            // The same text goes into last name, first name and rank description, so one typed
            // value can match any of them.
            _crewSearchRequest.LastName = searchText;
            _crewSearchRequest.FirstName = searchText;
            _crewSearchRequest.RankDescription = searchText;
            _crewSearchRequest.IsCrewLookup = true;
            _crewSearchRequest.IsCrewAdvancedLookup = false;
            _crewSearchRequest.VesselId = VesselId;
            _crewSearchRequest.TransactionDate = this.SelectedTransactionDate;
            _crewSearchRequest.DepId = _departmentId;
                                       
            EvraTo.DataServices.Shared.PagedResponse<List<OnboardCrewSearchResponse>> response = null;

            AddIsBusy();

            try
            {
                var corePagedRequest = new EvraTo.Framework.Common.Model.Common.CorePagedRequest<OnboardCrewSearchRequest>(request, _crewSearchRequest);

                response = await VMService.DataService.VesselServiceCoreAPI.SearchVesselCrewPaged(corePagedRequest, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            

            // A cancelled search leaves response null and ends in an empty result rather than an
            // exception.
            if (response != null && response.Result != null)
            {
                var result = response.Result.Select(x => new BaseScrollItem<OnboardCrewSearchResponseViewModel>(new OnboardCrewSearchResponseViewModel(x, NavigationContext,false))).ToList();
                return new ScrollResult<List<BaseScrollItem<OnboardCrewSearchResponseViewModel>>>(result, response.TotalPages, response.TotalRecords, response.PageSize, response.PageNumber);
            }
            else
            {
                return ScrollResult<List<BaseScrollItem<OnboardCrewSearchResponseViewModel>>>.EmptyResult();
            }
        }

        protected override void OnSelectedItemChanged()
        {
            if (this.SelectedItem != null && SelectedItem.Entity!=null)
            {
                // Copies the lookup's current VesselId onto the chosen crew entity.
                this.SelectedItem.Entity.VesselId = this.VesselId;
            }
            if (!CrewChangedUsingAdvanceLookup)
            {
                _selectionAction?.Invoke(this.SelectedItem);
            }
            base.OnSelectedItemChanged();
        }
        
        #endregion

        #region Crew Lookup

        protected override void Lookup()
        {
            if (CanLookup())
            {
                // Clears any rank filter left in the shared request before opening the advanced
                // view; ID is passed so the reply can be matched in SelectedItemChanged.
                if (this._crewSearchRequest.RankIdList != null && this._crewSearchRequest.RankIdList.Any())
                {
                    this._crewSearchRequest.RankIdList.Clear();
                }
                this._crewSearchRequest.DepId = DepartmentId;
                VMService.ModuleNavigationService.Common.NavigateHDMCrewLookupView(NavigationContext, _crewSearchRequest, ID);
            }
        }

        #endregion


        #region Data Handling

        private void OnDepartmentIdChanged()
        {
            // The null check covers department changes made after Cleanup has dropped the request.
            if (_crewSearchRequest != null)
            {
                _crewSearchRequest.DepId = _departmentId;
            }
        }

        #endregion

        #region Message Handling

        private void SelectedItemChanged(SelectionMessage<BaseScrollItem<OnboardCrewSearchResponseViewModel>> message)
        {
            // Only messages tagged with this instance's ID are taken, so several lookups can be
            // open at once. The flag is reset right after the assignment so later typed selections
            // call the callback again.
            if (message != null && message.ContextId == ID)
            {
                this._crewChangedUsingAdvanceLookup = true;
                this.SelectedItem = message.SelectedItem;
                this._crewChangedUsingAdvanceLookup = false;
            }
        }

        #endregion

        #region IDisposable members

        public override void Cleanup()
        {
            // Unregisters from the default messenger so advanced-lookup replies no longer reach
            // this instance.
            Messenger.Default.Unregister<SelectionMessage<BaseScrollItem<OnboardCrewSearchResponseViewModel>>>(this, SelectedItemChanged);
            _crewSearchRequest = null;
            if (_selectionAction != null)
            {
                _selectionAction = null;
            }
            base.Cleanup();
        }

        #endregion

        /// <summary>
        /// Replacing the callback changes what OnSelectedItemChanged calls; PropertyChanged is
        /// raised on every assignment, even with the same delegate.
        /// </summary>
        public Action<BaseScrollItem<OnboardCrewSearchResponseViewModel>> SelectionAction
        {
            get { return _selectionAction; }
            set
            {
                _selectionAction = value;
                RaisePropertyChanged(() => SelectionAction);
            }
        }
    }
}
