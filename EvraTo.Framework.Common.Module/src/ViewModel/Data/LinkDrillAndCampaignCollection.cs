/*
 * Loads a vessel's drills and campaigns with status Active, PartiallyCompleted or Prioritised
 * within a date window, and marks those whose IDs appear in the given linked list. The constructor
 * sets the window from today to 180 days ahead. SearchCommand reloads with the current filters and
 * enables ClearCommand; ClearCommand resets the window, title and category and disables itself
 * again. Refresh builds the filter, awaits the data service under a busy marker, wraps each result
 * in a view model, flags those already linked and appends them.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.DrillCampaign;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public partial class LinkDrillAndCampaignCollection : BaseEntityCollection<DrillCampaignVesselSearchDetailViewModel>
    {

        #region Properties

        /// <summary>
        /// Filter values are exposed read-only, and the code here writes the fields directly. For
        /// that reason the date changes raise PropertyChanged by hand, while title and category
        /// changes raise none.
        /// </summary>
        string _vesselId;
        bool _canClear;
        DateTime? _startDate;
        DateTime? _endDate;
        List<string> _linkedDrills;
        string _drillTitle;
        Lookup _drillCampaignCategorySelectedItem;

        public DateTime? StartDate { get { return _startDate; } }
        public DateTime? EndDate { get { return _endDate; } }
        public List<string> LinkedDrills { get { return _linkedDrills; } }
        public string DrillTitle { get { return _drillTitle; } }
        public Lookup DrillCampaignCategorySelectedItem { get { return _drillCampaignCategorySelectedItem; } }

        #endregion

        #region Commands

        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand { get { return _searchCommand ?? (_searchCommand = new RelayCommand(SearchDrills)); } }

        private RelayCommand _clearCommand;
        public RelayCommand ClearCommand { get { return _clearCommand ?? (_clearCommand = new RelayCommand(ClearSearch, CanClear)); } }

        #endregion


        #region Private Members

        /// <summary>
        /// Window length in days. It sets how many days after today EndDate falls, and it is also
        /// sent as the request's InDays.
        /// </summary>
        private int _selectedDueCount = 180;

        #endregion

        public LinkDrillAndCampaignCollection(INavigationContext context, string vesselId, List<string> linkedDrills) : base(context)
        {
            _vesselId = vesselId;
            // The list is kept by reference, not copied, so when Cleanup clears it the caller's
            // list is emptied too.
            _linkedDrills = linkedDrills;

            _startDate = DateTime.Now.Date;
            RaisePropertyChanged(() => StartDate);

            _endDate = DateTime.Now.Date.AddDays(_selectedDueCount);
            RaisePropertyChanged(() => EndDate);

        }

        protected override async Task Refresh(System.Threading.CancellationToken token)
        {
            // The busy marker is removed in the finally block, so it is released on success, on
            // cancellation and on any other exception.
            AddIsBusy();

            List<DrillCampaignVesselSearchDetail> result = null;
            // Due and overdue items are both requested. A null date goes out as DateTime.MinValue,
            // and with no category selected CategoryIds is sent as null.
            var request = new DrillCampaignVesselDetailFilter()
            {
                VesId = _vesselId,
                StatusList = GetSelectedStatusIds(),
                IsShowDue = true,
                IsShowOverDue = true,
                StartDate = StartDate.GetValueOrDefault(),
                EndDate = EndDate.GetValueOrDefault(),
                InDays = _selectedDueCount,
                Title = DrillTitle,
                CategoryIds = GetSelectedCategory(),
            };

            // Cancellation is swallowed and leaves result null, so nothing is added. Other
            // exceptions still propagate after the busy marker is removed.
            try
            {
                result = await VMService.DataService.VesselDrillAndCampaignServiceCoreAPI.GetDrillCampaignVesselDetailList(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null && result.Any())
            {
                var data = result.Select(x => new DrillCampaignVesselSearchDetailViewModel(x, NavigationContext)).ToList();
                if (data != null && data.Any() && LinkedDrills != null && LinkedDrills.Any())
                {
                    // Each linked ID flags only the first result with an equal VdcId. For example,
                    // with linked IDs A and C over results A, B and C, rows A and C get
                    // IsAlreadyLinked and B is left as created.
                    foreach (string linkedRequisitionId in LinkedDrills)
                    {
                        if (data.Any(x => x.VdcId.Equals(linkedRequisitionId)))
                        {
                            data.FirstOrDefault(x => x.VdcId.Equals(linkedRequisitionId)).IsAlreadyLinked = true;
                        }
                    }
                }

                AddRange(data);
            }


        }

        /// <summary>
        /// Re-evaluates both commands' CanExecute, so ClearCommand follows _canClear, then lets the
        /// base class raise its own changes.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            if (SearchCommand != null)
            {
                SearchCommand.RaiseCanExecuteChanged();
            }
            if (ClearCommand != null)
            {
                ClearCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Reloads the drills for the current filters; a search can then be cleared.
        /// </summary>
        private void SearchDrills()
        {
            // Setting _canClear before RaiseCommandChanges is what enables ClearCommand. The
            // parameterless Refresh overload runs before the command state is raised.
            _canClear = true;
            Refresh();
            RaiseCommandChanges();
        }

        private bool CanClear()
        {
            return _canClear;
        }

        private void ClearSearch()
        {
            // Resets the filters to the constructor's defaults but does not reload, so the list
            // keeps the last search results until the next search.
            _startDate = DateTime.Now.Date;
            RaisePropertyChanged(() => StartDate);

            _endDate = DateTime.Now.Date.AddDays(_selectedDueCount);
            RaisePropertyChanged(() => EndDate);

            _drillTitle = null;
            _drillCampaignCategorySelectedItem = null;

            _canClear = false;
            RaiseCommandChanges();
        }

        /// <summary>
        /// Fixed status filter built from the enum keys of these three statuses; no other status is
        /// requested.
        /// </summary>
        private List<string> GetSelectedStatusIds()
        {
            return new List<string>()
            {
                EnumsHelper.GetKeyValue(DrillCampaignStatus.Active),
                EnumsHelper.GetKeyValue(DrillCampaignStatus.PartiallyCompleted),
                EnumsHelper.GetKeyValue(DrillCampaignStatus.Prioritised)
            };
        }

        private List<string> GetSelectedCategory()
        {
            if (DrillCampaignCategorySelectedItem != null)
            {
                return new List<string> { DrillCampaignCategorySelectedItem.Identifier };
            }
            return null;
        }

        public override void Cleanup()
        {
            // Clears the shared list before dropping the reference, and drops the commands so that
            // a later read would create new ones.
            if (LinkedDrills != null)
            {
                LinkedDrills.Clear();
                _linkedDrills = null;
            }

            if (_searchCommand != null)
            {
                _searchCommand = null;
            }

            if (_clearCommand != null)
            {
                _clearCommand = null;
            }

            if (DrillCampaignCategorySelectedItem != null)
            {
                _drillCampaignCategorySelectedItem = null;
            }

            base.Cleanup();
        }
    }
}
