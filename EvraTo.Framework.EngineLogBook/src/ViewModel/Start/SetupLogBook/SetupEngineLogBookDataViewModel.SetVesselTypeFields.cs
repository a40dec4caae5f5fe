/*
 * Keeps the vessel's engine log book setup entries in _entityCollection in step with the form's
 * current answers. SetVesselTypeFields reads the selected vessel type. It flags as deleted the
 * child entries of the CargoSCH setup that this type does not use, and creates or updates the
 * count and yes/no entries it does use. SetFWGEquipmentDetails resizes the FWG equipment mapping
 * rows to match _fwgMappingCollection and copies each item's component id and label count into the
 * row at the same index. Both methods do nothing until _isInitialised is set and _entityCollection
 * exists. Unused entries are marked through IsDeleted and stay in the collection rather than being
 * dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.DataServices.Shared.Contracts.Common;
using System.Windows;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using System.Windows.Navigation;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using Telerik.Windows.Controls;
using EvraTo.Framework.Resource.Common;
using EvraTo.Framework.Resource;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.SetupLogBook
{
    public partial class SetupEngineLogBookDataViewModel : BaseViewModel
    {
        /// <summary>
        /// Applies the vessel-type rules to _entityCollection in place. Each case first flags the
        /// unused CargoSCH children as deleted, then upserts the entries that case keeps.
        /// </summary>
        private void SetVesselTypeFields()
        {
            // Before initialisation the fields behind the answers may not be loaded yet, so the
            // method returns without touching the collection.
            if (_isInitialised)
            {
                if (_entityCollection != null && SelectedVesselType != null)
                {
                    string setupValue;
                    EngineLogBookVesselSetupViewModel setup;
                    // Turns the selected lookup's code into a VesselTypeGroup. A value with no
                    // matching case below leaves the collection unchanged.
                    VesselTypeGroup vesselType = EnumsHelper.GetEnumById<VesselTypeGroup>(SelectedVesselType.LookupCode);
                    switch (vesselType)
                    {
                        case VesselTypeGroup.AlcCarrier:
                        case VesselTypeGroup.AlcFloatingStorageUnit:
                        case VesselTypeGroup.SupplyVessel:
                            // The two entries this case keeps are left out of the cleanup, so they
                            // are not flagged here and then undeleted again just below.
                            var tankCleaningMachines = _entityCollection.Where(x => x.ParentEngineLogBookVesselSetupId == EnumsHelper.GetKeyValue(EngineLogBookSetup.CargoSCH) && x.EngineLogBookSetupId != EnumsHelper.GetKeyValue(EngineLogBookSetup.IsVesselGeared) && x.EngineLogBookSetupId != EnumsHelper.GetKeyValue(EngineLogBookSetup.CraneCount)).ToList();
                            if(tankCleaningMachines!=null && tankCleaningMachines.Any())
                            {
                                foreach (var setupDetail in tankCleaningMachines)
                                {
                                    setupDetail.IsDeleted = true;
                                }
                            }

                            // Upsert pattern used for every kept entry. Find the entry by its
                            // setup id, or build a new one tied to this vessel. A new entry only
                            // reaches the collection inside the change check below.
                            setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.IsVesselGeared);
                            setup = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                            if (setup == null)
                            {
                                setup = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                setup.EngineLogBookSetupId = setupValue;
                                setup.VesselId = _vesselId;
                            }

                            // The geared flag is stored as the text "Y" or "N", so the change
                            // check is a string comparison.
                            string setupAnswer = _isVesselGeared ? "Y" : "N";
                            // Only a changed answer or a flagged entry touches the collection.
                            // The entry is then undeleted, because the cleanup for another vessel
                            // type may have flagged it.
                            if (setup.SetupAnswer != setupAnswer || setup.IsDeleted)
                            {
                                setup.SetupAnswer = setupAnswer;
                                setup.IsDeleted = false;
                                // When the entry already existed, this lookup returns the same
                                // object as setup. Remove then Add leaves exactly one entry for
                                // this setup id, placed at the end of the collection.
                                var existingItemToRemove = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                                if (existingItemToRemove != null)
                                {
                                    _entityCollection.Remove(existingItemToRemove);
                                }
                                _entityCollection.Add(setup);
                            }

                            // Same upsert as above, for the crane count.
                            setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.CraneCount);
                            setup = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                            if (setup == null)
                            {
                                setup = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                setup.EngineLogBookSetupId = setupValue;
                                setup.VesselId = _vesselId;
                            }
                            // Counts are compared as text: a count of 4 matches a stored answer of
                            // "4", and any other stored text counts as a change.
                            if (setup.SetupAnswer != _cranesCount.ToString() || setup.IsDeleted)
                            {
                                setup.SetupAnswer = _cranesCount.ToString();
                                setup.IsDeleted = false;
                                var existingItemToRemove = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                                if (existingItemToRemove != null)
                                {
                                    _entityCollection.Remove(existingItemToRemove);
                                }
                                _entityCollection.Add(setup);
                            }
                            break;

                        case VesselTypeGroup.CableLayer:
                            // Cable layers keep the stripping and cargo pump counts. Every other
                            // CargoSCH child, such as a crane count left from an earlier vessel
                            // type, is flagged as deleted.
                            var ancillaryEquipments = _entityCollection.Where(x => x.ParentEngineLogBookVesselSetupId == EnumsHelper.GetKeyValue(EngineLogBookSetup.CargoSCH) && x.EngineLogBookSetupId != EnumsHelper.GetKeyValue(EngineLogBookSetup.StrippingPumpCount) && x.EngineLogBookSetupId != EnumsHelper.GetKeyValue(EngineLogBookSetup.CargoPumpCount)).ToList();
                            if (ancillaryEquipments != null && ancillaryEquipments.Any())
                            {
                                foreach (var setupDetail in ancillaryEquipments)
                                {
                                    setupDetail.IsDeleted = true;
                                }
                            }

                            // Upserts the stripping pump count the same way as the entries above,
                            // clearing any earlier delete flag.
                            setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.StrippingPumpCount);
                            setup = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                            if (setup == null)
                            {
                                setup = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                setup.EngineLogBookSetupId = setupValue;
                                setup.VesselId = _vesselId;
                            }
                            if (setup.SetupAnswer != _strippingPumpsCount.ToString() || setup.IsDeleted)
                            {
                                setup.SetupAnswer = _strippingPumpsCount.ToString();
                                setup.IsDeleted = false;
                                var existingItemToRemove = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                                if (existingItemToRemove != null)
                                {
                                    _entityCollection.Remove(existingItemToRemove);
                                }
                                _entityCollection.Add(setup);
                            }

                            // Upserts the cargo pump count. A flag set while another type was
                            // selected is cleared here because the answer check also fires on
                            // IsDeleted.
                            setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.CargoPumpCount);
                            setup = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                            if(setup == null)
                            {
                                setup = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                setup.EngineLogBookSetupId = setupValue;
                                setup.VesselId = _vesselId;
                            }
                            if (setup.SetupAnswer != _cargoPumpsCount.ToString() || setup.IsDeleted)
                            {
                                setup.SetupAnswer = _cargoPumpsCount.ToString();
                                setup.IsDeleted = false;
                                var existingItemToRemove = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                                if (existingItemToRemove != null)
                                {
                                    _entityCollection.Remove(existingItemToRemove);
                                }
                                _entityCollection.Add(setup);
                            }
                            break;

                        case VesselTypeGroup.MultiPurpose:
                            // Multi-purpose vessels keep the stripping pump and compressor counts.
                            // Switching from a cable layer flags the cargo pump count and keeps
                            // the stripping pump count. It then adds or updates the compressor
                            // count.
                            var additionalEquipmentCount = _entityCollection.Where(x => x.ParentEngineLogBookVesselSetupId == EnumsHelper.GetKeyValue(EngineLogBookSetup.CargoSCH) && x.EngineLogBookSetupId != EnumsHelper.GetKeyValue(EngineLogBookSetup.StrippingPumpCount) && x.EngineLogBookSetupId != EnumsHelper.GetKeyValue(EngineLogBookSetup.CompressorCount)).ToList();
                            if (additionalEquipmentCount != null && additionalEquipmentCount.Any())
                            {
                                foreach (var setupDetail in additionalEquipmentCount)
                                {
                                    setupDetail.IsDeleted = true;
                                }
                            }

                            // The stripping pump entry is shared with the cable layer case. Its
                            // existing row is reused, and only a different count or a delete flag
                            // causes it to be rewritten.
                            setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.StrippingPumpCount);
                            setup = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                            if (setup == null)
                            {
                                setup = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                setup.EngineLogBookSetupId = setupValue;
                                setup.VesselId = _vesselId;
                            }
                            if (setup.SetupAnswer != _strippingPumpsCount.ToString() || setup.IsDeleted)
                            {
                                setup.SetupAnswer = _strippingPumpsCount.ToString();
                                setup.IsDeleted = false;
                                var existingItemToRemove = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                                if (existingItemToRemove != null)
                                {
                                    _entityCollection.Remove(existingItemToRemove);
                                }
                                _entityCollection.Add(setup);
                            }

                            // Upserts the compressor count the same way as the stripping pump
                            // count.
                            setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.CompressorCount);
                            setup = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                            if (setup == null)
                            {
                                setup = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                setup.EngineLogBookSetupId = setupValue;
                                setup.VesselId = _vesselId;
                            }
                            if (setup.SetupAnswer != _compressorCount.ToString() || setup.IsDeleted)
                            {
                                setup.SetupAnswer = _compressorCount.ToString();
                                setup.IsDeleted = false;
                                var existingItemToRemove = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                                if (existingItemToRemove != null)
                                {
                                    _entityCollection.Remove(existingItemToRemove);
                                }
                                _entityCollection.Add(setup);
                            }
                            break;

                        case VesselTypeGroup.OffShoreSupportVessel:
                        case VesselTypeGroup.Chemical:
                        case VesselTypeGroup.OilTanker:
                            // These types use no CargoSCH children at all, so every one of them is
                            // flagged and nothing is upserted.
                            var addOnEquipments = _entityCollection.Where(x => x.ParentEngineLogBookVesselSetupId == EnumsHelper.GetKeyValue(EngineLogBookSetup.CargoSCH)).ToList();
                            if (addOnEquipments != null && addOnEquipments.Any())
                            {
                                foreach (var setupDetail in addOnEquipments)
                                {
                                    setupDetail.IsDeleted = true;
                                }
                            }
                            break;

                        // Tug types leave every entry as it is, including flags set while another
                        // type was selected.
                        case VesselTypeGroup.Tug:
                        case VesselTypeGroup.TugBoat:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Aligns the FWG equipment mapping rows with _fwgMappingCollection, one row per item,
        /// matched by index. The collection is rewritten only when a row's answer or sequence
        /// number actually changes.
        /// </summary>
        public void SetFWGEquipmentDetails()
        {
            if (_isInitialised)
            {
                if (_entityCollection != null)
                {
                    List<EngineLogBookVesselSetupViewModel> fwgEquipmentMapping;
                    bool isSaveCalled = false;
                    // All FWG mapping rows share one setup id. The rows are told apart only by
                    // their position in the list and by SequenceNumber.
                    string setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.FWGEquipmentMapping);
                    // The list holds the same row objects as _entityCollection, so IsDeleted
                    // changes made through it show up in the collection even when no rewrite
                    // happens at the end.
                    fwgEquipmentMapping = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).ToList();
                    if (_isFWGFitted == false)
                    {
                        if (fwgEquipmentMapping != null && fwgEquipmentMapping.Any())
                        {
                            foreach (var equipmentDetail in fwgEquipmentMapping)
                            {
                                equipmentDetail.IsDeleted = true;
                            }
                        }
                    }
                    // No stored rows yet: builds one fresh row per mapping item. If
                    // _fwgMappingCollection is null, the list stays empty and the steps below have
                    // nothing to do.
                    if (fwgEquipmentMapping == null || ((fwgEquipmentMapping != null && !fwgEquipmentMapping.Any())))
                    {
                        if (_fwgMappingCollection != null)
                        {
                            fwgEquipmentMapping = new List<EngineLogBookVesselSetupViewModel>(_fwgMappingCollection.Count);

                            for (int counter = 0; counter < _fwgMappingCollection.Count; counter++)
                            {
                                EngineLogBookVesselSetupViewModel setup = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                setup.EngineLogBookSetupId = setupValue;
                                setup.VesselId = _vesselId;
                                fwgEquipmentMapping.Add(setup);
                            }
                            fwgEquipmentMapping.ForEach(x => x.IsDeleted = false); //Set to false
                        }
                    }

                    // More mapping items than rows: every existing row is undeleted and new rows
                    // are appended. For example, 2 rows and 4 items gives rows at indexes 2 and 3.
                    if (_fwgMappingCollection != null && _fwgMappingCollection.Count > fwgEquipmentMapping.Count)
                    {
                        fwgEquipmentMapping.ForEach(x => x.IsDeleted = false);
                        for (int counter = fwgEquipmentMapping.Count; counter < _fwgMappingCollection.Count; counter++)
                        {
                            EngineLogBookVesselSetupViewModel setup = new EngineLogBookVesselSetupViewModel(NavigationContext);
                            setup.EngineLogBookSetupId = setupValue;
                            setup.VesselId = _vesselId;
                            fwgEquipmentMapping.Add(setup);
                        }
                    }
                    else if (_fwgMappingCollection != null && _fwgMappingCollection.Count < fwgEquipmentMapping.Count) //FWG equipment count has reduced
                    {
                        // Fewer mapping items than rows: every row is undeleted first, then the
                        // surplus is flagged from the tail.
                        fwgEquipmentMapping.ForEach(x => x.IsDeleted = false);
                        // For example, 5 rows and 3 items flags indexes 4 and 3, so the active
                        // rows stay at the front and line up with the mapping items by index. An
                        // empty mapping flags every row.
                        for (int counter = fwgEquipmentMapping.Count - 1; counter >= _fwgMappingCollection.Count; counter--)
                        {
                            fwgEquipmentMapping[counter].IsDeleted = true;
                        }
                    }
                    else
                    {
                        // Counts match, or there is no mapping collection: every row is kept
                        // active.
                        fwgEquipmentMapping.ForEach(x => x.IsDeleted = false); //Set to false
                    }

                    isSaveCalled = false;
                    // Only the active rows are visited. Flagged rows always sit at the tail, so
                    // index counter refers to the same position in both lists and never runs past
                    // the end of _fwgMappingCollection.
                    for (int counter = 0; counter < fwgEquipmentMapping.Count(x => !x.IsDeleted); counter++)
                    {
                        if (_fwgMappingCollection != null && _fwgMappingCollection.Any())
                        {
                            // A row's answer is the mapped component id as text. An item without
                            // ComponentDetail leaves the row's answer untouched.
                            if (_fwgMappingCollection[counter].ComponentDetail != null && fwgEquipmentMapping[counter].SetupAnswer != _fwgMappingCollection[counter].ComponentDetail.ComponentId.ToString())
                            {
                                fwgEquipmentMapping[counter].SetupAnswer = _fwgMappingCollection[counter].ComponentDetail.ComponentId.ToString();
                                isSaveCalled = true;
                            }
                            // The sequence number follows the item's LabelCount, which keeps the
                            // stored rows in the same order as the mapping items.
                            if (fwgEquipmentMapping[counter].SequenceNumber != _fwgMappingCollection[counter].LabelCount)
                            {
                                fwgEquipmentMapping[counter].SequenceNumber = _fwgMappingCollection[counter].LabelCount;
                                isSaveCalled = true;
                            }
                        }
                    }
                    // Only after a change is the collection rewritten. Every row with this setup
                    // id is removed, then the whole list is added back in order, including any
                    // newly built rows and flagged tail rows.
                    if (isSaveCalled)
                    {
                        // The rows are copied into a separate list first, so removing them from
                        // _entityCollection does not change the sequence being looped over.
                        var itemToRemoveFwg = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).ToList();
                        if (itemToRemoveFwg != null)
                        {
                            for (int counter = 0; counter < itemToRemoveFwg.Count(); counter++)
                            {
                                _entityCollection.Remove(itemToRemoveFwg[counter]);
                            }
                        }
                        _entityCollection.AddRange(fwgEquipmentMapping);
                    }
                }
            }
        }
    }

}
