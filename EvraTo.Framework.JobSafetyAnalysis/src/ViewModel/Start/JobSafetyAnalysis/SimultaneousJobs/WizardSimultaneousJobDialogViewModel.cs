/*
 * Lists simultaneous jobs during the job wizard and can offer a Proceed step. Proceed broadcasts
 * true under the parent's id and closes the dialog. Refresh reads a string-keyed dictionary and
 * then sets the close button label from whether Proceed is offered. It then starts loading the
 * vessel header. Each listed job can be opened in the job safety analysis view with the vessel and
 * the job's estimated dates. Cleanup drops the commands and releases the job collection and the
 * vessel header.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.SimultaneousJobs
{
    public class WizardSimultaneousJobDialogViewModel : BaseNavigationViewModel
    {
        #region Private fields
        private string? _vesselId;
        private string? _parentId;
        #endregion

        #region Constructor
        public WizardSimultaneousJobDialogViewModel() : base("Simultaneous Operations", "Simultaneous Operations Dialog")
        {
        }
        #endregion

        #region Observable properties
        /// <summary>
        /// Set by SetCloseLabel: "Cancel" when Proceed is offered, otherwise "Close".
        /// </summary>
        private string? _closeLabel;
        public string? CloseLabel
        {
            get { return _closeLabel; }
            set { Set(() => CloseLabel, ref _closeLabel, value); }
        }
        private bool _isProceedVisible;
        public bool IsProceedVisible
        {
            get { return _isProceedVisible; }
            set { Set(() => IsProceedVisible, ref _isProceedVisible, value); }
        }

        private SpecialisedObservableCollection<JsaJobDetailResponseViewModel>? _simultaneousJobs;
        public SpecialisedObservableCollection<JsaJobDetailResponseViewModel>? SimultaneousJobs
        {
            get { return _simultaneousJobs; }
            set { Set(() => SimultaneousJobs, ref _simultaneousJobs, value); }
        }
        private VesselHeaderDetailViewModel? _vesselHeaderDetail;
        public VesselHeaderDetailViewModel? VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }
        #endregion

        #region Observable Commands
        private RelayCommand? _proceedCommand;
        public RelayCommand ProceedCommand
        {
            // The command is created on first access. CanProceed returns true, so the command is
            // always enabled.
            get { return _proceedCommand ?? (_proceedCommand = new RelayCommand(Proceed, CanProceed)); }
        }

        private RelayCommand<JsaJobDetailResponseViewModel>? _navigateJobCommand;
        public RelayCommand<JsaJobDetailResponseViewModel> NavigateJobCommand
        {
            get { return _navigateJobCommand ?? (_navigateJobCommand = new RelayCommand<JsaJobDetailResponseViewModel>(NavigateJob)); }
        }
        #endregion

        #region Protected methods
        /// <summary>
        /// ExtractParameters must come before SetCloseLabel because the label depends on
        /// IsProceedVisible, which is read from the parameters.
        /// </summary>
        protected override void Refresh(object? parameter)
        {
            ExtractParameters(parameter);
            SetCloseLabel();
            // The header load is started without awaiting it. It continues after Refresh returns.
            Task getDetails = GetVesselHeaderDetails();
        }
        #endregion

        #region Private methods
        private void SetCloseLabel()
        {
            CloseLabel = IsProceedVisible ? "Cancel" : "Close";
        }

        private async Task GetVesselHeaderDetails()
        {
            // This dialog never takes a header from its parameters. Only the first Refresh creates
            // and loads one, and later refreshes keep it even if the vessel id changes.
            if (VesselHeaderDetail != null)
                return;
            VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID) { VesselId = _vesselId };

            // The busy indicator covers the detail fetch.
            AddIsBusy();
            if (VesselHeaderDetail != null)
            {
                await VesselHeaderDetail.RefreshDetail();
            }
            RemoveIsBusy();
        }

        private void ExtractParameters(object? parameter)
        {
            if (parameter is Dictionary<string, object>)
            {
                Dictionary<string, object>? param = parameter as Dictionary<string, object>;
                if (param != null)
                {
                    _vesselId = param.ContainsKey("VesselId") ? Convert.ToString(param["VesselId"]) : null;
                    _parentId = param.ContainsKey("ParentId") ? Convert.ToString(param["ParentId"]) : null;
                    // A missing key hides Proceed. A present value goes through Convert.ToBoolean,
                    // so a bool or a "True"/"False" string are both accepted.
                    IsProceedVisible = param.ContainsKey("IsProceedVisible") ? Convert.ToBoolean(param["IsProceedVisible"]) : false;
                    // A missing or empty list leaves SimultaneousJobs as it was.
                    var data = param.ContainsKey("SimultaneousJobsList") ? param["SimultaneousJobsList"] as List<JsaJobDetailResponse> : null;
                    if (data != null && data.Any())
                    {
                        SimultaneousJobs = new SpecialisedObservableCollection<JsaJobDetailResponseViewModel>(NavigationContext,
                            data.Select(job => new JsaJobDetailResponseViewModel(job, NavigationContext)));
                    }
                }
            }
        }

        private bool CanProceed()
        {
            return true;
        }

        private void Proceed()
        {
            // Messenger delivers true only to recipients registered for bool messages with a token
            // equal to _parentId. The message is sent before the dialog closes.
            Messenger.Default.Send<bool>(true, _parentId);
            CloseAfterSave();
        }

        private void NavigateJob(JsaJobDetailResponseViewModel job)
        {
            // VesselName is null if the header has not finished loading. FromDate and ToDate come
            // from the job's estimated start and end dates.
            Dictionary<string, object?> parameter = new Dictionary<string, object?>()
            {
                { "VesselId", _vesselId },
                { "IsVesselClickedKey", true },
                { "VesselName", _vesselHeaderDetail?.VesselDetail?.Name },
                { "IsFromVesselDashboard", true },
                { "JobId", job.JobId },
                { "FromDate", job.EstimatedStartDate},
                { "ToDate", job.EstimatedEndDate}
            };
            VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateJobSafetyAnalysisView(parameter);
        }
        #endregion
        #region cleanup
        /// <summary>
        /// The command fields are nulled so the lazy getters would build new commands if they were
        /// accessed again.
        /// </summary>
        public override void Cleanup()
        {
            _proceedCommand = null;
            _navigateJobCommand = null;
            if (_simultaneousJobs != null)
            {
                _simultaneousJobs.Cleanup();
                _simultaneousJobs = null;
            }
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
