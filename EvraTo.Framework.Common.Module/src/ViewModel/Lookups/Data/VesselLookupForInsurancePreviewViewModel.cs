/*
 * Backs an insurance vessel preview that searches by vessel name and by a multi-select of vessel
 * statuses. The constructor builds one dropdown item for each value of the
 * InsurnaceMaintainerVesselStatus enum, using the helper's key value and description. GetItems
 * sends the name and the identifiers of the selected statuses to the maintainer service's paged
 * insurance vessel query, but only when at least one criterion is set. Changing the selected
 * statuses runs StatusSelectionChangeCommand, which recounts the selection and raises
 * OnPropertyOrSelectedItemChange, the same delegate that item selection raises.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Maintainer;
using EvraTo.Framework.Common.ViewModel;

using EvraTo.Framework.Common.DataServiceContracts.Custom.Maintainer;
namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    public class VesselLookupForInsurancePreviewViewModel : BaseScrollCollection<EvraTo.Framework.Common.Module.ViewModelBase.VesselDetailsResponseViewModel>
    {
        #region Private & Protected

        private string _vesselName;
        private SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>> _statusTypes;
        private RelayCommand _statusSelectionChangeCommand;
        public Action OnPropertyOrSelectedItemChange;
        #endregion Private & Protected

        #region Public Properties
        /// <summary>
        /// A plain property with no change notification; GetItems reads the new name the next time
        /// it loads.
        /// </summary>
        public string VesselName { get { return _vesselName; } set { _vesselName = value; } }
        public SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>> StatusTypes => _statusTypes;
        /// <summary>
        /// Created on first read and cached after that.
        /// </summary>
        public RelayCommand StatusSelectionChangeCommand => _statusSelectionChangeCommand ?? (_statusSelectionChangeCommand = new RelayCommand(SetSelectedStatusNumber)); 
        #endregion Public Properties

        public VesselLookupForInsurancePreviewViewModel() : base(false)
        {
            // Enum.GetValues yields every declared status, so adding an enum member adds a
            // dropdown entry with no other change here.
            List<Lookup> statusTypes = (from InsurnaceMaintainerVesselStatus v in Enum.GetValues(typeof(InsurnaceMaintainerVesselStatus))
                                        select new Lookup
                                        {
                                            Identifier = EnumsHelper.GetKeyValue(v),
                                            Description = EnumsHelper.GetDescription(v)
                                        }).ToList();

            _statusTypes = new(statusTypes.Select(x => new MultiSelectDropdownItemViewModel<Lookup>() { Entity = x }).ToList());
            // The count is computed from the items' initial IsSelected values rather than assumed
            // to be zero.
            StatusTypes.SelectedItemCount = StatusTypes.Where(x => x.IsSelected).Count();
        }

        protected override async Task<ScrollResult<List<EvraTo.Framework.Common.Module.ViewModelBase.VesselDetailsResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // The gate reads SelectedItemCount, not the items themselves, so the count has to be
            // kept current by SetSelectedStatusNumber. A stale zero skips the search even when
            // statuses are ticked.
            if (!string.IsNullOrWhiteSpace(VesselName) || (StatusTypes != null && StatusTypes.SelectedItemCount > 0))
            {
                PagedResponse<List<VesselDetailsResponse>> response = null;
                try
                {
                    // StatusIds is an empty list rather than null when nothing is ticked. Example:
                    // ticking the first and third statuses sends their two keys in dropdown order.
                    VesselDetailsRequest searchDetails = new()
                    {
                        VesselName = this.VesselName,
                        StatusIds = (StatusTypes == null || !StatusTypes.Any(x => x.IsSelected)) ? new() : StatusTypes.Where(x => x.IsSelected)
                                                                                                    .Select(y => y.Entity.Identifier).ToList(),
                    };
                    response = await VMService.DataService.MaintainerService.
                    GetVesselsForInsurancePaged(request, searchDetails, token);
                }
                catch (OperationCanceledException) { }
                
                // A cancelled call leaves response null and falls through to the empty result.
                if (response != null && response.Result != null)
                {
                    List<EvraTo.Framework.Common.Module.ViewModelBase.VesselDetailsResponseViewModel> vms = response.Result.Select(x => new EvraTo.Framework.Common.Module.ViewModelBase.VesselDetailsResponseViewModel(x, NavigationContext)).ToList();
                    return new ScrollResult<List<EvraTo.Framework.Common.Module.ViewModelBase.VesselDetailsResponseViewModel>>(vms, response.TotalPages, response.TotalRecords, response.PageSize, response.PageNumber);
                }
            }

            return ScrollResult<List<EvraTo.Framework.Common.Module.ViewModelBase.VesselDetailsResponseViewModel>>
                .EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            OnPropertyOrSelectedItemChange?.Invoke();
        }
        /// <summary>
        /// Recounts before notifying, so a handler that reloads passes the status gate in GetItems
        /// with the current count.
        /// </summary>
        private void SetSelectedStatusNumber()
        {
            if (StatusTypes != null)
            {
                StatusTypes.SelectedItemCount = StatusTypes.Where(x => x.IsSelected).Count();
            }
            OnPropertyOrSelectedItemChange?.Invoke();
        }

        /// <summary>
        /// After this, StatusTypes returns null; GetItems and SetSelectedStatusNumber both check
        /// for null before using it.
        /// </summary>
        public override void Cleanup()
        {
            if(_statusTypes != null)
            {
                _statusTypes.Cleanup();
                _statusTypes = null;
            }
            OnPropertyOrSelectedItemChange = null;
            base.Cleanup();
        }
    }
}
