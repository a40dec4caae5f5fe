/*
 * Keeps the flat list of setup rows in _entityCollection in line with _generatorList. For each
 * generator it keeps one row under each of five setup keys: maker, speed type, cylinder count,
 * turbocharger count and air-cooler count. Under the last three it also keeps one child row per
 * mapping entry, grouped by the generator's LabelCount. Every section runs the same cycle:
 * snapshot the rows for one key, flag them deleted when no diesel generator is available,
 * otherwise pad or trim them to match the generator list by position, copy the generator's values
 * in, and only if some value changed swap that key's rows in _entityCollection for the working
 * list. Nothing runs unless _isInitialised is set and both _entityCollection and _generatorList
 * are non-null, so those fields must be loaded before this is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.SetupLogBook
{
    public partial class SetupEngineLogBookDataViewModel : BaseViewModel
    {
        /// <summary>
        /// Rows are matched to generators purely by list position: the i-th row found for a setup
        /// key is written from _generatorList[i], so the order of rows inside _entityCollection
        /// decides which generator each row describes. Rows left without a generator are flagged
        /// IsDeleted rather than removed, and those flags go back into _entityCollection together
        /// with the rest of the list when a section commits.
        /// </summary>
        public void SetGeneratorInternalComponentsEquipmentDetails()
        {
            // The whole method is a no-op until initialisation is done; every section below reads
            // _entityCollection, _generatorList, _vesselId and NavigationContext.
            if (_isInitialised)
            {
                // All sections query and rewrite _entityCollection, so when it is null nothing
                // happens at all, not even the deleted-flag marking.
                if (_entityCollection != null)
                {
                    // Setup key of the section now being processed; each section reassigns it, and
                    // its commit step uses it again to find the stored rows to replace.
                    string setupValue;

                    // Working list for the current section. Its rows are the same objects as those
                    // in _entityCollection, because the IsDeleted assignment inside the foreach
                    // below needs a reference type. IsDeleted flags set here therefore already
                    // apply in _entityCollection, even when a section does not commit.
                    List<EngineLogBookVesselSetupViewModel> multipleEntity;

                    // Set when any copied value differs from what a row holds; it gates each
                    // commit step and is reset before each section's copy loop.
                    bool isDataChange = false;


                    //generators maker
                    if (_generatorList != null)
                    {
                        // This and every later section sits inside the _generatorList null check,
                        // since each one sizes its rows from _generatorList.Count. Maker rows hold
                        // one component id per generator.
                        setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.Generator_Maker_Model);


                        // ToList takes a snapshot, so the Remove and AddRange calls made on
                        // _entityCollection at commit time do not disturb this working list.
                        multipleEntity = _entityCollection
                                 .Where(x => x.EngineLogBookSetupId == setupValue).ToList();
                       

                        //case override
                        if (!_isDieselGeneratorAvailable)
                        {
                            // Only stored rows can be flagged here. The resize step below clears
                            // the flags again whenever the row and generator counts differ; when
                            // they are equal the flags stay, and the copy loop sees no live rows.
                            if (multipleEntity != null && multipleEntity.Any())
                            {
                                // Flags are set on the stored objects themselves, so they take
                                // effect in _entityCollection whether or not this section later
                                // commits.
                                foreach (var vessel in multipleEntity)
                                {
                                    vessel.IsDeleted = true;
                                }
                            }
                        }

                        // ToList never yields null, so in practice this is the empty case.
                        // Example: 3 generators and no stored maker rows give 3 new rows, and the
                        // resize step below then finds equal counts.
                        if (multipleEntity == null || (multipleEntity != null && !multipleEntity.Any()))
                        {
                            // create a dummy set
                            multipleEntity = new List<EngineLogBookVesselSetupViewModel>(_generatorList.Count);
                            for (int i = 0; i < _generatorList.Count; i++)
                            {
                                // New rows get only their key and vessel id here; the copy loop
                                // fills SetupAnswer and SequenceNumber. They reach
                                // _entityCollection only through the commit step.
                                var vesselSetup = new EngineLogBookVesselSetupViewModel(NavigationContext);

                                vesselSetup.EngineLogBookSetupId = setupValue;
                                // The vessel id ties each new row to the vessel being set up; rows
                                // found in _entityCollection keep whatever VesselId they already
                                // carry.
                                vesselSetup.VesselId = _vesselId;

                                multipleEntity.Add(vesselSetup);
                            }
                        }

                        // Add
                        if (_generatorList.Count > multipleEntity.Count)
                        {
                            // Grow case: every existing row is revived first, then rows are
                            // appended for the extra generators. Example: 2 stored rows and 4
                            // generators revive rows 0 and 1 and add rows for indexes 2 and 3.
                            multipleEntity.ForEach(x => x.IsDeleted = false);
                            // Starting at the current row count means only the missing positions
                            // get a new row, so existing rows keep their pairing with the first
                            // generators.
                            for (int i = multipleEntity.Count; i < _generatorList.Count; i++)
                            {
                                // Same construction as the first-use rows above, so a padded row
                                // and a fresh row look alike to the copy loop.
                                var vesselSetup = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                vesselSetup.EngineLogBookSetupId = setupValue;
                                vesselSetup.VesselId = _vesselId;

                                multipleEntity.Add(vesselSetup);
                            }

                        }
                        else if (_generatorList.Count < multipleEntity.Count)
                        {
                            // Shrink case: every row is revived, then only the trailing rows past
                            // the generator count are flagged. This keeps the live rows at the
                            // front, where the index-based copy loop expects them. Example: 5 rows
                            // and 3 generators flag indexes 4 and 3.
                            multipleEntity.ForEach(x => x.IsDeleted = false);
                            // remove
                            for (int i = multipleEntity.Count - 1; i >= _generatorList.Count; i--)
                            {
                                // The row is flagged rather than removed, so it stays in the list
                                // and is written back with IsDeleted set if the section commits.
                                multipleEntity[i].IsDeleted = true;
                            }
                        }
                        else if (_isDieselGeneratorAvailable)
                        {
                            //  if in case middle one was removed we need to resort the items
                            multipleEntity.ForEach(x => x.IsDeleted = false);
                        }


                        //test data change
                        isDataChange = false;
                        // The bound counts live rows, but the list is indexed by position. This
                        // lines up only because the resize step flags rows at the end of the list
                        // and nowhere else. The live count comes out as either
                        // _generatorList.Count or zero, which keeps _generatorList[i] in range.
                        for (int i = 0; i < multipleEntity.Count(x=> !x.IsDeleted); i++)
                        {
                            // User values
                            if (_generatorList[i].CylinderDetail != null && _generatorList[i].CylinderDetail.Component != null
                                && multipleEntity[i].SetupAnswer != _generatorList[i].CylinderDetail.Component.ComponentId.ToString())
                            {
                                // The maker answer is the component id as text. It is copied only
                                // when the generator has a CylinderDetail with a Component;
                                // otherwise the row keeps its previous answer.
                                multipleEntity[i].SetupAnswer = _generatorList[i].CylinderDetail.Component.ComponentId.ToString();
                                // One differing value is enough to make the whole section commit.
                                isDataChange = true;
                            }

                            // SequenceNumber takes the generator's LabelCount. The child rows of
                            // later sections are looked up by this same number, which is what ties
                            // them to their generator.
                            if (_generatorList[i].CylinderDetail != null
                                && multipleEntity[i].SequenceNumber != _generatorList[i].CylinderDetail.LabelCount)
                            {
                                // Example: a generator whose CylinderDetail.LabelCount is 2 gets a
                                // maker row with SequenceNumber 2.
                                multipleEntity[i].SequenceNumber = _generatorList[i].CylinderDetail.LabelCount;
                                isDataChange = true;
                            }

                        }

                        
                        // if there is a valid data and internal cylinder setup is entered then
                        //only apply changes otherwise return as a no data
                        if (isDataChange)
                        {
                            // Commit step: every stored row with this key is dropped, then the
                            // whole working list is appended, including its deleted rows and any
                            // new ones. Existing rows therefore end up moved to the end of
                            // _entityCollection, in working-list order.
                            var oldSetupValueCollection = _entityCollection
                                   .Where(x => x.EngineLogBookSetupId == setupValue).ToList();
                            // ToList never returns null, so this check always passes; an empty
                            // snapshot simply removes nothing.
                            if (oldSetupValueCollection != null)
                            {
                                // Remove existing values with the given setup
                                for (int i = 0; i < oldSetupValueCollection.Count(); i++)
                                {
                                    // Removing entries listed in a separate snapshot, instead of
                                    // in a live Where query over _entityCollection, avoids
                                    // changing the collection while it is being enumerated.
                                    _entityCollection.Remove(oldSetupValueCollection[i]);
                                }
                            }
                            // Only reached after a change. With no change, rows created above are
                            // dropped along with the local list, and stored rows keep their places
                            // in _entityCollection.
                            _entityCollection.AddRange(multipleEntity);

                        }
               


                //diesel crank shaft  - count only
                setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.Diesel_Compressor_Crank_Shaft_Count);


                // Speed-type section: one row per generator whose answer is the enum key of
                // SelectedGeneratorSpeedType. Unlike the maker section, the resize, copy and
                // commit steps here run only when a diesel generator is available.
                multipleEntity = _entityCollection
                         .Where(x => x.EngineLogBookSetupId == setupValue).ToList();


                //case override
                if (!_isDieselGeneratorAvailable)
                {
                    // Without a diesel generator the stored rows are only flagged deleted; nothing
                    // is created, copied or committed, and the flags take effect through the
                    // shared row objects.
                    if (multipleEntity != null && multipleEntity.Any())
                    {
                        multipleEntity.ForEach(x => x.IsDeleted = true);
                    }
                }
                else
                {
                    // First use of this key with a diesel generator present: one blank row per
                    // generator, so the resize step below finds equal counts.
                    if (multipleEntity == null || (multipleEntity != null && !multipleEntity.Any()))
                    {
                        // create a dummy set
                        multipleEntity = new List<EngineLogBookVesselSetupViewModel>();
                        for (int i = 0; i < _generatorList.Count; i++)
                        {
                            var vesselSetup = new EngineLogBookVesselSetupViewModel(NavigationContext);

                            vesselSetup.EngineLogBookSetupId = setupValue;
                            // New rows carry _vesselId, like those of the maker section.
                            vesselSetup.VesselId = _vesselId;

                            multipleEntity.Add(vesselSetup);
                        }
                    }

                    // Add
                    if (_generatorList.Count > multipleEntity.Count)
                    {
                        // Grow case, as for maker rows: existing rows are revived and new ones are
                        // appended up to _generatorList.Count.
                        multipleEntity.ForEach(x => x.IsDeleted = false);
                        for (int i = multipleEntity.Count; i < _generatorList.Count; i++)
                        {
                            var vesselSetup = new EngineLogBookVesselSetupViewModel(NavigationContext);
                            vesselSetup.EngineLogBookSetupId = setupValue;
                            vesselSetup.VesselId = _vesselId;

                            multipleEntity.Add(vesselSetup);
                        }

                    }
                    else if (_generatorList.Count < multipleEntity.Count)
                    {
                        // Shrink case. Example: 4 rows and 2 generators revive all four, then flag
                        // indexes 3 and 2.
                        multipleEntity.ForEach(x => x.IsDeleted = false);
                        // remove
                        for (int i = multipleEntity.Count - 1; i >= _generatorList.Count; i--)
                        {
                            multipleEntity[i].IsDeleted = true;
                        }
                    }
                    else
                    {
                        //  if in case middle one was removed we need to resort the items
                        multipleEntity.ForEach(x => x.IsDeleted = false);
                    }


                    //test data change
                    isDataChange = false;
                    // This loop is reached only on the diesel branch, where the resize leaves the
                    // live row count equal to _generatorList.Count (with new rows starting
                    // undeleted). The inner check therefore compares two equal numbers.
                    for (int i = 0; i < multipleEntity.Count(x => !x.IsDeleted); i++)
                    {
                        // User values  
                            if (_generatorList.Count <= multipleEntity.Where(x => !x.IsDeleted).Count())
                            {
                                // The speed type is stored as its enum key string. Unlike the
                                // other fields, it is copied even when the generator has no
                                // CylinderDetail.
                                if (multipleEntity[i].SetupAnswer != EnumsHelper.GetKeyValue(_generatorList[i].SelectedGeneratorSpeedType))
                                {
                                    multipleEntity[i].SetupAnswer = EnumsHelper.GetKeyValue(_generatorList[i].SelectedGeneratorSpeedType);
                                    isDataChange = true;
                                }
                                // SequenceNumber is copied only when CylinderDetail exists, so a
                                // generator without one leaves its row's number unchanged.
                                if (_generatorList[i].CylinderDetail != null 
                                    && multipleEntity[i].SequenceNumber != _generatorList[i].CylinderDetail.LabelCount)
                                {
                                    multipleEntity[i].SequenceNumber = _generatorList[i].CylinderDetail.LabelCount;
                                    isDataChange = true;
                                }

                            }                             


                    }

                    // if there is a valid data and internal cylinder setup is entered then
                    //only apply changes otherwise return as a no data
                    if (isDataChange)
                    {
                        // Commit step for the speed-type rows, done once after all generators have
                        // been compared.
                        var oldSetupValueCollection = _entityCollection
                               .Where(x => x.EngineLogBookSetupId == setupValue).ToList();
                        if (oldSetupValueCollection != null)
                        {
                            // Remove existing values with the given setup
                            for (int i = 0; i < oldSetupValueCollection.Count(); i++)
                            {
                                // The snapshot keeps these removals from disturbing the query that
                                // found the rows.
                                _entityCollection.Remove(oldSetupValueCollection[i]);
                            }
                        }
                        // Revived, trimmed and newly created rows are all written back, so
                        // trailing rows stay stored but flagged deleted.
                        _entityCollection.AddRange(multipleEntity);

                    }
                }
                    //cylinder detail
                    setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.Number_Of_Cylinders);


                // Cylinder section, on two levels. A parent row per generator holds CylinderCount.
                // Under it, child rows with the Cylinder_Detail key hold one row per entry of the
                // generator's CylinderMappingCollection, sharing the parent's SequenceNumber.
                multipleEntity = _entityCollection
                         .Where(x => x.EngineLogBookSetupId == setupValue).ToList();


                //case override
                if (!_isDieselGeneratorAvailable)
                {
                    // Only the parent rows are flagged here; no child cylinder rows are visited
                    // when no diesel generator is available.
                    if (multipleEntity != null && multipleEntity.Any())
                    {
                        multipleEntity.ForEach(x => x.IsDeleted = true);
                    }
                }
                else
                {
                    
                    // One blank parent row per generator when none are stored yet.
                    if (multipleEntity == null || (multipleEntity != null && !multipleEntity.Any()))
                    {
                        // create a dummy set
                        multipleEntity = new List<EngineLogBookVesselSetupViewModel>();
                        for (int i = 0; i < _generatorList.Count; i++)
                        {
                            var vesselSetup = new EngineLogBookVesselSetupViewModel(NavigationContext);

                            vesselSetup.EngineLogBookSetupId = setupValue;
                            vesselSetup.VesselId = _vesselId;

                            multipleEntity.Add(vesselSetup);
                        }
                    }

                    // Add
                    if (_generatorList.Count > multipleEntity.Count)
                    {
                        // Grow case for parent rows: revive existing rows, then append new ones up
                        // to the generator count.
                        multipleEntity.ForEach(x => x.IsDeleted = false);
                        for (int i = multipleEntity.Count; i < _generatorList.Count; i++)
                        {
                            var vesselSetup = new EngineLogBookVesselSetupViewModel(NavigationContext);
                            vesselSetup.EngineLogBookSetupId = setupValue;
                            vesselSetup.VesselId = _vesselId;

                            multipleEntity.Add(vesselSetup);
                        }

                    }
                    else if (_generatorList.Count < multipleEntity.Count)
                    {
                        // Shrink case for parent rows: flags only the rows past the generator
                        // count.
                        multipleEntity.ForEach(x => x.IsDeleted = false);
                        // remove
                        for (int i = multipleEntity.Count - 1; i >= _generatorList.Count; i--)
                        {
                            multipleEntity[i].IsDeleted = true;
                        }
                    }
                    else
                    {
                        //  if in case middle one was removed we need to resort the items
                        multipleEntity.ForEach(x => x.IsDeleted = false);
                    }


                    //test data change
                    isDataChange = false; 
                    // Generators missing a CylinderDetail or its CylinderMappingCollection leave
                    // both their parent row and their cylinder rows untouched.
                    for (int i = 0; i < multipleEntity.Count(x => !x.IsDeleted); i++)
                    {
                        // User values
                        if (_generatorList[i].CylinderDetail != null
                            && _generatorList[i].CylinderDetail.CylinderMappingCollection != null)
                        {
                            // The parent answer is the cylinder count as text; for example, a
                            // count of 6 is stored as its ToString form "6".
                            if (multipleEntity[i].SetupAnswer
                                != _generatorList[i].CylinderDetail.CylinderCount.ToString())
                            {
                                multipleEntity[i].SetupAnswer = _generatorList[i].CylinderDetail.CylinderCount.ToString();
                                isDataChange = true;
                            }

                            // The SequenceNumber must be brought up to date before the child
                            // lookup below, because that lookup filters on this row's
                            // SequenceNumber.
                            if (multipleEntity[i].SequenceNumber != _generatorList[i].CylinderDetail.LabelCount)
                            {
                                multipleEntity[i].SequenceNumber = _generatorList[i].CylinderDetail.LabelCount;
                                isDataChange = true;
                            }

                            // Child rows use a separate setup key, so they never appear in the
                            // parent snapshot for Number_Of_Cylinders.
                            var internalSetupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.Cylinder_Detail);


                            //fetch only internal cylinder system
                            var internalCylinderCollection = _entityCollection
                                   .Where(x => x.EngineLogBookSetupId == internalSetupValue && x.SequenceNumber == multipleEntity[i].SequenceNumber).ToList();

                            // The child rows were found by key plus the parent's SequenceNumber.
                            // Example: a generator with LabelCount 2 reads only Cylinder_Detail
                            // rows whose SequenceNumber is 2. If there are none, one blank row is
                            // built per mapping entry.
                            if (internalCylinderCollection == null || (internalCylinderCollection != null && !internalCylinderCollection.Any()))
                            {
                                // create a dummy set
                                internalCylinderCollection = new List<EngineLogBookVesselSetupViewModel>(_generatorList[i].CylinderDetail.CylinderMappingCollection.Count);
                                for (int j = 0; j < _generatorList[i].CylinderDetail.CylinderMappingCollection.Count; j++)
                                {
                                    // New child rows get their key and vessel id here; their
                                    // SequenceNumber and CylinderCounter are set in the copy loop
                                    // below.
                                    var vesselSetup = new EngineLogBookVesselSetupViewModel(NavigationContext);

                                    vesselSetup.EngineLogBookSetupId = internalSetupValue;
                                    vesselSetup.VesselId = _vesselId;

                                    internalCylinderCollection.Add(vesselSetup);
                                }
                            }

                            // Add
                            if (_generatorList[i].CylinderDetail.CylinderMappingCollection.Count > internalCylinderCollection.Count)
                            {
                                // Grow case for cylinder rows: revive stored rows and append new
                                // ones until there is one per mapping entry.
                                internalCylinderCollection.ForEach(x => x.IsDeleted = false);
                                for (int j = internalCylinderCollection.Count; j < _generatorList[i].CylinderDetail.CylinderMappingCollection.Count; j++)
                                {
                                    var vesselSetup = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                    vesselSetup.EngineLogBookSetupId = internalSetupValue;
                                    vesselSetup.VesselId = _vesselId;

                                    internalCylinderCollection.Add(vesselSetup);
                                }

                            }
                            else if (_generatorList[i].CylinderDetail.CylinderMappingCollection.Count < internalCylinderCollection.Count)
                            {
                                // Shrink case for cylinder rows. Example: 8 stored rows and 6
                                // mappings flag indexes 7 and 6, leaving 0 to 5 live.
                                internalCylinderCollection.ForEach(x => x.IsDeleted = false);
                                // remove
                                for (int j = internalCylinderCollection.Count - 1; j >= _generatorList[i].CylinderDetail.CylinderMappingCollection.Count; j--)
                                {
                                    // Trailing cylinder rows are flagged, not removed, and are
                                    // written back flagged when this generator's rows commit.
                                    internalCylinderCollection[j].IsDeleted = true;
                                }
                            }
                            else
                            {
                                //  if in case middle one was removed we need to resort the items
                                internalCylinderCollection.ForEach(x => x.IsDeleted = false);
                            }

                            // Cylinder rows pair with mapping entries by position, just as parent
                            // rows pair with generators. Because trimming leaves the live rows at
                            // the front, j stays within CylinderMappingCollection.
                            for (int j = 0; j < internalCylinderCollection.Where(x => !x.IsDeleted).Count(); j++)
                            {
                                if (_generatorList[i].CylinderDetail.CylinderMappingCollection.Any())
                                {
                                    // A mapping entry without a ComponentDetail leaves the row's
                                    // answer as it was; the other two fields are still copied.
                                    if (_generatorList[i].CylinderDetail.CylinderMappingCollection[j].ComponentDetail != null
                                        && internalCylinderCollection[j].SetupAnswer
                                        != _generatorList[i].CylinderDetail.CylinderMappingCollection[j].ComponentDetail.ComponentId.ToString())
                                    {
                                        // Each cylinder row's answer is the mapped component id as
                                        // text.
                                        internalCylinderCollection[j].SetupAnswer = _generatorList[i].CylinderDetail.CylinderMappingCollection[j].ComponentDetail.ComponentId.ToString();
                                        isDataChange = true;
                                    }

                                    // Child rows carry the parent generator's LabelCount, which is
                                    // the number both the lookup above and the commit below filter
                                    // on.
                                    if (internalCylinderCollection[j].SequenceNumber != _generatorList[i].CylinderDetail.LabelCount)
                                    {
                                        internalCylinderCollection[j].SequenceNumber = _generatorList[i].CylinderDetail.LabelCount;
                                        isDataChange = true;
                                    }

                                    // CylinderCounter holds the mapping entry's own LabelCount,
                                    // numbering the cylinder within its generator.
                                    if (internalCylinderCollection[j].CylinderCounter
                                      != _generatorList[i].CylinderDetail.CylinderMappingCollection[j].LabelCount)
                                    {
                                        // Example: in a generator labelled 2, a mapping entry with
                                        // LabelCount 3 gives a row with SequenceNumber 2 and
                                        // CylinderCounter 3.
                                        internalCylinderCollection[j].CylinderCounter = _generatorList[i].CylinderDetail.CylinderMappingCollection[j].LabelCount;
                                        isDataChange = true;
                                    }
                                }

                            }

                            // if there is a valid data and internal cylinder setup is entered then
                            //only apply changes otherwise return as a no data
                            if (isDataChange)
                            {
                                // isDataChange is not reset per generator, and it also covers the
                                // parent row's updates. Once any change is seen, this generator's
                                // cylinder rows and every later generator's are replaced.
                                // Replacing unchanged rows re-adds the same objects at the end of
                                // _entityCollection.
                                var oldSetupValueCollection = _entityCollection
                                       .Where(x => x.EngineLogBookSetupId == internalSetupValue && x.SequenceNumber == multipleEntity[i].SequenceNumber).ToList();
                                // ToList never yields null, so the removal loop always runs,
                                // possibly over zero rows.
                                if (oldSetupValueCollection != null)
                                {
                                    // Remove existing values with the given setup
                                    for (int l = 0; l < oldSetupValueCollection.Count(); l++)
                                    {
                                        // Only rows with this generator's SequenceNumber are
                                        // removed, so other generators' cylinder rows stay where
                                        // they are.
                                        _entityCollection.Remove(oldSetupValueCollection[l]);
                                    }
                                }

                                // Revived, flagged and new cylinder rows for this generator are
                                // appended together.
                                _entityCollection.AddRange(internalCylinderCollection);

                            }

                        }


                    }



                    // if there is a valid data and internal cylinder setup is entered then
                    //only apply changes otherwise return as a no data
                    if (isDataChange)
                    {
                        // Parent commit runs once after all generators. Because the parent and
                        // child changes share isDataChange, a change in cylinder rows alone also
                        // rewrites the parent rows.
                        var oldSetupValueCollection = _entityCollection
                               .Where(x => x.EngineLogBookSetupId == setupValue).ToList();
                        if (oldSetupValueCollection != null)
                        {
                            // Remove existing values with the given setup
                            for (int i = 0; i < oldSetupValueCollection.Count(); i++)
                            {
                                _entityCollection.Remove(oldSetupValueCollection[i]);
                            }
                        }
                        // Parent rows re-enter _entityCollection after the child rows appended
                        // inside the loop.
                        _entityCollection.AddRange(multipleEntity);

                    }

                }

                //turbo charger count
                setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.Diesel_Generator_TurboChargers);


                // Turbocharger section, using the two-level scheme of the cylinder section. Parent
                // rows hold TurboChargersCount; child rows with the Diesel_CompressorTurboCharger
                // key hold one row per TurboChargerMappingCollection entry, under the parent's
                // SequenceNumber.
                multipleEntity = _entityCollection
                         .Where(x => x.EngineLogBookSetupId == setupValue).ToList();


                //case override
                if (!_isDieselGeneratorAvailable)
                {
                    // Without a diesel generator only the parent turbocharger rows are flagged;
                    // their child rows are not visited.
                    if (multipleEntity != null && multipleEntity.Any())
                    {
                        multipleEntity.ForEach(x => x.IsDeleted = true);
                    }
                }
                else
                {

                    // First use of this key: one blank parent row per generator.
                    if (multipleEntity == null || (multipleEntity != null && !multipleEntity.Any()))
                    {
                        // create a dummy set
                        multipleEntity = new List<EngineLogBookVesselSetupViewModel>();
                        for (int i = 0; i < _generatorList.Count; i++)
                        {
                            var vesselSetup = new EngineLogBookVesselSetupViewModel(NavigationContext);

                            vesselSetup.EngineLogBookSetupId = setupValue;
                            vesselSetup.VesselId = _vesselId;

                            multipleEntity.Add(vesselSetup);
                        }
                    }

                    // Add
                    if (_generatorList.Count > multipleEntity.Count)
                    {
                        // Grow case: revive, then pad to one parent row per generator.
                        multipleEntity.ForEach(x => x.IsDeleted = false);
                        for (int i = multipleEntity.Count; i < _generatorList.Count; i++)
                        {
                            var vesselSetup = new EngineLogBookVesselSetupViewModel(NavigationContext);
                            vesselSetup.EngineLogBookSetupId = setupValue;
                            vesselSetup.VesselId = _vesselId;

                            multipleEntity.Add(vesselSetup);
                        }

                    }
                    else if (_generatorList.Count < multipleEntity.Count)
                    {
                        // Shrink case: flag parent rows whose index is at or past the generator
                        // count.
                        multipleEntity.ForEach(x => x.IsDeleted = false);
                        // remove
                        for (int i = multipleEntity.Count - 1; i >= _generatorList.Count; i--)
                        {
                            multipleEntity[i].IsDeleted = true;
                        }
                    }
                    else
                    {
                        //  if in case middle one was removed we need to resort the items
                        multipleEntity.ForEach(x => x.IsDeleted = false);
                    }


                    //test data change
                    isDataChange = false;
                    // A generator is processed only when both its CylinderDetail and its
                    // TurboChargerMappingCollection are set.
                    for (int i = 0; i < multipleEntity.Count(x => !x.IsDeleted); i++)
                    {
                        // User values
                        if (_generatorList[i].CylinderDetail != null
                            && _generatorList[i].CylinderDetail.TurboChargerMappingCollection != null)
                        {
                            // The parent answer is the turbocharger count as text.
                            if (multipleEntity[i].SetupAnswer
                                != _generatorList[i].CylinderDetail.TurboChargersCount.ToString())
                            {
                                multipleEntity[i].SetupAnswer = _generatorList[i].CylinderDetail.TurboChargersCount.ToString();
                                isDataChange = true;
                            }

                            // SequenceNumber is updated first so the child lookup below uses the
                            // generator's current LabelCount.
                            if (multipleEntity[i].SequenceNumber != _generatorList[i].CylinderDetail.LabelCount)
                            {
                                multipleEntity[i].SequenceNumber = _generatorList[i].CylinderDetail.LabelCount;
                                isDataChange = true;
                            }

                            // Key for per-turbocharger child rows, kept apart from the
                            // Cylinder_Detail rows by key although both share the generator's
                            // SequenceNumber.
                            var internalSetupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.Diesel_CompressorTurboCharger);


                            //fetch only internal cylinder system
                            var internalCylinderCollection = _entityCollection
                                   .Where(x => x.EngineLogBookSetupId == internalSetupValue && x.SequenceNumber == multipleEntity[i].SequenceNumber).ToList();

                            // Child rows come from the same key-plus-SequenceNumber lookup as in
                            // the cylinder section; when none exist, one blank row is made per
                            // turbocharger mapping.
                            if (internalCylinderCollection == null || (internalCylinderCollection != null && !internalCylinderCollection.Any()))
                            {
                                // create a dummy set
                                internalCylinderCollection = new List<EngineLogBookVesselSetupViewModel>(_generatorList[i].CylinderDetail.TurboChargerMappingCollection.Count);
                                for (int j = 0; j < _generatorList[i].CylinderDetail.TurboChargerMappingCollection.Count; j++)
                                {
                                    var vesselSetup = new EngineLogBookVesselSetupViewModel(NavigationContext);

                                    vesselSetup.EngineLogBookSetupId = internalSetupValue;
                                    vesselSetup.VesselId = _vesselId;

                                    internalCylinderCollection.Add(vesselSetup);
                                }
                            }

                            // Add
                            if (_generatorList[i].CylinderDetail.TurboChargerMappingCollection.Count > internalCylinderCollection.Count)
                            {
                                // Grow case for turbocharger rows, sized against
                                // TurboChargerMappingCollection.
                                internalCylinderCollection.ForEach(x => x.IsDeleted = false);
                                for (int j = internalCylinderCollection.Count; j < _generatorList[i].CylinderDetail.TurboChargerMappingCollection.Count; j++)
                                {
                                    var vesselSetup = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                    vesselSetup.EngineLogBookSetupId = internalSetupValue;
                                    vesselSetup.VesselId = _vesselId;

                                    internalCylinderCollection.Add(vesselSetup);
                                }

                            }
                            else if (_generatorList[i].CylinderDetail.TurboChargerMappingCollection.Count < internalCylinderCollection.Count)
                            {
                                // Shrink case for turbocharger rows; only the tail beyond the
                                // mapping count is flagged.
                                internalCylinderCollection.ForEach(x => x.IsDeleted = false);
                                // remove
                                for (int j = internalCylinderCollection.Count - 1; j >= _generatorList[i].CylinderDetail.TurboChargerMappingCollection.Count; j--)
                                {
                                    internalCylinderCollection[j].IsDeleted = true;
                                }
                            }
                            else
                            {
                                //  if in case middle one was removed we need to resort the items
                                internalCylinderCollection.ForEach(x => x.IsDeleted = false);
                            }

                            //test data change
                            for (int j = 0; j < internalCylinderCollection.Count(x => !x.IsDeleted); j++)
                            {
                                // Per-turbocharger values are written only when the same
                                // generator's CylinderMappingCollection has entries. The rows
                                // themselves are still sized and indexed against
                                // TurboChargerMappingCollection.
                                if (_generatorList[i].CylinderDetail.CylinderMappingCollection.Any())
                                {
                                    // The component id is copied only from entries that have a
                                    // ComponentDetail.
                                    if (_generatorList[i].CylinderDetail.TurboChargerMappingCollection[j].ComponentDetail != null
                                        && internalCylinderCollection[j].SetupAnswer
                                        != _generatorList[i].CylinderDetail.TurboChargerMappingCollection[j].ComponentDetail.ComponentId.ToString())
                                    {
                                        internalCylinderCollection[j].SetupAnswer = _generatorList[i].CylinderDetail.TurboChargerMappingCollection[j].ComponentDetail.ComponentId.ToString();
                                        isDataChange = true;
                                    }

                                    // Like cylinder rows, turbocharger rows take the parent
                                    // generator's LabelCount as their SequenceNumber.
                                    if (internalCylinderCollection[j].SequenceNumber != _generatorList[i].CylinderDetail.LabelCount)
                                    {
                                        internalCylinderCollection[j].SequenceNumber = _generatorList[i].CylinderDetail.LabelCount;
                                        isDataChange = true;
                                    }

                                    // CylinderCounter here holds the turbocharger mapping's
                                    // LabelCount, numbering the turbocharger within its generator.
                                    if (internalCylinderCollection[j].CylinderCounter
                                      != _generatorList[i].CylinderDetail.TurboChargerMappingCollection[j].LabelCount)
                                    {
                                        internalCylinderCollection[j].CylinderCounter = _generatorList[i].CylinderDetail.TurboChargerMappingCollection[j].LabelCount;
                                        isDataChange = true;
                                    }
                                }
                            }

                            // if there is a valid data and internal cylinder setup is entered then
                            //only apply changes otherwise return as a no data
                            if (isDataChange)
                            {
                                // As in the cylinder section, the flag is cumulative across
                                // generators, so after the first change every later generator's
                                // turbocharger rows are also swapped.
                                var oldSetupValueCollection = _entityCollection
                                       .Where(x => x.EngineLogBookSetupId == internalSetupValue && x.SequenceNumber == multipleEntity[i].SequenceNumber).ToList();
                                if (oldSetupValueCollection != null)
                                {
                                    // Remove existing values with the given setup
                                    for (int l = 0; l < oldSetupValueCollection.Count(); l++)
                                    {
                                        _entityCollection.Remove(oldSetupValueCollection[l]);
                                    }
                                }
                                // All of this generator's turbocharger rows go back, including
                                // those flagged deleted by trimming.
                                _entityCollection.AddRange(internalCylinderCollection);

                            }

                        }

                    }

                    // if there is a valid data and internal cylinder setup is entered then
                    //only apply changes otherwise return as a no data
                    if (isDataChange)
                    {
                        // Parent turbocharger rows commit once after the loop, driven by parent or
                        // child changes alike.
                        var oldSetupValueCollection = _entityCollection
                               .Where(x => x.EngineLogBookSetupId == setupValue).ToList();
                        if (oldSetupValueCollection != null)
                        {
                            // Remove existing values with the given setup
                            for (int i = 0; i < oldSetupValueCollection.Count(); i++)
                            {
                                _entityCollection.Remove(oldSetupValueCollection[i]);
                            }
                        }
                        // Appended after any child rows that the loop already wrote back.
                        _entityCollection.AddRange(multipleEntity);

                    }
                }
                //air-coolers count
                setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.Diesel_Generator_AirCoolers);


                // Air-cooler section with the same two-level scheme. Parent rows hold
                // AirCoolersCount; child rows, stored under the Diesel_Generator_EngineBore key,
                // hold one row per AirCoolersMappingCollection entry.
                multipleEntity = _entityCollection
                         .Where(x => x.EngineLogBookSetupId == setupValue).ToList();


                //case override
                if (!_isDieselGeneratorAvailable)
                {
                    // Without a diesel generator only the parent air-cooler rows are flagged;
                    // their child rows are left untouched.
                    if (multipleEntity != null && multipleEntity.Any())
                    {
                        multipleEntity.ForEach(x => x.IsDeleted = true);
                    }
                }
                else
                {

                    // First use of this key: one blank parent row per generator.
                    if (multipleEntity == null || (multipleEntity != null && !multipleEntity.Any()))
                    {
                        // create a dummy set
                        multipleEntity = new List<EngineLogBookVesselSetupViewModel>();
                        for (int i = 0; i < _generatorList.Count; i++)
                        {
                            var vesselSetup = new EngineLogBookVesselSetupViewModel(NavigationContext);

                            vesselSetup.EngineLogBookSetupId = setupValue;
                            vesselSetup.VesselId = _vesselId;

                            multipleEntity.Add(vesselSetup);
                        }
                    }

                    // Add
                    if (_generatorList.Count > multipleEntity.Count)
                    {
                        // Grow case for parent air-cooler rows.
                        multipleEntity.ForEach(x => x.IsDeleted = false);
                        for (int i = multipleEntity.Count; i < _generatorList.Count; i++)
                        {
                            var vesselSetup = new EngineLogBookVesselSetupViewModel(NavigationContext);
                            vesselSetup.EngineLogBookSetupId = setupValue;
                            vesselSetup.VesselId = _vesselId;

                            multipleEntity.Add(vesselSetup);
                        }

                    }
                    else if (_generatorList.Count < multipleEntity.Count)
                    {
                        // Shrink case. Example: 3 rows and 1 generator flag indexes 2 and 1.
                        multipleEntity.ForEach(x => x.IsDeleted = false);
                        // remove
                        for (int i = multipleEntity.Count - 1; i >= _generatorList.Count; i--)
                        {
                            multipleEntity[i].IsDeleted = true;
                        }
                    }
                    else
                    {
                        //  if in case middle one was removed we need to resort the items
                        multipleEntity.ForEach(x => x.IsDeleted = false);
                    }


                    //test data change
                    isDataChange = false;
                    // A generator is processed only when its CylinderDetail and
                    // AirCoolersMappingCollection are both set.
                    for (int i = 0; i < multipleEntity.Count(x => !x.IsDeleted); i++)
                    {
                        // User values
                        if (_generatorList[i].CylinderDetail != null
                            && _generatorList[i].CylinderDetail.AirCoolersMappingCollection != null)
                        {
                            // The parent answer is the air-cooler count as text.
                            if (multipleEntity[i].SetupAnswer
                                != _generatorList[i].CylinderDetail.AirCoolersCount.ToString())
                            {
                                multipleEntity[i].SetupAnswer = _generatorList[i].CylinderDetail.AirCoolersCount.ToString();
                                isDataChange = true;
                            }

                            // Updated before the child lookup, which filters on this value.
                            if (multipleEntity[i].SequenceNumber != _generatorList[i].CylinderDetail.LabelCount)
                            {
                                multipleEntity[i].SequenceNumber = _generatorList[i].CylinderDetail.LabelCount;
                                isDataChange = true;
                            }

                            // Child key for the per-air-cooler rows; the name is used as it
                            // stands, and these rows are sized from AirCoolersMappingCollection.
                            var internalSetupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.Diesel_Generator_EngineBore);


                            //fetch only internal cylinder system
                            var internalCylinderCollection = _entityCollection
                                   .Where(x => x.EngineLogBookSetupId == internalSetupValue && x.SequenceNumber == multipleEntity[i].SequenceNumber).ToList();

                            // One blank child row per air-cooler mapping when none are stored
                            // under this generator's SequenceNumber.
                            if (internalCylinderCollection == null || (internalCylinderCollection != null && !internalCylinderCollection.Any()))
                            {
                                // create a dummy set
                                internalCylinderCollection = new List<EngineLogBookVesselSetupViewModel>(_generatorList[i].CylinderDetail.AirCoolersMappingCollection.Count);
                                for (int j = 0; j < _generatorList[i].CylinderDetail.AirCoolersMappingCollection.Count; j++)
                                {
                                    var vesselSetup = new EngineLogBookVesselSetupViewModel(NavigationContext);

                                    vesselSetup.EngineLogBookSetupId = internalSetupValue;
                                    vesselSetup.VesselId = _vesselId;

                                    internalCylinderCollection.Add(vesselSetup);
                                }
                            }

                            // Add
                            if (_generatorList[i].CylinderDetail.AirCoolersMappingCollection.Count > internalCylinderCollection.Count)
                            {
                                // Grow case for air-cooler rows.
                                internalCylinderCollection.ForEach(x => x.IsDeleted = false);
                                for (int j = internalCylinderCollection.Count; j < _generatorList[i].CylinderDetail.AirCoolersMappingCollection.Count; j++)
                                {
                                    var vesselSetup = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                    vesselSetup.EngineLogBookSetupId = internalSetupValue;
                                    vesselSetup.VesselId = _vesselId;

                                    internalCylinderCollection.Add(vesselSetup);
                                }

                            }
                            else if (_generatorList[i].CylinderDetail.AirCoolersMappingCollection.Count < internalCylinderCollection.Count)
                            {
                                // Shrink case for air-cooler rows; only trailing rows are flagged,
                                // keeping the live ones at the front for positional pairing.
                                internalCylinderCollection.ForEach(x => x.IsDeleted = false);
                                // remove
                                for (int j = internalCylinderCollection.Count - 1; j >= _generatorList[i].CylinderDetail.AirCoolersMappingCollection.Count; j--)
                                {
                                    internalCylinderCollection[j].IsDeleted = true;
                                }
                            }
                            else
                            {
                                //  if in case middle one was removed we need to resort the items
                                internalCylinderCollection.ForEach(x => x.IsDeleted = false);
                            }

                            //test data change
                            for (int j = 0; j < internalCylinderCollection.Count(x => !x.IsDeleted); j++)
                            {
                                // As in the turbocharger section, values are written only when the
                                // generator's CylinderMappingCollection has entries, while rows
                                // are indexed by AirCoolersMappingCollection.
                                if (_generatorList[i].CylinderDetail.CylinderMappingCollection.Any())
                                {
                                    // Component id text is copied only from entries that have a
                                    // ComponentDetail.
                                    if (_generatorList[i].CylinderDetail.AirCoolersMappingCollection[j].ComponentDetail != null
                                        && internalCylinderCollection[j].SetupAnswer
                                        != _generatorList[i].CylinderDetail.AirCoolersMappingCollection[j].ComponentDetail.ComponentId.ToString())
                                    {
                                        internalCylinderCollection[j].SetupAnswer = _generatorList[i].CylinderDetail.AirCoolersMappingCollection[j].ComponentDetail.ComponentId.ToString();
                                        isDataChange = true;
                                    }

                                    // Child rows take the parent's LabelCount so the commit below
                                    // finds them again.
                                    if (internalCylinderCollection[j].SequenceNumber != _generatorList[i].CylinderDetail.LabelCount)
                                    {
                                        internalCylinderCollection[j].SequenceNumber = _generatorList[i].CylinderDetail.LabelCount;
                                        isDataChange = true;
                                    }

                                    // CylinderCounter holds the air-cooler mapping's LabelCount,
                                    // numbering the cooler within its generator.
                                    if (internalCylinderCollection[j].CylinderCounter
                                      != _generatorList[i].CylinderDetail.AirCoolersMappingCollection[j].LabelCount)
                                    {
                                        internalCylinderCollection[j].CylinderCounter = _generatorList[i].CylinderDetail.AirCoolersMappingCollection[j].LabelCount;
                                        isDataChange = true;
                                    }
                                }
                            }

                            // if there is a valid data and internal cylinder setup is entered then
                            //only apply changes otherwise return as a no data
                            if (isDataChange)
                            {
                                // The cumulative flag applies here too: after the first change,
                                // every later generator's air-cooler rows are also replaced.
                                var oldSetupValueCollection = _entityCollection
                                       .Where(x => x.EngineLogBookSetupId == internalSetupValue && x.SequenceNumber == multipleEntity[i].SequenceNumber).ToList();
                                if (oldSetupValueCollection != null)
                                {
                                    // Remove existing values with the given setup
                                    for (int l = 0; l < oldSetupValueCollection.Count(); l++)
                                    {
                                        _entityCollection.Remove(oldSetupValueCollection[l]);
                                    }
                                }

                                // This generator's air-cooler rows are appended after the old ones
                                // are removed.
                                _entityCollection.AddRange(internalCylinderCollection);

                            }

                        }

                    }

                    // if there is a valid data and internal cylinder setup is entered then
                    //only apply changes otherwise return as a no data
                    if (isDataChange)
                    {
                        // Final parent commit, driven by parent or child changes alike.
                        var oldSetupValueCollection = _entityCollection
                               .Where(x => x.EngineLogBookSetupId == setupValue).ToList();
                        if (oldSetupValueCollection != null)
                        {
                            // Remove existing values with the given setup
                            for (int i = 0; i < oldSetupValueCollection.Count(); i++)
                            {
                                _entityCollection.Remove(oldSetupValueCollection[i]);
                            }
                        }
                        // After this, the air-cooler parent rows sit at the end of
                        // _entityCollection whenever this section committed.
                        _entityCollection.AddRange(multipleEntity);

                    }

                }

                    }
                }
            }
        }
    }
}
