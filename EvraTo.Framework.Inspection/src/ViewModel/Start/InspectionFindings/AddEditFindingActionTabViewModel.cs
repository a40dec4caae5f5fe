/*
 * A tab for the corrective actions on an inspection finding, working through the
 * FindingsDialogParameters object it is given. The constructor copies the vessel and finding ids
 * from that object, builds the actions collection, stores it back on the parameter and loads it.
 * SetSharedObjectLinks rebuilds the parameter's five link lists from the live links of live
 * actions. It runs when the tab is unselected and is also handed to the actions collection as a
 * callback. Validate blocks closing the finding unless every action is closed,
 * SaveCorrectionActionDetails sends new and changed actions and then uploads their attachments,
 * and Cleanup releases the collection.
 */
using Microsoft.Practices.ObjectBuilder2;
using System;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Inspection.ViewModel.Data;
using EvraTo.Framework.Inspection.ViewModel.Start.Findings;
using EvraTo.Framework.Common.Module.ViewModel.DefectManager;
using EvraTo.Framework.Common.Module.ViewModel.PMSWorkBasket;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Marine.DrillCampaignMaintainer;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using LinkedDefectWorkOrderDetailViewModel = EvraTo.Framework.Common.Module.ViewModelBase.LinkedDefectWorkOrderDetailViewModel;
using LinkedOrderRequisitionDetailViewModel = EvraTo.Framework.Common.Module.ViewModel.PMSOrders.LinkedOrderRequisitionDetailViewModel;

namespace EvraTo.Framework.Inspection.ViewModel.Start.InspectionFindings
{
    public class AddEditFindingActionTabViewModel : TabItemViewModel<FindingsDialogParameters>
    {
        /// <summary>
        /// Owner callback, invoked only through RaiseCommandChange when the actions collection
        /// reports a command change; it may be null.
        /// </summary>
        private Action _raiseCommandChanges;
        /// <summary>
        /// Owner callback run at the end of SetSharedObjectLinks after the link lists are rebuilt;
        /// null is allowed and skipped.
        /// </summary>
        private Action _updateLinksTabCount;
        /// <summary>
        /// These ids are copied once in the constructor and stay null when no parameter is passed.
        /// </summary>
        private string _vesselId;
        string _defId;
        string _inspectionId;
        public AddEditFindingActionTabViewModel(INavigationContext navigationContext, FindingsDialogParameters param, Action raiseCommandChanges, Action updateLinksTabCount)
            : base(navigationContext, "CORRECTIVE ACTION", true)
        {
            _raiseCommandChanges = raiseCommandChanges;
            _updateLinksTabCount = updateLinksTabCount;
            // Parameter must be assigned before InitialiseData, which reads its fields and writes
            // the new actions collection back onto it.
            Parameter = param;

            if (Parameter != null)
            {
                _vesselId = Parameter.VesselId;
                _defId = Parameter.DefId;
                _inspectionId = Parameter.InspectionId;
            }

            InitialiseData();
        }

        protected override void OnUnSelected()
        {
            // The link lists are rebuilt before the base handling so they match any links added to
            // or removed from actions while this tab was selected.
            SetSharedObjectLinks();

            base.OnUnSelected();
        }

        /// <summary>
        /// Checks apply only when the finding is being closed (IsCloseFindingVisible); in every
        /// other case this returns true without alerts.
        /// </summary>
        public override bool Validate()
        {
            bool val = true;
            if (Parameter != null && Parameter.IsCloseFindingVisible)
            {
                // An empty collection fails, but a null collection passes both checks. For
                // example, with two actions where one has status Closed and one does not, the
                // second branch fails with its warning.
                if (Parameter.MarineCorrectiveActionDetails != null && !Parameter.MarineCorrectiveActionDetails.Any())
                {
                    val = false;
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Finding cannot be closed as there are no actions associated to it.");
                }
                else if (Parameter.MarineCorrectiveActionDetails != null && Parameter.MarineCorrectiveActionDetails.Any(x => x.VlkIdStatus != EnumsHelper.GetKeyValue(CorrectiveActionStatus.Closed)))
                {
                    val = false;
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Action(s) need to be closed before closing the Finding.");
                }
                return val;
            }
            return val;
        }

