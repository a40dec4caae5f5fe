/*
 * Adds, edits or views a single HSE risk assessment for a scheduled task. RefreshAsync reads a
 * PMSNavigationParameter. It either copies a shared assessment into a new
 * ScheduleTaskHSERiskViewModel or creates a blank one with the current date, vessel and task. It
 * then loads risk types from the vessel service, calls SetStartMarkDirty, and re-evaluates
 * SaveCommand on every property change of the assessment. On save, a valid assessment is either
 * posted to the work basket service or broadcast through Messenger, depending on IsFinalSave, and
 * the screen then closes. Transient fields filled from the navigation parameter carry the source
 * and parent identifiers into the request and the message tokens.
 */
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportWorkDone
{
    using GalaSoft.MvvmLight.Messaging;
    using System.Collections.Generic;
    using System.Linq;
    using EvraTo.Framework.Common.Messaging;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
    using GalaSoft.MvvmLight.Command;
    using System;
    using System.Threading.Tasks;
    using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.Framework.Common.Module;
    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.Framework.Common.ModuleNavigation;
    using EvraTo.Framework.Common.Model.Marine.PMSWorkBasket;

    public class HseAssessmentAddEditViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Taken from the navigation parameter and invoked with true only after a server save that
        /// affected records; the Messenger path never calls it.
        /// </summary>
        public Action<bool> OnHseSaved;
        private string _vesselId;
        /// <summary>
        /// The scheduled task id is used both for a new assessment and as one of the Messenger
        /// tokens on a non-final save.
        /// </summary>
        private string _pstId;
        /// <summary>
        /// Chooses between posting to the server ("Save") and broadcasting the assessment to other
        /// view models ("Add").
        /// </summary>
        private bool _isFinalSave;
        /// <summary>
        /// The source type and source ids are used only to fill VlkSourceId and SourceId in the
        /// save request.
        /// </summary>
        private string _sourceTypeId;
        private string _sourceId;
        /// <summary>
        /// Prefixed to "LinkHse" to form a Messenger token. For example, ParentId "P1" gives
        /// "P1LinkHse", and a null ParentId gives just "LinkHse".
        /// </summary>
        private string _parentId;

        /// <summary>
        /// In this class it is filled only in design mode and cleared in Cleanup; the loaded values
        /// are assigned to HseAssessment's own lists.
        /// </summary>
        private List<HseRiskType> _impactList;

        /// <summary>
        /// Gets or sets the ImpactList
        /// </summary>
        public List<HseRiskType> ImpactList
        {
            get
            {
                return this._impactList;
            }

            set
            {
                this.Set(() => this.ImpactList, ref this._impactList, value);
            }
        }

        private List<HseRiskType> _likelihoodList;

        /// <summary>
        /// Gets or sets the LikelihoodList
        /// </summary>
        public List<HseRiskType> LikelihoodList
        {
            get
            {
                return this._likelihoodList;
            }

            set
            {
                this.Set(() => this.LikelihoodList, ref this._likelihoodList, value);
            }
        }

        /// <summary>
        /// In edit mode this is a property-by-property copy of the shared object, so changes made
        /// here do not touch the caller's instance unless it is sent back through Messenger.
        /// </summary>
        private ScheduleTaskHSERiskViewModel _hseAssessment;

        /// <summary>
        /// Gets or sets the HseAssessment
        /// </summary>
        public ScheduleTaskHSERiskViewModel HseAssessment
        {
            get
            {
                return this._hseAssessment;
            }

            set
            {
                this.Set(() => this.HseAssessment, ref this._hseAssessment, value);

            }
        }

        /// <summary>
        /// There is no setter, so RefreshAsync assigns the field and raises PropertyChanged itself.
        /// </summary>
        private string _saveButtonText;

        /// <summary>
        /// Gets the SaveButtonText
        /// </summary>
        public string SaveButtonText
        {
            get
            {
                return this._saveButtonText;
            }
        }

        private bool _isViewMode;

        /// <summary>
        /// Gets the IsViewMode
        /// </summary>
        public bool IsViewMode
        {
            get
            {
                return this._isViewMode;
            }
        }
        private RelayCommand _saveCommand;

        /// <summary>
        /// Gets the SaveCommand.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                // Created on first access. CanSave keeps it disabled while the assessment is null
                // or not dirty.
                return this._saveCommand
                    ?? (this._saveCommand = new RelayCommand(
                    () => this.SaveHseAssessment(),
                    () => this.CanSave()));
            }
        }

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public HseAssessmentAddEditViewModel()
            : base("HSE Assessment", "HSE Assessment", new ResourceIcon("NotesGeometry"))
        {
            // Sample lists and an assessment for the designer only; at runtime the constructor
            // leaves every property unset.
            if (this.IsInDesignMode)
            {
                this.ImpactList = new List<HseRiskType>();
                this.ImpactList.Add(new HseRiskType() { HseId = "HSETYPE00001", HseType = 1, HseDescription = "Low" });
                this.ImpactList.Add(new HseRiskType() { HseId = "HSETYPE00002", HseType = 2, HseDescription = "Medium" });
                this.ImpactList.Add(new HseRiskType() { HseId = "HSETYPE00003", HseType = 3, HseDescription = "High" });

                this.LikelihoodList = new List<HseRiskType>();
                this.LikelihoodList.Add(new HseRiskType() { HseId = "HSETYPE00001", HseType = 1, HseDescription = "Low" });
                this.LikelihoodList.Add(new HseRiskType() { HseId = "HSETYPE00002", HseType = 2, HseDescription = "Medium" });
                this.LikelihoodList.Add(new HseRiskType() { HseId = "HSETYPE00003", HseType = 3, HseDescription = "High" });

                this.HseAssessment = new ScheduleTaskHSERiskViewModel(new ScheduleTaskHSERisk() { Rank = "Test", RnkId = "GLAS00001", VesselTaskRiskHazard = "Test", VesselTaskRiskControlsRequired = "Test", ImpactId = "HSETYPE00001", LikelehoodId = "HSETYPE00001" }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
            }
        }
        public async override Task RefreshAsync(object parameter)
        {
            var param = parameter as PMSNavigationParameter;
            if (param != null)
            {
                ScheduleTaskHSERiskViewModel hseAssessment = param.SharedObject as ScheduleTaskHSERiskViewModel;
                this._vesselId = param.VesselId;
                this._pstId = param.ScheduleTaskId;
                this._sourceId = param.SourceId;
                this._sourceTypeId = param.SourceTypeId;
                this._isFinalSave = param.IsFinalSave;
                this.OnHseSaved = param.OnHseAddedOrLinked;
                this._parentId = param.ParentId;
                this._isViewMode = param.IsInViewMode;
                this.RaisePropertyChanged(() => this.IsViewMode);
                // For example, IsFinalSave true shows "Save" and posts to the server, while false
                // shows "Add" and only sends messages.
                this._saveButtonText = this._isFinalSave ? "Save" : "Add";
                this.RaisePropertyChanged(() => this.SaveButtonText);
                if (hseAssessment != null)
                {
                    this.HseAssessment = new ScheduleTaskHSERiskViewModel(this.NavigationContext, false)
                    {
                        VesselTaskRiskNumber = hseAssessment.VesselTaskRiskNumber,
                        VesId = hseAssessment.VesId,
                        PstId = hseAssessment.PstId,
                        VesselTaskRiskControlsRequired = hseAssessment.VesselTaskRiskControlsRequired,
                        VesselTaskRiskHazard = hseAssessment.VesselTaskRiskHazard,
                        ImpactId = hseAssessment.ImpactId,
                        Impact = hseAssessment.Impact,
                        LikelehoodId = hseAssessment.LikelehoodId,
                        Likelihood = hseAssessment.Likelihood,
                        Rank = hseAssessment.Rank,
                        RnkId = hseAssessment.RnkId,
                        SelectedRank = hseAssessment.SelectedRank,
                        RiskLevelDescription = hseAssessment.RiskLevelDescription,
                        RiskLevel = hseAssessment.RiskLevel,
                        RiskColor = hseAssessment.RiskColor,
                        RiskDate = hseAssessment.RiskDate,
                        HsvId = hseAssessment.HsvId
                    };
                    this.Title = "Edit HSE Assessment";

                }
                else
                {
                    this.Title = "Add HSE Assessment";
                    this.HseAssessment = new ScheduleTaskHSERiskViewModel(this.NavigationContext, false)
                    {
                        RiskDate = DateTime.Now,
                        VesId = this._vesselId,
                        PstId = this._pstId
                    };
                }
                // View mode overrides whichever title the add or edit branch set.
                if (this._isViewMode)
                {
                    this.Title = "View HSE Assessment";
                }
            }

            // The lists are loaded before SetStartMarkDirty runs, and the PropertyChanged hook is
            // attached after it.
            await this.GetDropDownValues();
            this.HseAssessment.SetStartMarkDirty();
            // Any change to the assessment re-queries CanSave, so the save button follows IsDirty.
            this.HseAssessment.PropertyChanged += (sender, e) =>
            {
                this.RaiseCommandChanges();
            };
        }
        public override void RaiseCommandChanges()
        {
            // The command exists only once SaveCommand has been read, so there may be nothing to
            // notify yet.
            if (this._saveCommand != null)
            {
                this._saveCommand.RaiseCanExecuteChanged();
            }
        }

        private async Task GetDropDownValues()
        {
            this.AddIsBusy();
            // Replaces any earlier token, so a new load supersedes one that is still pending.
            this.ReleaseCurrentCancelationToken();
            var canceltoken = this.CreateCurrentCancelationToken();
            List<HseRiskType> result = null;

            try
            {
                result = await this.VMService.DataService.VesselServiceCoreAPI.GetHSETypes(canceltoken);
            }
            catch (OperationCanceledException)
            {
                // do nothing on cancel
            }
            finally
            {
                this.RemoveIsBusy();
            }
            // An empty or cancelled result leaves the assessment's existing lists unchanged.
            if (result != null && result.Any() && this.HseAssessment != null)
            {
                this.HseAssessment.ImpactList = result.Where(x => x.HseType == 1).ToList();
                this.HseAssessment.LikelihoodList = result.Where(x => x.HseType == 1).ToList();

            }
        }

        private bool CanSave()
        {
            return this.HseAssessment != null && this.HseAssessment.IsDirty;
        }
        private void SaveHseAssessment()
        {
            // A failed validation does nothing here: no save, no message, and the screen stays
            // open.
            if (this.HseAssessment.Validate())
            {
                
                if (this._isFinalSave)
                    _ = this.SaveHseAsync();
                else
                {
                    // The same instance is sent under three tokens: the task id, "RelatedJobHse"
                    // and the parent-based link token. Each receiver registered for any of them
                    // gets the assessment.
                    Messenger.Default.Send(this.HseAssessment, this._pstId);
                    Messenger.Default.Send(this.HseAssessment, "RelatedJobHse");
                    Messenger.Default.Send(this.HseAssessment, this._parentId + "LinkHse");
                    this.CloseAfterSave();
                }
            }
        }
        private async Task SaveHseAsync()
        {
            this.AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            var cancelToken = this.CreateCurrentCancelationToken();
            // The request is built from the current assessment before the call, so later edits do
            // not change what is sent.
            var hseRisk = this.HseAssessment;
            UpdateResponse<HseRiskDetailRequest> response = null;
            HseRiskDetailRequest hseRiskDetailRequest = this.TransformHseData(hseRisk);
            try
            {
                response = await this.VMService.DataService.SSMarineWorkBasketAPI.SaveHSERisksAssessment(hseRiskDetailRequest, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }
            // A cancelled call (null response) or zero affected records leaves the screen open
            // with no message.
            if (response != null && response.RecordsAffected > 0)
            {

                this.VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Info, $"Hse saved successfully.");
                if (OnHseSaved != null)
                {
                    OnHseSaved(true);
                }

                CloseAfterSave();
            }
        }
        /// <summary>
        /// Wraps the single assessment in a one-element HseRiskList. The source ids come from the
        /// navigation fields, not from the assessment.
        /// </summary>
        private HseRiskDetailRequest TransformHseData(ScheduleTaskHSERiskViewModel hseDetail)
        {
            HseRiskDetailRequest hseRiskDetailRequest = new HseRiskDetailRequest
            {
                PstId = hseDetail.PstId,
                VesId = hseDetail.VesId,
                SourceId = this._sourceId,
                VlkSourceId = this._sourceTypeId,
                HseRiskList = new List<HseRiskDetailResponse>()
                    {
                        new HseRiskDetailResponse()
                        {
                            RnkId = hseDetail.RnkId,
                            PstId = hseDetail.PstId,
                            VesId = hseDetail.VesId,
                            RiskDate = hseDetail.RiskDate,
                            VesselTaskRiskControlsRequired = hseDetail.VesselTaskRiskControlsRequired,
                            VesselTaskRiskHazard = hseDetail.VesselTaskRiskHazard,
                            VesselTaskRiskNumber = hseDetail.VesselTaskRiskNumber,
                            ImpactId = hseDetail.ImpactId,
                            LikelehoodId = hseDetail.LikelehoodId,
                            TaskName = hseDetail.TaskName,
                            HsvId = hseDetail.HsvId
                        }
                    }

            };
           return hseRiskDetailRequest;
        }

        public override void Cleanup()
        {
            // The lists are released through their properties so that bindings see null before
            // base cleanup runs.
            if (this.ImpactList != null)
            {
                this.ImpactList.Clear();
                this.ImpactList = null;
            }
            if (this.LikelihoodList != null)
            {
                this.LikelihoodList.Clear();
                this.LikelihoodList = null;
            }
            if (this.HseAssessment != null)
            {
                this.HseAssessment.Cleanup();
                this.HseAssessment = null;
            }
            base.Cleanup();
        }
    }
}
