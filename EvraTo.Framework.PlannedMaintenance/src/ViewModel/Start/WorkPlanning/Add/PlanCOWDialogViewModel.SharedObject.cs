/*
 * Loads the work-planning record for the current vessel and plan into SharedObject. If nothing is
 * loaded, it builds a blank record bound to the vessel instead. It then seeds work-order fields
 * and wires the record's events to this dialog. The three section loaders each add one to
 * _stepCounter, build their section view model only when none exists yet, and pass SharedObject to
 * that section's Refresh. That makes RefreshSharedObjectAsync a prerequisite for them.
 */
using Unity;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.ShipSure.DAL.FactoryClasses;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using SD.LLBLGen.Pro.ORMSupportClasses;
using EvraTo.Framework.Common.Services.Default;
using SqlParameter = System.Data.SqlClient.SqlParameter;
using SqlDbType = System.Data.SqlDbType;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Resource;
using System.ComponentModel;
using EvraTo.DataServices.Shared;
using GalaSoft.MvvmLight.CommandWpf;
using Telerik.Windows.Controls.RichTextBoxUI.Dialogs;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using Newtonsoft.Json;
using EvraTo.DataServices.Shared.Models;
using System.Dynamic;


namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.Add
{
    public partial class PlanCOWDialogViewModel : BaseNavigationViewModel
    {
        private async Task RefreshSharedObjectAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            // A new token is created for each load and passed to the API call. If the call is
            // cancelled, the exception is swallowed below and workPlanningDetail stays null.
            var currentToken = CreateCurrentCancelationToken();
            WorkPlanningDetailResponse workPlanningDetail = null;
            try
            {
                // Without both ids no request is made, and the code falls through to the
                // blank-record branch.
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_workPlanningId))
                {
                    workPlanningDetail = await VMService.DataService.SSWorkPlanningAPI.GetWorkPlanningDetail(
                        _vesselId, _workPlanningId, currentToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Runs on success, on cancellation and on any other exception, so the busy count
                // stays balanced. Other exceptions still propagate after this.
                RemoveIsBusy();
            }

            // Null here covers three cases: missing ids, a cancelled call, or an API call that
            // returned nothing.
            if (workPlanningDetail != null)
            {
                // Only OnHold or Pending plans with no estimate borrow the plan date. For example,
                // a Pending plan with a PlanDate and a null EstimatedCompletionDate ends up with
                // both dates equal.
                if (!workPlanningDetail.EstimatedCompletionDate.HasValue && workPlanningDetail.PlanDate.HasValue &&
                    (_workPlanningStatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.OnHold) ||
                    _workPlanningStatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.Pending)))
                    workPlanningDetail.EstimatedCompletionDate = workPlanningDetail.PlanDate;
                SharedObject = new WorkPlanningDetailResponseViewModel(
                    workPlanningDetail, base.NavigationContext, false);
            }
            else
            {
                // A new record has no loaded source, so it defaults to the WorkOrder source type.
                SharedObject = new WorkPlanningDetailResponseViewModel(
                    base.NavigationContext, false)
                {
                    VesselId = _vesselId,
                    SourceTypeId = EnumsHelper.GetKeyValue(WorkPlanningSource.WorkOrder)
                };
            }

            if (SharedObject != null)
            {
                if (_sourceTypeId == EnumsHelper.GetKeyValue(WorkPlanningSource.WorkOrder) && _workOrderDetail != null)
                {
                    // Task name and source are filled only when PpwId is blank, so a record that
                    // already has a PpwId keeps its own values. ComponentId below is overwritten
                    // in every work-order case.
                    if (string.IsNullOrWhiteSpace(SharedObject.PpwId))
                    {
                        SharedObject.TaskName = _workOrderDetail.JobName;
                        SharedObject.SourceId = _sourceId;
                        SharedObject.SourceTypeId = EnumsHelper.GetKeyValue(WorkPlanningSource.WorkOrder);
                    }

                    SharedObject.ComponentId = _componentId;
                }
                SharedObject.RaiseExternalChanges = RaiseCommandChanges;
                SharedObject.PropertyChanged += OnSharedObjectPropertyChanged;
                SharedObject.SaveExecuted += SharedObject_SaveExecuted;
                // Two handlers are chained on the same event, so each validity check updates both
                // the job details and the toolbox talk indicators.
                SharedObject.CheckBookmarkSectionIsValid += SetJobDetailsValidationIndication;
                SharedObject.CheckBookmarkSectionIsValid += SetToolboxTalkValidationIndication;
                // A null RiskFactor becomes 0.
                _cowMaxRiskCount = SharedObject.RiskFactor.GetValueOrDefault();
                _mlaIdRiskfactor = SharedObject.MlaIdRiskFactor;
                // Called after all the seeding and event wiring above.
                SharedObject.SetStartMarkDirty();
            }
        }

        private async Task ViewAwaitingClosureSectionAsync()
        {
            // The counter advances on every call, even when the section already exists. Repeated
            // calls therefore shift the step numbers given to sections built later.
            _stepCounter += 1;
            if (_awaitingClosureView == null)
            {
                AwaitingClosureView = new WorkPlanningAwaitingClosureViewModel(NavigationContext,
                    _isInViewMode, _stepCounter, _userDetail)
                {
                    RaiseExternalChanges = RaiseCommandChanges,
                    CheckBookmarkSectionIsValid = SetClosureValidationIndication
                };
                
                // Closure user details are attached only when the authority detail has been
                // loaded.
                if (_userAuthorityDetail != null)
                    AwaitingClosureView.ClosureUserDetails = new WorkPlanningCurrentUserDetailViewModel(_userAuthorityDetail, NavigationContext);

                // Needs SharedObject to have been set by RefreshSharedObjectAsync.
                await AwaitingClosureView.Refresh(SharedObject);
            }
        }

        private async Task ViewIssueAuthorityAsync()
        {
            _stepCounter += 1;
            if (_issueAuthorityApprovalView == null)
            {
                IssueAuthorityApprovalView = new WorkPlanningIssueAuthorityApprovalViewModel(NavigationContext,
                    _isInViewMode, _stepCounter) { RaiseExternalChanges = RaiseCommandChanges };
                
                if (_userAuthorityDetail != null)
                    IssueAuthorityApprovalView.IssueAuthorityUserDetail = new WorkPlanningCurrentUserDetailViewModel(_userAuthorityDetail, NavigationContext);

                await IssueAuthorityApprovalView.Refresh(SharedObject);
                // Read only after Refresh has completed, so it reflects the loaded record.
                HasSimOps = IssueAuthorityApprovalView != null && IssueAuthorityApprovalView.HasSimops;

            }
        }

        private async Task ViewRelatedJobsAsync()
        {
            _stepCounter += 1;
            if (_relatedJobsView == null)
            {
                // Unlike the other sections, this one also receives _scheduleTaskId.
                RelatedJobsView = new WorkPlanningRelatedJobsViewModel(NavigationContext, _isInViewMode, _stepCounter, _scheduleTaskId)
                { RaiseExternalChanges = RaiseCommandChanges };
                await RelatedJobsView.Refresh(SharedObject);
            }
        }
    }
}
