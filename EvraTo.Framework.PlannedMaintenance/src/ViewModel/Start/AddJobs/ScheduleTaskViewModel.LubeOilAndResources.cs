/*
 * Copies the fluid-analysis, resource, staff and spare-part editing state of a schedule task view
 * model into its ScheduleTask entity, and opens the task's stored infographic image.
 * SetSaveForFluidAnalysisLubeOil rebuilds threshold conditions from _fluidAnalysisThresholdValues
 * and merges FuelOilParameterList rows into the entity's parameter values, soft-deleting with
 * IsDeleted instead of removing. ViewDocument downloads the image through the document service
 * under a fresh cancellation token and progress indicator, then opens the file. The selection
 * handlers recompute the select-all flags from each item's IsSelected and refresh command
 * can-execute state. UpdateStaffDetails replaces or deletes staff, then raises the dirty, property
 * and value notifications.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using SD.LLBLGen.Pro.ORMSupportClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Vessel;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
using EvraTo.Contracts.Custom.Document;
using System.IO;
using System.Threading.Tasks;
using System.Diagnostics;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.RichTextBoxUI.Commands;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using ScheduleJobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.ScheduleJobIntervalType;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddJobs
{
    public partial class ScheduleTaskViewModel : BaseEntityWrapper<ScheduleTask>
    {
        #region Method

        private void SetSaveForFluidAnalysisLubeOil()
        {
            // Threshold conditions are rebuilt only when PstId is blank; when PstId has a value
            // the existing CBMTaskConditions are kept untouched.
            if (string.IsNullOrWhiteSpace(PstId))
            {
                // The list is created if absent, otherwise cleared, so the thresholds added below
                // replace the old ones instead of being appended after them.
                if (Entity != null && Entity.CBMTaskConditions == null)
                {
                    Entity.CBMTaskConditions = new List<CBMTaskCondition>();
                }
                else
                {
                    Entity.CBMTaskConditions.Clear();
                }
                if (_fluidAnalysisThresholdValues != null && _fluidAnalysisThresholdValues.Any())
                {
                    // Each threshold wrapper contributes its underlying entity, so edits made
                    // through the wrappers are the objects that get saved.
                    foreach (var item in _fluidAnalysisThresholdValues)
                    {
                        Entity.CBMTaskConditions.Add(item.Entity);
                    }
                }
            }

            // ExtraInfo is created on demand so the grade, source, company and CBM task
            // assignments below have a target.
            if (Entity.ExtraInfo == null)
            {
                Entity.ExtraInfo = new ScheduleTaskExtraInfo();
            }
			// SelectedOilGrade must be set here; its entity's Description and Identifier are
			// stored as the grade name and id.
			Entity.ExtraInfo.GrdName = SelectedOilGrade.Entity.Description;
            Entity.ExtraInfo.GrdId = SelectedOilGrade.Entity.Identifier;
            Entity.ExtraInfo.MlaSourceId = SelectedFuelOilSourceId;
            Entity.ExtraInfo.CmpId = SelectedAnalyseCompanyId;
            Entity.ExtraInfo.CbtId = _cbmTaskId;

            // Parameter values are reconciled with the editing list only when IsLoaded is true.
            if (IsLoaded)
            {

                var fuelOilCurrentList = FuelOilParameterList.ToList();

                if (fuelOilCurrentList != null && fuelOilCurrentList.Any())
                {
                    // ids holds the CtvId of every current parameter row, used to find stored
                    // values that no longer have a row.
                    var ids = fuelOilCurrentList.Select(y => y.CtvId).ToList();
                    if (Entity != null && Entity.CBMTaskParameterValue != null && Entity.CBMTaskParameterValue.Any())
                    {
                        var cbmTaskParameterValues = Entity.CBMTaskParameterValue.Where(x => ((!ids.Contains(x.CtvId) || !fuelOilCurrentList.Select(a => a.CjpId).ToList().Contains(x.CjpId)))).ToList();
                        if (cbmTaskParameterValues != null)
                        {
                            // Stored values whose CtvId matches no current row are flagged
                            // IsDeleted rather than removed. Example: the entity holds A and B,
                            // the list holds A and a new row without CtvId, so B is flagged and A
                            // stays.
                            Entity.CBMTaskParameterValue.Where(x => ((!ids.Contains(x.CtvId)))).ToList().ForEach(z => z.IsDeleted = true);
                        }
                    }
                }

                // When some stored values are still live, rows are merged into them; otherwise the
                // else branch appends every current row.
                if (Entity != null && Entity.CBMTaskParameterValue != null && Entity.CBMTaskParameterValue.Any(x => x.IsDeleted == false))
                {
                    var parameterList = FuelOilParameterList.Where(x => x.IsDeleted == false).ToList();

                    if (parameterList != null && parameterList.Any())
                    {
                        foreach (var item in parameterList)
                        {
                            if (!string.IsNullOrWhiteSpace(item.CtvId))
                            {
                                // A row matches a live stored value by CtvId or by CjpId; the
                                // match then takes the row's name, unit, range and deletion flag.
                                var cbmTaskParameterValue = Entity.CBMTaskParameterValue.FirstOrDefault(x => ((x.CtvId == item.CtvId || x.CjpId == item.CjpId) && x.IsDeleted == false));
                                if (cbmTaskParameterValue != null)
                                {
                                    cbmTaskParameterValue.ParameterName = item.ParameterName;
                                    cbmTaskParameterValue.ParameterUnit = item.ParameterUnit;
                                    cbmTaskParameterValue.MaximumRange = item.MaximumRange;
                                    cbmTaskParameterValue.MinimumRange = item.MinimumRange;
                                    cbmTaskParameterValue.IsDeleted = item.IsDeleted;
                                }
                            }
                            else
                            {
                                // A row without a CtvId is treated as new and its entity is
                                // appended.
                                Entity.CBMTaskParameterValue.Add(item.Entity);
                            }
                        }
                    }
                    else
                    {
                        // When no current row is live, every stored value is flagged deleted.
                        Entity.CBMTaskParameterValue.ToList().ForEach(x => x.IsDeleted = true);
                    }
                }
                else
                {
                    // This branch adds all rows, including those already flagged deleted.
                    var parameterList = FuelOilParameterList.ToList();
                    if (parameterList != null && parameterList.Any())
                    {
                        foreach (var item in parameterList)
                        {
                            Entity.CBMTaskParameterValue.Add(item.Entity);
                        }
                    }
                }
            }
        }
        #region ViewDocument

        private bool CanDownloadImage()
        {
            // Viewing needs an image to be present and a non-blank PstId.
            return ComponentImageSource != null && !string.IsNullOrWhiteSpace(PstId);
        }

        private void DownloadImage()
        {
            // ViewDocument is started without being awaited, so DownloadImage returns immediately.
            var task = ViewDocument();
        }

        private async Task ViewDocument()
        {
            if (CanDownloadImage())
            {
                string documentPath = null;
                // The download runs only when PreviousImageEttId has a value; otherwise
                // documentPath stays null and nothing is opened.
                if (!string.IsNullOrWhiteSpace(PreviousImageEttId))
                {
                    AddIsBusy();

                    var request = new CloudDocumentDownloadRequest();
                    request.Identifier = PreviousImageEttId;
                    request.DocumentCategory = DocumentCategory.PMS_JOB_INFOGRAPHIC;
                    request.DocumentFileType = DocumentFileType.PNG;

                    // The previous cancellation token is released before a new one is created for
                    // this request.
                    ReleaseCurrentCancelationToken();
                    var cancelToken = CreateCurrentCancelationToken();

                    // Any earlier indicator is unhooked and dropped before a fresh one is created.
                    CleanupProgess();
                    CreateProgress();

                    try
                    {
                        // The request asks for the PNG in the PMS_JOB_INFOGRAPHIC category and
                        // returns a local file path.
                        documentPath = await VMService.DataService.DocumentService.GetCloudEntityDocument(request, new ProgressIndicator(), cancelToken);
                    }
                    catch (OperationCanceledException)
                    {
                        //user cancelled
                    }
                    finally
                    {
                        // RemoveIsBusy balances the earlier AddIsBusy whether the call succeeds,
                        // is cancelled or throws; a cancellation leaves documentPath null, so the
                        // open step is skipped.
                        RemoveIsBusy();
                    }
                }

                if (!String.IsNullOrWhiteSpace(documentPath))
                {
                    if (File.Exists(documentPath))
                    {
                        // Process.Start with a file path opens the file in the application the
                        // shell associates with its type.
                        Process.Start(documentPath);
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Message, "Cannot view document. File does not exist.");
                    }
                }
            }
        }

        private void CleanupProgess()
        {
            if (Progress != null)
            {
                // The handler is removed before the reference is dropped, so the old indicator no
                // longer calls back into this view model.
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }

        private void CreateProgress()
        {
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            // Once progress completes, the indicator is torn down, and CreateProgress builds a new
            // one on the next download.
            CleanupProgess();
        }
        #endregion
        #region SetAssetInterval

        /// <summary>
        /// A null interval type leaves the three flags unchanged. For counter-based types each flag
        /// is the entity's counter flag AND the caller's flag; for example, IsRunningHoursCounter
        /// true with isRunningHours false hides running hours.
        /// </summary>
        public void SetJobIntervalType(MaintenanceAttributeLookup selectedJobIntervalType, bool isRunningHours, bool isRevolutions, bool isEvents)
        {
            if (selectedJobIntervalType != null)
            {
                if (selectedJobIntervalType != null && (selectedJobIntervalType.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CounterBased)
                    || selectedJobIntervalType.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarOrSingleCounter)
                    || selectedJobIntervalType.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarOrMultipleCounters)) || selectedJobIntervalType.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.MultipleCounters))
                {
                    IsRunningHoursVisible = Convert.ToBoolean(Entity.IsRunningHoursCounter) & isRunningHours;
                    IsRevolutionVisible = Convert.ToBoolean(Entity.IsRevolutionCounter) & isRevolutions;
                    IsEventsVisible = Convert.ToBoolean(Entity.IsEventCounter) & isEvents;

                }

                else
                {
                    // Every other interval type hides all three counters.
                    IsRunningHoursVisible = false;
                    IsRevolutionVisible = false;
                    IsEventsVisible = false;
                }
            }
        }

        #endregion

        #region  AddResourceMapping   

        private void OnAddStaffDepartmentIdChanged()
        {
            // RaisePropertiesChanged calls AddIsDirty as well, so the task is marked dirty before
            // the ranks reload.
            AddIsDirty();
            RaisePropertiesChanged();
            if (AvailableResourceRequiredList != null && AddStaffDepartmentId != null)
            {
                // GetRanks fills the list for the chosen department; the handler below hooks
                // SelectionChangeAction onto each item present when the collection changes.
                AvailableResourceRequiredList.GetRanks(AddStaffDepartmentId);

                AvailableResourceRequiredList.CollectionChanged += (sender, eventArgs) =>
                {
                    if (AvailableResourceRequiredList != null && AvailableResourceRequiredList.Any())
                    {
                        AvailableResourceRequiredList.ToList().
                           ForEach(x => x.RaiseSelectionChange += SelectionChangeAction);
                    }
                };
            }
            else
            {
                if (AvailableResourceRequiredList != null)
                {
                    // With no department selected, the items are cleaned up and then removed.
                    AvailableResourceRequiredList.CleanupItems();
                    AvailableResourceRequiredList.Clear();
                }
            }
        }

        public void SelectionChangeAction()
        {
            // Select-all is true only for a non-empty list with no unselected item, so an empty
            // list gives false; the backing field is written and the change is notified
            // explicitly.
            _isSelectAll = AvailableResourceRequiredList.Any() && !AvailableResourceRequiredList.Where(x => !x.IsSelected).Any();// check if  all the items are checked
            RaisePropertyChanged(() => IsSelectAll);
            // The backing field is checked so nothing is raised before the command exists.
            if (_addResourceMappingCommand != null)
            {
                AddResourceMappingCommand.RaiseCanExecuteChanged();
            }
        }


        private void SelectAllAction()
        {
            // The current IsSelectAll value is pushed onto every item.
            if (IsSelectAll)
            {
                AvailableResourceRequiredList.ToList().ForEach(x => x.IsSelected = true);
                IsSelectAll = true;
            }
            else
            {
                AvailableResourceRequiredList.ToList().ForEach(x => x.IsSelected = false);
            }
            RaisePropertyChanged(() => IsSelectAll);
            if (_addResourceMappingCommand != null)
            {
                AddResourceMappingCommand.RaiseCanExecuteChanged();
            }
        }

        private void AddResourceMapping()
        {
            List<TaskMappedRanksViewModel> currentStaff = null;
            // Only staff not flagged deleted are passed on; with none, an empty list is sent.
            if (StaffList != null && StaffList.Any(staff => staff.IsDeleted == false))
            {
                currentStaff = new List<TaskMappedRanksViewModel>(StaffList.Where(staff => staff.IsDeleted == false));
            }
            else
            {
                currentStaff = new List<TaskMappedRanksViewModel>();
            }

            // The entities, not their wrappers, are passed, together with ResponsibleDepartmentId
            // and this task's ID.
            var navigationParameter = new Dictionary<string, object>()
            {
                {"StaffList", currentStaff.Select(x=>x.Entity).ToList()},
                { "DeparementId", ResponsibleDepartmentId},
                {"ParentId" ,ID}
            };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToAddEditStaff(NavigationContext, navigationParameter);
        }
        private void SetAvailableResourceSeletedItem()
        {
            if (AddResourceMappingCommand != null)
            {
                AddResourceMappingCommand.RaiseCanExecuteChanged();
            }
        }

        #endregion

        /// <summary>
        /// use to get data from entity to required spare wrapper
        /// </summary>
        private void GetRequiredSpareData()
        {
            if (Entity != null && Entity.TaskSparePart != null && Entity.TaskSparePart.Any())
            {
                // Only non-deleted spare parts become wrappers, iterated over a copy; PartNo maps
                // to DrawingPosition and VivId to VesselInventoryId.
                foreach (var item in Entity.TaskSparePart.ToList().Where(x => x.IsDeleted == false))
                {
                    var searchPartViewModel = new SearchPartResponseViewModel(new SearchPartResponse
                    {
                        PartId = item.PartId,
                        PartName = item.PartName,
                        MakerReferenceNumber = item.MakerReferenceNo,
                        DrawingPosition = item.PartNo,
                        QuantityRequired = item.QuantityNeeded,
                        VesselInventoryId = item.VivId,
                        MeasurUnit = item.MeasurUnit,
                        NumberFitted = item.NumberFitted
                    }, NavigationContext);

                    // Selection changes go to OnSpareSelectedChanged and quantity changes to
                    // RaiseValuesChanged.
                    searchPartViewModel.SelectionChanged = OnSpareSelectedChanged;
                    searchPartViewModel.QuantityValueChanged += RaiseValuesChanged;
                    RequiredSpareList.Add(searchPartViewModel);
                }
            }
        }


        /// <summary>
        /// RaisePropertiesChanged
        /// </summary>
        private void RaisePropertiesChanged()
        {
            AddIsDirty();
           
            // Subscribers to OnPropertiesChanged, if any, are notified after the task is marked
            // dirty.
            if (OnPropertiesChanged != null)
            {
                OnPropertiesChanged();
            }
        }
        #region RequiredSpareSelection

        private void SelectAllRequiredSpares()
        {
            if (RequiredSpareList != null && RequiredSpareList.Any())
            {
                // IsAllSelected is copied onto every spare; RaiseCommandChanges runs even when the
                // list is empty.
                if (IsAllSelected)
                {
                    RequiredSpareList.ToList().ForEach(x => x.IsSelected = true);
                }
                else
                {
                    RequiredSpareList.ToList().ForEach(x => x.IsSelected = false);
                }
            }
            RaiseCommandChanges();
        }

        private void OnSpareSelectedChanged()
        {
            // Uses the same rule as resources: true only when the list is non-empty and every
            // spare is selected.
            _isAllSelected = RequiredSpareList.Any() && !RequiredSpareList.Where(x => !x.IsSelected).Any();
            RaisePropertyChanged(() => IsAllSelected);
           
            // The outside callback runs before this view model refreshes its own commands.
            if (RaiseItemCommandAction != null)
            {
                RaiseItemCommandAction();
            }
            RaiseCommandChanges();
        }

        public void RaiseItemCommandChanges()
        {
            // Lets outside callers refresh this view model's commands.
            RaiseCommandChanges();
        }
        #endregion

        private void OnManHoursAndCostValueChanged()
        {
            // AddIsDirty runs here and again inside RaisePropertiesChanged, before
            // RaiseValuesChanged.
            AddIsDirty();
            RaisePropertiesChanged();
            RaiseValuesChanged();

        }

        private void UpdateStaffDetails(List<TaskMappedRanks> addedStaff)
        {
            // StaffList is created on demand so the delete and add paths always have a collection.
            if (StaffList == null)
            {
                StaffList = new StaffCollectionViewModel(NavigationContext);
            }
            // A null or empty added list deletes all staff; any other list is handed to
            // AddNewStaff, and both paths end by raising the man-hours and cost notifications.
            if (addedStaff == null || !addedStaff.Any())
            {
                DeleteAllStaff();
            }
            else if (addedStaff.Any())
            {
                AddNewStaff(addedStaff);
            }
            OnManHoursAndCostValueChanged();
        }

        #endregion
    }
}
