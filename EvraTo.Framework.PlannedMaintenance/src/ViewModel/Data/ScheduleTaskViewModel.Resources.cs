/*
 * Keeps a schedule task's interval records in step with the view model's edit fields and maintains
 * its child collections of spares, certificates, staff and third parties. Each change handler
 * finds the first non-deleted matching record in Entity.TaskIntervalValues and writes the field
 * into it. The revolution and event handlers also register the counter and refresh its visibility.
 * Counter visibility combines JobIntervalTypeId, the entity's counter flags and the completion
 * flags stored by SetJobIntervalType. The collection helpers create their collection view model on
 * first use, add or update items, then mark the task dirty and raise change notifications.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModel.CommonMapCertificateDocument;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Vessel;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.ViewModel;
using JobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.JobIntervalType;
using ScheduleJobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.ScheduleJobIntervalType;


namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    /// <summary>
    /// Schedule Task view model
    /// </summary>
    public partial class ScheduleTaskViewModel : BaseEntityWrapper<ScheduleTask>
    {
        #region On Change Event

        /// <summary>
        /// Registers the revolution counter and refreshes its visibility before storing the value.
        /// If no non-deleted Revolutions record exists, the value stays only on the view model.
        /// With duplicate records, only the first match is updated.
        /// </summary>
        private void OnRevolutionValueChanged()
        {
            this.AddTaskIntervalToMultipleCounter(JobIntervalType.Revolutions);
            UpdateCompletionCountersVisibility(JobIntervalType.Revolutions);
            var revolution = this.Entity.TaskIntervalValues.FirstOrDefault(interval => interval.PjiId == EnumsHelper.GetKeyValue(JobIntervalType.Revolutions) && !interval.IsDeleted);
            if (revolution != null)
            {
                revolution.IntervalValue = RevolutionValue;
            }
        }
        /// <summary>
        /// Writes only when RunningHoursFromValue has a value, so clearing the field leaves the
        /// record's previous IntervalValue in place. The To handler below assigns without that
        /// check.
        /// </summary>
        private void OnRunningHoursFromValueChanged()
        {
            var RunningHours = this.Entity.TaskIntervalValues.FirstOrDefault(interval => interval.PjiId == EnumsHelper.GetKeyValue(JobIntervalType.RunningHours) && !interval.IsDeleted);
            if (RunningHours != null && RunningHoursFromValue.HasValue)
            {
                RunningHours.IntervalValue = RunningHoursFromValue.Value;
            }
        }
        private void OnRunningHoursToValueChanged()
        {
            var RunningHours = this.Entity.TaskIntervalValues.FirstOrDefault(interval => interval.PjiId == EnumsHelper.GetKeyValue(JobIntervalType.RunningHours) && !interval.IsDeleted);
            if (RunningHours != null)
            {
                RunningHours.IntervalToValue = RunningHoursToValue;
            }
        }
        /// <summary>
        /// Matches the first non-deleted calendar-based record whose type is Month or Year. The
        /// From and To handlers therefore edit the same record, whichever of the two types it
        /// holds.
        /// </summary>
        private void OnCalendarFromValueChanged()
        {
            var Calendar = this.Entity.TaskIntervalValues.FirstOrDefault(interval => interval.IsCalenderBased && !interval.IsDeleted && (interval.PjiId == EnumsHelper.GetKeyValue(JobIntervalType.Month) || interval.PjiId == EnumsHelper.GetKeyValue(JobIntervalType.Year)));
            if (Calendar != null)
            {
                Calendar.IntervalValue = CalendarFromValue;
            }
        }
        private void OnCalendarToValueChanged()
        {
            var Calendar = this.Entity.TaskIntervalValues.FirstOrDefault(interval => interval.IsCalenderBased && !interval.IsDeleted && (interval.PjiId == EnumsHelper.GetKeyValue(JobIntervalType.Month) || interval.PjiId == EnumsHelper.GetKeyValue(JobIntervalType.Year)));
            if (Calendar != null)
            {
                Calendar.IntervalToValue = CalendarToValue;
            }
        }

        private void OnEventsValueChanged()
        {
            this.AddTaskIntervalToMultipleCounter(JobIntervalType.Events);
            // The event description shows only for a positive count. Null and 0 both hide it, for
            // example 0 gives false.
            this.IsDecriptionOfEventVisible = this.EventsValue.HasValue && this.EventsValue.Value > 0;
            UpdateCompletionCountersVisibility(JobIntervalType.Events);
            var events = this.Entity.TaskIntervalValues.FirstOrDefault(interval => interval.PjiId == EnumsHelper.GetKeyValue(JobIntervalType.Events) && !interval.IsDeleted);
            if (events != null)
            {
                events.IntervalValue = EventsValue;
            }
        }

        /// <summary>
        /// Acts only for interval types with multiple counters and leaves the flags unchanged
        /// otherwise. It checks whether the current field has a value rather than using the
        /// completion flags that the string overload reads.
        /// </summary>
        private void UpdateCompletionCountersVisibility(JobIntervalType counterType)
        {
            if (this.DoesIntervalTypeHasMultipleCounters())
            {
                if (counterType == JobIntervalType.Revolutions)
                {
                    IsRevolutionVisible = Convert.ToBoolean(Entity.IsRevolutionCounter) && this.RevolutionValue.HasValue;
                }
                else if (counterType == JobIntervalType.Events)
                {
                    IsEventsVisible = Convert.ToBoolean(Entity.IsEventCounter) && this.EventsValue.HasValue;
                }
                else if (counterType == JobIntervalType.RunningHours)
                {
                    IsRunningHoursVisible = Convert.ToBoolean(Entity.IsRunningHoursCounter) && this.RunningHoursValue.HasValue;
                }
            }
        }

        /// <summary>
        /// Stores the three completion flags before the refresh call, because the visibility
        /// computed there reads these fields.
        /// </summary>
        public void SetJobIntervalType(string jobIntervalTypeId, bool isRunningHours, bool isRevolutions, bool isEvents)
        {
            _isCompletionRunningHours = isRunningHours;
            _isCompletionRevolution = isRevolutions;
            _isCompletionEvents = isEvents;
            this.UpdateCompletionCountersVisibility();
        }

        private bool DoesIntervalTypeHasCounters()
        {
            // True for the single-counter combinations RunningHoursMonth and RevolutionsMonth.
            return this.JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RunningHoursMonth) || this.JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RevolutionsMonth);
        }

        private bool DoesIntervalTypeHasMultipleCounters()
        {
            // True for the combinations with more than one counter: RunningHoursRevolutionsMonths
            // and RevolutionsEventMonth.
            return this.JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RunningHoursRevolutionsMonths) || this.JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RevolutionsEventMonth);
        }

        /// <summary>
        /// The argument only gates the update, and an empty or whitespace id leaves all three flags
        /// as they were. The type checks read this.JobIntervalTypeId. A counter shows only when the
        /// entity enables it and its completion flag is set. For example, IsEventCounter true with
        /// _isCompletionEvents false hides events. Any type without counters hides all three.
        /// </summary>
        private void UpdateCompletionCountersVisibility(string jobIntervalTypeId)
        {
            if (!string.IsNullOrWhiteSpace(jobIntervalTypeId))
            {
                if (this.DoesIntervalTypeHasCounters() || this.DoesIntervalTypeHasMultipleCounters())
                {
                    IsRunningHoursVisible = Convert.ToBoolean(Entity.IsRunningHoursCounter) && _isCompletionRunningHours;
                    IsRevolutionVisible = Convert.ToBoolean(Entity.IsRevolutionCounter) && _isCompletionRevolution;
                    IsEventsVisible = Convert.ToBoolean(Entity.IsEventCounter) && _isCompletionEvents;
                }
                else
                {
                    IsRunningHoursVisible = false;
                    IsRevolutionVisible = false;
                    IsEventsVisible = false;
                }
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Method to add spare parts list to work spare list
        /// </summary>
        /// <param name="selectedSpares"></param>
        private void AddAddtionalParts(EntityChangedMessage<List<SearchPartResponseViewModel>> selectedSpares)
        {
            // Creates the list on first use and wires deletion so that removing a spare marks the
            // task dirty.
            if (SparesList == null)
            {
                SparesList = new RequiredSparesCollectionViewModel(base.NavigationContext)
                {
                    OnSpareDeleted = new Action(MakeScheduletaskDirty)
                };
            }

            // A null or empty selection does nothing beyond creating the list.
            if (selectedSpares != null && selectedSpares.Entity != null && selectedSpares.Entity.Any())
            {
                foreach (var selectedSpare in selectedSpares.Entity)
                {
                    // Copies the search result's fields into a new response, so the list holds its
                    // own view model carrying this task's vessel id.
                    var selectedSparePart = new SearchPartResponseViewModel(new SearchPartResponse()
                    {
                        PartId = selectedSpare.PartId,
                        PartName = selectedSpare.PartName,
                        MakerReferenceNumber = selectedSpare.MakerReferenceNumber,
                        DrawingPosition = selectedSpare.DrawingPosition,
                        QuantityRequired = selectedSpare.QuantityRequired,
                        VesselInventoryId = selectedSpare.VesselInventoryId,
                        MeasurUnit = selectedSpare.MeasurUnit,
                        NumberFitted = selectedSpare.NumberFitted,
                        EstimatedPrice = selectedSpare.EstimatedPrice,
                        PartType = selectedSpare.PartType,
                        MlaIdPartType = selectedSpare.MlaIdPartType,
                    }, base.NavigationContext, true, false)
                    {
                        VesselId = _vesselId
                    };

                    // Hooks quantity edits to dirty-marking and computes the cost before adding,
                    // so the spare enters the list with its total already set.
                    selectedSparePart.QuantityValueChanged += new Action(MakeScheduletaskDirty);
                    selectedSparePart.CalculateTotalCost();
                    SparesList.AddSpare(selectedSparePart);
                    // Dirty-marking and notification happen once per added spare, not once per
                    // batch.
                    AddIsDirty();
                    RaiseValuesChanged();
                }
            }
        }

        /// <summary>
        /// Merges a certificate selection into the mapped list. Deleted items flag the existing
        /// entry with the same DocId, and other items have their mapping details rebuilt from their
        /// "required by" attributes.
        /// </summary>
        private void AddCertificatesToLink(List<CertificateDocumentForMappingResponseViewModel> certificatesList)
        {
            if (MappedCertificatesList == null)
            {
                MappedCertificatesList = new MappedCertificatesWithJobCollectionViewModel(base.NavigationContext)
                {
                    OnCertificateDeleted = new Action(MakeScheduletaskDirty)
                };
            }

            if (certificatesList != null && certificatesList.Any())
            {
                foreach (CertificateDocumentForMappingResponseViewModel item in certificatesList)
                {
                    if (item.IsDeleted)
                    {
                        // Deletion is a flag on the existing entry matched by DocId; nothing is
                        // removed from the list.
                        CertificateDocumentForMappingResponseViewModel element = MappedCertificatesList.FirstOrDefault(x => x.DocId == item.DocId);
                        element.IsDeleted = true;
                    }
                    else
                    {
                        if (item != null && item.SelectedRequiredByList != null && item.SelectedRequiredByList.Any())
                        {
                            // Joins the attribute descriptions for display. For example, "Flag"
                            // and "Class" become "Flag, Class".
                            var requiredBy = string.Join(", ", item.SelectedRequiredByList.Select(x => x.AttributeDescription).ToList());
                            item.CertificatesRequiredByDesc = requiredBy;

                            // Only items without a PstId get a detail list created when they have
                            // none.
                            if (string.IsNullOrWhiteSpace(item.PstId))
                            {
                                if (item.CertificateMappingDetail == null)
                                {
                                    item.CertificateMappingDetail = new List<CertificateMappingDetail>();
                                }
                            }
                            // The details are cleared before rebuilding, so a reselection replaces
                            // the old rows instead of appending to them.
                            item.CertificateMappingDetail.Clear();

                            foreach (MaintenanceAttributeLookup requiredByAttribute in item.SelectedRequiredByList)
                            {
                                // Adds one detail per selected attribute, tagged with the
                                // PlannedMaintenance source type and this task's PstId as the
                                // source.
                                CertificateMappingDetail detail = new CertificateMappingDetail
                                {
                                    VesId = this.VesselId,
                                    MlaIdSourceType = EnumsHelper.GetKeyValue(WorkOrderCertificateMapping.PlannedMaintenance),
                                    DocId = item.DocId,
                                    MlaIdAttribute = requiredByAttribute.AttributeId,
                                    IsDeleted = item.IsDeleted,
                                    SourceId = this.PstId,
                                    AttributeName = requiredByAttribute.AttributeName,
                                    DocDesc = item.DocDesc,
                                    DocGroup = item.Group
                                };
                                item.CertificateMappingDetail.Add(detail);
                            }
                        }

                        // Only items with no PstId are added to the list. Items that carry one are
                        // changed in place and not added again.
                        if (string.IsNullOrWhiteSpace(item.PstId) && !item.IsDeleted)
                        {
                            MappedCertificatesList.AddCertificate(item);
                        }
                        // Runs for every non-deleted item, even one with no attributes. Deleted
                        // items do not mark the task dirty here.
                        AddIsDirty();
                        RaiseValuesChanged();

                    }

                }
            }
        }
        /// <summary>
        /// A null or empty list soft-deletes all staff; a non-empty list is merged into the
        /// existing rows. Either way, the task is then marked dirty and notified.
        /// </summary>
        private void UpdateStaffDetails(List<TaskMappedRanks> addedStaff)
        {
            if (this.StaffList == null)
            {
                this.StaffList = new StaffCollectionViewModel(base.NavigationContext);
            }

            if (addedStaff == null || !addedStaff.Any())
            {
                this.DeleteAllStaff();
            }
            else if (addedStaff.Any())
            {
                this.AddNewStaff(addedStaff);
            }

            this.OnManHoursAndCostValueChanged();
        }

        /// <summary>
        /// Method On Man Hours And Cost Value Changed
        /// </summary>
        private void OnManHoursAndCostValueChanged()
        {
            // RaisePropertiesChanged marks the task dirty again and runs the optional callback
            // before the values-changed notification.
            this.AddIsDirty();
            this.RaisePropertiesChanged();
            this.RaiseValuesChanged();
        }
        /// <summary>
        /// On Properties Changed
        /// </summary>
        private void RaisePropertiesChanged()
        {
            this.AddIsDirty();
            // The callback is optional, and nothing happens when none is attached.
            if (this.OnPropertiesChanged != null)
            {
                this.OnPropertiesChanged.Invoke();
            }
        }

        /// <summary>
        /// Merges incoming ranks into StaffList, matching on TmrId and RnkId among non-deleted rows
        /// only.
        /// </summary>
        private void AddNewStaff(List<TaskMappedRanks> addedStaff)
        {
            foreach (var staff in addedStaff)
            {
                if (StaffList.Any())
                {
                    // Because deleted rows are skipped, a rank that was removed earlier gets a new
                    // row instead of being revived.
                    var existingTask = StaffList.FirstOrDefault(x => x.TmrId == staff.TmrId && x.RnkId == staff.RnkId && !x.IsDeleted);

                    if (existingTask != null)
                    {
                        // A deleted incoming rank only flags the row, and a live one only updates
                        // man hours. Row counts and totals are then recomputed on this update
                        // path.
                        if (staff.IsDeleted)
                        {
                            existingTask.IsDeleted = staff.IsDeleted;
                        }
                        else
                        {
                            existingTask.ManHours = staff.ManHours;
                        }
                        StaffList.UpdateRowCounts();
                        StaffList.UpdateTotalManHours();

                    }
                    else
                    {
                        StaffList.AddMappedRank(new TaskMappedRanksViewModel(staff, base.NavigationContext));
                    }
                }
                else
                {
                    StaffList.AddMappedRank(new TaskMappedRanksViewModel(staff, base.NavigationContext));
                }
                // Select-all is cleared after every incoming rank, whether it was merged or added.
                StaffList.IsSelectAllStaff = false;
            }
        }
        /// <summary>
        /// Soft-deletes by flagging every row rather than removing it, over a copied list. Both the
        /// collection and the task are then marked dirty, which does not happen for an empty list.
        /// </summary>
        private void DeleteAllStaff()
        {
            if (StaffList.Any())
            {
                StaffList.ToList().ForEach(staff => staff.IsDeleted = true);
                StaffList.AddIsDirty();
                this.AddIsDirty();
                RaiseValuesChanged();
            }
        }
        /// <summary>
        /// Adds one third-party row when details are given. Counts, totals, the select-all reset
        /// and notifications run even when the details are null.
        /// </summary>
        private void AddThirdPartyDetails(TaskMappedRanks thirdPartyDetails)
        {
            if (this.ThirdPartyList == null)
            {
                this.ThirdPartyList = new ThirdPartyCollectionViewModel(base.NavigationContext);
            }
            if(thirdPartyDetails != null)
            {
                this.ThirdPartyList.AddMappedRank(new TaskMappedRanksViewModel(thirdPartyDetails,base.NavigationContext));
            }

            this.ThirdPartyList.UpdateRowCounts();
            this.ThirdPartyList.UpdateTotalManHours();
            this.ThirdPartyList.IsSelectAllThirdParty = false;

            this.OnManHoursAndCostValueChanged();
        }
        #endregion 
    }
}
