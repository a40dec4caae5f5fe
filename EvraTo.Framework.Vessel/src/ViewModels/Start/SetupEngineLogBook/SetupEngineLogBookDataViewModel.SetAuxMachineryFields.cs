/*
 * Reconciles the auxiliary-machinery setup answers in _entityCollection with the view model's
 * fields, one unit after another, from the FWG and RO plant through the purifiers, compressors and
 * refrigeration compartments to air conditioning and blowers. Each answer is keyed by a setup id
 * from EnumsHelper.GetKeyValue and found by a first-match lookup on EngineLogBookSetupId. A single
 * answer is compared as text and removed and re-added only when the text changes. Per-unit rows
 * are built in a working list, resized to a count, filled by position from a source collection,
 * and swapped in as a block only when a value changed. Every new entry takes _vesselId and
 * NavigationContext.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Vessel;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.DataServices.ShipSure.DAL.FactoryClasses;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
using EvraTo.DataServices.ShipSure.DAL.Linq;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Utilities;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Start;
using EvraTo.DataServices.Shared.Enumerations;
using System.Windows.Documents;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace EvraTo.Framework.Vessel.ViewModels.Start.SetupEngineLogBook
{
    public partial class SetupEngineLogBookDataViewModel : BaseViewModel
    {
        /// <summary>
        /// Brings the setup answers for auxiliary machinery in _entityCollection into line with the
        /// current form state. Each unit follows the same steps: a fitted Y/N answer, a unit count
        /// answer, then one mapping row per unit. Entries are never physically dropped for a unit
        /// that is no longer fitted. They are flagged IsDeleted instead, so the caller can still
        /// see and persist the removal.
        /// </summary>
        public void SetAuxMachineryFields()
        {
            // With no collection there is nothing to reconcile, so the whole method is a no-op.
            if (_entityCollection != null)
            {
                // This one reference is reused for every single-answer question in the method. It
                // points either at an object already inside _entityCollection, so setting
                // IsDeleted on it takes effect there at once, or at a new object that exists
                // nowhere else until it is added.
                EngineLogBookVesselSetupViewModel eventListItemExists = null;
                // Every multi-row section assigns this variable a fresh list before reading it, so
                // no rows carry over from one unit to the next.
                List<EngineLogBookVesselSetupViewModel> eventListItemExistsMulti = new List<EngineLogBookVesselSetupViewModel>();

                // Reset before each multi-row section, so one section's change never forces a
                // rewrite of another's rows.
                bool eventsUpdated = false;

                // The fitted question is always written, whether the answer is Y or N. The count
                // and mapping questions below depend on it.
                string lookupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.AuxMachFitted);

                // FirstOrDefault takes only the first entry with this id. If the collection held
                // two, the second would be neither read nor changed by this section.
                eventListItemExists = _entityCollection.Where(x => x.EngineLogBookSetupId == lookupValue).FirstOrDefault();
                // A missing entry gets a fresh one with sequence 0. It only reaches
                // _entityCollection through the changed-answer branch below.
                if (eventListItemExists == null)
                {
                    // A new single-answer entry always gets the same four values here: the setup
                    // id, _vesselId, sequence 0 and not deleted. Its SetupAnswer is only set in
                    // the change branch that follows.
                    eventListItemExists = new EngineLogBookVesselSetupViewModel(NavigationContext)
                    {
                        EngineLogBookSetupId = lookupValue,
                        VesselId = _vesselId,
                        SequenceNumber = 0,
                        IsDeleted = false
                    };
                }

                // Fitted questions store the one-letter text "Y" or "N". C# string inequality is
                // ordinal, so a stored value such as "y" counts as different and is overwritten
                // with "Y".
                var fwgFitted = _isFWGFitted ? "Y" : "N";
                // Only a changed answer touches the collection. An unchanged existing entry stays
                // where it is.
                if (eventListItemExists.SetupAnswer != fwgFitted)
                {
                    // The new answer is assigned before the remove and add, so the object that
                    // goes back into the collection already carries it.
                    eventListItemExists.SetupAnswer = fwgFitted;

                    // Any entry with this setup id is removed before the entry is added, so the
                    // key appears once in the collection. For an existing entry this removes and
                    // re-adds the same object. For a new one, nothing is found.
                    var dataToRemove = _entityCollection.Where(x => x.EngineLogBookSetupId == lookupValue).FirstOrDefault();
                    // Both lookups use the same first-match query on an unchanged collection, so
                    // an entry found earlier is found again here and dataToRemove is that same
                    // object.
                    if (dataToRemove != null)
                    {
                        _entityCollection.Remove(dataToRemove);
                    }
                    // Add runs whether or not anything was removed. A new entry enters the
                    // collection here for the first time, and an existing one is put back, so the
                    // id ends up with one entry either way.
                    _entityCollection.Add(eventListItemExists);
                }

                //FWG
                lookupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.NoOfFWG);
                // A fresh lookup replaces the fitted-question reference, because the count is a
                // separate entry with its own setup id.
                eventListItemExists = _entityCollection.Where(x => x.EngineLogBookSetupId == lookupValue).FirstOrDefault();
                // When no generator is fitted, the count entry is flagged deleted rather than
                // removed. If no entry exists, nothing is created.
                if(!_isFWGFitted)
                {
                    if (eventListItemExists != null)
                    {
                        // Only the flag changes. SetupAnswer still holds the last count written,
                        // which matters when the FWG is fitted again: the IsDeleted test that
                        // follows then forces a rewrite even when the count text is unchanged.
                        eventListItemExists.IsDeleted = true;
                    }    
                }
                else
                {
                    if (eventListItemExists == null)
                    {
                        // This new count entry is not in the collection yet. It only gets there
                        // through the change branch that follows, which its IsDeleted test alone
                        // does not open.
                        eventListItemExists = new EngineLogBookVesselSetupViewModel(NavigationContext)
                        {
                            EngineLogBookSetupId = lookupValue,
                            VesselId = _vesselId,
                            SequenceNumber = 0,
                            IsDeleted = false
                        };
                    }

                    // The count is stored as its string form, for example 2 becomes "2". Comparing
                    // strings avoids a rewrite when the value is unchanged.
                    if (eventListItemExists.IsDeleted || eventListItemExists.SetupAnswer != _fwgPlantCount.ToString())
                    {
                        // Example: the FWG was switched off and on again with the count still 2.
                        // The entry reads IsDeleted true and answer "2", so the test passes, the
                        // flag is cleared, and the entry is removed and re-added with the same
                        // text.
                        eventListItemExists.IsDeleted = false;
                        // The count goes in as its decimal text, so the next call's compare
                        // against _fwgPlantCount.ToString() matches for as long as the count stays
                        // the same.
                        eventListItemExists.SetupAnswer = _fwgPlantCount.ToString();

                        var dataToRemove = _entityCollection.Where(x => x.EngineLogBookSetupId == lookupValue).FirstOrDefault();
                        if (dataToRemove != null)
                        {
                            _entityCollection.Remove(dataToRemove);
                        }
                        // After this add, the count id has one entry, active and holding the
                        // current count.
                        _entityCollection.Add(eventListItemExists);
                    }

                }

                // From here the section works on many rows sharing one setup id, one per FWG
                // plant, instead of a single entry.
                lookupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.FWunitMapping);
                // These are the per-unit rows for this question. The list holds the same entries
                // as _entityCollection, so flags set on it show up there without a re-add.
                eventListItemExistsMulti = _entityCollection.Where(x => x.EngineLogBookSetupId == lookupValue).ToList();

                // Unit not fitted: every existing mapping row is flagged deleted. The resize steps
                // below still run against the plant count.
                if (_isFWGFitted == false)
                {
                    // Flags set in this loop land on the collection's own objects, so these rows
                    // read as deleted afterwards even when no change triggers the rewrite at the
                    // end of the section.
                    if (eventListItemExistsMulti != null && eventListItemExistsMulti.Any())
                    {
                        foreach (var item in eventListItemExistsMulti)
                        {
                            item.IsDeleted = true;
                        }
                    }
                }

                // No rows yet: build one row per plant. Nothing is added to _entityCollection
                // unless the mapping loop below records a change.
                if (eventListItemExistsMulti == null || (eventListItemExistsMulti != null && !eventListItemExistsMulti.Any()))
                {
                    // The plant count must not be negative here, because the List capacity
                    // constructor throws on a negative value.
                    eventListItemExistsMulti = new List<EngineLogBookVesselSetupViewModel>(_fwgPlantCount);
                    // The rows are built with only setup id, vessel and flag. Neither SetupAnswer
                    // nor SequenceNumber is given here; both are filled from _fwgMappingCollection
                    // in the pairing loop. Example: a plant count of 3 gives three rows in the
                    // working list.
                    for (int i = 0; i < _fwgPlantCount; i++)
                    {
                        var engineLogbookVesselSetupViewModel = new EngineLogBookVesselSetupViewModel(NavigationContext)
                        {
                            EngineLogBookSetupId = lookupValue,
                            VesselId = _vesselId,
                            IsDeleted = false
                        };

                        eventListItemExistsMulti.Add(engineLogbookVesselSetupViewModel);
                    }
                }

                // The rows are resized to match the count. Extra units first reuse rows flagged
                // deleted earlier, then get new rows appended.
                // Surplus rows are flagged deleted from the end back, so the first rows keep their
                // position. Example: 4 rows and a count of 2 flag indexes 3 and 2.
                if (_fwgPlantCount > eventListItemExistsMulti.Count(x => x.IsDeleted == false))
                {
                    // The loop starts at the number of active rows, which treats the active rows
                    // as the front of the list. Example: 3 rows with only row 0 active and a count
                    // of 4. i runs from 1 to 3, rows 1 and 2 are reused, and at i of 3 the list
                    // has ended, so one new row is appended.
                    for (int i = eventListItemExistsMulti.Count(x => x.IsDeleted == false); i < _fwgPlantCount; i++)
                    {
                        if (i < eventListItemExistsMulti.Count)
                        {
                            // While the FWG is not fitted, a reused slot is only stepped over, and
                            // its row keeps the deleted flag set earlier in this section.
                            if (_isFWGFitted)
                            {
                                eventListItemExistsMulti[i].IsDeleted = false;
                            }
                            continue;
                        }
                        // Each appended row takes the index the loop has reached, so it lines up
                        // with the mapping entry at the same position in the pairing loop.
                        var engineLogbookVesselSetupViewModel = new EngineLogBookVesselSetupViewModel(NavigationContext)
                        {
                            EngineLogBookSetupId = lookupValue,
                            VesselId = _vesselId,
                            IsDeleted = false
                        };

                        eventListItemExistsMulti.Add(engineLogbookVesselSetupViewModel);
                    }
                }
                else if (_fwgPlantCount < eventListItemExistsMulti.Count)
                {
                    // This bound counts every row, deleted ones included, so a row already flagged
                    // can be flagged again, which changes nothing. Example: a count of 0 with 3
                    // rows flags indexes 2, 1 and 0.
                    for (int i = eventListItemExistsMulti.Count - 1; i >= _fwgPlantCount; i--)
                    {
                        eventListItemExistsMulti[i].IsDeleted = true;
                    }
                }

                // This flag decides whether the rows for this setup id are replaced as a whole.
                eventsUpdated = false;

                // The loop bound counts the non-deleted rows, but the rows are indexed from the
                // start of the list. Row i is paired by position with mapping entry i, so both
                // lists must follow the same unit order.
                for (int index = 0; index < eventListItemExistsMulti.Count(x=>x.IsDeleted == false); index++)
                {
                    // An empty mapping collection leaves the rows unchanged. New rows built above
                    // are then not added.
                    if (_fwgMappingCollection.Any())
                    {
                        // A mapping without a component detail keeps the row's current answer. Its
                        // label count is still copied into the sequence number.
                        if (_fwgMappingCollection[index].ComponentDetail != null &&
                            eventListItemExistsMulti[index].SetupAnswer != _fwgMappingCollection[index].ComponentDetail.ComponentId.ToString())
                        {
                            // The component id is written as text. _fwgMappingCollection is read
                            // at the same index as the row, so it needs at least as many entries
                            // as there are active rows. Each active row then takes the component
                            // at its own position.
                            eventListItemExistsMulti[index].SetupAnswer = _fwgMappingCollection[index].ComponentDetail.ComponentId.ToString();
                            // One changed field in any row marks the whole section as changed, and
                            // all its rows are then rewritten together.
                            eventsUpdated = true;
                        }
                        // SequenceNumber is compared with LabelCount and taken from it, not from
                        // the row's index. Example: mapping entries at positions 0 and 1 with
                        // label counts 1 and 2 give the rows sequence numbers 1 and 2.
                        if (eventListItemExistsMulti[index].SequenceNumber != _fwgMappingCollection[index].LabelCount)
                        {
                            eventListItemExistsMulti[index].SequenceNumber = _fwgMappingCollection[index].LabelCount;
                            eventsUpdated = true;
                        }
                    }
                }

                // All rows with this setup id are swapped for the working list. This includes rows
                // flagged deleted, so they are kept for the caller.
                if (eventsUpdated)
                {
                    // Every entry this query returns is also in the working list, because that
                    // list came from the same query or, when the query found nothing, started
                    // empty. The swap therefore loses no row and adds only those created in this
                    // section.
                    List<EngineLogBookVesselSetupViewModel> dataToRemove = _entityCollection.Where(x => x.EngineLogBookSetupId == lookupValue).ToList();

                    // Removal uses a copied list, so _entityCollection is not changed while it is
                    // being enumerated.
                    for (int i = 0; i < dataToRemove.Count(); i++)
                    {
                        // Remove is called once per copied entry, so every entry with this id
                        // leaves the collection before the working list goes back in.
                        _entityCollection.Remove(dataToRemove[i]);
                    }

                    // ToList hands AddRange a separate list, but the row objects are the same ones
                    // held in the working list. They go back in working-list order: the rows that
                    // were already there come first, then any appended ones.
                    _entityCollection.AddRange(eventListItemExistsMulti.ToList());
                }

                //FWG End

                //Flowmeter
                lookupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.FwgCommonFlow);
                // The common flow meter question has its own setup id, separate from the FWG
                // fitted and count entries.
                eventListItemExists = _entityCollection.Where(x => x.EngineLogBookSetupId == lookupValue).FirstOrDefault();
                // The common flow meter question only applies while a generator is fitted.
                // Otherwise its existing entry is flagged deleted.
                if (!_isFWGFitted)
                {
                    if (eventListItemExists != null)
                    {
                        // The Y/N answer stays as stored while the flag is set, so a later re-fit
                        // with the same flow meter setting finds no text change.
                        eventListItemExists.IsDeleted = true;
                    }    
                }
                else
                {

                    if (eventListItemExists == null)
                    {
                        eventListItemExists = new EngineLogBookVesselSetupViewModel(NavigationContext)
                        {
                            EngineLogBookSetupId = lookupValue,
                            VesselId = _vesselId,
                            SequenceNumber = 0,
                            IsDeleted = false
                        };
                    }

                    // The flag is cleared before the answer test. An entry already flagged deleted
                    // therefore comes back in place when its Y/N text is unchanged. Unlike the FWG
                    // count, that case is not removed and re-added.
                    eventListItemExists.IsDeleted = false;

                    // The Y/N answer comes from the flow meter flag, but it is only written while
                    // a generator is fitted.
                    var fwgFlowMeter = _isFWGCommonFlowMeterFitted ? "Y" : "N";
                    if (eventListItemExists.SetupAnswer != fwgFlowMeter)
                    {
                        // Example: the flow meter flag is true and "N" is stored. The answer
                        // becomes "Y" and the entry is removed and re-added under the same setup
                        // id.
                        eventListItemExists.SetupAnswer = fwgFlowMeter;

                        var dataToRemove = _entityCollection.Where(x=>x.EngineLogBookSetupId == lookupValue).FirstOrDefault();
                        if( dataToRemove != null)
                        {
                            _entityCollection.Remove(dataToRemove);
                        }
                        _entityCollection.Add(eventListItemExists);
                    }
                }

                lookupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.NoOfFWGFlowMeter);
                // A fresh lookup for the flow meter count entry. It follows the same steps as the
                // common flow meter question but stores a number.
                eventListItemExists = _entityCollection.Where(x => x.EngineLogBookSetupId == lookupValue).FirstOrDefault();
                // The flow meter count is gated on the generator being fitted, not on the flow
                // meter flag.
                if (!_isFWGFitted)
                {
                    if (eventListItemExists != null)
                    {
                        // The last count written stays in SetupAnswer while the entry is flagged
                        // deleted.
                        eventListItemExists.IsDeleted = true;
                    }
                }
                else
                {

                    if (eventListItemExists == null)
                    {
                        eventListItemExists = new EngineLogBookVesselSetupViewModel(NavigationContext)
                        {
                            EngineLogBookSetupId = lookupValue,
                            VesselId = _vesselId,
                            SequenceNumber = 0,
                            IsDeleted = false
                        };
                    }

                    // Clearing the flag first restores an already flagged count entry in place
                    // whenever its text matches the current count.
                    eventListItemExists.IsDeleted = false;

                    // The count is turned into text once, and that same text is used for both the
                    // test and the write.
                    var data = _fwgFlowMeterCount.ToString();
                    if (eventListItemExists.SetupAnswer != data)
                    {
                        // Example: "1" is stored and the flow meter count is 2. The answer becomes
                        // "2" and the entry is re-added. With "2" stored, the collection is left
                        // untouched.
                        eventListItemExists.SetupAnswer = data;

                        var dataToRemove = _entityCollection.Where(x => x.EngineLogBookSetupId == lookupValue).FirstOrDefault();
                        if (dataToRemove != null)
                        {
                            _entityCollection.Remove(dataToRemove);
                        }
                        _entityCollection.Add(eventListItemExists);
                    }
                }
                //Flowmeter End


                //RO
                lookupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.ROFitted);
                // The RO fitted answer is written whichever way it goes. Its flag gates the RO
                // count, the RO mapping rows, the RO common flow meter and the RO flow meter count
                // that follow.
                eventListItemExists = _entityCollection.Where(x => x.EngineLogBookSetupId == lookupValue).FirstOrDefault();
                if (eventListItemExists == null)
                {
                    eventListItemExists = new EngineLogBookVesselSetupViewModel(NavigationContext)
                    {
                        EngineLogBookSetupId = lookupValue,
                        VesselId = _vesselId,
                        SequenceNumber = 0,
                        IsDeleted = false
                    };
                }

                // The same Y/N text rule applies as for the FWG: an ordinal comparison against "Y"
                // or "N", and a rewrite only when the text differs.
                var roFitted = _isROFitted ? "Y" : "N";
                if (eventListItemExists.SetupAnswer != roFitted)
                {
                    eventListItemExists.SetupAnswer = roFitted;

                    var dataToRemove = _entityCollection.Where(x => x.EngineLogBookSetupId == lookupValue).FirstOrDefault();
                    if (dataToRemove != null)
                    {
                        _entityCollection.Remove(dataToRemove);
                    }
                    // A new RO fitted entry enters the collection here for the first time; an
                    // existing one is put back after its answer changed.
                    _entityCollection.Add(eventListItemExists);
                }

                lookupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.NoOfROplant);
                // The RO count entry is looked up on its own id, apart from the fitted question.
                eventListItemExists = _entityCollection.Where(x => x.EngineLogBookSetupId == lookupValue).FirstOrDefault();
                if (!_isROFitted)
                {
                    if (eventListItemExists != null)
                    {
                        // Only the flag is set, so the last RO count written stays in SetupAnswer.
                        eventListItemExists.IsDeleted = true;
                    }
                }
                else
                {
                    if (eventListItemExists == null)
                    {
                        eventListItemExists = new EngineLogBookVesselSetupViewModel(NavigationContext)
                        {
                            EngineLogBookSetupId = lookupValue,
                            VesselId = _vesselId,
                            SequenceNumber = 0,
                            IsDeleted = false
                        };
                    }

                    // Unlike the FWG count, the flag is cleared before the text test. An entry
                    // already flagged with an unchanged count is therefore restored in place and
                    // not re-added.
                    eventListItemExists.IsDeleted = false;

                    if (eventListItemExists.SetupAnswer != _roPlantCount.ToString())
                    {
                        // Example: an _roPlantCount of 2 with "1" stored writes "2" and re-adds
                        // the entry.
                        eventListItemExists.SetupAnswer = _roPlantCount.ToString();

                        var dataToRemove = _entityCollection.Where(x => x.EngineLogBookSetupId == lookupValue).FirstOrDefault();
                        if (dataToRemove != null)
                        {
                            _entityCollection.Remove(dataToRemove);
                        }
                        _entityCollection.Add(eventListItemExists);
                    }

                }

                lookupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.ROpl);
                // The RO mapping rows are gathered fresh into the working list. The FWG rows
                // handled before are not in it.
                eventListItemExistsMulti = _entityCollection.Where(x => x.EngineLogBookSetupId == lookupValue).ToList();

                // Unit not fitted: every mapping row is flagged deleted. The resize and mapping
                // steps still run using the plant count.
                if (_isROFitted == false)
                {
                    // Flags set here are on the collection's own objects, and they stay even if
                    // the RO rewrite later does not run.
                    if (eventListItemExistsMulti != null && eventListItemExistsMulti.Any())
                    {
                        foreach (var item in eventListItemExistsMulti)
                        {
                            item.IsDeleted = true;
                        }
                    }
                }


                if (eventListItemExistsMulti == null || (eventListItemExistsMulti != null && !eventListItemExistsMulti.Any()))
                {
                    // The RO plant count must not be negative, because the List capacity
                    // constructor throws on a negative value.
                    eventListItemExistsMulti = new List<EngineLogBookVesselSetupViewModel>(_roPlantCount);
                    // Example: no RO rows yet and a plant count of 2 give two new rows in the
                    // working list, each without an answer or sequence until the pairing loop
                    // fills them.
                    for (int i = 0; i < _roPlantCount; i++)
                    {
                        var engineLogbookVesselSetupViewModel = new EngineLogBookVesselSetupViewModel(NavigationContext)
                        {
                            EngineLogBookSetupId = lookupValue,
                            VesselId = _vesselId,
                            IsDeleted = false
                        };

                        eventListItemExistsMulti.Add(engineLogbookVesselSetupViewModel);
                    }
                }

                if (_roPlantCount > eventListItemExistsMulti.Count(x => x.IsDeleted == false))
                {
                    // The loop starts from the active-row count. Example: 2 rows, both already
                    // flagged, and a count of 3 while fitted. i runs from 0 to 2, rows 0 and 1 are
                    // reused, and one new row is appended at index 2.
                    for (int i = eventListItemExistsMulti.Count(x => x.IsDeleted == false); i < _roPlantCount; i++)
                    {
                        if (i < eventListItemExistsMulti.Count)
                        {
                            // While the RO plant is not fitted, reused slots keep their deleted
                            // flag.
                            if (_isROFitted)
                            {
                                eventListItemExistsMulti[i].IsDeleted = false;
                            }
                            continue;
                        }
                        var engineLogbookVesselSetupViewModel = new EngineLogBookVesselSetupViewModel(NavigationContext)
                        {
                            EngineLogBookSetupId = lookupValue,
                            VesselId = _vesselId,
                            IsDeleted = false
                        };

                        // New rows go at the end, so their index matches the next mapping entry in
                        // the pairing loop.
                        eventListItemExistsMulti.Add(engineLogbookVesselSetupViewModel);
                    }
                }
                else if (_roPlantCount < eventListItemExistsMulti.Count)
                {
                    // Shrinking flags rows from the last index down to the plant count. Example: a
                    // count of 1 with 3 rows flags indexes 2 and 1 and keeps row 0.
                    for (int i = eventListItemExistsMulti.Count - 1; i >= _roPlantCount; i--)
                    {
                        eventListItemExistsMulti[i].IsDeleted = true;
                    }
                }

                // The flag is reset so that only changes in the RO rows decide the RO rewrite.
                eventsUpdated = false;

                // The rows are paired by position with _roMappingCollection, over as many indexes
                // as there are non-deleted rows.
                for (int index = 0; index < eventListItemExistsMulti.Count(x=> x.IsDeleted == false); index++)
                {
                    if (_roMappingCollection.Any())
                    {
                        // _roMappingCollection is read at each active row's index, so it needs at
                        // least as many entries as there are active RO rows.
                        if (_roMappingCollection[index].ComponentDetail != null &&
                            eventListItemExistsMulti[index].SetupAnswer != _roMappingCollection[index].ComponentDetail.ComponentId.ToString())
                        {
                            eventListItemExistsMulti[index].SetupAnswer = _roMappingCollection[index].ComponentDetail.ComponentId.ToString();
                            eventsUpdated = true;
                        }
                        if (eventListItemExistsMulti[index].SequenceNumber != _roMappingCollection[index].LabelCount)
                        {
                            // SequenceNumber follows LabelCount, and a change here alone is enough
                            // to trigger the rewrite.
                            eventListItemExistsMulti[index].SequenceNumber = _roMappingCollection[index].LabelCount;
                            eventsUpdated = true;
                        }
                    }
                }

                if (eventsUpdated)
                {
                    // Each entry returned here is also in the working list, so the swap keeps
                    // every RO row and adds any created in this section.
                    List<EngineLogBookVesselSetupViewModel> dataToRemove = _entityCollection.Where(x => x.EngineLogBookSetupId == lookupValue).ToList();

                    for (int i = 0; i < dataToRemove.Count(); i++)
                    {
                        _entityCollection.Remove(dataToRemove[i]);
                    }

                    // The working list goes back in its own order: reused RO rows first, then
                    // appended ones.
                    _entityCollection.AddRange(eventListItemExistsMulti.ToList());
                }
                //RO End


                //RO Flowmeter
                lookupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.ROCommonFlow);
                // The RO common flow meter question is looked up on its own id.
                eventListItemExists = _entityCollection.Where(x => x.EngineLogBookSetupId == lookupValue).FirstOrDefault();
                // The RO common flow meter question only exists while a plant is fitted. Otherwise
                // its existing entry is flagged deleted.
                if (!_isROFitted)
                {
                    if (eventListItemExists != null)
                    {
                        // Only the flag is set; the stored Y/N answer stays as it was.
                        eventListItemExists.IsDeleted = true;
                    }
                }
                else
                {
                    if (eventListItemExists == null)
                    {
                        eventListItemExists = new EngineLogBookVesselSetupViewModel(NavigationContext)
                        {
                            EngineLogBookSetupId = lookupValue,
                            VesselId = _vesselId,
                            SequenceNumber = 0,
                            IsDeleted = false
                        };
                    }

                    // The flag is cleared first, so an already flagged entry with the same Y/N
                    // text is restored in place without a re-add.
                    eventListItemExists.IsDeleted = false;

                    // The answer comes from _isROCommonFlowMeterFitted, but it is written only
                    // while the RO plant is fitted.
                    var roFlowMeter = _isROCommonFlowMeterFitted ? "Y" : "N";
                    if (eventListItemExists.SetupAnswer != roFlowMeter)
                    {
                        eventListItemExists.SetupAnswer = roFlowMeter;

                        var dataToRemove = _entityCollection.Where(x => x.EngineLogBookSetupId == lookupValue).FirstOrDefault();
                        if (dataToRemove != null)
                        {
                            _entityCollection.Remove(dataToRemove);
                        }
                        // Example: the flow meter flag is false and "Y" is stored. "N" is written
                        // and the entry is re-added.
                        _entityCollection.Add(eventListItemExists);
                    }
                }

                lookupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.NoOfROFlowMeter);
                // The RO flow meter count follows the same steps as the FWG flow meter count,
                // gated on the RO plant.
                eventListItemExists = _entityCollection.Where(x => x.EngineLogBookSetupId == lookupValue).FirstOrDefault();
                // The RO flow meter count is gated on the plant being fitted, not on the flow
                // meter flag.
                if (!_isROFitted)
                {
                    if(eventListItemExists!=null)
                    {
                        // The last count stays stored while the entry is flagged deleted.
                        eventListItemExists.IsDeleted = true;
                    }    
                }
                else
                {

                    if (eventListItemExists == null)
                    {
                        eventListItemExists = new EngineLogBookVesselSetupViewModel(NavigationContext)
                        {
                            EngineLogBookSetupId = lookupValue,
                            VesselId = _vesselId,
                            SequenceNumber = 0,
                            IsDeleted = false
                        };
                    }

                    eventListItemExists.IsDeleted = false;

                    // The count is turned into text once and used for both the test and the write.
                    // Example: a count of 0 is stored as "0" while the RO plant is fitted.
                    var data = _roFlowMeterCount.ToString();
                    if (eventListItemExists.SetupAnswer != data)
                    {
                        eventListItemExists.SetupAnswer = data;

                        var dataToRemove = _entityCollection.Where(x => x.EngineLogBookSetupId == lookupValue).FirstOrDefault();
                        if (dataToRemove != null)
                        {
                            _entityCollection.Remove(dataToRemove);
                        }
                        _entityCollection.Add(eventListItemExists);
                    }
                }
                //RO Flowmeter End







                //FuelOil Purifier
                lookupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.NoOfFOpurifier);
                // The fuel oil purifier count has no fitted question. This section never sets or
                // clears IsDeleted on the entry, and it writes the count whenever the text
                // differs, so a count of 0 is stored as "0".
                eventListItemExists = _entityCollection.Where(x => x.EngineLogBookSetupId == lookupValue).FirstOrDefault();
                if (eventListItemExists == null)
                {
                    eventListItemExists = new EngineLogBookVesselSetupViewModel(NavigationContext)
                    {
                        EngineLogBookSetupId = lookupValue,
                        VesselId = _vesselId,
                        SequenceNumber = 0,
                        IsDeleted = false
                    };
                }

                // Example: a _fuelPurifiersCount of 2 with "3" stored writes "2" and re-adds the
                // entry.
                if (eventListItemExists.SetupAnswer != _fuelPurifiersCount.ToString())
                {
                    eventListItemExists.SetupAnswer = _fuelPurifiersCount.ToString();

                    var dataToRemove = _entityCollection.Where(x => x.EngineLogBookSetupId == lookupValue).FirstOrDefault();
                    if (dataToRemove != null)
                    {
                        _entityCollection.Remove(dataToRemove);
                    }
                    _entityCollection.Add(eventListItemExists);
                }

                lookupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.FOPmapping);
                // The fuel oil purifier rows are gathered into the working list. Their count
                // field, not a flag, decides whether they apply.
                eventListItemExistsMulti = _entityCollection.Where(x => x.EngineLogBookSetupId == lookupValue).ToList();

                // With a count of zero or less, every mapping row is flagged deleted. The shrink
                // step below gives the same result for a non-negative count.
                if (_fuelPurifiersCount <= 0)
                {
                    // Flags set here land on the collection's objects and stay even when no
                    // rewrite follows.
                    if (eventListItemExistsMulti != null && eventListItemExistsMulti.Any())
                    {
                        foreach (var item in eventListItemExistsMulti)
                        {
                            item.IsDeleted = true;
                        }
                    }
                }

                if (eventListItemExistsMulti == null || (eventListItemExistsMulti != null && !eventListItemExistsMulti.Any()))
                {
                    // The purifier count must not be negative here, because the List capacity
                    // constructor throws on a negative value.
                    eventListItemExistsMulti = new List<EngineLogBookVesselSetupViewModel>(_fuelPurifiersCount);
                    // Example: no rows yet and a count of 2 give two new rows. A count of 0 leaves
                    // the list empty, so every later step finds nothing to do and nothing is
                    // added.
                    for (int i = 0; i < _fuelPurifiersCount; i++)
                    {
                        var engineLogbookVesselSetupViewModel = new EngineLogBookVesselSetupViewModel(NavigationContext)
                        {
                            EngineLogBookSetupId = lookupValue,
                            VesselId = _vesselId,
                            IsDeleted = false
                        };

                        eventListItemExistsMulti.Add(engineLogbookVesselSetupViewModel);
                    }
                }

                if (_fuelPurifiersCount > eventListItemExistsMulti.Count(x => x.IsDeleted == false))
                {
                    // Reuse here has no flag gate, so any flagged row in range comes back.
                    // Example: 3 rows, all flagged, and a count of 2. i runs from 0 to 1, rows 0
                    // and 1 are restored, and row 2 stays flagged.
                    for (int i = eventListItemExistsMulti.Count(x => x.IsDeleted == false); i < _fuelPurifiersCount; i++)
                    {
                        if (i < eventListItemExistsMulti.Count)
                        {
                            eventListItemExistsMulti[i].IsDeleted = false;
                            continue;
                        }
                        var engineLogbookVesselSetupViewModel = new EngineLogBookVesselSetupViewModel(NavigationContext)
                        {
                            EngineLogBookSetupId = lookupValue,
                            VesselId = _vesselId,
                            IsDeleted = false
                        };

                        eventListItemExistsMulti.Add(engineLogbookVesselSetupViewModel);
                    }
                }
                else if (_fuelPurifiersCount < eventListItemExistsMulti.Count)
                {
                    // Example: a count of 1 with 2 active rows flags index 1 only.
                    for (int i = eventListItemExistsMulti.Count - 1; i >= _fuelPurifiersCount; i--)
                    {
                        eventListItemExistsMulti[i].IsDeleted = true;
                    }
                }

                // The flag is reset so that only changes in the fuel oil purifier rows decide this
                // rewrite.
                eventsUpdated = false;

                // The rows are paired by position with _fuelPurifierMappingCollection, over as
                // many indexes as there are non-deleted rows.
                for (int index = 0; index < eventListItemExistsMulti.Count(x => x.IsDeleted == false); index++)
                {
                    if (_fuelPurifierMappingCollection.Any())
                    {
                        // _fuelPurifierMappingCollection is read at each active row's index, so it
                        // needs at least as many entries as there are active rows.
                        if (_fuelPurifierMappingCollection[index].ComponentDetail != null &&
                            eventListItemExistsMulti[index].SetupAnswer != _fuelPurifierMappingCollection[index].ComponentDetail.ComponentId.ToString())
                        {
                            eventListItemExistsMulti[index].SetupAnswer = _fuelPurifierMappingCollection[index].ComponentDetail.ComponentId.ToString();
                            eventsUpdated = true;
                        }
                        if (eventListItemExistsMulti[index].SequenceNumber != _fuelPurifierMappingCollection[index].LabelCount)
                        {
                            // Example: a row holding sequence 2 whose mapping entry has a
                            // LabelCount of 1 takes 1 and marks the section as changed.
                            eventListItemExistsMulti[index].SequenceNumber = _fuelPurifierMappingCollection[index].LabelCount;
                            eventsUpdated = true;
                        }
                    }
                }

                if (eventsUpdated)
                {
                    // Every entry this query returns is also in the working list, so the swap
                    // keeps all fuel oil purifier rows and adds any appended here.
                    List<EngineLogBookVesselSetupViewModel> dataToRemove = _entityCollection.Where(x => x.EngineLogBookSetupId == lookupValue).ToList();

                    for (int i = 0; i < dataToRemove.Count(); i++)
                    {
                        _entityCollection.Remove(dataToRemove[i]);
                    }

                    // ToList gives AddRange a separate list that holds the same row objects.
                    _entityCollection.AddRange(eventListItemExistsMulti.ToList());
                }

                //FuelOil Purifier End






                //LubOil Purifier
                lookupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.NoOfLOpurifier);
                // The lube oil purifier count, like the fuel oil one, has no fitted question and
                // is written whenever its text differs.
                eventListItemExists = _entityCollection.Where(x => x.EngineLogBookSetupId == lookupValue).FirstOrDefault();
                if (eventListItemExists == null)
                {
                    eventListItemExists = new EngineLogBookVesselSetupViewModel(NavigationContext)
                    {
                        EngineLogBookSetupId = lookupValue,
                        VesselId = _vesselId,
                        SequenceNumber = 0,
                        IsDeleted = false
                    };
                }

                if (eventListItemExists.SetupAnswer != _lubOilPurifiersCount.ToString())
                {
                    // Example: a _lubOilPurifiersCount of 1 with "2" stored writes "1" and re-adds
                    // the entry.
                    eventListItemExists.SetupAnswer = _lubOilPurifiersCount.ToString();

                    var dataToRemove = _entityCollection.Where(x => x.EngineLogBookSetupId == lookupValue).FirstOrDefault();
                    if (dataToRemove != null)
                    {
                        _entityCollection.Remove(dataToRemove);
                    }
                    _entityCollection.Add(eventListItemExists);
                }

                lookupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.LOPmapping);
                // The lube oil purifier rows follow the count alone.
                eventListItemExistsMulti = _entityCollection.Where(x => x.EngineLogBookSetupId == lookupValue).ToList();

                if (_lubOilPurifiersCount <= 0)
                {
                    if (eventListItemExistsMulti != null && eventListItemExistsMulti.Any())
                    {
                        foreach (var item in eventListItemExistsMulti)
                        {
                            // A count of 0 or less flags every row in place, on the collection's
                            // own objects.
                            item.IsDeleted = true;
                        }
                    }
                }

                if (eventListItemExistsMulti == null || (eventListItemExistsMulti != null && !eventListItemExistsMulti.Any()))
                {
                    // A negative count would make this capacity constructor throw, so the lube oil
                    // purifier count must be zero or more when there are no rows.
                    eventListItemExistsMulti = new List<EngineLogBookVesselSetupViewModel>(_lubOilPurifiersCount);
                    for (int i = 0; i < _lubOilPurifiersCount; i++)
                    {
                        var engineLogbookVesselSetupViewModel = new EngineLogBookVesselSetupViewModel(NavigationContext)
                        {
                            EngineLogBookSetupId = lookupValue,
                            VesselId = _vesselId,
                            IsDeleted = false
                        };

                        eventListItemExistsMulti.Add(engineLogbookVesselSetupViewModel);
                    }
                }

                if (_lubOilPurifiersCount > eventListItemExistsMulti.Count(x => x.IsDeleted == false))
                {
                    // Example: 1 active row, no other rows, and a count of 3. i runs from 1 to 2,
                    // and because the list ends at index 0, both steps append a new row.
                    for (int i = eventListItemExistsMulti.Count(x => x.IsDeleted == false); i < _lubOilPurifiersCount; i++)
                    {
                        if (i < eventListItemExistsMulti.Count)
                        {
                            eventListItemExistsMulti[i].IsDeleted = false;
                            continue;
                        }
                        var engineLogbookVesselSetupViewModel = new EngineLogBookVesselSetupViewModel(NavigationContext)
                        {
                            EngineLogBookSetupId = lookupValue,
                            VesselId = _vesselId,
                            IsDeleted = false
                        };

                        eventListItemExistsMulti.Add(engineLogbookVesselSetupViewModel);
                    }
                }
                else if (_lubOilPurifiersCount < eventListItemExistsMulti.Count)
                {
                    for (int i = eventListItemExistsMulti.Count - 1; i >= _lubOilPurifiersCount; i--)
                    {
                        // Shrinking flags rows from the end down to the count, and rows before
                        // that index are left as they are.
                        eventListItemExistsMulti[i].IsDeleted = true;
                    }
                }

                // The flag is reset so that only lube oil purifier changes decide this rewrite.
                eventsUpdated = false;

                // The rows are paired by position with _lubPurifierMappingCollection.
                for (int index = 0; index < eventListItemExistsMulti.Count(x => x.IsDeleted == false); index++)
                {
                    if (_lubPurifierMappingCollection.Any())
                    {
                        // _lubPurifierMappingCollection must hold at least as many entries as
                        // there are active rows, because it is read at the same index.
                        if (_lubPurifierMappingCollection[index].ComponentDetail != null &&
                            eventListItemExistsMulti[index].SetupAnswer != _lubPurifierMappingCollection[index].ComponentDetail.ComponentId.ToString())
                        {
                            eventListItemExistsMulti[index].SetupAnswer = _lubPurifierMappingCollection[index].ComponentDetail.ComponentId.ToString();
                            eventsUpdated = true;
                        }
                        if (eventListItemExistsMulti[index].SequenceNumber != _lubPurifierMappingCollection[index].LabelCount)
                        {
                            eventListItemExistsMulti[index].SequenceNumber = _lubPurifierMappingCollection[index].LabelCount;
                            eventsUpdated = true;
                        }
                    }
                }

                if (eventsUpdated)
                {
                    // All entries with this id are in the working list as well, so the swap keeps
                    // every lube oil purifier row.
                    List<EngineLogBookVesselSetupViewModel> dataToRemove = _entityCollection.Where(x => x.EngineLogBookSetupId == lookupValue).ToList();

                    for (int i = 0; i < dataToRemove.Count(); i++)
                    {
                        _entityCollection.Remove(dataToRemove[i]);
                    }

                    // Rows go back in working-list order, with any appended rows last.
                    _entityCollection.AddRange(eventListItemExistsMulti.ToList());
                }

                //LubOil Purifier End


                //DieselOil Purifier
                lookupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.NoOfDOpurifier);
                // The diesel oil purifier count, like the other purifier counts, is written
                // whenever its text differs and is never flagged here.
                eventListItemExists = _entityCollection.Where(x => x.EngineLogBookSetupId == lookupValue).FirstOrDefault();
                if (eventListItemExists == null)
                {
                    eventListItemExists = new EngineLogBookVesselSetupViewModel(NavigationContext)
                    {
                        EngineLogBookSetupId = lookupValue,
                        VesselId = _vesselId,
                        SequenceNumber = 0,
                        IsDeleted = false
                    };
                }

                if (eventListItemExists.SetupAnswer != _dieselOilPurifiersCount.ToString())
                {
                    // Example: a _dieselOilPurifiersCount of 0 with "1" stored writes "0" and
                    // re-adds the entry.
                    eventListItemExists.SetupAnswer = _dieselOilPurifiersCount.ToString();

                    var dataToRemove = _entityCollection.Where(x => x.EngineLogBookSetupId == lookupValue).FirstOrDefault();
                    if (dataToRemove != null)
                    {
                        _entityCollection.Remove(dataToRemove);
                    }
                    _entityCollection.Add(eventListItemExists);
                }

                lookupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.DOPmapping);
                // The diesel oil purifier rows follow the count alone.
                eventListItemExistsMulti = _entityCollection.Where(x => x.EngineLogBookSetupId == lookupValue).ToList();

                if (_dieselOilPurifiersCount <= 0)
                {
                    if (eventListItemExistsMulti != null && eventListItemExistsMulti.Any())
                    {
                        foreach (var item in eventListItemExistsMulti)
                        {
                            // A count of 0 or less flags every row in place. For a count of 0, the
                            // shrink step that follows flags the same rows again, which changes
                            // nothing.
                            item.IsDeleted = true;
                        }
                    }
                }

                if (eventListItemExistsMulti == null || (eventListItemExistsMulti != null && !eventListItemExistsMulti.Any()))
                {
                    eventListItemExistsMulti = new List<EngineLogBookVesselSetupViewModel>(_dieselOilPurifiersCount);
                    // Example: a count of 4 with no rows yet builds four rows, none of them in the
                    // collection yet.
                    for (int i = 0; i < _dieselOilPurifiersCount; i++)
                    {
                        var engineLogbookVesselSetupViewModel = new EngineLogBookVesselSetupViewModel(NavigationContext)
                        {
                            EngineLogBookSetupId = lookupValue,
                            VesselId = _vesselId,
                            IsDeleted = false
                        };

                        eventListItemExistsMulti.Add(engineLogbookVesselSetupViewModel);
                    }
                }

                if (_dieselOilPurifiersCount > eventListItemExistsMulti.Count(x => x.IsDeleted == false))
                {
                    // Example: 2 active rows and a count of 2 skip this branch. The shrink test
                    // then passes only if flagged rows sit past index 1, and those are flagged
                    // again.
                    for (int i = eventListItemExistsMulti.Count(x => x.IsDeleted == false); i < _dieselOilPurifiersCount; i++)
                    {
                        if (i < eventListItemExistsMulti.Count)
                        {
                            eventListItemExistsMulti[i].IsDeleted = false;
                            continue;
                        }
                        var engineLogbookVesselSetupViewModel = new EngineLogBookVesselSetupViewModel(NavigationContext)
                        {
                            EngineLogBookSetupId = lookupValue,
                            VesselId = _vesselId,
                            IsDeleted = false
                        };

                        eventListItemExistsMulti.Add(engineLogbookVesselSetupViewModel);
                    }
                }
                else if (_dieselOilPurifiersCount < eventListItemExistsMulti.Count)
                {
                    for (int i = eventListItemExistsMulti.Count - 1; i >= _dieselOilPurifiersCount; i--)
                    {
                        // Rows are flagged from the last index down to the count.
                        eventListItemExistsMulti[i].IsDeleted = true;
                    }
                }

                // The flag is reset so that only diesel oil purifier changes decide this rewrite.
                eventsUpdated = false;

                // The rows are paired by position with _dieselPurifierMappingCollection.
                for (int index = 0; index < eventListItemExistsMulti.Count(x => x.IsDeleted == false); index++)
                {
                    if (_dieselPurifierMappingCollection.Any())
                    {
                        // _dieselPurifierMappingCollection is read at each active row's index and
                        // must have at least that many entries.
                        if (_dieselPurifierMappingCollection[index].ComponentDetail != null &&
                            eventListItemExistsMulti[index].SetupAnswer != _dieselPurifierMappingCollection[index].ComponentDetail.ComponentId.ToString())
                        {
                            eventListItemExistsMulti[index].SetupAnswer = _dieselPurifierMappingCollection[index].ComponentDetail.ComponentId.ToString();
                            eventsUpdated = true;
                        }
                        if (eventListItemExistsMulti[index].SequenceNumber != _dieselPurifierMappingCollection[index].LabelCount)
                        {
                            eventListItemExistsMulti[index].SequenceNumber = _dieselPurifierMappingCollection[index].LabelCount;
                            eventsUpdated = true;
                        }
                    }
                }

                if (eventsUpdated)
                {
                    // The swap keeps every diesel oil purifier row, because all entries with this
                    // id are also in the working list.
                    List<EngineLogBookVesselSetupViewModel> dataToRemove = _entityCollection.Where(x => x.EngineLogBookSetupId == lookupValue).ToList();

                    for (int i = 0; i < dataToRemove.Count(); i++)
                    {
                        _entityCollection.Remove(dataToRemove[i]);
                    }

                    _entityCollection.AddRange(eventListItemExistsMulti.ToList());
                }

                //DieselOil Purifier End


                //Main Air Compressor
                lookupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.MainAirCompressor);
                // The main air compressor Y/N answer is always written. It gates only the count
                // entry that follows; the mapping rows follow the count.
                eventListItemExists = _entityCollection.Where(x => x.EngineLogBookSetupId == lookupValue).FirstOrDefault();
                if (eventListItemExists == null)
                {
                    eventListItemExists = new EngineLogBookVesselSetupViewModel(NavigationContext)
                    {
                        EngineLogBookSetupId = lookupValue,
                        VesselId = _vesselId,
                        SequenceNumber = 0,
                        IsDeleted = false
                    };
                }

                // Example: _isMainCompressorAvailable is true and "N" is stored. "Y" is written
                // and the entry is re-added.
                var mainAirCompFitted = _isMainCompressorAvailable ? "Y" : "N";
                if (eventListItemExists.SetupAnswer != mainAirCompFitted)
                {
                    eventListItemExists.SetupAnswer = mainAirCompFitted;

                    var dataToRemove = _entityCollection.Where(x => x.EngineLogBookSetupId == lookupValue).FirstOrDefault();
                    if (dataToRemove != null)
                    {
                        _entityCollection.Remove(dataToRemove);
                    }
                    _entityCollection.Add(eventListItemExists);
                }

                lookupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.NoOfMainAirComp);
                // The main air compressor count entry is looked up on its own id.
                eventListItemExists = _entityCollection.Where(x => x.EngineLogBookSetupId == lookupValue).FirstOrDefault();
                // Not available: the count entry is flagged deleted and its value is left as
                // stored.
                if(!_isMainCompressorAvailable)
                {
                    if(eventListItemExists != null)
                    {
                        eventListItemExists.IsDeleted = true;
                    }    
                }else
                {

                    if (eventListItemExists == null)
                    {
                        eventListItemExists = new EngineLogBookVesselSetupViewModel(NavigationContext)
                        {
                            EngineLogBookSetupId = lookupValue,
                            VesselId = _vesselId,
                            SequenceNumber = 0,
                            IsDeleted = false
                        };
                    }

                    // Clearing the flag first restores an already flagged entry in place when the
                    // count text matches.
                    eventListItemExists.IsDeleted = false;

                    // Example: a _mainCompressorCount of 2, with "2" stored and the entry flagged.
                    // Only the flag is cleared, and the entry stays where it is in the collection.
                    if (eventListItemExists.SetupAnswer != _mainCompressorCount.ToString())
                    {
                        eventListItemExists.SetupAnswer = _mainCompressorCount.ToString();

                        var dataToRemove = _entityCollection.Where(x => x.EngineLogBookSetupId == lookupValue).FirstOrDefault();
                        if (dataToRemove != null)
                        {
                            _entityCollection.Remove(dataToRemove);
                        }
                        _entityCollection.Add(eventListItemExists);
                    }
                }

                lookupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.MACunitMapping);
                // The main air compressor rows are gathered fresh, so only entries with this
                // mapping id are in the working list.
                eventListItemExistsMulti = _entityCollection.Where(x => x.EngineLogBookSetupId == lookupValue).ToList();

                // The mapping rows are driven by the count, not by the availability flag. If the
                // flag is off while the count is above zero, the rows stay active.
                if (_mainCompressorCount <= 0)
                {
                    // Flags set here stay on the collection's objects even when no rewrite
                    // follows.
                    if (eventListItemExistsMulti != null && eventListItemExistsMulti.Any())
                    {
                        foreach (var item in eventListItemExistsMulti)
                        {
                            item.IsDeleted = true;
                        }
                    }
                }

                if (eventListItemExistsMulti == null || (eventListItemExistsMulti != null && !eventListItemExistsMulti.Any()))
                {
                    // The compressor count must not be negative, because the List capacity
                    // constructor throws on a negative value.
                    eventListItemExistsMulti = new List<EngineLogBookVesselSetupViewModel>(_mainCompressorCount);
                    // Example: no rows and a count of 2 build two rows that reach the collection
                    // only through the rewrite.
                    for (int i = 0; i < _mainCompressorCount; i++)
                    {
                        var engineLogbookVesselSetupViewModel = new EngineLogBookVesselSetupViewModel(NavigationContext)
                        {
                            EngineLogBookSetupId = lookupValue,
                            VesselId = _vesselId,
                            IsDeleted = false
                        };

                        eventListItemExistsMulti.Add(engineLogbookVesselSetupViewModel);
                    }
                }

                if (_mainCompressorCount > eventListItemExistsMulti.Count(x => x.IsDeleted == false))
                {
                    // Example: 1 row, flagged, and a count of 2. i runs from 0 to 1, row 0 is
                    // restored, and one new row is appended.
                    for (int i = eventListItemExistsMulti.Count(x => x.IsDeleted == false); i < _mainCompressorCount; i++)
                    {
                        if (i < eventListItemExistsMulti.Count)
                        {
                            eventListItemExistsMulti[i].IsDeleted = false;
                            continue;
                        }
                        var engineLogbookVesselSetupViewModel = new EngineLogBookVesselSetupViewModel(NavigationContext)
                        {
                            EngineLogBookSetupId = lookupValue,
                            VesselId = _vesselId,
                            IsDeleted = false
                        };

                        eventListItemExistsMulti.Add(engineLogbookVesselSetupViewModel);
                    }
                }
                else if (_mainCompressorCount < eventListItemExistsMulti.Count)
                {
                    // Example: a count of 1 with 3 rows flags indexes 2 and 1.
                    for (int i = eventListItemExistsMulti.Count - 1; i >= _mainCompressorCount; i--)
                    {
                        eventListItemExistsMulti[i].IsDeleted = true;
                    }
                }

                // The flag is reset so that only main air compressor row changes decide this
                // rewrite.
                eventsUpdated = false;

                for (int index = 0; index < eventListItemExistsMulti.Count(x => x.IsDeleted == false); index++)
                {
                    if (_mainCompressorMappingCollection.Any())
                    {
                        // _mainCompressorMappingCollection needs an entry for each active row
                        // index.
                        if (_mainCompressorMappingCollection[index].ComponentDetail != null &&
                            eventListItemExistsMulti[index].SetupAnswer != _mainCompressorMappingCollection[index].ComponentDetail.ComponentId.ToString())
                        {
                            eventListItemExistsMulti[index].SetupAnswer = _mainCompressorMappingCollection[index].ComponentDetail.ComponentId.ToString();
                            eventsUpdated = true;
                        }
                        if (eventListItemExistsMulti[index].SequenceNumber != _mainCompressorMappingCollection[index].LabelCount)
                        {
                            // LabelCount is copied and the section is marked as changed only when
                            // it differs from the stored SequenceNumber.
                            eventListItemExistsMulti[index].SequenceNumber = _mainCompressorMappingCollection[index].LabelCount;
                            eventsUpdated = true;
                        }
                    }
                }

                if (eventsUpdated)
                {
                    // Each returned entry is also in the working list, so no main air compressor
                    // row is lost in the swap.
                    List<EngineLogBookVesselSetupViewModel> dataToRemove = _entityCollection.Where(x => x.EngineLogBookSetupId == lookupValue).ToList();

                    for (int i = 0; i < dataToRemove.Count(); i++)
                    {
                        _entityCollection.Remove(dataToRemove[i]);
                    }

                    // The rewritten rows come back in working-list order.
                    _entityCollection.AddRange(eventListItemExistsMulti.ToList());
                }


                //Main Air Compressor End












                //Refrigeration Compressor
                lookupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.RefAirComp);
                // The refrigeration compressor Y/N answer uses _isRefCompressorAvailable and gates
                // the count entry that follows.
                eventListItemExists = _entityCollection.Where(x => x.EngineLogBookSetupId == lookupValue).FirstOrDefault();
                if (eventListItemExists == null)
                {
                    eventListItemExists = new EngineLogBookVesselSetupViewModel(NavigationContext)
                    {
                        EngineLogBookSetupId = lookupValue,
                        VesselId = _vesselId,
                        SequenceNumber = 0,
                        IsDeleted = false
                    };
                }

                var RefComp = _isRefCompressorAvailable ? "Y" : "N";
                if (eventListItemExists.SetupAnswer != RefComp)
                {
                    // Example: availability is false and "Y" is stored. "N" is written and the
                    // entry is re-added.
                    eventListItemExists.SetupAnswer = RefComp;

                    var dataToRemove = _entityCollection.Where(x => x.EngineLogBookSetupId == lookupValue).FirstOrDefault();
                    if (dataToRemove != null)
                    {
                        _entityCollection.Remove(dataToRemove);
                    }
                    _entityCollection.Add(eventListItemExists);
                }

                lookupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.NoOfRefAirComp);
                // The count entry is looked up on its own id and follows the availability flag.
                eventListItemExists = _entityCollection.Where(x => x.EngineLogBookSetupId == lookupValue).FirstOrDefault();
                if(!_isRefCompressorAvailable)
                {
                    if(eventListItemExists != null)
                    {
                            // Only the flag is set, so the last count stays stored.
                            eventListItemExists.IsDeleted = true;
                    }
                }else {


                    if (eventListItemExists == null)
                    {
                        eventListItemExists = new EngineLogBookVesselSetupViewModel(NavigationContext)
                        {
                            EngineLogBookSetupId = lookupValue,
                            VesselId = _vesselId,
                            SequenceNumber = 0,
                            IsDeleted = false
                        };
                    }

                    // The flag is cleared before the text test, so a flagged entry with the same
                    // count comes back in place.
                    eventListItemExists.IsDeleted = false;

                    if (eventListItemExists.SetupAnswer != _refCompressorCount.ToString())
                    {
                        // Example: a _refCompressorCount of 3 with "2" stored writes "3" and
                        // re-adds the entry.
                        eventListItemExists.SetupAnswer = _refCompressorCount.ToString();

                        var dataToRemove = _entityCollection.Where(x => x.EngineLogBookSetupId == lookupValue).FirstOrDefault();
                        if (dataToRemove != null)
                        {
                            _entityCollection.Remove(dataToRemove);
                        }
                        _entityCollection.Add(eventListItemExists);
                    }
                }

                lookupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.RACunitMapping);
                // The refrigeration compressor rows are gathered fresh into the working list.
                eventListItemExistsMulti = _entityCollection.Where(x => x.EngineLogBookSetupId == lookupValue).ToList();

                // The mapping rows are driven by the count alone, as with the main air compressor.
                if (_refCompressorCount <= 0)
                {
                    if (eventListItemExistsMulti != null && eventListItemExistsMulti.Any())
                    {
                        foreach (var item in eventListItemExistsMulti)
                        {
                            // Flags land on the collection's objects at once.
                            item.IsDeleted = true;
                        }
                    }
                }

                if (eventListItemExistsMulti == null || (eventListItemExistsMulti != null && !eventListItemExistsMulti.Any()))
                {
                    eventListItemExistsMulti = new List<EngineLogBookVesselSetupViewModel>(_refCompressorCount);
                    // Example: a count of 1 with no rows builds one row for the pairing loop to
                    // fill.
                    for (int i = 0; i < _refCompressorCount; i++)
                    {
                        var engineLogbookVesselSetupViewModel = new EngineLogBookVesselSetupViewModel(NavigationContext)
                        {
                            EngineLogBookSetupId = lookupValue,
                            VesselId = _vesselId,
                            IsDeleted = false
                        };

                        eventListItemExistsMulti.Add(engineLogbookVesselSetupViewModel);
                    }
                }

                if (_refCompressorCount > eventListItemExistsMulti.Count(x => x.IsDeleted == false))
                {
                    // Reuse has no availability gate, so a flagged row in range is restored
                    // whenever the count calls for it. Example: 2 rows with only row 0 active and
                    // a count of 2. i is 1 and row 1 is restored.
                    for (int i = eventListItemExistsMulti.Count(x => x.IsDeleted == false); i < _refCompressorCount; i++)
                    {
                        if (i < eventListItemExistsMulti.Count)
                        {
                            eventListItemExistsMulti[i].IsDeleted = false;
                            continue;
                        }
                        var engineLogbookVesselSetupViewModel = new EngineLogBookVesselSetupViewModel(NavigationContext)
                        {
                            EngineLogBookSetupId = lookupValue,
                            VesselId = _vesselId,
                            IsDeleted = false
                        };

                        eventListItemExistsMulti.Add(engineLogbookVesselSetupViewModel);
                    }
                }
                else if (_refCompressorCount < eventListItemExistsMulti.Count)
                {
                    // Example: a count of 0 with 2 rows flags index 1, then index 0.
                    for (int i = eventListItemExistsMulti.Count - 1; i >= _refCompressorCount; i--)
                    {
                        eventListItemExistsMulti[i].IsDeleted = true;
                    }
                }

                // The flag is reset so that only refrigeration compressor row changes decide this
                // rewrite.
                eventsUpdated = false;

                for (int index = 0; index < eventListItemExistsMulti.Count(x => x.IsDeleted == false); index++)
                {
                    if (_refCompressorMappingCollection.Any())
                    {
                        // _refCompressorMappingCollection needs an entry for each active row
                        // index.
                        if (_refCompressorMappingCollection[index].ComponentDetail != null &&
                            eventListItemExistsMulti[index].SetupAnswer != _refCompressorMappingCollection[index].ComponentDetail.ComponentId.ToString())
                        {
                            eventListItemExistsMulti[index].SetupAnswer = _refCompressorMappingCollection[index].ComponentDetail.ComponentId.ToString();
                            eventsUpdated = true;
                        }
                        if (eventListItemExistsMulti[index].SequenceNumber != _refCompressorMappingCollection[index].LabelCount)
                        {
                            eventListItemExistsMulti[index].SequenceNumber = _refCompressorMappingCollection[index].LabelCount;
                            eventsUpdated = true;
                        }
                    }
                }

                if (eventsUpdated)
                {
                    // All entries with this id are in the working list as well, so the swap keeps
                    // every row.
                    List<EngineLogBookVesselSetupViewModel> dataToRemove = _entityCollection.Where(x => x.EngineLogBookSetupId == lookupValue).ToList();

                    for (int i = 0; i < dataToRemove.Count(); i++)
                    {
                        _entityCollection.Remove(dataToRemove[i]);
                    }

                    // Rows go back in working-list order, with appended rows last.
                    _entityCollection.AddRange(eventListItemExistsMulti.ToList());
                }

                //Refrigeration Compressor End














                //Refrigeration Compartment
                lookupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.RefComp);
                // The refrigeration compartment Y/N answer uses _isRefCompartmentAvailable. That
                // flag gates the count entry and the compartment name rows, but not the component
                // mapping rows.
                eventListItemExists = _entityCollection.Where(x => x.EngineLogBookSetupId == lookupValue).FirstOrDefault();
                if (eventListItemExists == null)
                {
                    eventListItemExists = new EngineLogBookVesselSetupViewModel(NavigationContext)
                    {
                        EngineLogBookSetupId = lookupValue,
                        VesselId = _vesselId,
                        SequenceNumber = 0,
                        IsDeleted = false
                    };
                }

                var RefCompFitted = _isRefCompartmentAvailable ? "Y" : "N";
                if (eventListItemExists.SetupAnswer != RefCompFitted)
                {
                    // Example: availability is true and "N" is stored. "Y" is written and the
                    // entry is re-added.
                    eventListItemExists.SetupAnswer = RefCompFitted;

                    var dataToRemove = _entityCollection.Where(x => x.EngineLogBookSetupId == lookupValue).FirstOrDefault();
                    if (dataToRemove != null)
                    {
                        _entityCollection.Remove(dataToRemove);
                    }
                    _entityCollection.Add(eventListItemExists);
                }

                lookupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.NoOfRefComp);
                // The compartment count entry is looked up on its own id.
                eventListItemExists = _entityCollection.Where(x => x.EngineLogBookSetupId == lookupValue).FirstOrDefault();
                if(!_isRefCompartmentAvailable)
                {
                    if(eventListItemExists!=null)
                    {
                            // Only the flag is set, so the last compartment count stays stored.
                            eventListItemExists.IsDeleted = true;
                    }
                    
                }else
                {

                    if (eventListItemExists == null)
                    {
                        eventListItemExists = new EngineLogBookVesselSetupViewModel(NavigationContext)
                        {
                            EngineLogBookSetupId = lookupValue,
                            VesselId = _vesselId,
                            SequenceNumber = 0,
                            IsDeleted = false
                        };
                    }

                    // Clearing the flag first restores an already flagged entry in place when the
                    // count text matches.
                    eventListItemExists.IsDeleted = false;

                    if (eventListItemExists.SetupAnswer != _refCompartmentCount.ToString())
                    {
                        // Example: a _refCompartmentCount of 4 with "3" stored writes "4" and
                        // re-adds the entry.
                        eventListItemExists.SetupAnswer = _refCompartmentCount.ToString();

                        var dataToRemove = _entityCollection.Where(x => x.EngineLogBookSetupId == lookupValue).FirstOrDefault();
                        if (dataToRemove != null)
                        {
                            _entityCollection.Remove(dataToRemove);
                        }
                        _entityCollection.Add(eventListItemExists);
                    }
                }

                lookupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.TMPmapping);
                // The component mapping rows for compartments are gathered here. The name rows
                // further on use a different setup id but the same count.
                eventListItemExistsMulti = _entityCollection.Where(x => x.EngineLogBookSetupId == lookupValue).ToList();

                // The component mapping rows depend on the compartment count, not the availability
                // flag.
                if (_refCompartmentCount <= 0)
                {
                    if (eventListItemExistsMulti != null && eventListItemExistsMulti.Any())
                    {
                        foreach (var item in eventListItemExistsMulti)
                        {
                            // Flags land on the collection's objects and stay even when no rewrite
                            // follows.
                            item.IsDeleted = true;
                        }
                    }
                }

                if (eventListItemExistsMulti == null || (eventListItemExistsMulti != null && !eventListItemExistsMulti.Any()))
                {
                    eventListItemExistsMulti = new List<EngineLogBookVesselSetupViewModel>(_refCompartmentCount);
                    // Example: a count of 2 with no rows builds two rows, outside the collection
                    // until the rewrite.
                    for (int i = 0; i < _refCompartmentCount; i++)
                    {
                        var engineLogbookVesselSetupViewModel = new EngineLogBookVesselSetupViewModel(NavigationContext)
                        {
                            EngineLogBookSetupId = lookupValue,
                            VesselId = _vesselId,
                            IsDeleted = false
                        };

                        eventListItemExistsMulti.Add(engineLogbookVesselSetupViewModel);
                    }
                }

                if (_refCompartmentCount > eventListItemExistsMulti.Count(x => x.IsDeleted == false))
                {
                    // Example: 3 rows with rows 0 and 1 active and a count of 3. i is 2 and row 2
                    // is restored.
                    for (int i = eventListItemExistsMulti.Count(x => x.IsDeleted == false); i < _refCompartmentCount; i++)
                    {
                        if (i < eventListItemExistsMulti.Count)
                        {
                            eventListItemExistsMulti[i].IsDeleted = false;
                            continue;
                        }
                        var engineLogbookVesselSetupViewModel = new EngineLogBookVesselSetupViewModel(NavigationContext)
                        {
                            EngineLogBookSetupId = lookupValue,
                            VesselId = _vesselId,
                            IsDeleted = false
                        };

                        eventListItemExistsMulti.Add(engineLogbookVesselSetupViewModel);
                    }
                }
                else if (_refCompartmentCount < eventListItemExistsMulti.Count)
                {
                    for (int i = eventListItemExistsMulti.Count - 1; i >= _refCompartmentCount; i--)
                    {
                        // Rows are flagged from the last index down to the compartment count.
                        eventListItemExistsMulti[i].IsDeleted = true;
                    }
                }

                // The flag is reset so that only component mapping changes decide this rewrite.
                eventsUpdated = false;

                for (int index = 0; index < eventListItemExistsMulti.Count(x => x.IsDeleted == false); index++)
                {
                    if (_refCompartmentMappingCollection.Any())
                    {
                        // _refCompartmentMappingCollection needs an entry for each active row
                        // index.
                        if (_refCompartmentMappingCollection[index].ComponentDetail != null &&
                            eventListItemExistsMulti[index].SetupAnswer != _refCompartmentMappingCollection[index].ComponentDetail.ComponentId.ToString())
                        {
                            eventListItemExistsMulti[index].SetupAnswer = _refCompartmentMappingCollection[index].ComponentDetail.ComponentId.ToString();
                            eventsUpdated = true;
                        }
                        if (eventListItemExistsMulti[index].SequenceNumber != _refCompartmentMappingCollection[index].LabelCount)
                        {
                            eventListItemExistsMulti[index].SequenceNumber = _refCompartmentMappingCollection[index].LabelCount;
                            eventsUpdated = true;
                        }
                    }
                }

                if (eventsUpdated)
                {
                    // Each returned entry is also in the working list, so the swap keeps every
                    // component mapping row.
                    List<EngineLogBookVesselSetupViewModel> dataToRemove = _entityCollection.Where(x => x.EngineLogBookSetupId == lookupValue).ToList();

                    for (int i = 0; i < dataToRemove.Count(); i++)
                    {
                        _entityCollection.Remove(dataToRemove[i]);
                    }

                    _entityCollection.AddRange(eventListItemExistsMulti.ToList());
                }

                lookupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.RefCompNames);
                // The name rows are gathered separately from the component rows, although both are
                // sized by _refCompartmentCount.
                eventListItemExistsMulti = _entityCollection.Where(x => x.EngineLogBookSetupId == lookupValue).ToList();

                // The compartment name rows follow the availability flag. When it is off, they are
                // only flagged deleted, and no resize or rewrite happens.
                if (!_isRefCompartmentAvailable)
                {
                    if (eventListItemExistsMulti != null && eventListItemExistsMulti.Any())
                    {
                        // The list holds the same entries as _entityCollection, so the flag
                        // applies there directly.
                        eventListItemExistsMulti.ForEach(x => x.IsDeleted = true);
                    }
                }
                else
                {
                    if (eventListItemExistsMulti == null || (eventListItemExistsMulti != null && !eventListItemExistsMulti.Any()))
                    {
                        // This list is created without a capacity and gets one row per
                        // compartment. Example: a count of 2 gives two name rows.
                        eventListItemExistsMulti = new List<EngineLogBookVesselSetupViewModel>();
                        for (int i = 0; i < _refCompartmentCount; i++)
                        {
                            var engineLogbookVesselSetupViewModel = new EngineLogBookVesselSetupViewModel(NavigationContext)
                            {
                                EngineLogBookSetupId = lookupValue,
                                VesselId = _vesselId,
                                IsDeleted = false
                            };

                            eventListItemExistsMulti.Add(engineLogbookVesselSetupViewModel);
                        }
                    }

                    if (_refCompartmentCount > eventListItemExistsMulti.Count(x => x.IsDeleted == false))
                    {
                        // Example: 3 rows, all already flagged, and a count of 3 with the flag on.
                        // i runs from 0 to 2 and all three rows are restored.
                        for (int i = eventListItemExistsMulti.Count(x => x.IsDeleted == false); i < _refCompartmentCount; i++)
                        {
                            if (i < eventListItemExistsMulti.Count)
                            {
                                eventListItemExistsMulti[i].IsDeleted = false;
                                continue;
                            }
                            var engineLogbookVesselSetupViewModel = new EngineLogBookVesselSetupViewModel(NavigationContext)
                            {
                                EngineLogBookSetupId = lookupValue,
                                VesselId = _vesselId,
                                IsDeleted = false
                            };

                            eventListItemExistsMulti.Add(engineLogbookVesselSetupViewModel);
                        }
                    }
                    else if (_refCompartmentCount < eventListItemExistsMulti.Count)
                    {
                        // Example: a count of 1 with 2 active rows flags index 1.
                        for (int i = eventListItemExistsMulti.Count - 1; i >= _refCompartmentCount; i--)
                        {
                            eventListItemExistsMulti[i].IsDeleted = true;
                        }
                    }

                    // The flag is reset so that only name row changes decide this rewrite.
                    eventsUpdated = false;

                    // Names are taken from _refCompartments by position. No emptiness check is
                    // made here, unlike the mapping collections.
                    for (int index = 0; index < eventListItemExistsMulti.Count(x => x.IsDeleted == false); index++)
                    {
                        // The answer here is a tank name, not a component id.
                        if (eventListItemExistsMulti[index].SetupAnswer != _refCompartments[index].TankName)
                        {
                            // _refCompartments is read at each active row's index and needs at
                            // least that many entries. Row 0 takes the first compartment's
                            // TankName, row 1 the second, and so on.
                            eventListItemExistsMulti[index].SetupAnswer = _refCompartments[index].TankName;
                            eventsUpdated = true;
                        }
                        if (eventListItemExistsMulti[index].SequenceNumber != _refCompartments[index].LabelCount)
                        {
                            // SequenceNumber takes each compartment's LabelCount, as the component
                            // rows do.
                            eventListItemExistsMulti[index].SequenceNumber = _refCompartments[index].LabelCount;
                            eventsUpdated = true;
                        }
                    }

                    // This rewrite is skipped when the flag is off, because the rows were already
                    // flagged in place.
                    if (eventsUpdated)
                    {
                        // All entries with this id are in the working list as well, so the swap
                        // keeps every name row.
                        List<EngineLogBookVesselSetupViewModel> dataToRemove = _entityCollection.Where(x => x.EngineLogBookSetupId == lookupValue).ToList();

                        for (int i = 0; i < dataToRemove.Count(); i++)
                        {
                            _entityCollection.Remove(dataToRemove[i]);
                        }

                        // Name rows go back in working-list order, with appended rows last.
                        _entityCollection.AddRange(eventListItemExistsMulti.ToList());
                    }
                }

                //Refrigeration Compartment End













                //Air Condition Compartment
                lookupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.AirConAR);
                // The air conditioning Y/N answer uses _isAirConditionAvailable. That flag gates
                // the unit count and the blower question, while the unit mapping rows follow
                // _airConditionCount.
                eventListItemExists = _entityCollection.Where(x => x.EngineLogBookSetupId == lookupValue).FirstOrDefault();
                if (eventListItemExists == null)
                {
                    eventListItemExists = new EngineLogBookVesselSetupViewModel(NavigationContext)
                    {
                        EngineLogBookSetupId = lookupValue,
                        VesselId = _vesselId,
                        SequenceNumber = 0,
                        IsDeleted = false
                    };
                }

                var AirConFitted = _isAirConditionAvailable ? "Y" : "N";
                if (eventListItemExists.SetupAnswer != AirConFitted)
                {
                    // Example: availability is false and "Y" is stored. "N" is written and the
                    // entry is re-added.
                    eventListItemExists.SetupAnswer = AirConFitted;

                    var dataToRemove = _entityCollection.Where(x => x.EngineLogBookSetupId == lookupValue).FirstOrDefault();
                    if (dataToRemove != null)
                    {
                        _entityCollection.Remove(dataToRemove);
                    }
                    _entityCollection.Add(eventListItemExists);
                }


                lookupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.NoOfACU);
                // The unit count entry is looked up on its own id.
                eventListItemExists = _entityCollection.Where(x => x.EngineLogBookSetupId == lookupValue).FirstOrDefault();
                if(!_isAirConditionAvailable)
                {
                    if ( eventListItemExists != null)
                    {
                            // Only the flag is set, so the last unit count stays stored.
                            eventListItemExists.IsDeleted = true;
                    }    
                }else
                {

                    if (eventListItemExists == null)
                    {
                        eventListItemExists = new EngineLogBookVesselSetupViewModel(NavigationContext)
                        {
                            EngineLogBookSetupId = lookupValue,
                            VesselId = _vesselId,
                            SequenceNumber = 0,
                            IsDeleted = false
                        };
                    }

                    // Clearing the flag first restores an already flagged entry in place when the
                    // count text matches.
                    eventListItemExists.IsDeleted = false;

                    if (eventListItemExists.SetupAnswer != _airConditionCount.ToString())
                    {
                        // Example: an _airConditionCount of 2 with "1" stored writes "2" and
                        // re-adds the entry.
                        eventListItemExists.SetupAnswer = _airConditionCount.ToString();

                        var dataToRemove = _entityCollection.Where(x => x.EngineLogBookSetupId == lookupValue).FirstOrDefault();
                        if (dataToRemove != null)
                        {
                            _entityCollection.Remove(dataToRemove);
                        }
                        _entityCollection.Add(eventListItemExists);
                    }
                }

                lookupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.ACUmapping);
                // The air conditioning unit rows are gathered fresh into the working list.
                eventListItemExistsMulti = _entityCollection.Where(x => x.EngineLogBookSetupId == lookupValue).ToList();

                // The mapping rows depend on _airConditionCount, not on the availability flag.
                if (_airConditionCount <= 0)
                {
                    if (eventListItemExistsMulti != null && eventListItemExistsMulti.Any())
                    {
                        foreach (var item in eventListItemExistsMulti)
                        {
                            // Flags land on the collection's objects at once.
                            item.IsDeleted = true;
                        }
                    }
                }

                if (eventListItemExistsMulti == null || (eventListItemExistsMulti != null && !eventListItemExistsMulti.Any()))
                {
                    eventListItemExistsMulti = new List<EngineLogBookVesselSetupViewModel>(_airConditionCount);
                    // A negative count makes this capacity constructor throw, so the count must be
                    // zero or more when there are no rows. Example: a count of 3 builds three
                    // rows.
                    for (int i = 0; i < _airConditionCount; i++)
                    {
                        var engineLogbookVesselSetupViewModel = new EngineLogBookVesselSetupViewModel(NavigationContext)
                        {
                            EngineLogBookSetupId = lookupValue,
                            VesselId = _vesselId,
                            IsDeleted = false
                        };

                        eventListItemExistsMulti.Add(engineLogbookVesselSetupViewModel);
                    }
                }

                if (_airConditionCount > eventListItemExistsMulti.Count(x => x.IsDeleted == false))
                {
                    // Example: 2 rows, both flagged, and a count of 3. i runs from 0 to 2, rows 0
                    // and 1 are restored, and a new row is appended.
                    for (int i = eventListItemExistsMulti.Count(x => x.IsDeleted == false); i < _airConditionCount; i++)
                    {
                        if (i < eventListItemExistsMulti.Count)
                        {
                            eventListItemExistsMulti[i].IsDeleted = false;
                            continue;
                        }
                        var engineLogbookVesselSetupViewModel = new EngineLogBookVesselSetupViewModel(NavigationContext)
                        {
                            EngineLogBookSetupId = lookupValue,
                            VesselId = _vesselId,
                            IsDeleted = false
                        };

                        eventListItemExistsMulti.Add(engineLogbookVesselSetupViewModel);
                    }
                }
                else if (_airConditionCount < eventListItemExistsMulti.Count)
                {
                    // Example: a count of 2 with 3 rows flags index 2 only.
                    for (int i = eventListItemExistsMulti.Count - 1; i >= _airConditionCount; i--)
                    {
                        eventListItemExistsMulti[i].IsDeleted = true;
                    }
                }

                // The flag is reset so that only unit row changes decide this rewrite.
                eventsUpdated = false;

                for (int index = 0; index < eventListItemExistsMulti.Count(x => x.IsDeleted == false); index++)
                {
                    if (_airConditionMappingCollection.Any())
                    {
                        // _airConditionMappingCollection needs an entry for each active row index.
                        if (_airConditionMappingCollection[index].ComponentDetail != null &&
                            eventListItemExistsMulti[index].SetupAnswer != _airConditionMappingCollection[index].ComponentDetail.ComponentId.ToString())
                        {
                            eventListItemExistsMulti[index].SetupAnswer = _airConditionMappingCollection[index].ComponentDetail.ComponentId.ToString();
                            eventsUpdated = true;
                        }
                        if (eventListItemExistsMulti[index].SequenceNumber != _airConditionMappingCollection[index].LabelCount)
                        {
                            eventListItemExistsMulti[index].SequenceNumber = _airConditionMappingCollection[index].LabelCount;
                            eventsUpdated = true;
                        }
                    }
                }

                if (eventsUpdated)
                {
                    // Every returned entry is also in the working list, so no unit row is lost in
                    // the swap.
                    List<EngineLogBookVesselSetupViewModel> dataToRemove = _entityCollection.Where(x => x.EngineLogBookSetupId == lookupValue).ToList();

                    for (int i = 0; i < dataToRemove.Count(); i++)
                    {
                        _entityCollection.Remove(dataToRemove[i]);
                    }

                    _entityCollection.AddRange(eventListItemExistsMulti.ToList());
                }

                //Air Condition End







                //amb blower
                lookupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.AmbientSupplyAirFannQuestion);
                // The blower question has its own id and is gated on air conditioning.
                eventListItemExists = _entityCollection.Where(x => x.EngineLogBookSetupId == lookupValue).FirstOrDefault();
                // Without air conditioning, the blower question is flagged deleted. The blower
                // count and mapping below are handled separately.
                if (!_isAirConditionAvailable)
                {
                    if(eventListItemExists!=null)
                    {
                            eventListItemExists.IsDeleted = true;
                    }
                    
                }
                else
                {
                    if (eventListItemExists == null)
                    {
                        eventListItemExists = new EngineLogBookVesselSetupViewModel(NavigationContext)
                        {
                            EngineLogBookSetupId = lookupValue,
                            VesselId = _vesselId,
                            SequenceNumber = 0,
                            IsDeleted = false
                        };
                    }

                    // Clearing the flag first restores an already flagged entry in place when its
                    // Y/N text is unchanged.
                    eventListItemExists.IsDeleted = false;

                    // The Y/N text comes from _isAccomodationBlowerAvailable. Example: the blower
                    // flag is true and "N" is stored. "Y" is written and the entry is re-added.
                    var amboBlower = _isAccomodationBlowerAvailable ? "Y" : "N";
                    if (eventListItemExists.SetupAnswer != amboBlower)
                    {
                        eventListItemExists.SetupAnswer = amboBlower;

                        var dataToRemove = _entityCollection.Where(x => x.EngineLogBookSetupId == lookupValue).FirstOrDefault();
                        if (dataToRemove != null)
                        {
                            _entityCollection.Remove(dataToRemove);
                        }
                        _entityCollection.Add(eventListItemExists);
                    }
                }

                lookupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.NoOfAmbientSupplyAirFann);
                // The blower count entry is looked up on its own id.
                eventListItemExists = _entityCollection.Where(x => x.EngineLogBookSetupId == lookupValue).FirstOrDefault();
                // The blower count is gated on the blower flag itself, not on air conditioning. It
                // can stay active after the blower question has been flagged deleted.
                if(!_isAccomodationBlowerAvailable)
                {
                    if(eventListItemExists != null)
                    {
                            eventListItemExists.IsDeleted = true;
                    }
                    
                }
                else
                {
                    if (eventListItemExists == null)
                    {
                        eventListItemExists = new EngineLogBookVesselSetupViewModel(NavigationContext)
                        {
                            EngineLogBookSetupId = lookupValue,
                            VesselId = _vesselId,
                            SequenceNumber = 0,
                            IsDeleted = false
                        };
                    }

                    // The flag is cleared before the text test, so a flagged entry with the same
                    // count comes back in place.
                    eventListItemExists.IsDeleted = false;

                    if (eventListItemExists.SetupAnswer != _accomodationBlowerCount.ToString())
                    {
                        // Example: an _accomodationBlowerCount of 2 with "4" stored writes "2" and
                        // re-adds the entry.
                        eventListItemExists.SetupAnswer = _accomodationBlowerCount.ToString();

                        var dataToRemove = _entityCollection.Where(x => x.EngineLogBookSetupId == lookupValue).FirstOrDefault();
                        if (dataToRemove != null)
                        {
                            _entityCollection.Remove(dataToRemove);
                        }
                        _entityCollection.Add(eventListItemExists);
                    }
                }

                lookupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.ASAFuZnlMapping);
                // The blower rows are gathered fresh into the working list.
                eventListItemExistsMulti = _entityCollection.Where(x => x.EngineLogBookSetupId == lookupValue).ToList();

                // The mapping rows follow the blower count alone.
                if(_accomodationBlowerCount<=0)
                {
                    if (eventListItemExistsMulti != null && eventListItemExistsMulti.Any())
                    {
                        foreach (var item in eventListItemExistsMulti)
                        {
                            // Flags land on the collection's objects and stay even when no rewrite
                            // follows.
                            item.IsDeleted = true;
                        }
                    }
                }
                if (eventListItemExistsMulti == null || (eventListItemExistsMulti != null && !eventListItemExistsMulti.Any()))
                {
                    // The blower count must not be negative, because the List capacity constructor
                    // throws on a negative value.
                    eventListItemExistsMulti = new List<EngineLogBookVesselSetupViewModel>(_accomodationBlowerCount);
                    // Example: a count of 2 with no rows builds two rows that reach the collection
                    // only through the rewrite.
                    for (int i = 0; i < _accomodationBlowerCount; i++)
                    {
                        var engineLogbookVesselSetupViewModel = new EngineLogBookVesselSetupViewModel(NavigationContext)
                        {
                            EngineLogBookSetupId = lookupValue,
                            VesselId = _vesselId,
                            IsDeleted = false
                        };

                        eventListItemExistsMulti.Add(engineLogbookVesselSetupViewModel);
                    }
                }

                if (_accomodationBlowerCount > eventListItemExistsMulti.Count(x => x.IsDeleted == false))
                {
                    // Example: 1 active row, no other rows, and a count of 2. i is 1, which is
                    // past the end of the list, so one new row is appended.
                    for (int i = eventListItemExistsMulti.Count(x => x.IsDeleted == false); i < _accomodationBlowerCount; i++)
                    {
                        if (i < eventListItemExistsMulti.Count)
                        {
                            eventListItemExistsMulti[i].IsDeleted = false;
                            continue;
                        }
                        var engineLogbookVesselSetupViewModel = new EngineLogBookVesselSetupViewModel(NavigationContext)
                        {
                            EngineLogBookSetupId = lookupValue,
                            VesselId = _vesselId,
                            IsDeleted = false
                        };

                        eventListItemExistsMulti.Add(engineLogbookVesselSetupViewModel);
                    }
                }
                else if (_accomodationBlowerCount < eventListItemExistsMulti.Count)
                {
                    // Example: a count of 0 with 2 rows flags index 1, then index 0.
                    for (int i = eventListItemExistsMulti.Count - 1; i >= _accomodationBlowerCount; i--)
                    {
                        eventListItemExistsMulti[i].IsDeleted = true;
                    }
                }

                // The flag is reset so that only blower row changes decide this rewrite.
                eventsUpdated = false;

                // The rows are paired by position with _accomodationBlowerMappingCollection.
                for (int index = 0; index < eventListItemExistsMulti.Count(x => x.IsDeleted == false); index++)
                {
                    if (_accomodationBlowerMappingCollection.Any())
                    {
                        // _accomodationBlowerMappingCollection needs an entry for each active row
                        // index.
                        if (_accomodationBlowerMappingCollection[index].ComponentDetail != null &&
                            eventListItemExistsMulti[index].SetupAnswer != _accomodationBlowerMappingCollection[index].ComponentDetail.ComponentId.ToString())
                        {
                            eventListItemExistsMulti[index].SetupAnswer = _accomodationBlowerMappingCollection[index].ComponentDetail.ComponentId.ToString();
                            eventsUpdated = true;
                        }
                        if (eventListItemExistsMulti[index].SequenceNumber != _accomodationBlowerMappingCollection[index].LabelCount)
                        {
                            eventListItemExistsMulti[index].SequenceNumber = _accomodationBlowerMappingCollection[index].LabelCount;
                            eventsUpdated = true;
                        }
                    }
                }

                if (eventsUpdated)
                {
                    // Each returned entry is also in the working list, so the swap keeps every
                    // blower row.
                    List<EngineLogBookVesselSetupViewModel> dataToRemove = _entityCollection.Where(x => x.EngineLogBookSetupId == lookupValue).ToList();

                    for (int i = 0; i < dataToRemove.Count(); i++)
                    {
                        _entityCollection.Remove(dataToRemove[i]);
                    }

                    // Rows go back in working-list order. This is the last rewrite in the method,
                    // so afterwards the collection holds every auxiliary-machinery answer as
                    // reconciled here.
                    _entityCollection.AddRange(eventListItemExistsMulti.ToList());
                }
            }
        }
    }
}
