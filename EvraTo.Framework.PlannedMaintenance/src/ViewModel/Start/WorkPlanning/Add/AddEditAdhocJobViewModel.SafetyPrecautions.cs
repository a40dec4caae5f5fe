/*
 * Loads the lookup data for the ad hoc work planning job form, namely work locations, safety
 * precaution options and JSA attribute details, and keeps the job entity's attribute values in
 * step with the precaution checkboxes. The three loaders bracket their service call with AddIsBusy
 * and RemoveIsBusy and swallow cancellation. The location and precaution loaders keep their
 * existing collection when nothing comes back. Each precaution tick or untick goes through
 * OnSafetyPrecautionSelectionChanged, which edits SharedObject.Entity.AttributeValues and toggles
 * the Other text field, and both saved values and a linked JSA can pre-tick boxes. After a
 * successful save of the shared object, links and attachments are saved together, dirty flags are
 * cleared, listeners are told and the view closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Telerik.Windows.Diagrams.Core;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Module.ViewModel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.PlannedMaintenance.Properties;
using EvraTo.Framework.Resource.Settings;
using EvraTo.Framework.Resource.Settings.Properties;
using EvraTo.Framework.Resource.UIMessage.Properties;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.Add
{
    public partial class AddEditAdhocJobViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// After loading, the shared object's selected location is matched again by PigId against
        /// its LocationId, so a reload keeps or clears the selection to fit the new list.
        /// </summary>
        private async Task GetWorkPlanningLocations(CancellationToken cancelToken)
        {
            // RemoveIsBusy sits in finally, so the busy count is released whether the call
            // succeeds, is cancelled or throws. Other exceptions still propagate after the finally
            // block runs.
            AddIsBusy();
            var workPlanningLocations = new List<WorkPlanningLocationDetail>();
            try
            {
                workPlanningLocations = await VMService.DataService.SSWorkPlanningAPI.GetWorkPlanningLocations(cancelToken);
            }
            catch (OperationCanceledException)
            {
                //the use cancel it
            }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled call leaves the local empty list, and a null or empty result also fails
            // this test, so the previous WorkPlanningLocations collection stays bound.
            if (workPlanningLocations != null && workPlanningLocations.Any())
            {
                WorkPlanningLocations = new SpecialisedObservableCollection<WorkPlanningLocationDetailViewModel>(NavigationContext, workPlanningLocations?.Select(x => new WorkPlanningLocationDetailViewModel(x, NavigationContext)));
            }
            if (SharedObject != null)
            {
                if (WorkPlanningLocations != null && WorkPlanningLocations.Any())
                {
                    // FirstOrDefault yields null when no location carries the saved LocationId, so
                    // an unknown id ends up as no selection.
                    SharedObject.SelectedLocation = WorkPlanningLocations.FirstOrDefault(x => x.PigId == SharedObject.LocationId);
                }
                else
                {
                    SharedObject.SelectedLocation = null;
                }
            }
        }
        #region SafetyPrecaution
        /// <summary>
        /// Requests only the WorkPlanningSafetyPrecaution lookup code. Saved selections are
        /// restored first, and only then is SetStartMarkDirty called on every wrapper.
        /// </summary>
        private async Task GetSafetyPrecautions(CancellationToken cancelToken)
        {
            AddIsBusy();
            var safetyPrecautions = new List<MaintenanceAttributeLookup>();
            var lookupCodes = new List<MaintenanceAttributeLookupCode>
            {
                MaintenanceAttributeLookupCode.WorkPlanningSafetyPrecaution
            };
            try
            {
                safetyPrecautions = await VMService.DataService.VesselServiceCoreAPI.GetMaintenanceAttributes(lookupCodes, cancelToken);
            }
            catch (OperationCanceledException)
            {
                //the use cancel it
            }
            finally
            {
                RemoveIsBusy();
            }

            if (safetyPrecautions != null && safetyPrecautions.Any())
            {
                // Every wrapper gets the callback, so each user tick or untick is routed to
                // OnSafetyPrecautionSelectionChanged.
                SafetyPrecautionList = new SpecialisedObservableCollection<SafetyPrecautionWrapper>(NavigationContext, safetyPrecautions?.Select(x => new SafetyPrecautionWrapper(NavigationContext, x)
                {
                    OnSafetyPrecautionSelectionChanged = new Action<SafetyPrecautionWrapper>(OnSafetyPrecautionSelectionChanged)
                  
                }));
            }
            // Runs even when nothing new came back, against whatever SafetyPrecautionList already
            // holds.
            SetSavedSafetyPrecautions();
            SetSafetyPrecautionsListMarkDirty();
        }
        private void SetSafetyPrecautionsListMarkDirty()
        {
            if (SafetyPrecautionList != null && SafetyPrecautionList.Any())
            {
                SafetyPrecautionList.ForEach(x => x.SetStartMarkDirty());
            }
        }
        /// <summary>
        /// Mirrors one checkbox into the entity's attribute values. Ticking appends a new value for
        /// the current vessel with BoolValue true. Unticking looks for the first value with this
        /// attribute id that is not flagged deleted.
        /// </summary>
        private void OnSafetyPrecautionSelectionChanged(SafetyPrecautionWrapper selectedSafetyPrecaution)
        {
            if (SharedObject != null )
            {
                // The list is created on first use, so later Add and FirstOrDefault calls never
                // see null.
                if (SharedObject.Entity.AttributeValues == null)
                {
                    SharedObject.Entity.AttributeValues = new List<WorkPlanningAttributeValueResponse>();
                }
                if (selectedSafetyPrecaution.IsSelected)
                {
                    SharedObject.Entity.AttributeValues.Add(new WorkPlanningAttributeValueResponse
                    {
                        MlaIdAttribute = selectedSafetyPrecaution.AttributeId,
                        VesId = _vesselId,
                        BoolValue = true
                    });
                }
                else
                {
                    // The first value with this attribute id that is not already flagged deleted
                    // is taken.
                    var item = SharedObject.Entity.AttributeValues.FirstOrDefault(x => x.IsDeleted != true && x.MlaIdAttribute == selectedSafetyPrecaution.AttributeId);
                    // A value with a PwvId is kept in the list and only flagged IsDeleted. An
                    // unsaved value is removed outright. When nothing matched, item is null and
                    // Remove finds nothing to take out.
                    if (item != null && !string.IsNullOrWhiteSpace(item.PwvId))
                    {
                        item.IsDeleted = true;
                    }
                    else
                    {
                        SharedObject.Entity.AttributeValues.Remove(item);
                    }
                }
            }
            

            // Only the Other precaution drives the free-text field. Unticking it also clears any
            // text through the OtherSafetyPrecaution property.
            if (selectedSafetyPrecaution != null && selectedSafetyPrecaution.AttributeId == WorkPlanningSafetyPrecaution.Other.GetKeyValue())
            {
                // The backing field is set directly, so the change notification is raised by hand
                // on the next line.
                _isOtherSafetyPrecautionEnabled = selectedSafetyPrecaution.IsSelected;
                RaisePropertyChanged(() => IsOtherSafetyPrecautionEnabled);
                if (!_isOtherSafetyPrecautionEnabled && !string.IsNullOrWhiteSpace(OtherSafetyPrecaution))
                {
                    OtherSafetyPrecaution = null;
                }
            }
            // Commands and the validation indicator are refreshed after every selection change,
            // for Other and non-Other precautions alike.
            RaiseCommandChanges();
            SetSafetyPrecautionsValidationIndication();
        }
        /// <summary>
        /// Copies the current Other text into Comments of the first live Other value. When Other is
        /// not ticked there is no such value and nothing changes.
        /// </summary>
        private void OnOtherSafetyPrecautionChanged()
        {
            if (SharedObject != null && 
                SharedObject.Entity != null &&
                SharedObject.Entity.AttributeValues != null && 
                SharedObject.Entity.AttributeValues.Any())
            {
                var item = SharedObject.Entity.AttributeValues.FirstOrDefault(x=>x.IsDeleted!=true && x.MlaIdAttribute==WorkPlanningSafetyPrecaution.Other.GetKeyValue());
                if(item!=null)
                {
                    item.Comments = OtherSafetyPrecaution;
                }
            }
        }
        /// <summary>
        /// Ticks each wrapper whose attribute id appears in any saved value. Nothing happens unless
        /// both the saved values and the option list are non-empty.
        /// </summary>
        private void SetSavedSafetyPrecautions()
        {
            if (SharedObject != null && SharedObject.Entity.AttributeValues != null && SharedObject.Entity.AttributeValues.Any() &&
                SafetyPrecautionList != null && SafetyPrecautionList.Any())
            {
                SafetyPrecautionList.ToList().ForEach((item) =>
                {
                    var isSelectedSafetyPrecaution = SharedObject.Entity.AttributeValues.FirstOrDefault(x => x.MlaIdAttribute == item.AttributeId);

                    if (isSelectedSafetyPrecaution != null)
                    {
                        item.SetSafetyPrecautionSelection(true);

                        // Only the saved value of the Other precaution sets the Other flag and text.
                        if (isSelectedSafetyPrecaution.MlaIdAttribute == WorkPlanningSafetyPrecaution.Other.GetKeyValue())
                        {
                            // Backing fields are set and notifications raised by hand instead of
                            // assigning the properties.
                            _isOtherSafetyPrecautionEnabled = true;
                            RaisePropertyChanged(() => IsOtherSafetyPrecautionEnabled);

                            _otherSafetyPrecaution = isSelectedSafetyPrecaution.Comments;
                            RaisePropertyChanged(() => OtherSafetyPrecaution);
                        }
                    }
                });
            }
        }
        /// <summary>
        /// Pre-fills precautions from a linked JSA only while no wrapper is ticked yet, so an
        /// existing selection is never overwritten.
        /// </summary>
        private void SetSafetyPrecautionsFromLinkedJSA(List<JSAAttributeDetail> linkedJSASafetyPrecautions)
        {
            if (SafetyPrecautionList != null && !SafetyPrecautionList.Any(x => x.IsSelected))
            {
                if (linkedJSASafetyPrecautions != null && linkedJSASafetyPrecautions.Any())
                {
                    // Each JSA detail is wrapped, then given the Param1 from the catalogue entry
                    // with the same JslId. That Param1 is what gets compared with the precaution
                    // attribute ids below.
                    List<JSAAttributeDetailViewModel> linkedJSASafetyPrecautionsList = new List<JSAAttributeDetailViewModel>();
                    linkedJSASafetyPrecautionsList.AddRange(linkedJSASafetyPrecautions.Select(x => new JSAAttributeDetailViewModel(x, NavigationContext)));

                    // The catalogue comes from GetJsaAttributeDetailAsync. If it is null or empty,
                    // Param1 keeps the value carried by the detail itself.
                    if (linkedJSASafetyPrecautionsList != null && linkedJSASafetyPrecautionsList.Any() && _jsaAttributeDetails != null && _jsaAttributeDetails.Any())
                    {
                        linkedJSASafetyPrecautionsList.ForEach(x =>
                        {
                            if (_jsaAttributeDetails.Any(y=>y.JslId==x.JslId))
                            {
                                // When several catalogue entries share a JslId, the first one
                                // supplies Param1.
                                x.Param1 = _jsaAttributeDetails.FirstOrDefault(y => y.JslId == x.JslId).Param1;
                            }
                        });
                    }

                    SafetyPrecautionList.ForEach((x) =>
                    {
                        // Picks, for each wrapper, a JSA entry whose Param1 equals its attribute
                        // id and whose type is the safety precautions description. Failing that,
                        // it takes the first free-text entry, one with no permit number, no JslId
                        // and not deleted, and otherwise null. For example, with one typed entry
                        // matching wrapper A and one free-text entry, wrapper A gets the typed
                        // entry and every other wrapper gets the free-text entry.
                        var item = linkedJSASafetyPrecautionsList.Any(y=>y.Param1 == x.AttributeId && y.AttributeType == JSAAttributeLookupType.WorkPlanningSafetyPrecautions.GetDescription()) ? linkedJSASafetyPrecautionsList.FirstOrDefault(y => y.Param1 == x.AttributeId && y.AttributeType == JSAAttributeLookupType.WorkPlanningSafetyPrecautions.GetDescription())
                                                                                  : linkedJSASafetyPrecautionsList.Where(y=>y.PermitNumber==null && y.JslId == null && y.IsDeleted==false).Any()? linkedJSASafetyPrecautionsList.Where(y => y.PermitNumber == null && y.JslId == null && y.IsDeleted == false).FirstOrDefault():null;
                        if (item != null)
                        {
                            if (item.Param1 == x.AttributeId && item.AttributeType == JSAAttributeLookupType.WorkPlanningSafetyPrecautions.GetDescription())
                            {
                                // The handler is called explicitly after ticking, so an attribute
                                // value is added to the entity just as for a user click.
                                x.SetSafetyPrecautionSelection(true);
                                OnSafetyPrecautionSelectionChanged(x);
                            }
                            // The free-text fallback only ticks the Other precaution. The else
                            // branch clears the Other flag and text only for the Other precaution
                            // when it is not ticked.
                            if (item.PermitNumber == null && item.JslId == null && item.IsDeleted == false && x.AttributeId == WorkPlanningSafetyPrecaution.Other.GetKeyValue())
                            {
                                _isOtherSafetyPrecautionEnabled = true;
                                RaisePropertyChanged(() => IsOtherSafetyPrecautionEnabled);
                                x.SetSafetyPrecautionSelection(true);
                                OnSafetyPrecautionSelectionChanged(x);

                                // The free-text entry's Other field becomes the Other text.
                                _otherSafetyPrecaution = item.Other;
                                RaisePropertyChanged(() => OtherSafetyPrecaution);

                                // Pushes that text into the Comments of the Other value added just
                                // above.
                                OnOtherSafetyPrecautionChanged();
                            }
                            else if (x.AttributeId == WorkPlanningSafetyPrecaution.Other.GetKeyValue() && !x.IsSelected)
                            {
                                _isOtherSafetyPrecautionEnabled = false;
                                RaisePropertyChanged(() => IsOtherSafetyPrecautionEnabled);

                                _otherSafetyPrecaution = null;
                                RaisePropertyChanged(() => OtherSafetyPrecaution);
                            }
                        }

                    });
                }
            }
        }
        /// <summary>
        /// Fetches the JSA attribute catalogue for the safety precautions lookup code. A cancelled
        /// call leaves _jsaAttributeDetails as it was.
        /// </summary>
        private async Task GetJsaAttributeDetailAsync(CancellationToken token)
        {
            AddIsBusy();
            var lookupcodes = new List<string>
            {
                JsaAttributeLookupCode.SafetyPrecautions.GetKeyValue()
            };
            try
            {
                _jsaAttributeDetails = await VMService.DataService.SSMarineAPI.GetJsaAttributeDetail(lookupcodes, token);
            }
            catch (OperationCanceledException)
            {
                //the use cancel it
            }
            finally
            {
                RemoveIsBusy();

            }
        }


        #endregion SafetyPrecaution

        #region Methods
        private async Task GetVesselHeaderDetail()
        {
            // The header view model is created once and reused. The vessel id is refreshed before
            // every RefreshDetail.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = _vesselId;
            await VesselHeaderDetail.RefreshDetail();
        }

        /// <summary>
        /// Any property change on the shared object re-evaluates command availability.
        /// </summary>
        private void OnSharedObjectPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        private async void SharedObject_SaveExecuted(object sender, EventArgs<bool> e)
        {
            // Only a save reported as successful, with Data true, triggers the follow-up work.
            if (e != null && e.Data)
            {
                // A blank or missing PpwId is stored as null.
                _workPlanningId = (SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.PpwId)) ? SharedObject.PpwId : null;
                // The follow-up work is awaited, so any exception from it is rethrown here on the
                // calling context instead of going unobserved.
                await SaveExecutedAsync();
            }
        }
        private async Task SaveExecutedAsync()
        {
            // Links and attachments are saved concurrently. If either task throws, WhenAll
            // rethrows, and the dirty clearing, notification and closing below do not run.
            await Task.WhenAll(new List<Task> { SaveRequiredLinks(), UploadAttachments() });
            ClearAllIsDirty();
            RaiseOnWorkPlanningJobSaved();
            CloseAfterSave();
        }
        /// <summary>
        /// Listeners receive the saved job's PpwId, or null when there is no shared object.
        /// </summary>
        private void RaiseOnWorkPlanningJobSaved()
        {
            if (OnWorkPlanningJobSaved != null)
            {
                OnWorkPlanningJobSaved(SharedObject != null ? SharedObject.PpwId : null);
            }
        }

        /// <summary>
        /// Skipped when there is no requirement links view. Vessel module associations are saved
        /// before HSE linking, and both use the job's PpwId.
        /// </summary>
        private async Task SaveRequiredLinks()
        {
            if (_requirementLinksView != null)
            {
                await _requirementLinksView.SaveVesselModuleAssociations(SharedObject.PpwId);
                await _requirementLinksView.SaveHseLinking(SharedObject.PpwId);
            }
        }
        #endregion Methods
    }
}
