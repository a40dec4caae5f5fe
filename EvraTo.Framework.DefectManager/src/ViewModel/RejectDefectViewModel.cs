/*
 * Drives a screen for rejecting a defect work order. RefreshAsync reads the defect, component and
 * vessel ids from a parameter dictionary and loads the attribute lookups. It then fetches the
 * component header and the defect detail in parallel for display. Editing the comment marks the
 * context dirty and re-queries the reject command. Rejecting sends a delete request, closes the
 * linked VOI rating, alerts the user, broadcasts "RejectDefectWorkOrder" and closes the view. Each
 * remote call is wrapped in paired AddIsBusy/RemoveIsBusy calls, swallows
 * OperationCanceledException and works on the base class's current cancellation token, which is
 * released and recreated before each new operation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.DefectManager;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Marine.VesselOperationalIndex;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.DefectManager.ViewModel
{
    /// <summary>
    /// The detail and lookup properties stay null until a load returns data, so bindings must
    /// tolerate null.
    /// </summary>
    public class RejectDefectViewModel : BaseNavigationViewModel
    {
        #region Private Members

        /// <summary>
        /// The three ids are set only by RefreshAsync and are null until then, or when a dictionary
        /// value is not a string.
        /// </summary>
        private string _componentId;
        private string _defectWorkOrderId;
        private string _vesselId;

        private ComponentSearchResponseViewModel _componentDetails;
        private DefectWorkOrderViewModel _defectDetail;
        /// <summary>
        /// The three lists are replaced only when the lookup response has entries with the matching
        /// LookupCode; otherwise they keep their previous value, which is null on first load.
        /// </summary>
        private List<DefectWorkOrderAttribute> _impactList;
        private List<DefectWorkOrderAttribute> _offHirePeriodList;
        private List<DefectWorkOrderAttribute> _ownerSpecifics;
        private string _rejectComment;
        #endregion

        #region Public Members

        public ComponentSearchResponseViewModel ComponentDetails
        {
            get
            {
                return _componentDetails;
            }
            set
            {
                Set<ComponentSearchResponseViewModel>(() => this.ComponentDetails, ref _componentDetails, value);
            }
        }

        public DefectWorkOrderViewModel DefectDetail
        {
            get
            {
                return _defectDetail;
            }
            set
            {
                Set<DefectWorkOrderViewModel>(() => this.DefectDetail, ref _defectDetail, value);
            }
        }

        public List<DefectWorkOrderAttribute> ImpactList
        {
            get
            {
                return _impactList;
            }
            set
            {
                Set<List<DefectWorkOrderAttribute>>(() => this.ImpactList, ref _impactList, value);
            }
        }

        public List<DefectWorkOrderAttribute> OffHirePeriodList
        {
            get
            {
                return _offHirePeriodList;
            }
            set
            {
                Set<List<DefectWorkOrderAttribute>>(() => this.OffHirePeriodList, ref _offHirePeriodList, value);
            }
        }

        public List<DefectWorkOrderAttribute> OwnerSpecifics
        {
            get
            {
                return _ownerSpecifics;
            }
            set
            {
                Set<List<DefectWorkOrderAttribute>>(() => this.OwnerSpecifics, ref _ownerSpecifics, value);
            }
        }

        public string RejectComment
        {
            get
            {
                return _rejectComment;
            }
            set
            {
                // Set returns true only when the value actually changed, so retyping identical
                // text neither marks the context dirty again nor re-queries the command.
                if (Set<string>(() => this.RejectComment, ref _rejectComment, value))
                {
                    AddIsDirty();
                    // CanReject reads NavigationContext.IsDirty, so the command's enabled state
                    // must be re-evaluated after the dirty flag changes.
                    RaiseCommandChanges();
                }
            }
        }
        #endregion

        #region Command

        private RelayCommand _rejectCommand;
        public RelayCommand RejectCommand
        {
            get
            {
                // The command is created lazily on first access. Cleanup nulls the field, so a
                // later access builds a new instance. The async lambda is fire-and-forget from the
                // command's point of view.
                return _rejectCommand ?? (_rejectCommand = new RelayCommand(async () => await Reject(), CanReject));
            }
        }
        #endregion

        #region Constructor

        public RejectDefectViewModel() : base("Reject Defect", "Reject Defect")
        {
            // An empty string means valid. For example, "   " fails with the blank-comment
            // message, while "Wrong part" passes. Reject checks this through Validate before
            // sending anything.
            AddPropertyValidation(() => this.RejectComment, () =>
            {
                if (string.IsNullOrWhiteSpace(this.RejectComment))
                {
                    return "Comment cannot be blank.";
                }
                return string.Empty;
            });

            // The sample component and defect are built only in design mode, so the designer has
            // values to render. At runtime these properties are filled by RefreshAsync.
            if (IsInDesignMode)
            {
                this.ComponentDetails = new ComponentSearchResponseViewModel(new Contracts.Custom.PlannedMaintenance.ComponentSearchResponse()
                {
                    ComponentName = "Main Engine Detail",
                    ComponentPosition = "Bridge",
                    MakerName = "Nantong COSCO KHI Ship Engineering Co.,Ltd"
                }, Common.Services.Default.NavigationContext.DesignContext());

                this.DefectDetail = new DefectWorkOrderViewModel(Common.Services.Default.NavigationContext.DesignContext())
                {
                    DefectDescription = "Test defect description",
                    DefectName = "Main Engine Overhaul",
                    DefectNumber = "O/2018/001",
                    SiteType = "Layover",
                    StaffType = "Shore Staff",
                    Priority = "Must Be Done"
                };
            }
        }
        #endregion

        #region Private Methods

        private async Task GetComponenDetail(CancellationToken token)
        {
            ComponentSearchResponse componentDetail = null;
            AddIsBusy();
            try
            {
                // A blank component id skips the call, so ComponentDetails keeps its current
                // value.
                if (!string.IsNullOrWhiteSpace(_componentId))
                {
                    componentDetail = await VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(_componentId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Cancellation leaves componentDetail null, which also keeps the existing
            // ComponentDetails. The property is assigned after busy has been removed.
            if (componentDetail != null)
            {
                ComponentDetails = new ComponentSearchResponseViewModel(componentDetail, NavigationContext);
            }
        }

        private async Task GetDefectWorkOrderDetail(CancellationToken token)
        {
            DefectWorkOrder response = null;
            AddIsBusy();
            try
            {
                // Unlike the component load, there is no blank-id check here; the id is passed to
                // the service as it stands.
                response = await VMService.DataService.VesselServiceCoreAPI.GetDefectWorkOrderDetail(_defectWorkOrderId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A null or cancelled response leaves DefectDetail unchanged.
            if (response != null)
            {
                DefectDetail = new DefectWorkOrderViewModel(response, NavigationContext, false);
            }
        }

        private async Task GetDropdownData()
        {
            List<DefectWorkOrderAttribute> filters = null;
            // Seven attribute kinds are requested, but only Impact, OffHire and Owner entries are
            // split into lists below. Entries of the other kinds are not kept by this view model.
            List<DefectAttribute> filterRequest = new List<DefectAttribute>();

            filterRequest.Add(DefectAttribute.ActivateCode);
            filterRequest.Add(DefectAttribute.DurationOfWork);
            filterRequest.Add(DefectAttribute.DurationOfWorkShoreStaff);
            filterRequest.Add(DefectAttribute.NumberOfManDaysRequired);
            filterRequest.Add(DefectAttribute.Impact);
            filterRequest.Add(DefectAttribute.OffHire);
            filterRequest.Add(DefectAttribute.Owner);

            // This uses its own fresh token, separate from the one RefreshAsync later creates for
            // the two detail loads.
            ReleaseCurrentCancelationToken();
            AddIsBusy();
            try
            {
                filters = await VMService.DataService.VesselServiceCoreAPI.GetDefectWorkOrderAttribute(filterRequest, CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Each list takes the entries whose LookupCode equals the enum's description. For
            // example, a response with two Owner entries and one Impact entry sets OwnerSpecifics
            // to 2 items and ImpactList to 1, and leaves OffHirePeriodList as it was.
            if (filters != null && filters.Any())
            {
                if (filters.Any(x => !string.IsNullOrWhiteSpace(x.LookupCode) &&
                                x.LookupCode.Equals(EnumsHelper.GetDescription(DefectAttribute.Impact).ToString())))
                {
                    // The Any check above rules out blank codes, and this filter skips entries
                    // with a null LookupCode.
                    this.ImpactList = filters.Where(x => x.LookupCode != null && x.LookupCode.Equals(EnumsHelper.GetDescription(DefectAttribute.Impact).ToString())).ToList();
                }
                if (filters.Any(x => !string.IsNullOrWhiteSpace(x.LookupCode) &&
                                x.LookupCode.Equals(EnumsHelper.GetDescription(DefectAttribute.OffHire).ToString())))
                {
                    this.OffHirePeriodList = filters.Where(x => x.LookupCode != null && x.LookupCode.Equals(EnumsHelper.GetDescription(DefectAttribute.OffHire).ToString())).ToList();
                }
                if (filters.Any(x => !string.IsNullOrWhiteSpace(x.LookupCode) &&
                                x.LookupCode.Equals(EnumsHelper.GetDescription(DefectAttribute.Owner).ToString())))
                {
                    this.OwnerSpecifics = filters.Where(x => x.LookupCode != null && x.LookupCode.Equals(EnumsHelper.GetDescription(DefectAttribute.Owner).ToString())).ToList();
                }
            }
        }

        /// <summary>
        /// With no navigation context the command stays disabled; otherwise it is enabled only
        /// while the context is dirty.
        /// </summary>
        private bool CanReject()
        {
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        private async Task Reject()
        {
            // Nothing is sent and no alert is shown when validation fails, so the validation
            // message is the only feedback.
            if (Validate())
            {
                UpdateResponse<DeleteDefectWorkOrderRequest> result = null;
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                // The service takes a list, but only this one defect is rejected, identified by
                // the defect and vessel ids captured in RefreshAsync.
                var request = new List<DeleteDefectWorkOrderRequest>()
                {
                    new DeleteDefectWorkOrderRequest()
                    {
                        Comment = RejectComment,
                        DefectId = _defectWorkOrderId,
                        VesselId = _vesselId
                    }
                };
                try
                {
                    result = await VMService.DataService.SSDefectManagerAPI.DeleteDefectWorkOrder(request, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // A null result covers both cancellation and a null service reply, and either one
                // produces the failure alert.
                if (result != null)
                {
                    // The VOI rating is closed before the success alert, the message broadcast and
                    // CloseAfterSave, so the view is still open while that call runs. It also
                    // replaces the shared token.
                    await CloseVoiRating();
                    VMService.DialogService.AlertOnUI(MessageType.Message, "Defect rejected successfully.");
                    // Listeners registered for the "RejectDefectWorkOrder" token receive true.
                    Messenger.Default.Send(true, "RejectDefectWorkOrder");
                    CloseAfterSave();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Message, "Defect rejected failed.");
                }
            }
        }

        /// <summary>
        /// Closes the VOI rating sourced from this defect, with a fixed reason. The call is skipped
        /// when the vessel id or the defect id is blank, though busy is still added and removed.
        /// </summary>
        public async Task CloseVoiRating()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            CloseVoiRatingRequest request = new CloseVoiRatingRequest()
            {
                VlkModuleId = EnumsHelper.GetKeyValue<VOISource>(VOISource.Defect),
                SourceIds = new List<string>()
                {
                    this._defectWorkOrderId
                },
                VesselId = _vesselId,
                Reason = "Defect is rejected."
            };
            UpdateResponse<CloseVoiRatingRequest> result;
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_defectWorkOrderId))
                {
                    result = await VMService.DataService.SSMarineAPI.CloseVoiRating(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        #endregion

        #region Public Methods

        public override async Task RefreshAsync(object parameter)
        {
            // When the parameter is not a Dictionary<string, object>, the ids keep their previous
            // values. When it is, all three keys must be present, or the indexer throws
            // KeyNotFoundException.
            Dictionary<string, object> parameterValue = parameter as Dictionary<string, object>;
            if (parameterValue != null)
            {
                _defectWorkOrderId = parameterValue["DefectWorkOrderId"] as string;
                _componentId = parameterValue["ComponentId"] as string;
                _vesselId = parameterValue["VesselId"] as string;
            }

            // The lookups load first and are awaited, so the dropdown lists are set before the
            // detail loads begin.
            await GetDropdownData();

            ReleaseCurrentCancelationToken();
            // The component and defect loads share this one token and run concurrently. Each one
            // adds and removes busy on its own.
            var token = CreateCurrentCancelationToken();
            await Task.WhenAll(GetComponenDetail(token), GetDefectWorkOrderDetail(token));
        }

        public override void RaiseCommandChanges()
        {
            // Reading RejectCommand creates the command if needed, so CanReject is re-queried
            // either way.
            RejectCommand?.RaiseCanExecuteChanged();
        }

        public override void Cleanup()
        {
            // Child view models are cleaned up before their references are dropped, and the lists
            // are emptied. The base cleanup runs last, after this view model's own state is
            // released.
            if (_componentDetails != null)
            {
                _componentDetails.Cleanup();
                _componentDetails = null;
            }
            if (_defectDetail != null)
            {
                _defectDetail.Cleanup();
                _defectDetail = null;
            }
            if (_impactList != null)
            {
                _impactList.Clear();
                _impactList = null;
            }
            if (_offHirePeriodList != null)
            {
                _offHirePeriodList.Clear();
            }
            if (_ownerSpecifics != null)
            {
                _ownerSpecifics.Clear();
                _ownerSpecifics = null;
            }

            _rejectCommand = null;

            base.Cleanup();
        }
        #endregion
    }
}
