/*
 * Manages the condition-based monitoring side of a schedule task: it loads the task's condition
 * standards, applies saved or standard threshold values, and validates fluid analysis fields. It
 * also adds selected spare parts and handles the component image and the attached image documents.
 * GetSelectedStandardValues runs the main load once: it refills CBMStandardList, overlays the
 * entity's saved values, and then starts GetCbmTaskConditionValues (fluid analysis tasks only)
 * together with GetJobList. CBMStandardList is shared state, matched by TcmId in every method that
 * writes threshold values into it. For fluid analysis tasks, _fluidAnalysisThresholdValues and
 * StandardThresholdList hold the sorted thresholds and the stacked bar built from them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Media;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.VesselDetails;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddJobs
{
    /// <summary>
    /// A view model representing addjobs.
    /// </summary>
    public partial class ScheduleTaskViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.PlannedMaintenance.ScheduleTask>
    {
        #region Private Methods
        private void CreateValidationForFluidAnalysis()
        {
            // The source and grade messages depend on _cbmTaskId: the fuel oil key gets the fuel
            // oil wording, and any other task id gets the lube oil wording.
            AddPropertyValidation(() => SelectedFuelOilSourceId, () =>
                string.IsNullOrWhiteSpace(SelectedFuelOilSourceId)
                    ? _cbmTaskId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.FluidAnalysisFuelOil) ? "Fuel oil source cannot be blank." : "Lube oil source cannot be blank."
                    : string.Empty);

            AddPropertyValidation(() => SelectedAnalyseCompanyId, () =>
                string.IsNullOrWhiteSpace(SelectedAnalyseCompanyId)
                    ? "Analyse by company cannot be blank."
                    : string.Empty);

            // This passes only when a grade is selected and either its Entity is null or its
            // Identifier is non-blank, so a selected item without an Entity counts as valid while
            // no selection fails.
            AddPropertyValidation(() => SelectedOilGrade, () =>
                SelectedOilGrade != null && (SelectedOilGrade?.Entity == null || !string.IsNullOrWhiteSpace(SelectedOilGrade.Entity.Identifier))
                    ? string.Empty
                    : _cbmTaskId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.FluidAnalysisFuelOil) ? "Fuel oil grade cannot be blank." : "Lube oil grade cannot be blank.");
        }

        /// <summary>
        /// Gets the cbm task condition values.
        /// </summary>
        private async Task GetCbmTaskConditionValues()
        {
            // This stays null when there is no task id or the call is cancelled, and the branches
            // below treat that the same as an empty result.
            List<EvraTo.Contracts.Custom.PlannedMaintenance.CBMTaskCondition> conditionList = null;
            // The busy counter is raised here and lowered in finally, so a cancellation still
            // clears it; only OperationCanceledException is swallowed, and other exceptions
            // propagate after finally runs.
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(_cbmTaskId))
                {
                    conditionList = await VMService.DataService.VesselServiceCoreAPI.GetCbmTaskConditionValues(new GetCbmTaskConditionValuesRequest { PttId = SelectedStandardId, CbtId = _cbmTaskId }, GetCurrentCancellationToken());
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // Fluid analysis tasks turn their thresholds into a coloured bar, while every other
            // task writes the values into the editable CBMStandardList rows.
            if (_cbmTaskId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.FluidAnalysisFuelOil) || _cbmTaskId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.FluidAnalysisLubeOil))
            {
                // If either list is empty, StandardThresholdList is left as it was.
                if (conditionList != null && conditionList.Any() && CBMStandardList != null && CBMStandardList.Any())
                {
                    _fluidAnalysisThresholdValues = new List<CBMTaskConditionViewModel>();
                    foreach (var condition in conditionList)
                    {
                        // Conditions whose TcmId has no matching standard row are dropped, and the
                        // matching row supplies the colour and description.
                        var cbmTaskCondition = CBMStandardList.FirstOrDefault(x => x.TcmId == condition.TcmId);
                        if (cbmTaskCondition != null)
                        {
                            var thresholdValue = new CBMTaskConditionViewModel(NavigationContext, false)
                            {
                                FromValue = condition.FromValue,
                                ToValue = condition.ToValue,
                                ConditionColor = cbmTaskCondition.ConditionColor,
                                TcmId = cbmTaskCondition.TcmId,
                                TcmDescription = cbmTaskCondition.TcmDescription
                            };
                            _fluidAnalysisThresholdValues.Add(thresholdValue);
                        }
                    }

                    // The sort is required because each middle segment's width is taken from the
                    // next row's FromValue.
                    _fluidAnalysisThresholdValues = _fluidAnalysisThresholdValues.OrderBy(x => x.FromValue).ToList();
                    var standardThresholdList = new BaseStackMeasurementCollection(NavigationContext);
                    var stats = new List<MeasurementStats>();
                    if (_fluidAnalysisThresholdValues != null && _fluidAnalysisThresholdValues.Any())
                    {
                        int standardCount = _fluidAnalysisThresholdValues.Count;
                        for (int i = 0; i < standardCount; i++)
                        {
                            // Segment layout: the first gets a fixed width of 10 and no label,
                            // middle ones span to the next FromValue and are labelled with their
                            // own FromValue, and the last gets width 10 with a label. For
                            // FromValues 0, 40 and 70 the widths are 10, 30 ("40%") and 10
                            // ("70%"). With a single threshold, only the first case runs.
                            if (i == 0)
                            {
                                stats.Add(new MeasurementStats(_fluidAnalysisThresholdValues[i].TcmDescription, 10, "", _fluidAnalysisThresholdValues[i].ConditionColor, false, true));
                            }
                            else if (i < standardCount - 1)
                            {
                                stats.Add(new MeasurementStats(_fluidAnalysisThresholdValues[i].TcmDescription, Convert.ToInt32(_fluidAnalysisThresholdValues[i + 1].FromValue) - Convert.ToInt32(_fluidAnalysisThresholdValues[i].FromValue), $"{Convert.ToInt32(_fluidAnalysisThresholdValues[i].FromValue)}%", _fluidAnalysisThresholdValues[i].ConditionColor, false, true));
                            }
                            else if (i == standardCount - 1)
                            {
                                stats.Add(new MeasurementStats(_fluidAnalysisThresholdValues[i].TcmDescription, 10, $"{Convert.ToInt32(_fluidAnalysisThresholdValues[i].FromValue)}%", _fluidAnalysisThresholdValues[i].ConditionColor, false, true));
                            }
                        }
                    }

                    // The collection is created here, filled, and only then assigned, so bindings
                    // see it complete; the second argument to SetData is the segment named after
                    // the Good condition's description, or null if there is none.
                    standardThresholdList.Cleanup();
                    standardThresholdList.SetData(stats, stats.Where(x => x.StatName == EnumsHelper.GetDescription(CbmStandardCondition.Good)).FirstOrDefault());
                    StandardThresholdList = standardThresholdList;
                }
            }
            else
            {
                // Returned values are shown as fixed read-only values. With no values, every row
                // is reset to 0–0 and made editable so the user can enter its own.
                if (conditionList != null && conditionList.Any())
                {
                    foreach (var condition in conditionList)
                    {
                        if (CBMStandardList != null && CBMStandardList.Any())
                        {
                            var cbmTaskCondition = CBMStandardList.Where(x => x.TcmId == condition.TcmId).FirstOrDefault();
                            if (cbmTaskCondition != null)
                            {
                                cbmTaskCondition.SetFromAndToValue(condition.FromValue, condition.ToValue, null);
                                cbmTaskCondition.IsReadOnly = true;
                            }
                        }
                    }
                }
                else
                {
                    CBMStandardList.ToList().ForEach(x => {
                        x.SetFromAndToValue(0, 0, null);
                        x.IsReadOnly = false;
                    });
                }
            }
        }

        /// <summary>
        /// Reapplies the entity's saved conditions for the current PstId onto matching rows,
        /// keeping each saved TtvId and locking the row. It must run after CBMStandardList is
        /// filled, or nothing matches.
        /// </summary>
        private void SetConditionValues()
        {
            if (Entity != null && Entity.CBMTaskConditions != null && Entity.CBMTaskConditions.Any(x => x.PstId == PstId))
            {
                foreach (var condition in Entity.CBMTaskConditions.Where(x => x.PstId == PstId).ToList())
                {
                    if (CBMStandardList != null && CBMStandardList.Any())
                    {
                        var cbmTaskCondition = CBMStandardList.Where(x => x.TcmId == condition.TcmId).FirstOrDefault();
                        if (cbmTaskCondition != null)
                        {
                            cbmTaskCondition.SetFromAndToValue(condition.FromValue, condition.ToValue, condition.TtvId);
                            cbmTaskCondition.IsReadOnly = true;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// A null selection or entity leaves the previous rank unchanged.
        /// </summary>
        private void OnSelectedRankChanged(BaseScrollItem<SearchCrewRankResponse> selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null)
            {
                ResponsibleRankId = selectedItem.Entity.RankId;
                ResponsibleRank = selectedItem.Entity.RankDescription;
            }
        }
        /// <summary>
        /// Each chosen part is copied into a new view model that reports selection and quantity
        /// changes back here, and then appended to RequiredSpareList.
        /// </summary>
        private void AddAddtionalParts(EntityChangedMessage<List<SearchPartResponseViewModel>> selectedSpares)
        {
            if (selectedSpares != null && selectedSpares.Entity != null && selectedSpares.Entity.Any())
            {
                foreach (var spare in selectedSpares.Entity)
                {
                    var data = new SearchPartResponseViewModel(new SearchPartResponse { PartId = spare.PartId, PartName = spare.PartName, MakerReferenceNumber = spare.MakerReferenceNumber, DrawingPosition = spare.DrawingPosition, QuantityRequired = spare.QuantityRequired, VesselInventoryId = spare.VesselInventoryId, MeasurUnit = spare.MeasurUnit, NumberFitted = spare.NumberFitted}, NavigationContext)
                    {
                        SelectionChanged = OnSpareSelectedChanged
                    };
                    data.QuantityValueChanged += RaiseValuesChanged;
                    RequiredSpareList.Add(data);
                }
                // Selection state and change notifications are recomputed once after the whole
                // batch, not per part.
                OnSpareSelectedChanged();
                RaiseValuesChanged();
            }
        }
        #endregion Private Methods

        #region Commands
        /// <summary>
        /// Context menu for image thumbnails; the delete entry reuses the document collection's own
        /// delete command.
        /// </summary>
        private List<MenuItem> InitialiseContextMenu()
        {
            List<MenuItem> contextMenu = new List<MenuItem>()
            {
                new MenuItem()
                {
                    Label = "View Image",
                    Command = ViewImagesCommand,
                    Icon = new ResourceIcon("ViewGeometry")
                },
                new MenuItem()
                {
                    Label = "Delete Image",
                    Command = Items.DeleteCommand,
                    Icon = new ResourceIcon("DeleteGeometry"),
                    EllipseSize = 16
                }
            };

            return contextMenu;
        }
        /// <summary>
        /// Indices count only non-deleted documents, so with A (deleted), B and C (selected), B
        /// gets 0, C gets 1 and selectedIndex is 1. With no selection, navigation still happens
        /// with an empty list and index 0.
        /// </summary>
        private void ViewImage()
        {
            List<ImageViewerEntity> imageViewerList = new List<ImageViewerEntity>();
            int index = 0;
            int selectedIndex = 0;
            if (Items.SelectedItem != null && Items.Any(x => !x.IsDeleted))
            {
                foreach (DocumentDetailViewModel view in Items.Where(x => !x.IsDeleted))
                {
                    ImageViewerEntity imageViewer = new ImageViewerEntity(NavigationContext)
                    {
                        Index = index,
                        FilePath = view.FileName,
                        Thumbnail = view.Thumbnail,
                        UploadDate = view.CreatedOn
                    };
                    imageViewerList.Add(imageViewer);
                    if (view == Items.SelectedItem)
                    {
                        selectedIndex = index;
                    }
                    index++;
                }
            }

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateImageViewerNavigation(NavigationContext, imageViewerList, selectedIndex);
        }

        private bool CanViewImage()
        {
            return Items.SelectedItem != null;
        }


        /// <summary>
        /// Both an oil grade with an Entity and a non-blank source are required.
        /// </summary>
        private bool CanGetFuelParamterList()
        {
            return SelectedOilGrade != null && SelectedOilGrade.Entity != null && !string.IsNullOrWhiteSpace(SelectedFuelOilSourceId);
        }
        public void ClearAndReset()
        {

        }

        private void GetFuelParamterList()
        {
            if (FuelOilParameterList != null && SelectedOilGrade != null && SelectedOilGrade.Entity != null)
            {
            }
            else
            {
                
            }
        }

        /// <summary>
        /// Marks the standard as user-defined by writing the backing field and raising the
        /// notification directly, then copies From, To and TtvId into rows matched by TcmId. Edited
        /// items with no match are ignored, and the rows' read-only state is not changed.
        /// </summary>
        private void SetEditedStandards(SpecialisedObservableCollection<CBMTaskConditionViewModel> editedStandrds)
        {
            _selectedStandardId = "User Defined";
            RaisePropertyChanged(() => SelectedStandardId);
            if (CBMStandardList != null && CBMStandardList.Any())
            {
                if (editedStandrds != null && editedStandrds.Any())
                {
                    foreach (var item in editedStandrds)
                    {
                        var currentCondition = CBMStandardList.Where(x => x.TcmId == item.TcmId).FirstOrDefault();
                        if (currentCondition != null)
                        {
                            currentCondition.SetFromAndToValue(item.FromValue, item.ToValue, item.TtvId);
                        }
                    }
                }
            }
            RaiseValuesChanged();
        }

        /// <summary>
        /// The live CBMStandardList is passed, not a copy made here.
        /// </summary>
        private void EditCBMStandards()
        {
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateEditCBMStandards(NavigationContext,PtrId, CBMStandardList);
        }

        private bool CanEditCBMStandards()
        {
            return true;
        }
        #endregion Commands

        #region Commands Events


        /// <summary>
        /// After the collection changes, the first non-deleted document becomes selected, or null
        /// when none remain.
        /// </summary>
        private void DocumentCollectionChanged()
        {
            Items.SelectedItem = Items.FirstOrDefault(x => !x.IsDeleted);

            RaiseValuesChanged();
        }

        /// <summary>
        /// Only changes to the description property mark the task as changed.
        /// </summary>
        private void Item_PropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            if (eventArgs != null && eventArgs.PropertyName == Constant.EntityDescriptionShortName)
            {
                RaiseValuesChanged();
            }
        }
        /// <summary>
        /// The standards load runs only on the first call; every call, including later ones,
        /// increments _loadItemsCount and raises load completion.
        /// </summary>
        private async Task GetSelectedStandardValues()
        {
            if (_isCbmValuesInitialload)
            {
                if (CBMStandardList == null)
                {
                    CBMStandardList = new SpecialisedObservableCollection<CBMTaskConditionViewModel>();

                }
                List<EvraTo.Contracts.Custom.PlannedMaintenance.CBMTaskCondition> conditionList = null;
                AddIsBusy();
                try
                {
                    conditionList = await VMService.DataService.VesselServiceCoreAPI.GetCbmTaskConditions(_jobClassId, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }

                // The list is cleared and rebuilt before SetConditionValues and the fluid analysis
                // lookup, because both look up rows by TcmId.
                CBMStandardList.Cleanup();
                if (conditionList != null && conditionList.Any())
                {
                    CBMStandardList.AddRange(conditionList.Select(x => new CBMTaskConditionViewModel(x, NavigationContext)));
                }

                SetConditionValues();

                if (_cbmTaskId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.FluidAnalysisFuelOil) || _cbmTaskId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.FluidAnalysisLubeOil))
                {
                    // The tasks are started but not awaited, so the flag reset and
                    // RaiseLoadComplete below can run before they finish.
                    Task task = Task.WhenAll(GetJobList(), GetCbmTaskConditionValues());
                }
                else
                {
                    Task getJobTask = GetJobList();
                }
                _isCbmValuesInitialload = false;
            }
            _loadItemsCount++;
            RaiseLoadComplete();
        }

        #endregion Commands Events

        /// <summary>
        /// Command states are refreshed because they may depend on whether an image is present.
        /// </summary>
        private void SetImage(ImageSource image)
        {
            ComponentImageSource = image;
            RaiseCommandChanges();
        }
        /// <summary>
        /// Before the new path is stored, the displayed image is cleared and the file at the old
        /// path is deleted if it exists.
        /// </summary>
        private void SetImageLocation(string filePath)
        {
            if (!string.IsNullOrWhiteSpace(ImagePath))
            {
                ComponentImageSource = null;
                if (File.Exists(ImagePath))
                {
                    File.Delete(ImagePath);
                }
            }
            ImagePath = filePath;
        }

        private void EditImage()
        {
            
            // Opens the image editor with the current image, PtrId, an empty string and false.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateImageEditorView(NavigationContext, ComponentImageSource, PtrId, string.Empty,false);
        }
    }
}
