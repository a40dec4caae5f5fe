/*
 * Loads one crew member's record for a crew dialog and preselects the department and nationality
 * lookup entries that match it. RefreshAsync takes the crew id from the navigation parameter and
 * fetches the department and nationality lookup lists in parallel. It then fetches the crew record
 * and matches the lookups against its ids. Each fetch pairs AddIsBusy with RemoveIsBusy in a
 * finally block and swallows cancellation, so an interrupted load leaves earlier data in place.
 * Cleanup releases the crew view model and both lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin
{
    public class ViewCrewViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Set only when the refresh parameter is a string; any other parameter leaves the id from
        /// an earlier refresh, or null on the first one.
        /// </summary>
        string _crewId;
        List<Lookup> _departmentList;
        List<MarineLookup> _nationalityList;

        public VesselCrewMemberViewModel CrewDetails
        {
            get => _crewDetails;
            set => Set(() => CrewDetails, ref _crewDetails, value);
        }
        public Lookup SelectedDepartment
        {
            get => _selectedDepartment;
            set => Set(() => SelectedDepartment, ref _selectedDepartment, value);
        }
        public MarineLookup SelectedNationality
        {
            get => _selectedNationality;
            set => Set(() => SelectedNationality, ref _selectedNationality, value);
        }
        VesselCrewMemberViewModel _crewDetails;
        Lookup _selectedDepartment;
        MarineLookup _selectedNationality;

        public ViewCrewViewModel() : base("View Crew", "View crew dialog view", null)
        {
            if (IsInDesignMode)
            {
            }
        }

        public override async Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);

            // Replaces the token left by any earlier refresh before these loads start.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // Both lookup lists are awaited before the crew record is fetched, so
            // SetDropdownValues has lists to search once CrewDetails is set.
            await Task.WhenAll
            (
                GetCrewDepartment(token),
                GetCrewNationality(token)
            );
            await GetCrewDetails(GetCurrentCancellationToken());
            SetDropdownValues();
        }

        void ExtractParameters(object parameter)
        {
            if (parameter is string)
            {
                _crewId = Convert.ToString(parameter);
            }
        }

        async Task GetCrewNationality(CancellationToken token)
        {
            List<MarineLookup> result = new List<MarineLookup>();

            AddIsBusy();
            try
            {
                result = await VMService.DataService.CrewOnboardAPI.GetNationalities(token);
            }
            catch (OperationCanceledException)
            {
                // Ignore 
            }
            finally
            {
                RemoveIsBusy();
            }
            // A null or empty result, including the empty list left when the call is cancelled,
            // keeps any list loaded by an earlier refresh.
            if (result != null && result.Any())
            {
                _nationalityList = result;
            }
        }

        async Task GetCrewDepartment(CancellationToken token)
        {
            List<Lookup> result = new List<Lookup>();

            AddIsBusy();
            try
            {
                result = await VMService.DataService.SSSharedAPI.GetDepartmentList(new DepartmentFilter() { IsUsedInMarine = true }, false, token);
            }
            catch (OperationCanceledException)
            {
                // Ignore 
            }
            finally
            {
                RemoveIsBusy();
            }
            // Same rule as for nationalities: only a non-empty result replaces the stored
            // department list.
            if (result != null && result.Any())
            {
                _departmentList = result;
            }
        }

        async Task GetCrewDetails(CancellationToken token)
        {
            VesselCrewMember crewDetails = null;

            AddIsBusy();
            try
            {
                crewDetails = await VMService.DataService.VesselServiceCoreAPI.GetCrewMemberForEdit(_crewId, token);
            }
            catch (OperationCanceledException)
            {
                // Ignore 
            }
            finally
            {
                RemoveIsBusy();
            }
            // When the fetch is cancelled or returns null, CrewDetails keeps its previous value,
            // and SetDropdownValues then matches against that older record.
            if (crewDetails != null)
            {
                CrewDetails = new VesselCrewMemberViewModel(crewDetails, NavigationContext);
            }
        }

        /// <summary>
        /// Matches by Identifier against the record's DepId and NatId. If DepId has no entry in the
        /// list, FirstOrDefault sets SelectedDepartment to null. A null or empty list leaves that
        /// selection unchanged.
        /// </summary>
        void SetDropdownValues()
        {
            if (CrewDetails != null)
            {
                if(_departmentList != null && _departmentList.Any())
                {
                    SelectedDepartment = _departmentList.FirstOrDefault(department => department.Identifier == CrewDetails.DepId);
                }
                if(_nationalityList != null && _nationalityList.Any())
                {
                    SelectedNationality = _nationalityList.FirstOrDefault(nationality => nationality.Identifier == CrewDetails.NatId);
                }
            }
        }

        /// <summary>
        /// Clears the backing fields directly, bypassing the property setters and their Set calls.
        /// Base cleanup runs only after the crew view model has been cleaned up and both lists have
        /// been emptied.
        /// </summary>
        public override void Cleanup()
        {
            if(_crewDetails != null)
            {
                _crewDetails.Cleanup();
                _crewDetails = null;
            }
            if(_departmentList != null)
            {
                _departmentList.Clear();
                _departmentList = null;
            }
            if(_selectedDepartment != null)
            {
                _selectedDepartment = null;
            }
            if (_nationalityList != null)
            {
                _nationalityList.Clear();
                _nationalityList = null;
            }
            if (_selectedNationality != null)
            {
                _selectedNationality = null;
            }
            base.Cleanup();
        }
    }
}
