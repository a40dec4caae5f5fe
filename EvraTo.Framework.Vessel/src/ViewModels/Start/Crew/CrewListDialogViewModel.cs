/*
 * Drives a crew list dialog for one vessel. RefreshAsync takes the vessel id as its parameter,
 * sets the as-on date to today, loads the vessel preview, then builds and refreshes a
 * CrewListCollectionViewModel filtered by that vessel and date. FindCrewCommand rebuilds the list
 * for the date the user picked, and ViewCrewCommand navigates to a crew member's summary. The
 * preview is loaded before the list is created because it is handed to the list for its export
 * header. Cleanup releases both the list and the selected crew.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase.Crew;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Contracts.Vessel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Crew
{
    public class CrewListDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Vessel id taken from RefreshAsync's parameter; null when that parameter is not a string.
        /// </summary>
        private string vesselId { get; set; }
        private CrewListCollectionViewModel _crewDetailsList;
        private OnboardCrewSearchResponseViewModel _selectedCrew;
        private DateTime? _crewAsOnDate;

        public CrewListCollectionViewModel CrewDetailsList
        {
            get { return _crewDetailsList; }
            set
            {
                Set(() => CrewDetailsList, ref _crewDetailsList, value);
            }
        }
        public OnboardCrewSearchResponseViewModel SelectedCrew
        {
            get { return _selectedCrew; }
            set
            {
                Set(() => SelectedCrew, ref _selectedCrew, value);
            }
        }

        public DateTime? CrewAsOnDate
        {
            get { return _crewAsOnDate; }
            set
            {
                // Set returns true only on a real change. The find command then re-evaluates
                // CanFindCrew, so clearing the date disables it.
                if (Set(() => CrewAsOnDate, ref _crewAsOnDate, value))
                {
                    if (_findCrewCommand != null)
                    {
                        _findCrewCommand.RaiseCanExecuteChanged();
                    }
                }
            }
        }

        private RelayCommand _findCrewCommand;
        private OnboardCrewSearchRequest _crewSearchFilter;
        /// <summary>
        /// Vessel preview loaded by GetVesselHeaderDetail. It stays null until that call returns a
        /// value and is passed into every new crew list.
        /// </summary>
        private VesselPreview _parameter;

        public RelayCommand FindCrewCommand
        {
            get { return _findCrewCommand ?? (_findCrewCommand = new RelayCommand(FindCrew, CanFindCrew)); }
        }

        private RelayCommand _printCommand;
        public RelayCommand PrintCommand
        {
            get
            {
                return _printCommand ??
                       (_printCommand = new RelayCommand(() =>
                       {
                           VMService.DialogService
                               .AlertOnUI(MessageType.Warning, "Print functionality is under Implementation");
                       }));
            }
        }
        private RelayCommand<OnboardCrewSearchResponseViewModel> _viewCrewCommand;
        public RelayCommand<OnboardCrewSearchResponseViewModel> ViewCrewCommand
        {
            get { return _viewCrewCommand ?? (_viewCrewCommand = new RelayCommand<OnboardCrewSearchResponseViewModel>(ViewCrew)); }
        }

        public CrewListDialogViewModel()
            : base("Crew List", "Crew List", null)
        {
            // In the designer, a list with one sample row is built on a design context. At
            // runtime, nothing loads until RefreshAsync runs.
            if (this.IsInDesignMode)
            {
                CrewDetailsList = new CrewListCollectionViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), null, null);
                CrewDetailsList.Add(new OnboardCrewSearchResponseViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), false)
                {
                    FullName = "Test"
                });
            }
        }

        public override async Task RefreshAsync(object parameter)
        {
            this.vesselId = parameter as string;
            // Today's date with the time stripped, so the filter's AsOnEndDate is midnight.
            CrewAsOnDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
            this._crewSearchFilter = new OnboardCrewSearchRequest();
            this._crewSearchFilter.VesselId = vesselId;
            this._crewSearchFilter.AsOnEndDate = CrewAsOnDate;
            // Awaited before the list is created so the preview handed to it is already loaded.
            await GetVesselHeaderDetail();
            this.CrewDetailsList = new CrewListCollectionViewModel(NavigationContext, _crewSearchFilter, this._parameter);
            CrewDetailsList.Refresh();
            await base.RefreshAsync(parameter);
        }

        private async Task GetVesselHeaderDetail()
        {
            // A fresh token is created for this request after the current one is released. The
            // busy indicator is added before the call and removed in finally.
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                this._parameter = await VMService.DataService.VesselServiceCoreAPI.GetVesselPreviewById(vesselId, cancelToken);
            }
            catch (OperationCanceledException)
            {
                //ignore
            }
            finally
            {
                // Runs whether the call completes, is cancelled or throws, so each AddIsBusy is
                // matched. On cancellation, _parameter keeps its earlier value.
                RemoveIsBusy();
            }
        }

        private void ViewCrew(OnboardCrewSearchResponseViewModel crewDetail)
        {
            // Only rows with a non-blank CrewId navigate; other rows are ignored.
            if (crewDetail != null && !string.IsNullOrWhiteSpace(crewDetail.CrewId))
            {
                // Only the id and the names are copied into the model passed to the summary
                // navigation.
                var selectedCrew = new CrewWorkingListViewModel(this.NavigationContext, false)
                {
                    CrewId = crewDetail.CrewId,
                    CrewForeName = crewDetail.FirstName,
                    CrewSurName = crewDetail.LastName
                };
                VMService.ModuleNavigationService.Crew.CrewNavigateCrewSummary(selectedCrew, crewDetail.CrewId, null, false);
            }
        }

        private bool CanFindCrew()
        {
            // The find button is enabled only while a date is set, which also makes
            // CrewAsOnDate.Value safe to read in FindCrew.
            return this.CrewAsOnDate != null;
        }
        private void FindCrew()
        {
            // Empties the old list before it is replaced.
            if (this.CrewDetailsList != null && this.CrewDetailsList.Any())
            {
                this.CrewDetailsList.Clear();
            }

            this._crewSearchFilter = new OnboardCrewSearchRequest();
            this._crewSearchFilter.VesselId = vesselId;
            // The time of day is stripped, so a value picked at 15:30 becomes midnight of that
            // day.
            this._crewSearchFilter.AsOnEndDate = new DateTime(CrewAsOnDate.Value.Year, CrewAsOnDate.Value.Month, CrewAsOnDate.Value.Day);
            // A new collection is built rather than reusing the old one, so its SrNo numbering
            // starts again at 1.
            this.CrewDetailsList = new CrewListCollectionViewModel(NavigationContext, _crewSearchFilter, this._parameter);
            CrewDetailsList.Refresh();
        }

        public override void Cleanup()
        {

            // The child list is cleaned up first so it unhooks its own handler and references
            // before this reference is dropped.
            if (this.CrewDetailsList != null)
            {
                this.CrewDetailsList.Cleanup();
                this.CrewDetailsList = null;
            }

            if (this.SelectedCrew != null)
            {
                this.SelectedCrew.Cleanup();
                this.SelectedCrew = null;
            }

            base.Cleanup();
        }
    }
}
