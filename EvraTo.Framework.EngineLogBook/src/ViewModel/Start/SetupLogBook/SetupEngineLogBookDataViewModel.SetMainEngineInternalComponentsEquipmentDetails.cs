/*
 * Brings the engine log book setup entries held in _entityCollection into line with the motor main
 * engines on the selected propulsion view model, in three sections that share one pattern:
 * cylinders, turbochargers and air coolers. In each section, a parent entry per engine stores a
 * count as SetupAnswer and the engine's LabelCount as SequenceNumber. Child rows per mapping item
 * store the item's ComponentId, the engine's LabelCount, and the item's own LabelCount in
 * CylinderCounter. Surplus entries are flagged with IsDeleted instead of being dropped. Entries
 * are swapped into _entityCollection only when a compared value changed, as tracked by
 * needRefresh.
 */
using GalaSoft.MvvmLight;
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Controls.TreeView;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using Telerik.Windows.Controls;


namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.SetupLogBook
{
    public partial class SetupEngineLogBookDataViewModel : BaseViewModel
    {
        /// <summary>
        ///     Set Main Engine Internal Components Equipment Details
        /// </summary>
        public void SetMainEngineInternalComponentsEquipmentDetails()
        {
            // Nothing runs until _isInitialised is set. Calling the method earlier returns without
            // touching _entityCollection and gives no error.
            if (_isInitialised)
            {
                // Both shared fields must be present. A null for either one skips all three
                // sections silently.
                if (_entityCollection != null && _selectedPropulsionViewModel != null)
                {
                    // Only DieselElectric and Motor propulsion read the motor main-engine list
                    // below. Any other PropulsionType leaves the stored setup entries exactly as
                    // they are.
                    if (PropulsionType == EngineType.DieselElectric || PropulsionType == EngineType.Motor)
                    {
                        // The as cast yields null rather than throwing when the selected view
                        // model is of another type, and the check below then skips the work. The
                        // later direct casts of _selectedPropulsionViewModel succeed because the
                        // same object has passed this check.
                        var motorEngine = _selectedPropulsionViewModel as MotorEngineViewModel;
                        // A null engine list skips every section, while an empty list still runs
                        // them. With no engines, all parent entries found are flagged and no child
                        // rows are visited.
                        if (motorEngine != null && motorEngine.MotorPropulsionMainEngineList != null)
                        {
                            // Set Number of cylinders
                            var setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.NumberOfCylinder);

                            // Parent entries are found by setup key alone and kept in the order
                            // they sit in _entityCollection. Position i in this list is paired
                            // with engine i in MotorPropulsionMainEngineList by index, not by
                            // SequenceNumber.
                            var multipleEntity = _entityCollection
                                .Where(x => x.EngineLogBookSetupId == setupValue)
                                .ToList();
                            // ToList returns an empty list when nothing matches, so the Any check
                            // is what decides whether fresh parent entries are built.
                            if (multipleEntity == null ||
                                (multipleEntity != null && !multipleEntity.Any()))
                            {
                                // Fresh entries live only in this local list and reach
                                // _entityCollection only if needRefresh is set later in this
                                // section. Example: 2 engines and no stored entries give 2 new
                                // entries, which match the engine count and so take the final else
                                // branch of the resize.
                                multipleEntity = new List<EngineLogBookVesselSetupViewModel>();
                                // Number of Component Setup
                                for (var i = 0; i < ((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList.Count; i++)
                                {
                                    // A new entry carries only the setup key and _vesselId. Its
                                    // SetupAnswer and SequenceNumber are filled by the comparison
                                    // loop further down.
                                    var mainEngineCylinderDetail = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                    mainEngineCylinderDetail.EngineLogBookSetupId = setupValue;
                                    mainEngineCylinderDetail.VesselId = _vesselId;
                                    multipleEntity.Add(mainEngineCylinderDetail);
                                }

                                // New entries start unflagged, so the comparison loop, which
                                // counts only unflagged entries, visits every one of them.
                                multipleEntity.ForEach(x =>
                                    x.IsDeleted = false);
                            }

                            // Extra engines get new entries appended at the end. Fewer engines
                            // revive the kept entries and flag the surplus entries from the tail.
                            // Example: 3 entries and 1 engine flag indexes 2 and 1.
                            if (((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList.Count > multipleEntity.Count)
                            {
                                // Flags are cleared before appending, so entries flagged on an
                                // earlier call for a shorter engine list come back into use before
                                // any new entry is created.
                                multipleEntity.ForEach(x =>
                                    x.IsDeleted = false);
                                // Appending starts at the current count, so stored entries keep
                                // their positions and only the gap is filled. With 2 entries and 4
                                // engines, indexes 2 and 3 are added.
                                for (var i = multipleEntity.Count;
                                    i <
                                    ((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList.Count;
                                    i++)
                                {
                                    var mainEngineCylinderDetail = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                    mainEngineCylinderDetail.EngineLogBookSetupId = setupValue;
                                    mainEngineCylinderDetail.VesselId = _vesselId;
                                    multipleEntity.Add(mainEngineCylinderDetail);
                                }
                            }
                            else if (((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList.Count <
                                     multipleEntity.Count)
                            {
                                // Clearing every flag first makes the outcome depend only on the
                                // current engine count, not on flags left from an earlier call.
                                // The loop below then flags the tail again.
                                multipleEntity.ForEach(x =>
                                    x.IsDeleted = false);
                                for (var i = multipleEntity.Count - 1;
                                    i >= ((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList.Count;
                                    i--)
                                {
                                    multipleEntity[i].IsDeleted = true;
                                }
                            }
                            else
                            {
                                // Equal counts mean every entry pairs with an engine, so all flags
                                // are cleared.
                                multipleEntity.ForEach(x =>
                                    x.IsDeleted = false);
                            }

                            // needRefresh is declared once for the whole cylinder section and is
                            // not reset per engine. Once any engine's value changes, every later
                            // engine in the loop also has its child rows replaced, and all parent
                            // entries are replaced after the loop.
                            bool needRefresh = false;

                            // Check for changes in values
                            for (var i = 0; i < multipleEntity.Where(x => !x.IsDeleted).Count(); i++)
                            {
                                // After the resize, the unflagged entries are exactly indexes 0 to
                                // engine count minus 1. The loop bound therefore lets i index
                                // multipleEntity and MotorPropulsionMainEngineList together. The
                                // count is compared and stored as the text of CylinderCount.
                                if (multipleEntity[i].SetupAnswer !=
                                    ((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList[i].CylinderCount.ToString())
                                {
                                    multipleEntity[i].SetupAnswer = ((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList[i].CylinderCount.ToString();
                                    needRefresh = true;
                                }

                                // SequenceNumber takes the engine's LabelCount before the child
                                // lookup below. That lookup and the later removal therefore key on
                                // the engine's current label rather than the previously stored
                                // one.
                                if (multipleEntity[i].SequenceNumber !=
                                    ((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList[i].LabelCount)
                                {
                                    multipleEntity[i].SequenceNumber = ((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList[i].LabelCount;
                                    needRefresh = true;
                                }

                                // Get Existing values
                                var internalSetupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.Cylinders);
                                // Child rows are tied to their engine only through SequenceNumber.
                                // Every row under the Cylinders key whose SequenceNumber equals
                                // this engine's label is gathered, including rows flagged on an
                                // earlier call.
                                var existingValues = _entityCollection.Where(x => x.EngineLogBookSetupId == internalSetupValue && x.SequenceNumber == multipleEntity[i].SequenceNumber).ToList();

                                // existingValues holds the same objects that sit in
                                // _entityCollection. Setting IsDeleted here therefore marks the
                                // stored rows directly, and the marks stand even if needRefresh
                                // stays false.
                                if (((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList[i].CylinderMappingCollection.Count <= 0)
                                {
                                    if (existingValues != null &&
                                        existingValues.Any())
                                    {
                                        foreach (var value in existingValues)
                                        {
                                            value.IsDeleted = true;
                                        }
                                    }
                                }

                                // New rows are built only when no row matched this engine's label.
                                // With an empty mapping the new list is empty, so nothing is
                                // created. Example: a mapping of 6 cylinders and no stored rows
                                // gives 6 new rows.
                                if (existingValues == null ||
                                    (existingValues != null && !existingValues.Any()))
                                {
                                    existingValues = new List<EngineLogBookVesselSetupViewModel>(((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList[i].CylinderMappingCollection.Count);
                                    for (var j = 0; j < ((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList[i].CylinderMappingCollection.Count; j++)
                                    {
                                        // A new cylinder row gets only the key and _vesselId. Its
                                        // SetupAnswer, SequenceNumber and CylinderCounter are set
                                        // by the update loop below.
                                        var cylinderDetail = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                        cylinderDetail.EngineLogBookSetupId = internalSetupValue;
                                        cylinderDetail.VesselId = _vesselId;
                                        existingValues.Add(cylinderDetail);
                                    }
                                    existingValues.ForEach(x =>
                                        x.IsDeleted = false);
                                }
                                // The same grow, shrink or equal rule used for parent entries is
                                // applied per engine against its mapping count. For example, 6
                                // stored rows and a mapping of 4 leave indexes 4 and 5 flagged.
                                if (((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList[i].CylinderMappingCollection.Count > existingValues.Count)
                                {
                                    existingValues.ForEach(x =>
                                        x.IsDeleted = false);
                                    for (var j = existingValues.Count; j < ((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList[i].CylinderMappingCollection.Count; j++)
                                    {
                                        var cylinderDetail = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                        cylinderDetail.EngineLogBookSetupId = internalSetupValue;
                                        cylinderDetail.VesselId = _vesselId;
                                        existingValues.Add(cylinderDetail);
                                    }
                                }
                                else if (((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList[i].CylinderMappingCollection.Count < existingValues.Count)
                                {
                                    existingValues.ForEach(x =>
                                        x.IsDeleted = false);
                                    for (var j = existingValues.Count - 1; j >= ((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList[i].CylinderMappingCollection.Count; j--)
                                    {
                                        existingValues[j].IsDeleted = true;
                                    }
                                }
                                else
                                {
                                    existingValues.ForEach(x =>
                                        x.IsDeleted = false);
                                }

                                // After the resize, the bound equals the mapping count, so j
                                // indexes the rows and CylinderMappingCollection together. With an
                                // empty mapping the bound is 0 and the body never runs, so the Any
                                // check inside holds whenever it is reached.
                                for (var j = 0; j < existingValues.Where(x => !x.IsDeleted).Count(); j++)
                                {
                                    if (((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList[i].CylinderMappingCollection.Any())
                                    {
                                        // A mapping item without ComponentDetail keeps whatever
                                        // SetupAnswer its row already has. The row's
                                        // SequenceNumber and CylinderCounter are still updated
                                        // below.
                                        if (((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList[i].CylinderMappingCollection[j].ComponentDetail != null &&
                                            existingValues[j].SetupAnswer != ((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList[i].CylinderMappingCollection[j].ComponentDetail.ComponentId.ToString())
                                        {
                                            existingValues[j].SetupAnswer = ((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList[i].CylinderMappingCollection[j].ComponentDetail.ComponentId.ToString();
                                            needRefresh = true;
                                        }

                                        // For rows found by the lookup this already matches, since
                                        // they were selected by this label. Only newly built rows
                                        // change here.
                                        if (existingValues[j].SequenceNumber != ((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList[i].LabelCount)
                                        {
                                            existingValues[j].SequenceNumber = ((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList[i].LabelCount;
                                            needRefresh = true;
                                        }

                                        // CylinderCounter holds the mapping item's own LabelCount,
                                        // while SequenceNumber holds the engine's LabelCount.
                                        if (existingValues[j].CylinderCounter !=
                                            ((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList[i].CylinderMappingCollection[j].LabelCount)
                                        {
                                            existingValues[j].CylinderCounter = ((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList[i].CylinderMappingCollection[j].LabelCount;
                                            needRefresh = true;
                                        }
                                    }
                                }

                                // Replacement removes every row carrying this engine's label under
                                // the Cylinders key and then appends existingValues, flagged rows
                                // included. Flagged rows therefore stay stored with IsDeleted set,
                                // and rows handled here end up at the end of the collection.
                                if (needRefresh)
                                {
                                    // remQue is a ToList snapshot, so the loop removes from
                                    // _entityCollection without enumerating it while it changes.
                                    // Stored rows are removed first and then re-added once through
                                    // existingValues, which holds the same objects.
                                    var remQue = _entityCollection.Where(x => x.EngineLogBookSetupId == internalSetupValue && x.SequenceNumber == multipleEntity[i].SequenceNumber).ToList();
                                    if (remQue != null)
                                    {
                                        for (int a = 0; a < remQue.Count(); a++)
                                        {
                                            _entityCollection.Remove(remQue[a]);
                                        }
                                    }
                                    _entityCollection.AddRange(existingValues);
                                }
                            }

                            // After all engines, a change anywhere in the section, whether to a
                            // parent entry or a child row, replaces every parent entry under the
                            // key with multipleEntity. That list includes freshly built entries
                            // and the flagged tail.
                            if (needRefresh)
                            {
                                // Taken as a snapshot for the same reason as remQue: entries are
                                // removed from _entityCollection while this list is walked.
                                var rem = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).ToList();
                                if (rem != null)
                                {
                                    for (int a = 0; a < rem.Count(); a++)
                                    {
                                        _entityCollection.Remove(rem[a]);
                                    }
                                }
                                _entityCollection.AddRange(multipleEntity);
                            }


                            // Set Number of TC's
                            setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.NumberOfTCs);

                            // The turbocharger section repeats the cylinder steps with different
                            // keys. It uses NumberOfTCs for parent entries, TurboChargersCount as
                            // their answer, and TurboChargers for child rows built from
                            // TurboChargerMappingCollection. multipleEntity and setupValue are
                            // reused.
                            multipleEntity = _entityCollection
                                .Where(x => x.EngineLogBookSetupId == setupValue)
                                .ToList();
                            if (multipleEntity == null ||
                                (multipleEntity != null && !multipleEntity.Any()))
                            {
                                // The capacity is only a size hint. The list still starts empty
                                // and is filled one entry per engine.
                                multipleEntity = new List<EngineLogBookVesselSetupViewModel>(((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList.Count);
                                for (var i = 0; i < ((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList.Count; i++)
                                {
                                    var mainEngineCylinderDetail = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                    mainEngineCylinderDetail.EngineLogBookSetupId = setupValue;
                                    mainEngineCylinderDetail.VesselId = _vesselId;
                                    multipleEntity.Add(mainEngineCylinderDetail);
                                }

                                multipleEntity.ForEach(x =>
                                    x.IsDeleted = false);
                            }

                            // Here a larger engine list appends entries at the end, and a smaller
                            // one flags the tail, exactly as for the cylinder parent entries.
                            if (((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList.Count > multipleEntity.Count)
                            {
                                multipleEntity.ForEach(x =>
                                    x.IsDeleted = false);
                                for (var i = multipleEntity.Count;
                                    i <
                                    ((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList.Count;
                                    i++)
                                {
                                    var mainEngineCylinderDetail = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                    mainEngineCylinderDetail.EngineLogBookSetupId = setupValue;
                                    mainEngineCylinderDetail.VesselId = _vesselId;
                                    multipleEntity.Add(mainEngineCylinderDetail);
                                }
                            }
                            else if (((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList.Count <
                                     multipleEntity.Count)
                            {
                                multipleEntity.ForEach(x =>
                                    x.IsDeleted = false);
                                for (var i = multipleEntity.Count - 1;
                                    i >= ((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList.Count;
                                    i--)
                                {
                                    multipleEntity[i].IsDeleted = true;
                                }
                            }
                            else
                            {
                                multipleEntity.ForEach(x =>
                                    x.IsDeleted = false);
                            }

                            // Resetting here means a change found in the cylinder section does not
                            // force replacement of turbocharger entries. Within this section, the
                            // flag again carries across engines.
                            needRefresh = false;

                            // Check for changes in values
                            for (var i = 0; i < multipleEntity.Where(x => !x.IsDeleted).Count(); i++)
                            {
                                // The turbocharger count is stored as text, and the comparison is
                                // made on that text.
                                if (multipleEntity[i].SetupAnswer !=
                                    ((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList[i].TurboChargersCount.ToString())
                                {
                                    multipleEntity[i].SetupAnswer = ((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList[i].TurboChargersCount.ToString();
                                    needRefresh = true;
                                }

                                // As with cylinders, the label is updated first, so the flagging
                                // query and the lookup below use the engine's current LabelCount.
                                if (multipleEntity[i].SequenceNumber !=
                                    ((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList[i].LabelCount)
                                {
                                    multipleEntity[i].SequenceNumber = ((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList[i].LabelCount;
                                    needRefresh = true;
                                }

                                // An empty turbocharger mapping flags this engine's stored
                                // turbocharger rows.
                                if (((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList[i].TurboChargerMappingCollection.Count <= 0)
                                {
                                    // If No entry has been registered, then even default previous values, shouldn't be shown.
                                    if (multipleEntity != null &&
                                        multipleEntity.Any())
                                    {
                                        // Unlike the other two sections, this flags rows by
                                        // querying _entityCollection directly, before
                                        // existingValues is read. The enclosing multipleEntity
                                        // check holds whenever the loop body runs, because i is
                                        // below the unflagged count.
                                        foreach (var value in _entityCollection.Where(x => x.EngineLogBookSetupId == EnumsHelper.GetKeyValue(EngineLogBookSetup.TurboChargers) && x.SequenceNumber == multipleEntity[i].SequenceNumber))
                                        {
                                            value.IsDeleted = true;
                                        }
                                    }
                                }

                                // Get Existing values
                                var internalSetupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.TurboChargers);
                                // Since the flags above were set on the shared objects, this
                                // lookup returns the same rows with IsDeleted already true.
                                var existingValues = _entityCollection.Where(x => x.EngineLogBookSetupId == internalSetupValue && x.SequenceNumber == multipleEntity[i].SequenceNumber).ToList();

                                // As in the cylinder and air cooler sections, stored turbocharger
                                // rows are flagged above when the mapping is empty. The size
                                // check below flags them again, since 0 is below any stored
                                // count.
                                if (existingValues == null ||
                                    (existingValues != null && !existingValues.Any()))
                                {
                                    // An empty mapping yields an empty list here, so an engine
                                    // without turbochargers gains no rows.
                                    existingValues = new List<EngineLogBookVesselSetupViewModel>(((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList[i].TurboChargerMappingCollection.Count);
                                    for (var j = 0; j < ((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList[i].TurboChargerMappingCollection.Count; j++)
                                    {
                                        // A new turbocharger row gets the key and _vesselId now.
                                        // Its answer, sequence and counter come from the update
                                        // loop below.
                                        var turboDetail = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                        turboDetail.EngineLogBookSetupId = internalSetupValue;
                                        turboDetail.VesselId = _vesselId;
                                        existingValues.Add(turboDetail);
                                    }
                                    existingValues.ForEach(x =>
                                        x.IsDeleted = false);
                                }
                                // For example, 1 stored row and a mapping of 2 clears that row's
                                // flag and appends one new row at index 1.
                                if (((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList[i].TurboChargerMappingCollection.Count > existingValues.Count)
                                {
                                    existingValues.ForEach(x =>
                                        x.IsDeleted = false);
                                    for (var j = existingValues.Count; j < ((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList[i].TurboChargerMappingCollection.Count; j++)
                                    {
                                        var turboDetail = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                        turboDetail.EngineLogBookSetupId = internalSetupValue;
                                        turboDetail.VesselId = _vesselId;
                                        existingValues.Add(turboDetail);
                                    }
                                }
                                else if (((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList[i].TurboChargerMappingCollection.Count < existingValues.Count)
                                {
                                    existingValues.ForEach(x =>
                                        x.IsDeleted = false);
                                    // Flagging runs from the last index down to the mapping count.
                                    // With 3 rows and a mapping of 1, indexes 2 and 1 are flagged.
                                    for (var j = existingValues.Count - 1; j >= ((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList[i].TurboChargerMappingCollection.Count; j--)
                                    {
                                        existingValues[j].IsDeleted = true;
                                    }
                                }
                                else
                                {
                                    existingValues.ForEach(x =>
                                        x.IsDeleted = false);
                                }

                                // The bound is the unflagged count, which equals the mapping count
                                // after the resize. Row j is therefore paired with
                                // TurboChargerMappingCollection[j] by position.
                                for (var j = 0; j < existingValues.Where(x => !x.IsDeleted).Count(); j++)
                                {
                                    if (((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList[i].TurboChargerMappingCollection.Any())
                                    {
                                        // A turbocharger mapping item without ComponentDetail
                                        // leaves the row's SetupAnswer unchanged.
                                        if (((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList[i].TurboChargerMappingCollection[j].ComponentDetail != null &&
                                            existingValues[j].SetupAnswer != ((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList[i].TurboChargerMappingCollection[j].ComponentDetail.ComponentId.ToString())
                                        {
                                            existingValues[j].SetupAnswer = ((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList[i].TurboChargerMappingCollection[j].ComponentDetail.ComponentId.ToString();
                                            needRefresh = true;
                                        }

                                        if (existingValues[j].SequenceNumber != ((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList[i].LabelCount)
                                        {
                                            existingValues[j].SequenceNumber = ((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList[i].LabelCount;
                                            needRefresh = true;
                                        }

                                        // Turbocharger rows also store the item's LabelCount in
                                        // CylinderCounter, the same field the cylinder rows use.
                                        if (existingValues[j].CylinderCounter !=
                                            ((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList[i].TurboChargerMappingCollection[j].LabelCount)
                                        {
                                            existingValues[j].CylinderCounter = ((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList[i].TurboChargerMappingCollection[j].LabelCount;
                                            needRefresh = true;
                                        }
                                    }
                                }

                                // needRefresh may have been set by an earlier engine in this
                                // section, in which case this engine's rows are removed and
                                // re-added even if none of its values changed.
                                if (needRefresh)
                                {
                                    // Rows are matched by the engine's updated label, the same key
                                    // the lookup used, so the removed set matches the stored rows
                                    // in existingValues.
                                    var remQue = _entityCollection.Where(x => x.EngineLogBookSetupId == internalSetupValue && x.SequenceNumber == multipleEntity[i].SequenceNumber).ToList();
                                    if (remQue != null)
                                    {
                                        for (int a = 0; a < remQue.Count(); a++)
                                        {
                                            _entityCollection.Remove(remQue[a]);
                                        }
                                    }
                                    _entityCollection.AddRange(existingValues);
                                }
                            }

                            // Flagged turbocharger parent entries are written back along with the
                            // active ones, so they stay in _entityCollection marked as deleted.
                            if (needRefresh)
                            {
                                // Taking the snapshot before removal means every parent under
                                // NumberOfTCs is removed, including any that are not in
                                // multipleEntity.
                                var rem = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).ToList();
                                if (rem != null)
                                {
                                    for (int a = 0; a < rem.Count(); a++)
                                    {
                                        _entityCollection.Remove(rem[a]);
                                    }
                                }
                                _entityCollection.AddRange(multipleEntity);
                            }

                            // Set Number of AC's
                            setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.NumberOfACs);

                            // The air cooler section repeats the same steps with different keys.
                            // It uses NumberOfACs for parent entries, AirCoolersCount as their
                            // answer, and AirCoolers for child rows built from
                            // AirCoolersMappingCollection.
                            multipleEntity = _entityCollection
                                .Where(x => x.EngineLogBookSetupId == setupValue)
                                .ToList();
                            if (multipleEntity == null ||
                                (multipleEntity != null && !multipleEntity.Any()))
                            {
                                multipleEntity = new List<EngineLogBookVesselSetupViewModel>(((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList.Count);
                                for (var i = 0; i < ((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList.Count; i++)
                                {
                                    var mainEngineCylinderDetail = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                    mainEngineCylinderDetail.EngineLogBookSetupId = setupValue;
                                    mainEngineCylinderDetail.VesselId = _vesselId;
                                    multipleEntity.Add(mainEngineCylinderDetail);
                                }

                                multipleEntity.ForEach(x =>
                                    x.IsDeleted = false);
                            }

                            // A larger engine list appends entries at the end, a smaller one flags
                            // the tail, and equal counts clear every flag.
                            if (((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList.Count > multipleEntity.Count)
                            {
                                multipleEntity.ForEach(x =>
                                    x.IsDeleted = false);
                                for (var i = multipleEntity.Count;
                                    i <
                                    ((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList.Count;
                                    i++)
                                {
                                    var mainEngineCylinderDetail = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                    mainEngineCylinderDetail.EngineLogBookSetupId = setupValue;
                                    mainEngineCylinderDetail.VesselId = _vesselId;
                                    multipleEntity.Add(mainEngineCylinderDetail);
                                }
                            }
                            else if (((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList.Count <
                                     multipleEntity.Count)
                            {
                                multipleEntity.ForEach(x =>
                                    x.IsDeleted = false);
                                for (var i = multipleEntity.Count - 1;
                                    i >= ((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList.Count;
                                    i--)
                                {
                                    multipleEntity[i].IsDeleted = true;
                                }
                            }
                            else
                            {
                                multipleEntity.ForEach(x =>
                                    x.IsDeleted = false);
                            }

                            // Reset so that changes in the turbocharger section do not force
                            // replacement of air cooler entries.
                            needRefresh = false;

                            // Check for changes in values
                            for (var i = 0; i < multipleEntity.Where(x => !x.IsDeleted).Count(); i++)
                            {
                                // The air cooler count is compared and stored as text in
                                // SetupAnswer.
                                if (multipleEntity[i].SetupAnswer !=
                                    ((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList[i].AirCoolersCount.ToString())
                                {
                                    multipleEntity[i].SetupAnswer = ((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList[i].AirCoolersCount.ToString();
                                    needRefresh = true;
                                }

                                if (multipleEntity[i].SequenceNumber !=
                                    ((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList[i].LabelCount)
                                {
                                    multipleEntity[i].SequenceNumber = ((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList[i].LabelCount;
                                    needRefresh = true;
                                }

                                // Get Existing values
                                var internalSetupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.AirCoolers);
                                // As in the other sections, the lookup keys on the engine label
                                // that was just set. Rows flagged on an earlier call are included.
                                var existingValues = _entityCollection.Where(x => x.EngineLogBookSetupId == internalSetupValue && x.SequenceNumber == multipleEntity[i].SequenceNumber).ToList();

                                // With an empty air cooler mapping, all matched rows are flagged
                                // on the shared objects. The shrink branch below then clears those
                                // flags and sets them again, so they end up flagged.
                                if (((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList[i].AirCoolersMappingCollection.Count <= 0)
                                {
                                    if (existingValues != null &&
                                        existingValues.Any())
                                    {
                                        foreach (var value in existingValues)
                                        {
                                            value.IsDeleted = true;
                                        }
                                    }
                                }

                                if (existingValues == null ||
                                    (existingValues != null && !existingValues.Any()))
                                {
                                    // An empty mapping gives an empty list, and no rows are
                                    // created.
                                    existingValues = new List<EngineLogBookVesselSetupViewModel>(((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList[i].AirCoolersMappingCollection.Count);
                                    for (var j = 0; j < ((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList[i].AirCoolersMappingCollection.Count; j++)
                                    {
                                        var coolerDetail = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                        coolerDetail.EngineLogBookSetupId = internalSetupValue;
                                        coolerDetail.VesselId = _vesselId;
                                        existingValues.Add(coolerDetail);
                                    }
                                    existingValues.ForEach(x =>
                                        x.IsDeleted = false);
                                }
                                // For example, 2 stored rows and a mapping of 2 take the final
                                // branch, and both rows are kept active.
                                if (((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList[i].AirCoolersMappingCollection.Count > existingValues.Count)
                                {
                                    existingValues.ForEach(x =>
                                        x.IsDeleted = false);
                                    for (var j = existingValues.Count; j < ((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList[i].AirCoolersMappingCollection.Count; j++)
                                    {
                                        var coolerDetail = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                        coolerDetail.EngineLogBookSetupId = internalSetupValue;
                                        coolerDetail.VesselId = _vesselId;
                                        existingValues.Add(coolerDetail);
                                    }
                                }
                                else if (((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList[i].AirCoolersMappingCollection.Count < existingValues.Count)
                                {
                                    existingValues.ForEach(x =>
                                        x.IsDeleted = false);
                                    for (var j = existingValues.Count - 1; j >= ((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList[i].AirCoolersMappingCollection.Count; j--)
                                    {
                                        existingValues[j].IsDeleted = true;
                                    }
                                }
                                else
                                {
                                    existingValues.ForEach(x =>
                                        x.IsDeleted = false);
                                }

                                // Row j is paired with AirCoolersMappingCollection[j] by position.
                                // The loop ends at the mapping count once the surplus rows have
                                // been flagged.
                                for (var j = 0; j < existingValues.Where(x => !x.IsDeleted).Count(); j++)
                                {
                                    if (((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList[i].AirCoolersMappingCollection.Any())
                                    {
                                        // A missing ComponentDetail keeps the row's current
                                        // SetupAnswer, while its sequence and counter are still
                                        // brought up to date.
                                        if (((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList[i].AirCoolersMappingCollection[j].ComponentDetail != null &&
                                            existingValues[j].SetupAnswer != ((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList[i].AirCoolersMappingCollection[j].ComponentDetail.ComponentId.ToString())
                                        {
                                            existingValues[j].SetupAnswer = ((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList[i].AirCoolersMappingCollection[j].ComponentDetail.ComponentId.ToString();
                                            needRefresh = true;
                                        }

                                        if (existingValues[j].SequenceNumber != ((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList[i].LabelCount)
                                        {
                                            existingValues[j].SequenceNumber = ((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList[i].LabelCount;
                                            needRefresh = true;
                                        }

                                        // Air cooler rows also use CylinderCounter to hold the
                                        // mapping item's LabelCount.
                                        if (existingValues[j].CylinderCounter !=
                                            ((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList[i].AirCoolersMappingCollection[j].LabelCount)
                                        {
                                            existingValues[j].CylinderCounter = ((MotorEngineViewModel)_selectedPropulsionViewModel).MotorPropulsionMainEngineList[i].AirCoolersMappingCollection[j].LabelCount;
                                            needRefresh = true;
                                        }
                                    }
                                }

                                // Each engine's air cooler rows are swapped in only after all
                                // three fields of every unflagged row have been compared.
                                if (needRefresh)
                                {
                                    // The match uses the updated SequenceNumber, so rows stored
                                    // under an engine's old label are left in place.
                                    var remQue = _entityCollection.Where(x => x.EngineLogBookSetupId == internalSetupValue && x.SequenceNumber == multipleEntity[i].SequenceNumber).ToList();
                                    if (remQue != null)
                                    {
                                        for (int a = 0; a < remQue.Count(); a++)
                                        {
                                            _entityCollection.Remove(remQue[a]);
                                        }
                                    }
                                    _entityCollection.AddRange(existingValues);
                                }
                            }

                            // The last write-back of the method replaces every NumberOfACs parent
                            // entry in one step once any air cooler value has changed.
                            if (needRefresh)
                            {
                                var rem = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).ToList();
                                if (rem != null)
                                {
                                    for (int a = 0; a < rem.Count(); a++)
                                    {
                                        _entityCollection.Remove(rem[a]);
                                    }
                                }
                                _entityCollection.AddRange(multipleEntity);
                            }
                        }
                    }
                }
            }
        }
    }
}
