/*
 * Copies the propeller settings of _selectedPropulsionViewModel into _entityCollection. Each
 * answer there is an EngineLogBookVesselSetupViewModel keyed by an EngineLogBookSetupId taken from
 * EnumsHelper.GetKeyValue. SetPropellerDetails handles five keys in a fixed order: the propeller
 * count, one physical pitch answer per pitch row, one pitch component answer per pitch row, the
 * torsion meter flag, and the count of shafts with a torsion meter. Single answers are found or
 * created, overwritten only when their text differs, and then moved to the end of the collection.
 * Per-row answers are grown or trimmed to match PropellerPitchCollection, and surplus rows stay in
 * the collection flagged IsDeleted instead of being removed.
 */
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.SetupLogBook
{
    public partial class SetupEngineLogBookDataViewModel : BaseViewModel
    {
        /// <summary>
        /// Does nothing until _isInitialised is set, and nothing when either the entity collection
        /// or the selected propulsion is null; every answer written here comes from the selected
        /// propulsion alone.
        /// </summary>
        public void SetPropellerDetails()
        {
            if (!_isInitialised)
            {
                return;
            }
            
            if (_entityCollection != null && _selectedPropulsionViewModel != null)
            {
                // Shared by the three single-answer blocks below; each block reassigns it before
                // reading it, so no value carries over from one block to the next.
                EngineLogBookVesselSetupViewModel currentPropellerEntity = null;
                //updating propeller count 
                {
                    var setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.PropellerTotalNumber);

                    // Only the first entity with this key is used; a newly created one joins the
                    // collection only if its answer differs below.
                    currentPropellerEntity = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();

                    if (currentPropellerEntity == null)
                    {
                        currentPropellerEntity = new EngineLogBookVesselSetupViewModel(NavigationContext);
                        currentPropellerEntity.EngineLogBookSetupId = setupValue;
                        currentPropellerEntity.VesselId = _vesselId;
                    }

                    // The count is stored as text, e.g. a PropellerCount of 2 becomes "2"; an
                    // unchanged answer leaves both the entity and the collection untouched.
                    var selectedPropulsionPropellerCount = _selectedPropulsionViewModel.PropellerCount.ToString();

                    if (currentPropellerEntity.SetupAnswer != selectedPropulsionPropellerCount)
                    {
                        currentPropellerEntity.SetupAnswer = selectedPropulsionPropellerCount;
                        currentPropellerEntity.IsDeleted = false;

                        // When an entity already existed this finds that same entity, so the
                        // remove and add pair moves it to the end of the collection instead of
                        // adding it twice; a newly created entity is simply appended.
                        var entityToDelete = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue)
                            .FirstOrDefault();
                        if (entityToDelete != null)
                        {
                            _entityCollection.Remove(entityToDelete);
                        }

                        _entityCollection.Add(currentPropellerEntity);
                    }
                }


                // When PropellerPitchCollection is null both per-row pitch blocks are skipped and
                // their stored answers stay as they were.
                if (_selectedPropulsionViewModel.PropellerPitchCollection != null)
                {
                    //updating propeller physical pitch
                    {
                        var setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.PropellerPhysicalPitch);

                        // Works on a list of the entities stored under this key; entities added to
                        // this list reach _entityCollection only through the AddRange further
                        // down.
                        var existingPropellerPhysicalPitches = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).ToList();
                        // if there are not propeller pitch entered remove all propeller physical pitch answers
                        if (_selectedPropulsionViewModel.PropellerPitchCollection.Count <= 0)
                        {
                            // With no pitch rows every stored answer is flagged deleted; the size
                            // check below then takes the shrinking branch, which clears and resets
                            // the flags and ends with all of them deleted again, e.g. 3 stored
                            // answers and 0 rows leaves indexes 2, 1 and 0 deleted.
                            if (existingPropellerPhysicalPitches != null && existingPropellerPhysicalPitches.Any())
                            {
                                foreach (var existingPropellerPhysicalPitch in existingPropellerPhysicalPitches)
                                {
                                    existingPropellerPhysicalPitch.IsDeleted = true;
                                }
                            }
                        }

                        //no existing physical pitch entity; adding new
                        if (existingPropellerPhysicalPitches == null ||
                            (existingPropellerPhysicalPitches != null && !existingPropellerPhysicalPitches.Any()))
                        {
                            // With nothing stored yet, one fresh entity is made per pitch row, so
                            // the size check below takes the equal branch; with 0 rows the list
                            // stays empty and the matching loop does no work.
                            existingPropellerPhysicalPitches =
                                new List<EngineLogBookVesselSetupViewModel>(_selectedPropulsionViewModel.PropellerPitchCollection
                                    .Count);
                            for (int i = 0;
                                i < _selectedPropulsionViewModel.PropellerPitchCollection.Count;
                                i++)
                            {
                                var model = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                model.EngineLogBookSetupId = setupValue;
                                model.VesselId = _vesselId;
                                existingPropellerPhysicalPitches.Add(model);
                            }

                            existingPropellerPhysicalPitches.ForEach(x => x.IsDeleted = false); //switching on new entries
                        }


                        // After this check the list holds at least one entity per pitch row and
                        // any deleted ones sit at its tail, e.g. 2 stored and 4 rows adds 2
                        // entities, while 4 stored and 2 rows keeps indexes 0 and 1 active and
                        // flags 2 and 3 deleted.
                        if (_selectedPropulsionViewModel.PropellerPitchCollection.Count >
                            existingPropellerPhysicalPitches.Count) //we need more entities to store the data
                        {
                            var missingEntityCount = _selectedPropulsionViewModel.PropellerPitchCollection.Count -
                                                     existingPropellerPhysicalPitches.Count;
                            for (int i = 0;
                                i < missingEntityCount;
                                i++)
                            {
                                // Each added entity gets the same key and vessel id as the stored
                                // ones; its answer and sequence are filled in by the matching loop
                                // below.
                                var chargeCoolerEntity = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                chargeCoolerEntity.EngineLogBookSetupId = setupValue;
                                chargeCoolerEntity.VesselId = _vesselId;
                                existingPropellerPhysicalPitches.Add(chargeCoolerEntity);
                            }

                            existingPropellerPhysicalPitches.ForEach(x => x.IsDeleted = false);
                        }
                        else if (_selectedPropulsionViewModel.PropellerPitchCollection.Count <
                                 existingPropellerPhysicalPitches.Count)
                        {
                            // Flags are cleared first so that answers deleted in an earlier call
                            // come back when their index falls within the current row count again.
                            existingPropellerPhysicalPitches.ForEach(x => x.IsDeleted = false);
                            for (int i = existingPropellerPhysicalPitches.Count - 1;
                                i >= _selectedPropulsionViewModel.PropellerPitchCollection.Count;
                                i--)
                            {
                                existingPropellerPhysicalPitches[i].IsDeleted = true;
                            }
                        }
                        else
                        {
                            //switching on new entries
                            existingPropellerPhysicalPitches.ForEach(x => x.IsDeleted = false);
                        }

                        // The bound counts active entities, which after the resize equals the
                        // number of pitch rows, so index i pairs entity i with row i, e.g. 3 rows
                        // gives i = 0, 1, 2 and never reaches a deleted tail entity.
                        var isUpdated = false;
                        for (int i = 0;
                            i < existingPropellerPhysicalPitches.Count(x => x.IsDeleted != true);
                            i++)
                        {
                            // Pitch is compared and stored as its ToString text.
                            if (existingPropellerPhysicalPitches[i].SetupAnswer !=
                                _selectedPropulsionViewModel.PropellerPitchCollection[i].Pitch
                                    .ToString()) //answer can be empty but we want to show history
                            {
                                existingPropellerPhysicalPitches[i].SetupAnswer =
                                    _selectedPropulsionViewModel.PropellerPitchCollection[i].Pitch.ToString();
                                isUpdated = true;
                            }

                            // LabelCount becomes the SequenceNumber, so reordered labels also
                            // count as an update even when the pitch values are equal.
                            if (existingPropellerPhysicalPitches[i].SequenceNumber !=
                                _selectedPropulsionViewModel.PropellerPitchCollection[i].LabelCount)
                            {
                                existingPropellerPhysicalPitches[i].SequenceNumber =
                                    _selectedPropulsionViewModel.PropellerPitchCollection[i].LabelCount;
                                isUpdated = true;
                            }
                        }

                        // Only when some answer or sequence changed are all entities with this key
                        // swapped for the working list, which keeps the deleted tail entries in
                        // the collection beside the active ones; without a change, entities
                        // created above are not added.
                        if (isUpdated)
                        {

                            var entitiesToRemove = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue)
                                .ToList();
                            if (entitiesToRemove != null)
                            {
                                // Removal runs over the snapshot list, so _entityCollection is
                                // changed without being enumerated at the same time.
                                for (var i = 0; i < entitiesToRemove.Count(); i++)
                                {
                                    _entityCollection.Remove(entitiesToRemove[i]);
                                }
                            }

                            _entityCollection.AddRange(existingPropellerPhysicalPitches);
                        }
                    }


                    //updating propeller pitch
                    {
                        // Repeats the physical pitch steps of growing, trimming and replacing, but
                        // the answer stored for each row is the ComponentId of that row's
                        // Component.
                        var setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.PropellerPitch);

                        var existingPropellerPitches = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).ToList();
                        // if there are not propeller pitch entered remove all propeller pitch answers
                        if (_selectedPropulsionViewModel.PropellerPitchCollection.Count <= 0)
                        {
                            if (existingPropellerPitches != null && existingPropellerPitches.Any())
                            {
                                foreach (var existingPropellerPitch in existingPropellerPitches)
                                {
                                    existingPropellerPitch.IsDeleted = true;
                                }
                            }
                        }

                        //no existing pitch entity; adding new
                        if (existingPropellerPitches == null ||
                            (existingPropellerPitches != null && !existingPropellerPitches.Any()))
                        {
                            existingPropellerPitches =
                                new List<EngineLogBookVesselSetupViewModel>(_selectedPropulsionViewModel.PropellerPitchCollection
                                    .Count);
                            for (int i = 0;
                                i < _selectedPropulsionViewModel.PropellerPitchCollection.Count;
                                i++)
                            {
                                var model = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                model.EngineLogBookSetupId = setupValue;
                                model.VesselId = _vesselId;
                                existingPropellerPitches.Add(model);
                            }

                            existingPropellerPitches.ForEach(x => x.IsDeleted = false); //switching on new entries
                        }

                        if (_selectedPropulsionViewModel.PropellerPitchCollection.Count >
                            existingPropellerPitches.Count) //we need more entities to store the data
                        {
                            var missingEntityCount = _selectedPropulsionViewModel.PropellerPitchCollection.Count -
                                                     existingPropellerPitches.Count;
                            for (int i = 0;
                                i < missingEntityCount;
                                i++)
                            {
                                var chargeCoolerEntity = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                chargeCoolerEntity.EngineLogBookSetupId = setupValue;
                                chargeCoolerEntity.VesselId = _vesselId;
                                existingPropellerPitches.Add(chargeCoolerEntity);
                            }

                            existingPropellerPitches.ForEach(x => x.IsDeleted = false);
                        }
                        else if (_selectedPropulsionViewModel.PropellerPitchCollection.Count <
                                 existingPropellerPitches.Count)
                        {
                            existingPropellerPitches.ForEach(x => x.IsDeleted = false);
                            for (int i = existingPropellerPitches.Count - 1;
                                i >= _selectedPropulsionViewModel.PropellerPitchCollection.Count;
                                i--)
                            {
                                existingPropellerPitches[i].IsDeleted = true;
                            }
                        }
                        else
                        {
                            //switching on new entries
                            existingPropellerPitches.ForEach(x => x.IsDeleted = false);
                        }

                        var isUpdated = false;
                        for (int i = 0;
                            i < existingPropellerPitches.Count(x => x.IsDeleted != true);
                            i++)
                        {
                            // A row without a Component keeps its previous answer, while its
                            // SequenceNumber is still synced below, so a null Component alone
                            // never clears a stored id.
                            if (_selectedPropulsionViewModel.PropellerPitchCollection[i].Component != null &&
                                existingPropellerPitches[i].SetupAnswer !=
                                _selectedPropulsionViewModel.PropellerPitchCollection[i].Component
                                    .ComponentId) //answer can be empty but we want to show history
                            {
                                existingPropellerPitches[i].SetupAnswer =
                                    _selectedPropulsionViewModel.PropellerPitchCollection[i].Component.ComponentId;
                                isUpdated = true;
                            }

                            if (existingPropellerPitches[i].SequenceNumber !=
                                _selectedPropulsionViewModel.PropellerPitchCollection[i].LabelCount)
                            {
                                existingPropellerPitches[i].SequenceNumber =
                                    _selectedPropulsionViewModel.PropellerPitchCollection[i].LabelCount;
                                isUpdated = true;
                            }
                        }

                        // Same swap as for physical pitches: the whole working list, deleted tail
                        // included, replaces every entity stored under this key.
                        if (isUpdated)
                        {
                            var entitiesToRemove = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue)
                                .ToList();
                            if (entitiesToRemove != null)
                            {
                                for (var i = 0; i < entitiesToRemove.Count(); i++)
                                {
                                    _entityCollection.Remove(entitiesToRemove[i]);
                                }
                            }

                            _entityCollection.AddRange(existingPropellerPitches);
                        }
                    }
                }


                //updating torsion meter availability
                {
                    // Same find-or-create and move-to-end steps as the propeller count, applied to
                    // the torsion meter flag.
                    var setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.IsTorsionMeterAvailable);

                    currentPropellerEntity =
                        _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue)
                            .FirstOrDefault();

                    if (currentPropellerEntity == null)
                    {
                        currentPropellerEntity = new EngineLogBookVesselSetupViewModel(NavigationContext);
                        currentPropellerEntity.EngineLogBookSetupId = setupValue;
                        currentPropellerEntity.VesselId = _vesselId;
                    }

                    // The boolean is stored as "Y" or "N", so an answer left from an earlier call
                    // is only rewritten when the flag flips.
                    var torsionMeterFlag = _selectedPropulsionViewModel.IsTorsionMeterAvailable ? "Y" : "N";

                    if (currentPropellerEntity.SetupAnswer != torsionMeterFlag)
                    {
                        currentPropellerEntity.SetupAnswer = torsionMeterFlag;
                        currentPropellerEntity.IsDeleted = false;

                        var entityToDelete = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue)
                            .FirstOrDefault();
                        if (entityToDelete != null)
                        {
                            _entityCollection.Remove(entityToDelete);
                        }

                        _entityCollection.Add(currentPropellerEntity);
                    }
                }
                
                
                //updating propell count of torsion meter enabled shafts 
                {
                    var setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.PropellerCountWithTorsion);

                    // Unlike the blocks above, whether this answer is active depends on the
                    // torsion meter flag.
                    currentPropellerEntity = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                    if (!_selectedPropulsionViewModel.IsTorsionMeterAvailable)
                    {   
                        // Turning the meter off only flags an existing answer deleted; it stays in
                        // the collection, and no entity is created when none exists.
                        if (currentPropellerEntity != null) { currentPropellerEntity.IsDeleted = true; }
                    }
                    else
                    {
                        if (currentPropellerEntity == null)
                        {
                            currentPropellerEntity = new EngineLogBookVesselSetupViewModel(NavigationContext);
                            currentPropellerEntity.EngineLogBookSetupId = setupValue;
                            currentPropellerEntity.VesselId = _vesselId;
                        }

                        var selectedPropulsionPropellerWithTorsionCount = _selectedPropulsionViewModel.TorsionMeterCount.ToString();

                        // IsDeleted is part of the test so an unchanged count is still revived,
                        // e.g. an entity holding "2" and flagged deleted, with TorsionMeterCount 2
                        // again, is re-added with IsDeleted false.
                        if (currentPropellerEntity.SetupAnswer != selectedPropulsionPropellerWithTorsionCount || currentPropellerEntity.IsDeleted)
                        {
                            currentPropellerEntity.SetupAnswer = selectedPropulsionPropellerWithTorsionCount;
                            // Switching the torsion meter back on revives an answer flagged
                            // deleted earlier.
                            currentPropellerEntity.IsDeleted = false;

                            var entityToDelete = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue)
                                .FirstOrDefault();
                            if (entityToDelete != null)
                            {
                                _entityCollection.Remove(entityToDelete);
                            }

                            _entityCollection.Add(currentPropellerEntity);
                        }
                    }
                }
            }
        }
    }
}
