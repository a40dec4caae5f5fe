/*
 * Runs the Add EU MRV dialog: the user picks a year and optionally a quarter, and the code turns
 * that choice into a from/to period for the vessel. The vessel comes from the navigation parameter
 * given to Refresh. The command first validates that a year is set and computes the period. It
 * then asks the EU MRV service whether a report already exists for that period. If none exists,
 * the dialog closes and sends the period and vessel as an "OpenVoyageDetailsDialog" message; if
 * one exists, it shows an error instead. Any change to the selection fields marks the dialog
 * dirty, and dirty and busy changes re-evaluate the command.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.EnvironmentalManagement.ViewModel.SEEMP.Data.Enumeration;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV;
using EvraTo.Framework.Common.Model;
using QuarterListEnum = EvraTo.Framework.EnvironmentalManagement.ViewModel.SEEMP.Data.Enumeration.QuarterList;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.EUMRV.AddEumrv
{
    public class AddEumrvDialogViewModel : BaseNavigationViewModel
    {
        #region Private members.

        /// <summary>
        /// Starts as true, so the first Refresh, which sets it to false, counts as a change: it
        /// marks the dialog dirty and clears the date fields.
        /// </summary>
        private bool _isQuarterSelection = true;
        private EumrvNavParameter _parameter = null;
        private List<Lookup> _quarterList;
        private Lookup _selectedQuarter;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        private DateTime? _selectedYear;
        #endregion

        #region Public Properties

        public bool IsQuarterSelection
        {
            get { return _isQuarterSelection; }
            set
            {
                // Set returns true only when the value actually changed, so assigning the same
                // mode again does not clear the user's dates.
                if (Set(() => IsQuarterSelection, ref _isQuarterSelection, value))
                {
                    if (!IsDirty)
                    {
                        AddIsDirty();
                    }
                    // Switching mode discards the year, quarter and computed dates, so a period
                    // picked in one mode is not carried into the other.
                    SetDateParameters();
                }
            }
        }
        public List<Lookup> QuarterList
        {
            get { return _quarterList; }
            set { Set(() => QuarterList, ref _quarterList, value); }
        }
        public Lookup SelectedQuarter
        {
            get { return _selectedQuarter; }
            set
            {
                if (Set(() => SelectedQuarter, ref _selectedQuarter, value))
                {
                    if (!IsDirty)
                    {
                        AddIsDirty();
                    }
                }
            }
        }
        public DateTime? FromDate
        {
            get { return _fromDate; }
            set
            {
                if (Set(() => FromDate, ref _fromDate, value))
                {
                    if (!IsDirty)
                    {
                        AddIsDirty();
                    }
                }
            }
        }
        public DateTime? ToDate
        {
            get { return _toDate; }
            set
            {
                if (Set(() => ToDate, ref _toDate, value))
                {
                    if (!IsDirty)
                    {
                        AddIsDirty();
                    }
                }
            }
        }
        public DateTime? SelectedYear
        {
            get { return _selectedYear; }
            set
            {
                if (Set(() => SelectedYear, ref _selectedYear, value))
                {
                    if (!IsDirty)
                    {
                        AddIsDirty();
                    }
                }
            }
        }
       
        private RelayCommand _getVoyageCommand;
        public RelayCommand GetVoyageCommand
        {
            get
            {
                // Created lazily on first binding; CanGetVoyage reads NavigationContext.IsDirty,
                // not this view model's own IsDirty.
                return _getVoyageCommand ?? (_getVoyageCommand = new RelayCommand(GetVoyage, CanGetVoyage));
            }
        }
        #endregion

        #region Constructor / destructor(s)
        public AddEumrvDialogViewModel()
            : base("Add EU MRV", "Add EU MRV", null)
        {
            // Design mode only fills sample values for the designer; at run time Initialise and
            // Refresh do this setup.
            if (this.IsInDesignMode)
            {
                this.IsQuarterSelection = false;
                this.SelectedYear = DateTime.SpecifyKind(DateTime.Now, DateTimeKind.Unspecified);
                GetQuarterList();
                CreateValidations();
            }
        }

        #endregion
        #region Override

        protected override void Initialise()
        {
            GetQuarterList();
            CreateValidations();
        }
        protected override void Refresh(object parameter)
        {
            // The `as` cast yields null for any other parameter type, and CheckEumrvExists later
            // reads `_parameter.VesselId`, so a dialog opened that way fails when the check runs.
            this._parameter = parameter as EumrvNavParameter;
            this.IsQuarterSelection = false;
        }
        protected override void OnIsDirtyChanged()
        {
            RaiseCommandChanges();
            base.OnIsDirtyChanged();
        }
        protected override void OnIsBusyChanged()
        {
            this.RaiseCommandChanges();
            base.OnIsBusyChanged();
        }
        public override void RaiseCommandChanges()
        {
            // The command may not have been bound yet, so there is nothing to notify.
            if (_getVoyageCommand != null)
            {
                _getVoyageCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        public override bool CanClose()
        {
            // Blocks closing while the existence check is running, so its result is not applied to
            // a closed dialog.
            return !IsBusy;
        }
        private void CreateValidations()
        {
            // Only the year is required; with no quarter, SetFromDateAndToDate falls back to the
            // whole year.
            AddPropertyValidation(() => this.SelectedYear, () =>
            {
                return this.SelectedYear == null ? "Year cannot be blank." : null;
            });


        }
        private void GetQuarterList()
        {
            // SetFromDateAndToDate converts each Identifier with Convert.ToInt32 and uses it as a
            // quarter number, so these key values must convert to 1 through 4.
            this.QuarterList = new List<Lookup>()
            {
                new Lookup() { Identifier = EnumsHelper.GetKeyValue(QuarterListEnum.Quarter1),Description=EnumsHelper.GetDescription(QuarterListEnum.Quarter1)},
                new Lookup() { Identifier = EnumsHelper.GetKeyValue(QuarterListEnum.Quarter2) ,Description=EnumsHelper.GetDescription(QuarterListEnum.Quarter2)},
                new Lookup() { Identifier = EnumsHelper.GetKeyValue(QuarterListEnum.Quarter3) ,Description=EnumsHelper.GetDescription(QuarterListEnum.Quarter3)},
                new Lookup() { Identifier = EnumsHelper.GetKeyValue(QuarterListEnum.Quarter4) , Description=EnumsHelper.GetDescription(QuarterListEnum.Quarter4)}
            };
        }
        private bool CanGetVoyage()
        {
            return this.NavigationContext != null && this.NavigationContext.IsDirty;
        }
        /// <summary>
        /// Dates are computed only after validation passes, so SelectedYear is known to have a
        /// value here.
        /// </summary>
        private void GetVoyage()
        {
            if (this.Validate())
            {
                SetFromDateAndToDate();
                // The check is started but not awaited, so the command returns at once while the
                // busy state covers the wait.
                var task = CheckEumrvExists();
            }

        }
        #endregion
        #region Function
        private async Task CheckEumrvExists()
        {
            var response = false;
            // GetValueOrDefault sends DateTime.MinValue if a date is still null, for example if no
            // branch of SetFromDateAndToDate applied.
            var request = new EumrvDetailSearchRequest
            {
                FromDate = this.FromDate.GetValueOrDefault(),
                ToDate = this.ToDate.GetValueOrDefault(),
                VesselId = _parameter.VesselId
            };
            this.AddIsBusy();
            // The earlier token is released before a new one is created, so each check runs under
            // its own cancellation token.
            ReleaseCurrentCancelationToken();
            try
            {
                // A cancelled call ends here without further action; a false response is treated
                // as "no report exists".
                response = await VMService.DataService.VesselEUMRVService.CheckEUMRVReportExists(request, CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException) { return; }
            finally
            {
                // Runs on success, failure and cancellation alike, so the busy count always
                // returns to its prior level.
                RemoveIsBusy();
            }
            if (!response)
            {
                // The dialog closes before the message is sent, so the receiver opens the voyage
                // details dialog after this one is gone.
                base.CloseAfterSave();
                Messenger.Default.Send<EumrvNavParameter>(new EumrvNavParameter
                {
                    FromDate = FromDate,
                    ToDate = ToDate,
                    VesselId = this._parameter.VesselId
                }, "OpenVoyageDetailsDialog");
                
            }
            else
            {
                base.VMService.DialogService.AlertOnUI(MessageType.Error, "EU MRV for selected period already exists.");
            }
        }
        private void SetFromDateAndToDate()
        {
            if (!this.IsQuarterSelection && this.SelectedQuarter != null && this.SelectedYear.HasValue)
            {
                // For quarter 3, the start month is (3 - 1) * 3 + 1 = 7, so FromDate is 1 July of
                // the selected year. An Identifier outside 1 to 4 gives an invalid month, and the
                // DateTime constructor throws.
                this.FromDate = new DateTime(this.SelectedYear.Value.Year, (Convert.ToInt32(this.SelectedQuarter.Identifier) - 1) * 3 + 1, 1);
                // Adding three months and going back one day gives the quarter's last day. For a
                // start of 1 July, that is 30 September, and the time is then set to 23:59:59.
                this.ToDate = this.FromDate.Value.AddMonths(3).AddDays(-1).Date.AddHours(23).AddMinutes(59).AddSeconds(59);
            }
            else if (!this.IsQuarterSelection && this.SelectedQuarter == null && this.SelectedYear.HasValue)
            {
                this.FromDate = new DateTime(this.SelectedYear.Value.Year, 1, 1);
                // In this branch ToDate is 31 December at midnight, with no end-of-day time.
                this.ToDate = new DateTime(this.SelectedYear.Value.Year, 12, 31);
            }
            // This check is not tied to the branches above; with IsQuarterSelection true it always
            // sets the whole year ending at 31 December 23:59:59.
            if (this.IsQuarterSelection && this.SelectedYear.HasValue)
            {
                this.FromDate = new DateTime(this.SelectedYear.Value.Year, 1, 1);
                this.ToDate = new DateTime(this.SelectedYear.Value.Year, 12, 31,23,59,59);
            }
        }
        private void SetDateParameters()
        {
            // Each field is cleared only if it holds a value, which avoids a property-change
            // notification and dirty check when nothing changes.
            if (this.SelectedQuarter != null)
            {
                this.SelectedQuarter = null;
            }
            if (this.SelectedYear != null)
            {
                this.SelectedYear = null;
            }
            if (this.FromDate != null)
            {
                this.FromDate = null;
            }
            if (this.ToDate != null)
            {
                this.ToDate = null;
            }
        }
        #endregion
        #region Cleanup
        public override void Cleanup()
        {
            _parameter = null;
            _getVoyageCommand = null;
            // The list is emptied as well as dropped, so any view still bound to it sees no items.
            if (_quarterList != null)
            {
                _quarterList.Clear();
                _quarterList = null;
            }
            if (_selectedQuarter != null)
            {
                _selectedQuarter = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
