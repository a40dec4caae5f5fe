using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HazOcs.ViewModel.Data.Start.AddHazOcc.NearMiss
{
    /// <summary>
    /// View model for the screen that files a new near miss report. It loads the vessel header, builds
    /// the details tab (and the link tab when child reports may be linked), validates and saves the
    /// report, and then tells the opener through a Messenger token prefixed with the parent id.
    /// </summary>
    public class AddNearMissViewModel : BaseNavigationViewModel
    {
        #region Fields
        private string _vesselId;
        private string _parentId;
        private LinkChildReportTabViewModel _linkChildReportTab;
        private bool _canLinkChildReports;
        private IncidentLightViewModel _report;
        private TabCollectionViewModel _items;
        private RelayCommand _saveCommand;
        #endregion Fields

        #region Properties

        public IncidentLightViewModel Report
        {
            get => _report;
            set => Set(() => Report, ref _report, value);
        }

        public TabCollectionViewModel Items
        {
            get => _items;
            set => Set(() => Items, ref _items, value);
        }

        #endregion Properties

        #region RelayCommands

        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        #endregion RelayCommands

        #region Constructors

        public AddNearMissViewModel() : base("Add Near Miss Report", "Add Near Miss Report", null)
        {
        }

        #endregion Constructors

        #region Methods

        public override async Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);
            InitialiseReport();
            // The vessel header loads before the tabs are built, so the report already has its
            // vessel when each tab receives it.
            await GetVesselHeaderDetail(GetCurrentCancellationToken());

            InitialiseTabs();
        }

        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        public override bool Validate()
        {
            var tabValidate = true;
            if (Items != null)
            {
                foreach (var tab in Items)
                {
                    // Every tab validates, even after one has failed, so all of them show their
                    // errors.
                    tabValidate = tab.Validate() && tabValidate;
                }
            }

            return base.Validate() && tabValidate;
        }

        private void ExtractParameters(object parameter)
        {
            var navParameter = parameter as HazOcsParameter;
            if (navParameter != null)
            {
                _vesselId = navParameter.VesselId;
                _parentId = navParameter.ParentId;
                _canLinkChildReports = navParameter.CanLinkChildHazoccReports;
            }
        }

        private void InitialiseReport()
        {
            // A repeated refresh keeps the report and its subscriptions.
            if (_report != null) { return; }

            Report = new IncidentLightViewModel(NavigationContext, false)
            {
                ExternalChanges = RaiseCommandChanges
            };
            Report.VesselId = _vesselId;
            Report.PropertyChanged += Report_PropertyChanged;
            Report.SaveExecuted += SaveExecuted;
            // The current state is the clean baseline, so saving is possible only after an edit.
            Report.SetStartMarkDirty();
        }

        private void Report_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        private void SaveExecuted(object sender, EventArgs<bool> e)
        {
            // A failed validation or save keeps the screen open with the report.
            var report = sender as IncidentLightViewModel;
            if (report != null && e.Data)
            {
                ClearIsDirty();
                if (Items != null)
                {
                    foreach (var tab in Items)
                    {
                        tab?.ClearIsDirty();
                    }
                }
                NavigationContext?.ClearIsDirty();

                // Only the screen that opened this one receives the refresh.
                Messenger.Default.Send(report.ImrId, _parentId + "RefreshAfterClose");

                CloseAfterSave();
            }
        }

        private async Task GetVesselHeaderDetail(CancellationToken token)
        {
            AddIsBusy();

            EvraTo.DataServices.Shared.Contracts.Vessel.VesselPreview vesselDetail = null;
            try
            {
                // Without a vessel id the tab's vessel lookup supplies the vessel.
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    vesselDetail = await VMService.DataService.SSMarineAPI.GetVesselHeaderDetail(_vesselId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (vesselDetail != null)
            {
                Report.SelectedVessel = new VesselLookupWrapper(new ManagementVesselDetail
                {
                    VesselId = vesselDetail.Id,
                    VesselName = vesselDetail.Name,
                    ManagementStartDate = vesselDetail.MangagementStart,
                    ManagementEndDate = vesselDetail.MangagementEnd
                });
            }
        }

        private void InitialiseTabs()
        {
            Items = new TabCollectionViewModel(NavigationContext, true, new TabItemViewModel[]
            {
                new AddNearMissDetailTabViewModel(NavigationContext, _vesselId)
                {
                    RaiseSelectedVesselChanged = RaiseSelectedVesselChanged
                }
            });

            if (_canLinkChildReports)
            {
                _linkChildReportTab = new LinkChildReportTabViewModel(NavigationContext)
                {
                    OnChildReportLinked = RaiseCommandChanges
                };
                Items.Add(_linkChildReportTab);
            }

            // All tabs receive the same report once they have all been added.
            foreach (var tab in Items)
            {
                tab.Refresh(Report);
            }
        }

        private void RaiseSelectedVesselChanged()
        {
            if (_linkChildReportTab != null)
            {
                _linkChildReportTab.RaiseSelectedVesselChanged();
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Saving needs a report whose vessel is under management and which has unsaved changes.
        /// </summary>
        private bool CanSave()
        {
            return _report != null && _report.IsSelectedVesselInManagement && _report.IsDirty;
        }

        private void Save()
        {
            if (Items != null && Items.Any())
            {
                if (Validate())
                {
                    // Each tab copies its values into the report before the report is saved.
                    SetSaveDetails();
                    // Completion is handled in SaveExecuted.
                    _ = SaveAsync();
                }
            }
        }

        private void SetSaveDetails()
        {
            foreach (var tab in Items)
            {
                if (tab is AddNearMissDetailTabViewModel detailTab)
                {
                    detailTab.SetSave();
                }
                else if (tab is LinkChildReportTabViewModel linkTab)
                {
                    linkTab.SetSave();
                }
            }
        }

        private async Task SaveAsync()
        {
            AddIsBusy();
            try
            {
                await _report.Save();
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        public override void Cleanup()
        {
            if (_items != null)
            {
                _items.Cleanup();
                _items = null;
            }
            _linkChildReportTab = null;

            if (_report != null)
            {
                _report.PropertyChanged -= Report_PropertyChanged;
                _report.SaveExecuted -= SaveExecuted;
                _report.Cleanup();
                _report = null;
            }

            _saveCommand = null;
            base.Cleanup();
        }

        #endregion Methods
    }
}
