/*
 * Drives a dialog that reopens an inspection report. RefreshAsync reads the navigation parameter,
 * decides whether the report-to-office choice is shown and which status starts checked, then loads
 * the vessel header. The user enters a comment and picks one of two mutually exclusive status
 * flags. The first edit after loading marks the view dirty, which enables SaveCommand. Save
 * validates, builds a ReopenInspectionReportRequest and starts ReopenReport without awaiting it;
 * on success that shows an alert, passes the inspection id to the caller's callback and closes the
 * dialog.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Inspection.ViewModel.Data;

namespace EvraTo.Framework.Inspection.ViewModel.Start.SubViewModels
{
    public class ReopenInspReportViewModel : BaseNavigationViewModel
    {
        #region private members
        private string _parentId;
        private string _vesselId;
        /// <summary>
        /// Stays true for the whole of RefreshAsync, so that the defaults it assigns (such as
        /// IsOriginalReport) do not count as user edits in AddConditionalIsDirty.
        /// </summary>
        private bool _isInitialLoad;
        private string _inspectionId;
        private string _reopenComment;
        private InspectionLiteViewModel _inspectionDetail;
        private bool _isOriginalReport;
        private bool _isReportAndOfficeReview;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private bool _isReportToOfficeVisible;
        private RelayCommand _saveCommand;
        #endregion
        #region public members
        /// <summary>
        /// Supplied by the navigation parameter and invoked with _inspectionId only after a
        /// successful reopen; Cleanup clears it.
        /// </summary>
        public Action<string> OnReopenComplete;
        #endregion

        #region public properties
        public string ReopenComment
        {
            get { return _reopenComment; }
            set
            {
                Set(() => ReopenComment, ref _reopenComment, value);
                AddConditionalIsDirty();
            }
        }

        public InspectionLiteViewModel InspectionDetail
        {
            get { return _inspectionDetail; }
            set { Set(() => InspectionDetail, ref _inspectionDetail, value); }
        }

        public bool IsOriginalReport
        {
            get { return _isOriginalReport; }
            set
            {
                // Set returns true only on a real change, so the reciprocal reset ends after one
                // step: checking this sets the other flag to false, and that setter sees false and
                // leaves this one alone. Unchecking one never checks the other, so both can end up
                // false, which Validate rejects.
                if (Set(() => IsOriginalReport, ref _isOriginalReport, value))
                {
                    if(value)
                        IsReportAndOfficeReview = false;
                    AddConditionalIsDirty();
                }
            }
        }

        public bool IsReportAndOfficeReview
        {
            get { return _isReportAndOfficeReview; }
            set
            {
                if (Set(() => IsReportAndOfficeReview, ref _isReportAndOfficeReview, value))
                {
                    if(value)
                        IsOriginalReport = false;
                    AddConditionalIsDirty();
                }
            }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        public bool IsReportToOfficeVisible
        {
            get { return _isReportToOfficeVisible; }
            set { Set(() => IsReportToOfficeVisible, ref _isReportToOfficeVisible, value); }
        }
        #endregion

        #region commands

        /// <summary>
        /// Created on first access; CanSave is re-evaluated whenever RaiseCommandChanges runs.
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
        #endregion
        #region constructor & dispose

        public ReopenInspReportViewModel() : base("Reopen Report", "Reopen Report", null)
        {
            CreateValidations();
        }

        #endregion

        #region public methods

        public override async Task RefreshAsync(object parameter)
        {
            _isInitialLoad = true;
            if (parameter is InspectionNavigationParameter param)
            {
                InspectionDetail = param.SharedObject as InspectionLiteViewModel;
                _inspectionId = param.InspectionId;
                OnReopenComplete = param.OnReopenComplete;
                _parentId = param.ParentId;
                if (InspectionDetail != null)
                {
                    _vesselId = InspectionDetail.Entity.VesselId;
                    // The office option is shown only when the originator is "V" and the stored
                    // report status equals the ManagerReviewedToOffice key. In that case
                    // IsOriginalReport becomes false and neither flag starts checked; otherwise
                    // Original is preselected.
                    IsReportToOfficeVisible = InspectionDetail.Entity.VstOriginator == "V" &&
                                              !string.IsNullOrWhiteSpace(InspectionDetail.Entity.IalIdReportStatus) &&
                                              InspectionDetail.Entity.IalIdReportStatus ==
                                              EnumsHelper.GetKeyValue(InspectionManagerReportStatus
                                                  .ManagerReviewedToOffice);
                    IsOriginalReport = !IsReportToOfficeVisible;
                }
            }
            // Runs even when the parameter is not an InspectionNavigationParameter; _vesselId then
            // keeps whatever value it already had.
            await GetVesselHeaderDetail();
            _isInitialLoad = false;
        }

        public override void RaiseCommandChanges()
        {
            SaveCommand?.RaiseCanExecuteChanged();
        }
        /// <summary>
        /// Adds a rule on top of the base validation: at least one status flag must be set. If it
        /// is not, an error alert is shown and false is returned.
        /// </summary>
        public override bool Validate()
        {
            bool validate = base.Validate();
            if (IsOriginalReport == false && IsReportAndOfficeReview == false)
            {
                validate = false;
                VMService.DialogService.AlertOnUI(MessageType.Error,
                    "Any one report status must be checked.");
            }
            return validate;
        }

        #endregion
        #region private methods

        private void AddConditionalIsDirty()
        {
            // Marks dirty only once. Later edits skip this block because IsDirty is already true,
            // so SaveCommand is re-evaluated just on the first user change.
            if (!_isInitialLoad && !IsDirty)
            {
                AddIsDirty();
                RaiseCommandChanges();
            }
        }

        private void CreateValidations()
        {
            // Returns a message for a null or whitespace comment and an empty string when the
            // comment is valid.
            AddPropertyValidation(() => ReopenComment,
                () => string.IsNullOrWhiteSpace(ReopenComment) ? "Comment cannot be blank." : string.Empty);
        }

        private async Task GetVesselHeaderDetail()
        {
            // The header view model is created once and reused on later refreshes; only its
            // VesselId is updated before it reloads.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = _vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        #region command methods

        private bool CanSave()
        {
            // Reads the dirty flag from NavigationContext, not from this view model's own IsDirty,
            // and returns false while no context is set.
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        private void Incident_PropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();
        }

        private void Save()
        {
            if (Validate())
            {
                // The status key is Original when that flag is set, ManagerReviewedFromOffice when
                // the other flag is set, and null otherwise; Validate has already ruled out null
                // here.
                ReopenInspectionReportRequest request = new ReopenInspectionReportRequest()
                {
                    IalIdReportStatus = IsOriginalReport
                        ? EnumsHelper.GetKeyValue(InspectionManagerReportStatus.Original)
                        : IsReportAndOfficeReview
                            ? EnumsHelper.GetKeyValue(InspectionManagerReportStatus.ManagerReviewedFromOffice)
                            : null,
                    InspectionId = InspectionDetail.Entity.InspectionId,
                    ReopenComment = ReopenComment,
                    VesselId = InspectionDetail.Entity.VesselId
                };
                // Started without awaiting, so Save returns at once while busy state and the
                // outcome are handled inside ReopenReport.
                Task _ = ReopenReport(request);
            }
        }

        private async Task ReopenReport(ReopenInspectionReportRequest request)
        {
            AddIsBusy();
            // Releases any earlier token and creates a new one for this request.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // Stays null if the call is cancelled, so a cancelled request skips the success branch
            // below.
            UpdateResponse<bool> response = null;
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.ReopenVesselInspectionReport(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // On failure or cancellation nothing more happens and the dialog stays open.
            if (response != null && response.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Report reopened successfully.");
                // The caller is notified before the dialog closes.
                OnReopenRequestComplete(_inspectionId);
                CloseAfterSave();
            }
        }

        private void OnReopenRequestComplete(string inspectionId)
        {
            OnReopenComplete?.Invoke(inspectionId);
        }

        #endregion

        /// <summary>
        /// Cleans up the child view models and drops the command and callback references before the
        /// base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (InspectionDetail != null)
            {
                InspectionDetail.Cleanup();
                InspectionDetail = null;
            }

            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            _saveCommand = null;
            if(OnReopenComplete != null) OnReopenComplete = null;
            base.Cleanup();
        }

        #endregion
    }
}