        private void InitialiseData()
        {
            if (Parameter != null)
            {
                // The request limits the load to this vessel and this finding under source type
                // FindingMinor. SetSharedObjectLinks and the parameter's OnSaveAction are passed
                // in as callbacks.
                Parameter.MarineCorrectiveActionDetails = new InspectionFindingActionDetailCollection(NavigationContext, new MarineCorrectiveActionDetailRequest()
                {
                    VesId = _vesselId,
                    VlkIdSourceType = EnumsHelper.GetKeyValue<CorrectiveActionSource>(CorrectiveActionSource.FindingMinor),
                    SourceId = _defId
                }, Parameter.Detail, Parameter.InspectionType, Parameter.VesselName, SetSharedObjectLinks, Parameter.OnSaveAction);
                // The hook is attached before Refresh, so any command change raised during loading
                // already reaches the owner.
                Parameter.MarineCorrectiveActionDetails.OnRaiseCommandChange = RaiseCommandChange;
                Parameter.MarineCorrectiveActionDetails.Refresh();
            }
        }

        private void RaiseCommandChange()
        {
            if (_raiseCommandChanges != null)
            {
                _raiseCommandChanges();
            }
        }

        /// <summary>
        /// Uses the defId argument, not the stored _defId, as the source id. It does nothing when
        /// that id is blank, the parameter or collection is null, or there are no actions.
        /// </summary>
        public async Task SaveCorrectionActionDetails(string defId)
        {
            if (Parameter != null && Parameter.MarineCorrectiveActionDetails != null && Parameter.MarineCorrectiveActionDetails.Any() && !string.IsNullOrWhiteSpace(defId))
            {
                var request = new SaveMarineCorrectiveActionRequest();
                request.VesId = _vesselId;
                request.SourceId = defId;
                request.VlkIdSourceType = EnumsHelper.GetKeyValue(CorrectiveActionSource.FindingMinor);
                // Picks unsaved rows (no MacId) that are not deleted, plus saved rows that are
                // dirty. Example: A (no MacId, live) is sent; B (no MacId, deleted) is dropped as
                // it never reached the server; C (MacId, clean) is skipped; D (MacId, dirty) is
                // sent.
                request.CorrectiveActionDetails = Parameter.MarineCorrectiveActionDetails.Where(x => (string.IsNullOrWhiteSpace(x.MacId) && x.IsDeleted == false) || (!string.IsNullOrWhiteSpace(x.MacId) && x.IsDirty)).Select(y => y.Entity).ToList();
                // When nothing qualifies, no service call is made.
                if (request != null && request.CorrectiveActionDetails.Any())
                {
                    UpdateResponse<SaveMarineCorrectiveActionRequest> response = null;
                    // The busy marker is paired with RemoveIsBusy in the finally block, so it is
                    // released on success, cancellation or any other exception.
                    AddIsBusy();
                    try
                    {
                        // Cancellation leaves response null, which skips all later id and
                        // attachment handling. Other exceptions propagate after the finally block
                        // runs.
                        response = await VMService.DataService.SSMarineAPI.SaveCorrectiveActionDetail(request, GetCurrentCancellationToken());
                    }
                    catch (OperationCanceledException)
                    {
                        //ignore cancellation
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }

                    if (response != null && response.OperationSuccess)
                    {
                        // Attachment uploads are keyed by vessel id, so without it the returned
                        // ids are not copied back and nothing is uploaded.
                        if (!string.IsNullOrWhiteSpace(_vesselId))
                        {
                            foreach (var item in Parameter.MarineCorrectiveActionDetails)
                            {
                                // Rows are matched by RowIdentifier because new rows have no MacId
                                // until the server returns one. That returned MacId is then
                                // written onto the local row.
                                if (item != null && response.Result.CorrectiveActionDetails.Any(x => x.RowIdentifier.Equals(item.RowIdentifier)))
                                {
                                    item.MacId = response.Result.CorrectiveActionDetails.FirstOrDefault(x => x.RowIdentifier.Equals(item.RowIdentifier)).MacId;

                                    // Uploads run only once the action has a MacId, which the
                                    // uploaded attachments are filed against.
                                    if (item.ActionAttachment != null && item.ActionAttachment.Any() && !string.IsNullOrWhiteSpace(item.MacId))
                                    {
                                        // Previously saved attachments (with a DatId) that are
                                        // marked deleted are flagged dirty before the upload step.
                                        item.ActionAttachment.Where(x => !string.IsNullOrWhiteSpace(x.DatId) && x.IsDeleted).ForEach(x =>
                                        {
                                            x.AddIsDirty();
                                        });

                                        // Module details are fetched and awaited before the
                                        // upload, and each action's uploads finish before the loop
                                        // moves to the next action.
                                        await item.ActionAttachment.GetModuleDetailForAttachment();
                                        await item.ActionAttachment.UploadAttachments(_vesselId, item.MacId, DocumentCategory.InspectionCorrectiveAction);
                                    }

                                    // Closure attachments follow the same steps but are filed
                                    // under the corrective-action evidence category.
                                    if (item.ActionClosureAttachment != null && item.ActionClosureAttachment.Any() && !string.IsNullOrWhiteSpace(item.MacId))
                                    {
                                        item.ActionClosureAttachment.Where(x => !string.IsNullOrWhiteSpace(x.DatId) && x.IsDeleted).ForEach(x =>
                                        {
                                            x.AddIsDirty();
                                        });

                                        await item.ActionClosureAttachment.GetModuleDetailForAttachment();
                                        await item.ActionClosureAttachment.UploadAttachments(_vesselId, item.MacId, DocumentCategory.InspectionCorrectiveActionEvidence);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        private void SetSharedObjectLinks()
        {
            // Lists are emptied first so repeated calls rebuild them instead of adding duplicate
            // entries.
            ClearSharedObjectLinks();
            if (Parameter != null && Parameter.MarineCorrectiveActionDetails != null)
            {
                // Missing lists are created on demand, so after this block all five exist whenever
                // the actions collection does.
                if (Parameter.LinkedDefects == null)
                Parameter.LinkedDefects = new SpecialisedObservableCollection<LinkedDefectWorkOrderDetailViewModel>(NavigationContext);

                if (Parameter.LinkedRequisition == null)
                    Parameter.LinkedRequisition = new SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel>(NavigationContext);

                if (Parameter.LinkedWorkOrder == null)
                    Parameter.LinkedWorkOrder = new SpecialisedObservableCollection<LinkedWorkOrderDetailViewModel>(NavigationContext);

                if (Parameter.LinkedDrills == null)
                    Parameter.LinkedDrills = new SpecialisedObservableCollection<LinkedDrillCampaignResponseViewModel>(NavigationContext);

                if (Parameter.LinkedTechnicalCircular == null)
                    Parameter.LinkedTechnicalCircular = new SpecialisedObservableCollection<LinkedDocumentManagerResponseViewModel>(NavigationContext);

                // With no live actions, the lists stay empty after clearing, and this return also
                // skips the count callback at the end.
                if (!Parameter.MarineCorrectiveActionDetails.Any(x => x.IsDeleted == false))
                {
                    return;
                }
                // Each live link is tagged with its action's title and RowIdentifier before being
                // added to the combined list. For example, a defect under action "Replace valve"
                // appears there with that title and that action's row id.
                Parameter.MarineCorrectiveActionDetails.Where(x => x.IsDeleted == false).ToList().ForEach(x =>
                {
                    if (x.LinkedDefects != null && x.LinkedDefects.Any(y => y.IsDeleted == false))
                    {
                        x.LinkedDefects.Where(y => y.IsDeleted == false).ToList().ForEach(defects =>
                        {
                            defects.AdditionalDetail = x.ActionTitle;
                            defects.AdditionalDetailRowIdentifier = x.RowIdentifier;
                            Parameter.LinkedDefects.Add(defects);
                        });
                    }
                    if (x.LinkedRequisition != null && x.LinkedRequisition.Any(y => y.IsDeleted == false))
                    {
                        x.LinkedRequisition.Where(y => y.IsDeleted == false).ToList().ForEach(req =>
                        {
                            req.AdditionalDetail = x.ActionTitle;
                            req.AdditionalDetailRowIdentifier = x.RowIdentifier;
                            Parameter.LinkedRequisition.Add(req);
                        });
                    }
                    if (x.LinkedWorkOrder != null && x.LinkedWorkOrder.Any(y => y.IsDeleted == false))
                    {
                        x.LinkedWorkOrder.Where(y => y.IsDeleted == false).ToList().ForEach(workOrder =>
                        {
                            workOrder.AdditionalDetail = x.ActionTitle;
                            workOrder.AdditionalDetailRowIdentifier = x.RowIdentifier;
                            Parameter.LinkedWorkOrder.Add(workOrder);
                        });
                    }
                    if (x.LinkedDrills != null && x.LinkedDrills.Any(y => y.IsDeleted == false))
                    {
                        x.LinkedDrills.Where(y => y.IsDeleted == false).ToList().ForEach(drill =>
                        {
                            drill.AdditionalDetail = x.ActionTitle;
                            drill.AdditionalDetailRowIdentifier = x.RowIdentifier;
                            Parameter.LinkedDrills.Add(drill);
                        });
                    }
                    if (x.LinkedTechnicalCircular != null && x.LinkedTechnicalCircular.Any(y => y.IsDeleted == false))
                    {
                        x.LinkedTechnicalCircular.Where(y => y.IsDeleted == false).ToList().ForEach(doc =>
                        {
                            doc.AdditionalDetail = x.ActionTitle;
                            doc.AdditionalDetailRowIdentifier = x.RowIdentifier;
                            Parameter.LinkedTechnicalCircular.Add(doc);
                        });
                    }
                });
            }
            // This step also runs when Parameter or its actions collection is null, after the
            // lists have only been cleared.
            if (_updateLinksTabCount != null)
            {
                _updateLinksTabCount();
            }
        }

        /// <summary>
        /// Empties the lists in place, keeping the same collection instances on the parameter; null
        /// lists are skipped.
        /// </summary>
        private void ClearSharedObjectLinks()
        {
            if (Parameter != null)
            {
                if (Parameter.LinkedDefects != null)
                {
                    Parameter.LinkedDefects.Clear();
                }
                if (Parameter.LinkedRequisition != null)
                {
                    Parameter.LinkedRequisition.Clear();
                }
                if (Parameter.LinkedWorkOrder != null)
                {
                    Parameter.LinkedWorkOrder.Clear();
                }
                if (Parameter.LinkedDrills != null)
                {
                    Parameter.LinkedDrills.Clear();
                }
                if (Parameter.LinkedTechnicalCircular != null)
                {
                    Parameter.LinkedTechnicalCircular.Clear();
                }
            }
        }

        public override void Cleanup()
        {
            // The collection is cleaned up and then detached from the parameter, so later code on
            // the parameter sees null rather than a cleaned-up collection.
            if (Parameter != null && Parameter.MarineCorrectiveActionDetails != null)
            {
                Parameter.MarineCorrectiveActionDetails.Cleanup();
                Parameter.MarineCorrectiveActionDetails = null;
            }

            base.Cleanup();
        }
    }
}
