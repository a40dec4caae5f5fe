/*
 * Turns the side-filter checkbox groups into job type, status and risk filter lists, loads the
 * action rights for each newly selected job, and uses those rights to enable and run the submit,
 * delete, cancel, reject, reopen and close actions on the selected job safety analysis.
 * OnSelectedItemChanged fills _availableActionRights from the JSA service and then calls
 * RaiseCommandChange, so the rights-based Can* checks read rights fetched for the current
 * selection. Submit and delete call the data service directly, wrapped in busy tracking and a
 * cancellation token. Cancel, reject and reopen instead navigate to one view, passing a different
 * target status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using System.Threading.Tasks;
using EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.DataServices.Shared;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis
{
    public partial class JobSafetyAnalysisStartItemsViewModel : SideListViewModel<JsaJobDetailResponseViewModel>
    {
        /// <summary>
        /// Reads three groups, found by the labels Constant.SystemArea, "Status" and "Risk Factor",
        /// into _jobTypeList, _jobStatusList and _selectedRiskFilter. A partial selection stores
        /// the Entity.Identifier of each checked item; a full selection clears the list. For
        /// example, with 5 status items and 2 checked, the list holds 2 identifiers; with all 5
        /// checked it is cleared. A group that is missing or has no items leaves its field as it
        /// was.
        /// </summary>
        private void SetUpJobTypeAndStatusFilter()
        {
            if (SideFilter.Filter != null && SideFilter.Filter.Items != null)
            {
                // Only the first group whose Label matches is used; a null Label on any non-null
                // group would throw from Equals.
                var vesel = SideFilter.Filter.Items.Where(x => x != null).Any(x => x.Label.Equals(Constant.SystemArea))
                             ? SideFilter.Filter.Items.Where(x => x != null && x.Label.Equals(Constant.SystemArea)).FirstOrDefault() : null;
                if (vesel != null && vesel.Items != null && vesel.Items.Any())
                {
                    // Comparing checked against total is what tells a partial selection from a
                    // full one; zero checked also counts as partial and yields an empty list.
                    int selectedValueCount = vesel.Items.Where(x => x.IsChecked).Count();
                    int valueCount = vesel.Items.Count();
                    if (!(selectedValueCount == valueCount ))
                    {                       
                        // Each checked item must be a MenuItemCheckbox of Lookup, otherwise the
                        // as-cast gives null and reading Entity throws.
                        _jobTypeList = vesel.Items.Where(x => x.IsChecked).Select(y => (y as MenuItemCheckbox<EvraTo.DataServices.Shared.Contracts.Common.Lookup>).Entity.Identifier).ToList();
                    }
                    else
                    {
                        // The field can still be null here, since it is only assigned on a partial
                        // selection, so it is cleared in place only when it exists.
                        if (_jobTypeList != null)
                        {
                            _jobTypeList.Clear();
                        }
                    }
                }


                var status = SideFilter.Filter.Items.Where(x => x != null).Any(x => x.Label.Equals("Status"))
                             ? SideFilter.Filter.Items.Where(x => x != null && x.Label.Equals("Status")).FirstOrDefault() : null;
                if (status != null && status.Items != null && status.Items.Any())
                {
                    int selectedValueCount = status.Items.Where(x => x.IsChecked).Count();
                    int valueCount = status.Items.Count();
                    if (!(selectedValueCount == valueCount))
                    {
                        _jobStatusList = status.Items.Where(x => x.IsChecked).Select(y => (y as MenuItemCheckbox<EvraTo.DataServices.Shared.Contracts.Common.Lookup>).Entity.Identifier).ToList();
                    }
                    else
                    {
                        if (_jobStatusList != null)
                        {
                            _jobStatusList.Clear();
                        }
                    }
                }

                var riskFilter = SideFilter.Filter.Items.Where(x => x != null).Any(x => x.Label.Equals("Risk Factor"))
                             ? SideFilter.Filter.Items.Where(x => x != null && x.Label.Equals("Risk Factor")).FirstOrDefault() : null;
                if (riskFilter != null && riskFilter.Items != null && riskFilter.Items.Any())
                {
                    int selectedValueCount = riskFilter.Items.Where(x => x.IsChecked).Count();
                    int valueCount = riskFilter.Items.Count();
                    if (!(selectedValueCount == valueCount))
                    {
                        _selectedRiskFilter = riskFilter.Items.Where(x => x.IsChecked).Select(y => (y as MenuItemCheckbox<EvraTo.DataServices.Shared.Contracts.Common.Lookup>).Entity.Identifier).ToList();
                    }
                    else
                    {
                        if (_selectedRiskFilter != null)
                        {
                            _selectedRiskFilter.Clear();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs as async void, so errors other than cancellation escape to the caller's
        /// synchronization context instead of a returned task.
        /// </summary>
        protected override async void OnSelectedItemChanged()
        {
            if (SelectedItem != null)
            {
                // Rights are reset before the fetch so the Can* checks see no rights while the
                // request is in flight, and stay empty if it is cancelled.
                _availableActionRights = new List<string>();
                // A new token is taken for each selection change; a cancellation of this fetch is
                // swallowed by the empty catch below.
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();
                AddIsBusy();
                try
                {
                    _availableActionRights = await VMService.DataService.VesselJSAService.GetJSAControlRights(SelectedItem.JobId, token);
                }
                catch (OperationCanceledException ex1) { }
                finally
                {
                    RemoveIsBusy();
                }

                // The selection can be cleared while the rights request is awaited, so it is
                // checked again before building the URL.
                if (SelectedItem == null)
                {
                    RaiseCommandChange();
                    return;
                }

                // Parameters for the detail view: the selected job and vessel, all statuses, the
                // start parameter's search text (null when _startParameter is null) and an
                // undefined risk assessment.
                Dictionary<string, object> param = new Dictionary<string, object>();
                param.Add("JobId", SelectedItem.JobId);
                param.Add("VesselId", SelectedItem.VesselId);
                param.Add("IsSelectAllStatus", true);
                param.Add("SearchText", _startParameter?.JsaSearchText);
                param.Add("SelectedRiskAssessment", RiskAssessment.Undefined);

                // The anonymous object's property names, VesselId and JobId, are what
                // GenerateSourceTags receives as page tags.
                var pageTags = new { SelectedItem.VesselId, SelectedItem.JobId };
                SetURL(new PageSourceParameters
                {
                    PageTags = ContextDataHelper.GenerateSourceTags(pageTags),
                    NavigationDetails = new PageSourceNavigationDetails
                    {
                        ModuleName = "JobSafetyAnalysis",
                        ViewName = "JobSafetyAnalysisListDetailView",
                        Param = param
                    }
                });
            }
            // Also reached when the selection is null, so commands re-evaluate against an empty
            // selection.
            RaiseCommandChange();
            base.OnSelectedItemChanged();
        }

        /// <summary>
        /// Submission is allowed only when the fetched rights contain the key value of
        /// JSAStatus.Draft.
        /// </summary>
        private bool CanSubmitJob()
        {
            bool _actionPermission = false;
            if (SelectedItem != null && _availableActionRights != null)
            {
                if (_availableActionRights.Any(x => x == JSAStatus.Draft.GetKeyValue()))
                {
                    _actionPermission = true;
                }
            }
            return _actionPermission;
        }

        private void SubmitJob()
        {
            // The risk level is the first character of RiskFactorDescription parsed as an integer;
            // a description starting with "3" gives 3, which takes the warning path. An empty or
            // non-digit description throws here.
            if(Convert.ToInt32(SelectedItem.RiskFactorDescription.Substring(0, 1)) >= 3)
            {
                // On this path, answering Yes leads to SubmitConfirmationAction, so a high-risk
                // job needs two confirmations before submission.
                DialogParameters d = new DialogParameters
                {
                    OkButtonContent = "Yes",
                    CancelButtonContent = "No",
                    Content = "There are one or more hazards with risk factor 3 and above.\n" +
                    "Reducing the risk factor is recommended.\n" +
                    "Click \"Yes\" if you still want to submit JSA for approval or Click \"No\" if you want to add further control measures.",
                    Closed = SubmitConfirmationAction
                };
                VMService.DialogService.Confirm(d);
            }
            else
            {
                VMService.DialogService.Confirm("Please note , you cannot edit job once submitted for approval. \nSelect Yes to submit for approval.", obj =>
                {
                    if (obj.HasValue && obj.Value)
                    {
                        SubmitForApproval();
                    }
                });
            }
            
        }
        /// <summary>
        /// Only an explicit true proceeds; false or a null result does nothing.
        /// </summary>
        private void SubmitConfirmationAction(bool? value)
        {
            if (value.HasValue && value.Value == true)
            {
                VMService.DialogService.Confirm("Please note , you cannot edit job once submitted for approval. \nSelect Yes to submit for approval.", obj =>
                {
                    if (obj.HasValue && obj.Value)
                    {
                        SubmitForApproval();
                    }
                });
            }
        }
        /// <summary>
        /// Submits the selected job and, on a true result, starts a refresh of its details without
        /// awaiting it and shows the success alert at once.
        /// </summary>
        private async Task SubmitForApproval()
        {
            AddIsBusy();
            UpdateResponse<bool> response = null;
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            try
            {
                response = await VMService.DataService.VesselJSAService.JSASubmitForApproval(SelectedItem.JobId, token);
            }
            catch (OperationCanceledException ex1) { }
            finally
            {
                RemoveIsBusy();
            }
            // response stays null when the call is cancelled, so no refresh or alert follows.
            if (response != null && response.Result)
            {
                _ = RefreshUpdatedJobDetailsAsync(SelectedItem.JobId, token);
                VMService.DialogService.AlertOnUI(MessageType.Success, "Job successfully sent for approval");
            }
        }

        /// <summary>
        /// Cancelling requires the status description to be Open, InterREOPEN or Approved and the
        /// rights to contain the CANCELLED key value.
        /// </summary>
        private bool CanCancelJobSafetyAnalysis()
        {
            bool _actionPermission = false;
            if (SelectedItem != null && (SelectedItem.Status == JSAStatus.Open.GetDescription() || SelectedItem.Status == JSAStatus.InterREOPEN.GetDescription() || SelectedItem.Status == JSAStatus.Approved.GetDescription()) && _availableActionRights != null)
            {
                if (_availableActionRights.Any(x => x == JSAStatus.CANCELLED.GetKeyValue()))
                {
                    _actionPermission = true;
                }
            }
            return _actionPermission;
        }

        /// <summary>
        /// Unlike the other checks, deletion ignores the fetched rights and relies on the Open
        /// status plus the module security key's Permission.
        /// </summary>
        private bool CanDeleteJSA()
        {
            return SelectedItem != null && SelectedItem.Status == EvraTo.DataServices.Shared.Enumerations.Vessel.JSAStatus.Open.GetDescription() && VMService.ModuleService.GetSecurityKey("JobSafetyAnalysis", "A047DD86-B246-4E45-8CA1-6FDC12D18163").Permission;
        }

        private void DeleteJSAConfirm()
        {
            VMService.DialogService.Confirm("Do you really want to delete the selected Job?", obj =>
            {
                if (obj.HasValue && obj.Value)
                {
                    DeleteJSA();
                }
            });
        }

        /// <summary>
        /// Success here is judged by RecordsAffected being above zero, not by Result; a successful
        /// delete reloads the list through Refresh.
        /// </summary>
        private async Task DeleteJSA()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            // This method uses CreateCurrentCancelationToken, where submission and selection use
            // GetCurrentCancellationToken.
            var token = CreateCurrentCancelationToken();
            UpdateResponse<bool> result = null;
            try
            {
                result = await VMService.DataService.VesselJSAService.DeleteJSA(SelectedItem.JobId, token);
            }
            catch (OperationCanceledException ex1) { }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.RecordsAffected > 0)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Job deleted successfully");
                Refresh();
            }
        }

        private void CancelJobSafetyAnalysis()
        {
            // The selected item is passed as sharedObject so the target view works on the same
            // instance, with CANCELLED as the requested status.
            VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateCancelJobSafetyAnalysis(this.NavigationContext, new JSANavigationParameter()
            {
                JobId = SelectedItem.JobId,
                status = JSAStatus.CANCELLED,
                sharedObject = SelectedItem
            });
        }

        /// <summary>
        /// Rejecting requires a Draft or ApprovalRequired status and the Approved key value in the
        /// rights.
        /// </summary>
        private bool CanRejectJobSafetyAnalysis()
        {
            bool _actionPermission = false;
            if (SelectedItem != null && (SelectedItem.Status == JSAStatus.Draft.GetDescription() || SelectedItem.Status == JSAStatus.ApprovalRequired.GetDescription()) && _availableActionRights != null)
            {
                if (_availableActionRights.Any(x => x == JSAStatus.Approved.GetKeyValue()))
                {
                    _actionPermission = true;
                }
            }
            return _actionPermission;
        }

        private void RejectJobSafetyAnalysis()
        {
            // Reuses the cancel navigation; only the status InterInReview sets this request apart.
            VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateCancelJobSafetyAnalysis(this.NavigationContext, new JSANavigationParameter()
            {
                JobId = SelectedItem.JobId,
                status = JSAStatus.InterInReview,
                sharedObject = SelectedItem
            });
        }

        /// <summary>
        /// Same condition as CanRejectJobSafetyAnalysis, so reject and reopen are always enabled
        /// together.
        /// </summary>
        private bool CanReopenJobSafetyAnalysis()
        {
            bool _actionPermission = false;
            if (SelectedItem != null && (SelectedItem.Status == JSAStatus.Draft.GetDescription() || SelectedItem.Status == JSAStatus.ApprovalRequired.GetDescription()) && _availableActionRights != null)
            {
                if (_availableActionRights.Any(x => x == JSAStatus.Approved.GetKeyValue()))
                {
                    _actionPermission = true;
                }
            }
            return _actionPermission;
        }

        private void ReopenJobSafetyAnalysis()
        {
            // Same navigation as cancel and reject, with InterREOPEN as the requested status.
            VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateCancelJobSafetyAnalysis(this.NavigationContext, new JSANavigationParameter()
            {
                JobId = SelectedItem.JobId,
                status = JSAStatus.InterREOPEN,
                sharedObject = SelectedItem
            });
        }

        /// <summary>
        /// Closing requires an Approved status and the InterComplete key value in the fetched
        /// rights.
        /// </summary>
        private bool CanCloseJobSafetyAnalysis()
        {
             return SelectedItem != null && SelectedItem.Status == JSAStatus.Approved.GetDescription() && _availableActionRights != null && _availableActionRights.Any(x => x == JSAStatus.InterComplete.GetKeyValue());
        }
    }
}
