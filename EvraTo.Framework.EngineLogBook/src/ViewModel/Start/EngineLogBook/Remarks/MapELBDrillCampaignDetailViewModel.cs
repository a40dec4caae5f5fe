/*
 * Lets the user pick drill or company-test history records for one vessel within a period and link
 * them to an engine log book remark. Refresh reads the vessel, dates, category, already-linked
 * list and an optional callback from a parameter dictionary, sets the titles, then loads the
 * records from the vessel service into DrillCampaignDetail. A loaded row is locked and
 * pre-selected when it is already linked, and rows report selection changes back through
 * OnItemSelectionChanged, which keeps IsAllSelected and the link command in step. LinkCommand
 * sends the newly chosen records through the MVVM Light messenger and closes the view.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DC = EvraTo.Contracts.Custom.DrillCampaign;
using EvraTo.Contracts.Custom.DrillCampaign;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.EngineLogBook.Remarks
{    
    public class MapELBDrillCampaignDetailViewModel : BaseNavigationViewModel
    {
        #region Private and Protected Members  

        private string _vesselId;
        /// <summary>
        /// Category key from the navigation parameters; it picks test or drill wording, filters the
        /// service request and is appended to the messenger token used when linking.
        /// </summary>
        private string _drillCampaignCategory;
        /// <summary>
        /// Callback supplied by the opener under "ActionToBePerformed"; it is invoked after each
        /// selection change so the opener can re-evaluate its own commands.
        /// </summary>
        public Action RaiseExternalCommandChanges;
        #endregion

        #region Handlers

        #endregion

        #region Constructors
        public MapELBDrillCampaignDetailViewModel() : base(string.Empty, string.Empty)
        {
        }
        #endregion

        #region Refresh
        /// <summary>
        /// Only keys present in the dictionary overwrite stored values, so a missing key keeps
        /// whatever an earlier refresh set; a non-dictionary parameter goes straight to the title
        /// setup and reload.
        /// </summary>
        protected async override void Refresh(object parameter)
        {
            var eventParameters = parameter as Dictionary<string, object>;

            if (eventParameters != null)
            {
                if (eventParameters.ContainsKey("VesselId"))
                {
                    _vesselId = Convert.ToString(eventParameters["VesselId"]);
                }

                if (eventParameters.ContainsKey("StartDate"))
                {
                    // The dates go into the backing fields, so no FromDate or ToDate change
                    // notification is raised here; they feed the header note and the service
                    // request.
                    _fromDate = Convert.ToDateTime(eventParameters["StartDate"]);
                }

                if (eventParameters.ContainsKey("EndDate"))
                {
                    _toDate = Convert.ToDateTime(eventParameters["EndDate"]);
                }

                if (eventParameters.ContainsKey("CheckList"))
                {
                    // A value of another type leaves SelectedList null, which makes every loaded
                    // row selectable and unselected.
                    SelectedList = eventParameters["CheckList"] as List<DrillCampaignHistoryDetailViewModel>;
                }

                if (eventParameters.ContainsKey("CategoryId"))
                {
                    _drillCampaignCategory = Convert.ToString(eventParameters["CategoryId"]);
                }

                if (eventParameters.ContainsKey("ActionToBePerformed"))
                {
                    RaiseExternalCommandChanges = eventParameters["ActionToBePerformed"] as Action;
                }
            }

            // Any category other than the company-test key, including a missing one, gets drill
            // wording; a null date formats as an empty string in the note.
            Title = _drillCampaignCategory == EnumsHelper.GetKeyValue(DrillCampaignCategory.CompanyTest) ? "Link Tests" : "Link Drills";
            HeaderNote = string.Format("{0} reported between {1} and {2}.", _drillCampaignCategory == EnumsHelper.GetKeyValue(DrillCampaignCategory.CompanyTest) ? "Tests" : "Drills", string.Format("{0:dd MMM yyyy HH:mm}", _fromDate), string.Format("{0:dd MMM yyyy HH:mm}", _toDate));
            GroupHeader = _drillCampaignCategory == EnumsHelper.GetKeyValue(DrillCampaignCategory.CompanyTest) ? "Test Details" : "Drill Details";
            IsTestCategory = _drillCampaignCategory == EnumsHelper.GetKeyValue(DrillCampaignCategory.CompanyTest);

            // A fresh cancellation token is taken for this load after releasing the current one
            // and is passed through to the service call.
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();

            await GetDrillCampaignDetailToMap(token);
        }
        #endregion

        #region Properties
        bool _isAllSelected;
        public bool IsAllSelected
        {
            get
            {
                return _isAllSelected;
            }

            set
            {
                // Set returns true only on an actual change, so only then is the value pushed to
                // rows; rows with selection disabled, which are the already linked ones, keep
                // their state.
                if (Set(() => IsAllSelected, ref _isAllSelected, value) == true)
                {
                    if (DrillCampaignDetail != null && DrillCampaignDetail.Any())
                    {
                        DrillCampaignDetail.Where(x => x.IsSelectionEnabled).ToList().ForEach(x => x.IsSelected = value);
                    }
                }
            }
        }

        SpecialisedObservableCollection<DrillCampaignHistoryDetailViewModel> _drillCampaignDetail;
        public SpecialisedObservableCollection<DrillCampaignHistoryDetailViewModel> DrillCampaignDetail
        {
            get
            {
                return _drillCampaignDetail;
            }

            set
            {
                Set(() => DrillCampaignDetail, ref _drillCampaignDetail, value);
            }
        }

        List<DrillCampaignHistoryDetailViewModel> _selectedList;
        public List<DrillCampaignHistoryDetailViewModel> SelectedList
        {
            get
            {
                return _selectedList;
            }

            set
            {
                Set(() => SelectedList, ref _selectedList, value);
            }
        }

        #region dates

        DateTime? _fromDate;
        public DateTime? FromDate
        {
            get { return _fromDate; }
            set
            {
                Set(() => FromDate, ref _fromDate, value);
            }
        }

        DateTime? _toDate;
        public DateTime? ToDate
        {
            get { return _toDate; }
            set
            {
                Set(() => ToDate, ref _toDate, value);
            }
        }
        #endregion

        string _headerNote;
        public string HeaderNote
        {
            get
            {
                return _headerNote;
            }
            set
            {
                Set(() => HeaderNote, ref _headerNote, value);
            }
        }

        string _groupHeader;
        public string GroupHeader
        {
            get
            {
                return _groupHeader;
            }
            set
            {
                Set(() => GroupHeader, ref _groupHeader, value);
            }
        }

        bool _isTestCategory;
        public bool IsTestCategory
        {
            get
            {
                return _isTestCategory;
            }
            set
            {
                Set(() => IsTestCategory, ref _isTestCategory, value);
            }
        }

        RelayCommand _linkCommand;
        public RelayCommand LinkCommand
        {
            get
            {
                // Created lazily; CanLinkEvents decides whether it is enabled, re-queried through
                // RaiseCommandChanges.
                return _linkCommand ?? (_linkCommand = new RelayCommand(LinkEvents, CanLinkEvents));
            }
        }
        #endregion

        #region Methods

        protected override void Initialise()
        {
            // The collection that GetDrillCampaignDetailToMap appends loaded rows to.
            DrillCampaignDetail = new SpecialisedObservableCollection<DrillCampaignHistoryDetailViewModel>(NavigationContext);
        }

        public override void RaiseCommandChanges()
        {
            // Checks the field rather than the property so raising changes never creates the
            // command.
            if (_linkCommand != null)
                LinkCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        #region API Call
        /// <summary>
        /// Fetches the category's records for the vessel and period, wraps each in a row view model
        /// and applies the link state from SelectedList.
        /// </summary>
        async Task GetDrillCampaignDetailToMap(CancellationToken token)
        {
            #region Variables
            List<DrillCampaignHistoryDetail> response = null;
            #endregion

            AddIsBusy();

            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetDrillDetailToMapForELBRemark(new DrillCampaignHistoryRequest
                {
                    VesId = _vesselId,
                    FromDate = _fromDate,
                    ToDate = _toDate,
                    GroupList = new List<string>() { _drillCampaignCategory },
                }, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                // A cancelled call leaves response null, so nothing is added below, and the busy
                // count is released in every case.
                RemoveIsBusy();
            }

            if (response != null && response.Any() == true)
            {
                #region Check List

                // Rows are appended to the existing collection, not replacing it, and each row
                // carries the vessel id.
                DrillCampaignDetail.AddRange(response.Select(x => new DrillCampaignHistoryDetailViewModel(x, NavigationContext, false) { VesselId = _vesselId }));

                foreach (var item in DrillCampaignDetail)
                {
                    // If SelectedList holds a non-deleted entry with VdhId A, row A becomes locked
                    // and selected while row B stays selectable and unselected; entries marked
                    // deleted count as not linked.
                    item.IsSelectionEnabled = SelectedList == null || !SelectedList.Any(y => y.VdhId == item.VdhId && !y.IsDeleted);
                    item.IsSelected = SelectedList != null && SelectedList.Any(y => y.VdhId == item.VdhId && !y.IsDeleted);

                    // For newly created rows the callback is hooked only after the initial flags
                    // are set, so those assignments cannot reach OnItemSelectionChanged through
                    // it.
                    item.OnSelectionChanged = OnItemSelectionChanged;
                    item.SetStartMarkDirty();
                }

                #endregion
            }

            if (DrillCampaignDetail != null && DrillCampaignDetail.Any())
            {
                // Runs the aggregate check once after loading so IsAllSelected and the link
                // command reflect the preset rows; the argument itself is not used.
                OnItemSelectionChanged(DrillCampaignDetail.FirstOrDefault());
            }
        }

        #endregion

        #region Commands

        bool CanLinkEvents()
        {
            // Enabled as soon as any row reports IsDirty; with no rows it stays disabled.
            return DrillCampaignDetail != null && DrillCampaignDetail.Any(x => x.IsDirty);
        }

        void LinkEvents()
        {
            // Only rows both selected and selectable are sent, so already linked records are left
            // out; if none qualify nothing is sent and the view stays open.
            if (DrillCampaignDetail != null && DrillCampaignDetail.Any(x => x.IsSelected && x.IsSelectionEnabled))
            {
                var selectedDCHDetail = DrillCampaignDetail.Where(x => x.IsSelected && x.IsSelectionEnabled).Select(x => x.Entity).ToList();
                // The token joins the fixed prefix with the category key, so only receivers
                // registered for that category get the entity list.
                Messenger.Default.Send((selectedDCHDetail), "LinkDrillCampaignHistoryDetail" + _drillCampaignCategory);
                CloseAfterSave();
            }
        }
        #endregion      

        #region Events
        void OnItemSelectionChanged(DrillCampaignHistoryDetailViewModel obj)
        {
            // All over an empty set is true, so when every row is already linked IsAllSelected
            // becomes true; the field is written directly so the setter does not push the value
            // back onto the rows, and the notification is raised by hand below.
            if (DrillCampaignDetail.Where(x => x.IsSelectionEnabled).All(x => x.IsSelected))
            {
                _isAllSelected = true;
            }
            else
            {
                _isAllSelected = false;
            }

            RaisePropertyChanged(() => IsAllSelected);

            RaiseCommandChanges();
            if (RaiseExternalCommandChanges != null)
            {
                RaiseExternalCommandChanges();
            }
        }
        #endregion
        #endregion

        #region Clean up

        public override void Cleanup()
        {
            base.Cleanup();
        }
        #endregion
    }
}
