/*
 * Builds the risk and safety tab of a defect work order form, which hosts two child tabs, an HSE
 * risk assessment and safety precautions, inside a tab collection. Refresh creates the children
 * once from one shared navigation parameter. For draft or new pending defects it also starts
 * loading the audit log entry that records whether the HSE measures were accepted or rejected, and
 * turns that entry into an acknowledgement text. Edits in either child reach the owner through the
 * ExternalChanges callback. The owner calls SaveRiskAssessmentAndSafetyPrecautions, which points
 * both children at a work order id and saves them one after the other, and Cleanup releases the
 * children and the callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.DefectManager.ViewModel.Start.AddDefect
{
    public class RiskAssessmentTabViewModel : TabItemViewModel
    {
        /// <summary>
        /// Set by the owner to hear about edits in either child tab. RaiseCommandChanges invokes
        /// it, and Cleanup clears it.
        /// </summary>
        public System.Action ExternalChanges;
        private string _vesselId;
        private string _sourceId;
        private bool _isViewMode;
        /// <summary>
        /// Status key that Refresh compares against to decide whether the acknowledgement is
        /// loaded.
        /// </summary>
        private string _statusId;
        private LinkHseAssessmentTabViewModel _hseTab;
        private SafetyPrecautionsTabViewModel _safetyPrecautionsTab;
        private TabCollectionViewModel _tabItems;
        private DefectAuditLogDetailViewModel _riskAndSafetyAcknowledgementDetail;
        private string _acknowledgementText;

        public LinkHseAssessmentTabViewModel HseTab
        {
            get { return _hseTab; }
            set
            {
                Set(() => HseTab, ref _hseTab, value);
            }
        }

        public SafetyPrecautionsTabViewModel SafetyPrecautionsTab
        {
            get { return _safetyPrecautionsTab; }
            set
            {
                Set(() => SafetyPrecautionsTab, ref _safetyPrecautionsTab, value);
            }
        }

        public TabCollectionViewModel TabItems
        {
            get { return _tabItems; }
            set
            {
                Set(() => TabItems, ref _tabItems, value);
            }
        }
        public DefectAuditLogDetailViewModel RiskAndSafetyAcknowledgementDetail
        {
            get
            {
                return _riskAndSafetyAcknowledgementDetail;
            }
            set
            {
                Set(() => RiskAndSafetyAcknowledgementDetail, ref _riskAndSafetyAcknowledgementDetail, value);
            }
        }
        public string AcknowledgementText
        {
            get
            {
                return _acknowledgementText;
            }
            set
            {
                Set(() => AcknowledgementText, ref _acknowledgementText, value);
            }
        }
        /// <summary>
        /// The tab title is fixed. The ids and view mode are only stored here and are used later,
        /// when Refresh builds the child tabs and the audit log request.
        /// </summary>
        public RiskAssessmentTabViewModel(INavigationContext navigationContext, string vesselId, string sourceId, bool isViewMode, bool isSelected, string statusId) : base(navigationContext, "RISK AND SAFETY", true, isSelected)
        {
            _sourceId = sourceId;
            _vesselId = vesselId;
            _isViewMode = isViewMode;
            _statusId = statusId;
        }

        public override void Refresh(object parameter)
        {
            InitialiseTabs();
            // Only draft work orders and new pending defects trigger the acknowledgement lookup.
            // For any other status, RiskAndSafetyAcknowledgementDetail keeps its current value,
            // which is null on a first refresh.
            if (_statusId == EnumsHelper.GetKeyValue(DefectWorkOrderStatus.DraftWorkOrder) || _statusId == EnumsHelper.GetKeyValue(DefectWorkOrderStatus.NewPendingDefect))
            {
                // The task is not awaited, so Refresh returns before the request ends.
                // RiskAndSafetyAcknowledgementDetail and AcknowledgementText are updated later
                // through change notifications.
                var task = GetDefectAuditLogDetail(_sourceId);
            }
        }

        public override bool Validate()
        {
            // isValid is never changed, so the result is exactly base.Validate().
            bool isValid = true;

            return base.Validate() && isValid;
        }

        private void InitialiseTabs()
        {
            // _tabItems acts as the already-initialised marker, so repeated Refresh calls reuse
            // the same children until Cleanup sets it back to null.
            if (_tabItems == null)
            {
                // Both children share this one parameter. It links them to this tab through
                // ParentId, to the same source id and source type keys, and passes view mode, with
                // SkipDefault set to true.
                var navigationParameter = new PMSNavigationParameter
                {
                    VesselId = _vesselId,
                    ParentId = ID,
                    SourceId = _sourceId,
                    SourceTypeId = EnumsHelper.GetKeyValue(RiskAssessmentSource.DefectWorkOrder),
                    SafetyPrecautionSourceTypeId = EnumsHelper.GetKeyValue(SafetyPrecautionSource.DeitcWorkOrder),
                    IsInViewMode = _isViewMode,
                    SkipDefault = true
                };

                // Both children report edits through RaiseCommandChanges, so the owner sees one
                // callback whichever child changed.
                HseTab = new LinkHseAssessmentTabViewModel(this.NavigationContext, navigationParameter) { ExternalChanges = RaiseCommandChanges };
                SafetyPrecautionsTab = new SafetyPrecautionsTabViewModel(this.NavigationContext, navigationParameter) { ExternalChanges = RaiseCommandChanges };
                // The fields passed here already hold the new children, because the property
                // setters above have run.
                TabItems = new TabCollectionViewModel(this.NavigationContext, true, _hseTab, _safetyPrecautionsTab);
                HseTab.Refresh(navigationParameter);
                SafetyPrecautionsTab.Refresh(navigationParameter);
            }
        }

        private bool ValidateSafetyPrecautions()
        {
            // False if any level from the tab down to the list is null, or if no precaution is
            // selected; true as soon as one item has IsSelected true.
            var isValid = _safetyPrecautionsTab != null && _safetyPrecautionsTab.SafetyPrecaution != null && _safetyPrecautionsTab.SafetyPrecaution.SafetyPrecautionList != null
                           && _safetyPrecautionsTab.SafetyPrecaution.SafetyPrecautionList.Any(x => x.IsSelected == true);

            return isValid;
        }

        private bool ValidateHse()
        {
            // Activities marked deleted do not count, so a list holding only deleted activities
            // gives false.
            var isValid = _hseTab != null && _hseTab.RiskAssessment != null && _hseTab.RiskAssessment.WorkActivityList != null
                           && _hseTab.RiskAssessment.WorkActivityList.Any(x => x.IsDeleted == false);

            return isValid;
        }

        private void RaiseCommandChanges()
        {
            // The owner may never have set the callback, or Cleanup may have cleared it.
            if (ExternalChanges != null)
            {
                ExternalChanges.Invoke();
            }
        }

        /// <summary>
        /// Before saving, each child is given the work order id and its source type key, so what it
        /// saves is tied to that id. The HSE save completes before the safety precautions save
        /// starts, and a child with no loaded data is skipped.
        /// </summary>
        public async Task SaveRiskAssessmentAndSafetyPrecautions(string dwoId)
        {
            // The busy marker is removed in finally. A cancellation is swallowed, while other
            // exceptions reach the caller after the marker is cleared.
            AddIsBusy();
            try
            {
                if (_hseTab != null && _hseTab.RiskAssessment != null)
                {
                    this.HseTab.SetSourceAndSourceTypeIdForRA(dwoId, EnumsHelper.GetKeyValue(RiskAssessmentSource.DefectWorkOrder));
                    await HseTab.SaveAsync();
                }

                if (_safetyPrecautionsTab != null && _safetyPrecautionsTab.SafetyPrecaution != null)
                {
                    _safetyPrecautionsTab.SetSourceAndSourceTypeId(dwoId, EnumsHelper.GetKeyValue(SafetyPrecautionSource.DeitcWorkOrder));
                    await SafetyPrecautionsTab.SaveAsync();
                }
            }
            catch (OperationCanceledException)
            {
                // doesn't need care
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetDefectAuditLogDetail(string defectWorkOrderId)
        {
            List<DefectAuditLogDetail> response = null;
            // The request asks only for the two HSE acknowledgement event types for this work
            // order.
            DefectAuditLogRequest request = new DefectAuditLogRequest
            {
                DwoId = defectWorkOrderId,
                EventIds = new List<string>() { EnumsHelper.GetKeyValue(HotelDefectAuditLogEventType.DefectDetailHseAccepted),
                    EnumsHelper.GetKeyValue(HotelDefectAuditLogEventType.DefectDetailHseRejected)}
            };
            // The previous cancellation token is released before a new one is created for this
            // request.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                // If the call is cancelled, response stays null and the else branch below produces
                // an empty detail.
                response = await VMService.DataService.VesselServiceCoreAPI.GetDefectAuditLogDetail(request, token);
            }
            catch (OperationCanceledException)
            {
                // the request was canceled do nothing
            }
            finally
            {
                RemoveIsBusy();
            }

            // Only the first returned entry is used. For example, if the first entry is a
            // rejection, the rejection text is shown even when an acceptance follows it.
            if (response != null && response.Any())
            {
                // The detail is written to the field and announced by hand rather than through the
                // property setter.
                _riskAndSafetyAcknowledgementDetail = new DefectAuditLogDetailViewModel(response.FirstOrDefault(), this.NavigationContext, false);
                RaisePropertyChanged(() => RiskAndSafetyAcknowledgementDetail);

                if (_riskAndSafetyAcknowledgementDetail != null)
                {
                    // A DaeId that matches neither event key leaves AcknowledgementText unchanged.
                    if (_riskAndSafetyAcknowledgementDetail.DaeId == EnumsHelper.GetKeyValue(HotelDefectAuditLogEventType.DefectDetailHseAccepted))
                    {
                        _acknowledgementText = "I accept the defined HSE measures.";
                        RaisePropertyChanged(() => AcknowledgementText);
                    }
                    else if (_riskAndSafetyAcknowledgementDetail.DaeId == EnumsHelper.GetKeyValue(HotelDefectAuditLogEventType.DefectDetailHseRejected))
                    {
                        _acknowledgementText = "I do not agree with the identified hazards, and the safety measures implemented were inadequate.";
                        RaisePropertyChanged(() => AcknowledgementText);
                    }
                }

            }
            else
            {
                // With no entries, bindings still receive an empty detail object instead of null,
                // and AcknowledgementText keeps its previous value.
                _riskAndSafetyAcknowledgementDetail = new DefectAuditLogDetailViewModel(this.NavigationContext, false);
                RaisePropertyChanged(() => RiskAndSafetyAcknowledgementDetail);
            }
        }


        #region Clean Up

        public override void Cleanup()
        {

            // Each child is cleaned up before its reference is dropped, and all children are
            // handled before base.Cleanup runs.
            if (_tabItems != null)
            {
                this._tabItems.Cleanup();
                _tabItems = null;
            }

            if (HseTab != null)
            {
                this.HseTab.Cleanup();
                HseTab = null;
            }

            if (SafetyPrecautionsTab != null)
            {
                this.SafetyPrecautionsTab.Cleanup();
                SafetyPrecautionsTab = null;
            }

            if(RiskAndSafetyAcknowledgementDetail != null)
            {
                RiskAndSafetyAcknowledgementDetail.Cleanup();
                RiskAndSafetyAcknowledgementDetail = null;
            }          

            // Dropping the callback stops this tab from holding a reference to its owner.
            ExternalChanges = null;
            base.Cleanup();
        }
        #endregion
    }
}
