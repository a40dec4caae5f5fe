/*
 * Drives the full crew lookup screen. Refresh reads a parameter dictionary, taking a
 * CrewSearchRequest under "SharedObject" and the opener's context id under "ParentId". It copies
 * the request's names and vessel into editable properties, builds a CrewLookupPreviewViewModel
 * from it and starts loading the vessel's vacancy ranks into RankList. Search writes the edited
 * criteria back into the preview's filter and refreshes it. OnSelected broadcasts the preview's
 * selected item in a SelectionMessage tagged with the saved context id and then closes the screen.
 * Every criteria setter re-evaluates the three commands, so their enabled state follows the input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Controls;
using GalaSoft.MvvmLight;

using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.ViewModel;

using EvraTo.Framework.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.Framework.Common.Module.ViewModelBase;
using System.Security.AccessControl;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Lookups
{
    public class CrewLookupViewModel : BaseNavigationViewModel
    {
        #region Variables
        /// <summary>
        /// Id of the control that opened this screen; it is sent back as the ContextId of the
        /// selection message so that only that control accepts the result.
        /// </summary>
        private string _contextId;
        private CrewSearchRequest _crewSearchFilter;
        private string _vesselId;
        private string _selectedRankId;
        private string _crewFirstName;
        private string _crewLastName;
        private CrewLookupPreviewViewModel _crewList;
        private List<CrewListDetailViewModel> _rankList;
        private RelayCommand _searchCommand;
        private RelayCommand _selectCommand;
        private RelayCommand _clearCommand;
        #endregion

        #region Public Properties
        public CrewSearchRequest CrewSearchFilter
        {
            get { return _crewSearchFilter; }
            set
            {
                // Like the other criteria setters, this re-evaluates the commands only when Set
                // reports a real change.
                if (Set(() => CrewSearchFilter, ref _crewSearchFilter,value))
                    RaiseCommandChanges();
            }
        }

        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                if (Set(() => VesselId, ref _vesselId, value))
                    RaiseCommandChanges();
            }
        }

        public string SelectedRankId
        {
            get { return _selectedRankId; }
            set
            {
                if (Set(() => SelectedRankId, ref _selectedRankId, value))
                    RaiseCommandChanges();
            }
        }
        public string CrewFirstName
        {
            get { return _crewFirstName; }
            set
            {
                if (Set(() => CrewFirstName, ref _crewFirstName, value))
                    RaiseCommandChanges();
            }
        }
        public string CrewLastName
        {
            get { return _crewLastName; }
            set
            {
                if (Set(() => CrewLastName, ref _crewLastName, value))
                    RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Replaced on each Refresh that has a filter; while it is null, Search skips the filter
        /// update and CanSelect returns false.
        /// </summary>
        public CrewLookupPreviewViewModel CrewList
        {
            get { return _crewList; }
            set { Set(() => CrewList, ref _crewList, value); }
        }

        public List<CrewListDetailViewModel> RankList
        {
            get { return _rankList; }
            set { Set(() => RankList, ref _rankList, value); }
        }

        public RelayCommand SearchCommand
        {
            get
            {
                // Created on first read; RaiseCommandChanges reads these properties, so the
                // commands exist before it raises CanExecuteChanged.
                if (_searchCommand == null)
                    _searchCommand = new RelayCommand(new System.Action(Search),
                        new Func<bool>(CanSearch));
                return _searchCommand;
            }
        }
        public RelayCommand SelectCommand
        {
            get
            {
                if (_selectCommand == null)
                    _selectCommand = new RelayCommand(new System.Action(OnSelected),
                        new Func<bool>(CanSelect));
                return _selectCommand;
            }
        }
        public RelayCommand ClearCommand
        {
            get
            {
                if (_clearCommand == null)
                    _clearCommand = new RelayCommand(new System.Action(Clear),
                        new Func<bool>(CanClear));
                return _clearCommand;
            }
        }
        #endregion

        #region Constructors
        public CrewLookupViewModel():base("Crew Lookup", "Crew Lookup")
        {

        }
        #endregion

        #region Private Methods
        protected override void Initialise()
        {
            RankList = new List<CrewListDetailViewModel>();
            base.Initialise();
        }
        protected override void Refresh(object parameter)
        {
            // A parameter that is not a Dictionary<string, object> leaves param null, so the
            // filter and context id keep any earlier values.
            Dictionary<string, object> param = parameter as Dictionary<string, object>;
            if (param != null && param.ContainsKey("SharedObject"))
            {
                // The as cast yields null for a value of another type, which clears
                // CrewSearchFilter and skips building CrewList below.
                CrewSearchFilter = param["SharedObject"] as CrewSearchRequest;
            }

            if (param != null && param.ContainsKey("ParentId"))
            {
                _contextId = param["ParentId"] as string;
            }

            if (CrewSearchFilter != null)
            {
                CrewFirstName = CrewSearchFilter.FirstName;
                CrewLastName = CrewSearchFilter.LastName;
                VesselId = CrewSearchFilter.VesselId;
                // The preview is built from the filter, and its selection-change event
                // re-evaluates the commands, so Select becomes enabled once a row is chosen.
                CrewList = new CrewLookupPreviewViewModel(CrewSearchFilter);
                CrewList.OnSelectedItemChange += OnSelectedItemChange;
            }

            // The vacancy load is started but not awaited, so Refresh returns before RankList is
            // filled.
            Task vacancy = GetVacancyDetails(VesselId);
        }
        public override void RaiseCommandChanges()
        {
            // These getters create the commands on demand, so each check passes and all three
            // commands re-query their Can methods.
            if (SearchCommand != null)
            {
                SearchCommand.RaiseCanExecuteChanged();
            }
            if (ClearCommand != null)
            {
                ClearCommand.RaiseCanExecuteChanged();
            }
            if (SelectCommand != null)
            {
                SelectCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        private void OnSelectedItemChange()
        {
            RaiseCommandChanges();
        }

        private async System.Threading.Tasks.Task GetVacancyDetails(string vesselId)
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            var vaccancyResponse = new List<CrewListDetail>();
            AddIsBusy();
            try
            {
                vaccancyResponse = await VMService.DataService.CrewingDataserviceAPI.GetCrewListVacancy(vesselId, token);
            }
            catch (OperationCanceledException)
            {
                // catching here as we dont want this operation to go to background
            }
            finally
            {
                RemoveIsBusy();
            }

            // On cancellation the list stays empty, and a null or empty response also fails this
            // check, so RankList keeps its previous contents; on first load that is the empty list
            // from Initialise.
            if (vaccancyResponse != null && vaccancyResponse.Any())
            {
                // The wrappers are built with isDirty false, then get SetStartMarkDirty, and are
                // published as one new list, so RankList is assigned once rather than per item.
                var vaccancyWrapperList = vaccancyResponse.Select(x => new CrewListDetailViewModel(x, NavigationContext, isDirty: false)).ToList();
                vaccancyWrapperList.ForEach(obj => obj.SetStartMarkDirty());
                RankList = vaccancyWrapperList;
            }
        }

        private void Search()
        {
            if (CrewList != null && CrewList.CrewSearchFilter != null)
            {
                // Copies every edited criterion onto the preview's filter and marks the search as
                // advanced, unlike the quick control's search; RankId is copied even when empty.
                CrewList.CrewSearchFilter.FirstName = CrewFirstName;
                CrewList.CrewSearchFilter.LastName = CrewLastName;
                CrewList.CrewSearchFilter.RankId = SelectedRankId;
                CrewList.CrewSearchFilter.VesselId = VesselId;
                CrewList.CrewSearchFilter.IsCrewLookup =  true;
                CrewList.CrewSearchFilter.IsCrewAdvancedLookup =  true;
            }
            // With no CrewList nothing happens; otherwise the preview refreshes even when it has
            // no filter to update.
            CrewList?.Refresh();
        }

        private bool CanSearch()
        {
            // Enabled when any name is non-blank or a rank is chosen. For example, blank names
            // with an empty SelectedRankId give false, while blank names with a rank id give true.
            return !(string.IsNullOrWhiteSpace(CrewFirstName) && string.IsNullOrWhiteSpace(CrewLastName)) || !string.IsNullOrWhiteSpace(SelectedRankId);
        }

        private void OnSelected()
        {
            if(CanSelect())
            {
                // The message carries the preview's selected item and the saved ParentId, which
                // the opening control matches against its own ID.
                Messenger.Default.Send(new SelectionMessage<BaseScrollItem<CrewSearchResultViewModel>>(_crewList.SelectedItem, _contextId));
            }
            RaiseCommandChanges();
            // The screen closes whether or not a selection was sent.
            CloseAfterSave();
        }
        private bool CanSelect()
        {
            return (CrewList != null && CrewList.SelectedItem != null) ? true : false;
        }

        private void Clear()
        {
            // Empty strings count as blank in CanSearch, so after Clear searching stays disabled
            // until a name or rank is entered; VesselId and the current results are left as they
            // are.
            CrewFirstName = string.Empty;
            CrewLastName = string.Empty;
            SelectedRankId = string.Empty;
        }

        private bool CanClear()
        {
            return true;
        }
        #endregion

        #region Public Methods
        public override void Cleanup()
        {
            _crewSearchFilter = null;

            // The preview was created in Refresh, so it is cleaned up together with this screen.
            if (_crewList != null)
            {
                _crewList.Cleanup();
                _crewList = null;
            }

            if (_rankList != null)
            {
                _rankList.Clear();
                _rankList = null;
            }

            _searchCommand = null;
            _clearCommand = null;
            _selectCommand = null;

            base.Cleanup();
        }

        #endregion

    }
}
