/*
 * Keeps the vessel setup rows for the RO unit, the fuel oil purifier and the lube oil purifier in
 * step with their equipment mapping lists, aiming for one live row per mapping. Each method acts
 * only once _isInitialised is set and _entityCollection exists. It picks the rows whose
 * EngineLogBookSetupId matches its kind, then adds rows or sets IsDeleted so that the live rows
 * follow the mapping count. Each mapping's ComponentId and LabelCount are then copied into the row
 * at the same index. When a value changed, the rows of that kind are removed from
 * _entityCollection and the reworked list is appended.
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
        /// Does nothing until the view model is initialised and _entityCollection is set. Whether
        /// RO rows end up live depends on both _isROFitted and how many items _roMappingCollection
        /// holds, as the steps below show.
        /// </summary>
        public void SetROEquipmentDetails()
        {
            if (_isInitialised)
            {
                if (_entityCollection != null)
                {
                    List<EngineLogBookVesselSetupViewModel> collectionRoSetup;
                    bool isChanged = false;
                    // setupValue is the key stored in EngineLogBookSetupId for RO rows; it is used
                    // both to pick the existing rows and to stamp the new ones.
                    var setupValue = EnumsHelper.GetKeyValue<EngineLogBookSetup>(EngineLogBookSetup.RO);
                    // ToList builds a separate list, so rows added to collectionRoSetup below do
                    // not enter _entityCollection until the replace step at the end.
                    collectionRoSetup = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).ToList();
                    // When RO is not fitted, every existing RO row is marked deleted first; the
                    // balancing below can still mark them live again if there are more mappings
                    // than rows.
                    if (!_isROFitted)
                    {
                        if (collectionRoSetup != null && collectionRoSetup.Any())
                        {
                            foreach (var collectionRoSetupItem in collectionRoSetup)
                            {
                                collectionRoSetupItem.IsDeleted = true;
                            }
                        }
                    }
                    // With no RO rows yet, one fresh live row is built per mapping, stamped with
                    // the RO key and _vesselId, so the counts then match. This does not check
                    // _isROFitted, and with no mappings the list stays empty.
                    if (collectionRoSetup == null || (collectionRoSetup != null && !collectionRoSetup.Any()))
                    {
                        if (_roMappingCollection != null && _roMappingCollection.Any())
                        {
                            collectionRoSetup = new List<EngineLogBookVesselSetupViewModel>(_roMappingCollection.Count);
                            for (int i = 0; i < _roMappingCollection.Count; i++)
                            {
                                var tempEngineLogBookVesselSetupVM = new EngineLogBookVesselSetupViewModel(NavigationContext)
                                {
                                    EngineLogBookSetupId = setupValue,
                                    VesselId = _vesselId
                                };
                                collectionRoSetup.Add(tempEngineLogBookVesselSetupVM);
                            }
                            collectionRoSetup.ForEach(x => x.IsDeleted = false);
                        }
                    }
                    // This balances the row count against the mapping count: rows are added when
                    // there are fewer rows than mappings and trailing rows are marked deleted when
                    // there are more. With equal counts or no mappings, every row is marked live
                    // again while RO is fitted.
                    if (_roMappingCollection != null && _roMappingCollection.Any() && _roMappingCollection.Count > collectionRoSetup.Count)
                    {
                        // Example: 2 rows and 4 mappings mark both rows live and add 2 new rows,
                        // giving 4 live rows at indexes 0 to 3 to pair with mappings 0 to 3. This
                        // branch does not check _isROFitted.
                        collectionRoSetup.ForEach(x => x.IsDeleted = false);
                        for (int i = collectionRoSetup.Count; i < _roMappingCollection.Count; i++)
                        {
                            var tempEngineLogBookVesselSetupVM = new EngineLogBookVesselSetupViewModel(NavigationContext)
                            {
                                EngineLogBookSetupId = setupValue,
                                VesselId = _vesselId
                            };
                            collectionRoSetup.Add(tempEngineLogBookVesselSetupVM);
                        }
                    }
                    else if (_roMappingCollection != null && _roMappingCollection.Any() && _roMappingCollection.Count < collectionRoSetup.Count)
                    {
                        // The loop walks back from the last row so that only rows past the mapping
                        // count are marked deleted and the rows before it are marked live.
                        for (int i = collectionRoSetup.Count - 1; i >= 0; i--)
                        {
                            // Example: with 5 rows and 3 mappings, indexes 4 and 3 are marked
                            // deleted and indexes 2, 1 and 0 live, so the live rows come first and
                            // line up by index with the mappings.
                            collectionRoSetup[i].IsDeleted = i >= _roMappingCollection.Count;
                        }
                    }
                    else if (_isROFitted)
                    {
                        // Reached when the counts are equal or there are no mappings; if RO is not
                        // fitted, the deleted marks set earlier stay in place.
                        collectionRoSetup.ForEach(x => x.IsDeleted = false);
                    }
                    // isChanged records whether any live row took a new answer or sequence number;
                    // only then is _entityCollection rewritten.
                    isChanged = false;
                    // The bound counts live rows, and row i is paired with mapping i by position;
                    // the steps above leave live rows at the front. Example: 4 rows with the last
                    // one deleted give three passes, for indexes 0 to 2. With RO not fitted and
                    // equal counts, no row is live and nothing is copied.
                    for (int i = 0; i < collectionRoSetup.Count(x => !x.IsDeleted); i++)
                    {
                        if (_roMappingCollection.Any())
                        {
                            // A mapping with no ComponentDetail leaves the row's answer as it is;
                            // otherwise a differing ComponentId is copied into SetupAnswer.
                            if (_roMappingCollection[i].ComponentDetail != null && collectionRoSetup[i].SetupAnswer != _roMappingCollection[i].ComponentDetail.ComponentId)
                            {
                                collectionRoSetup[i].SetupAnswer = _roMappingCollection[i].ComponentDetail.ComponentId;
                                isChanged = true;
                            }
                            // LabelCount is copied as the row's SequenceNumber, and a difference
                            // here alone is enough to trigger the rewrite below.
                            if (collectionRoSetup[i].SequenceNumber != _roMappingCollection[i].LabelCount)
                            {
                                collectionRoSetup[i].SequenceNumber = _roMappingCollection[i].LabelCount;
                                isChanged = true;
                            }
                        }
                    }
                    // Rows created above reach _entityCollection only through this branch. A
                    // change only to IsDeleted does not set isChanged, so it does not trigger this
                    // rewrite.
                    if (isChanged)
                    {
                        // The rows are queried again from _entityCollection instead of taken from
                        // collectionRoSetup, which may hold new rows; the ToList snapshot keeps
                        // the removals from changing the sequence being looped over.
                        var roSetuptoBeRemoved = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).ToList();
                        if (roSetuptoBeRemoved != null)
                        {
                            for (int i = 0; i < roSetuptoBeRemoved.Count(); i++)
                            {
                                _entityCollection.Remove(roSetuptoBeRemoved[i]);
                            }
                        }
                        // Appending places the RO rows, deleted ones included, after all other
                        // rows in _entityCollection.
                        _entityCollection.AddRange(collectionRoSetup);
                    }
                }
            }
        }
        /// <summary>
        /// Follows the RO method for fuel oil purifier rows, but the step that marks every row
        /// deleted depends on _fuelPurifierMappingCollection being present and empty instead of a
        /// fitted flag.
        /// </summary>
        public void SetFOPurifierEquipmentDetails()
        {
            if (_isInitialised)
            {
                if (_entityCollection != null)
                {
                    List<EngineLogBookVesselSetupViewModel> collectionRoSetup;
                    bool isChanged = false;
                    var setupValue = EnumsHelper.GetKeyValue<EngineLogBookSetup>(EngineLogBookSetup.FO_PURIFIER);
                    collectionRoSetup = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).ToList();
                    // A mapping list that exists but is empty marks every fuel purifier row
                    // deleted; a null list skips this step.
                    if (_fuelPurifierMappingCollection != null && !(_fuelPurifierMappingCollection.Count > 0))
                    {
                        if (collectionRoSetup != null && collectionRoSetup.Any())
                        {
                            foreach (var collectionRoSetupItem in collectionRoSetup)
                            {
                                collectionRoSetupItem.IsDeleted = true;
                            }
                        }
                    }
                    // Unlike the RO method, this runs even for an empty mapping list, and then the
                    // new list has no rows.
                    if (collectionRoSetup == null || (collectionRoSetup != null && !collectionRoSetup.Any()))
                    {
                        if (_fuelPurifierMappingCollection != null)
                        {
                            collectionRoSetup = new List<EngineLogBookVesselSetupViewModel>(_fuelPurifierMappingCollection.Count);
                            for (int i = 0; i < _fuelPurifierMappingCollection.Count; i++)
                            {
                                var tempEngineLogBookVesselSetupVM = new EngineLogBookVesselSetupViewModel(NavigationContext)
                                {
                                    EngineLogBookSetupId = setupValue,
                                    VesselId = _vesselId
                                };
                                collectionRoSetup.Add(tempEngineLogBookVesselSetupVM);
                            }
                            collectionRoSetup.ForEach(x => x.IsDeleted = false);
                        }
                    }
                    // The balancing here uses no fitted flag; only the row and mapping counts
                    // decide which branch runs.
                    if (_fuelPurifierMappingCollection != null && _fuelPurifierMappingCollection.Count > collectionRoSetup.Count)
                    {
                        collectionRoSetup.ForEach(x => x.IsDeleted = false);
                        for (int i = collectionRoSetup.Count; i < _fuelPurifierMappingCollection.Count; i++)
                        {
                            var tempEngineLogBookVesselSetupVM = new EngineLogBookVesselSetupViewModel(NavigationContext)
                            {
                                EngineLogBookSetupId = setupValue,
                                VesselId = _vesselId
                            };
                            collectionRoSetup.Add(tempEngineLogBookVesselSetupVM);
                        }
                    }
                    else if (_fuelPurifierMappingCollection != null && _fuelPurifierMappingCollection.Count < collectionRoSetup.Count)
                    {
                        // All rows are marked live before the trailing ones are marked deleted
                        // again. Example: 4 rows and 1 mapping leave index 0 live and indexes 1 to
                        // 3 deleted; with an empty mapping list every row ends up deleted, as the
                        // earlier step already set.
                        collectionRoSetup.ForEach(x => x.IsDeleted = false);
                        for (int i = collectionRoSetup.Count - 1; i >= _fuelPurifierMappingCollection.Count; i--)
                        {
                            collectionRoSetup[i].IsDeleted = true;
                        }
                    }
                    else
                    {
                        // Reached when the counts match or the mapping list is null, so a null
                        // list marks every existing row live again.
                        collectionRoSetup.ForEach(x => x.IsDeleted = false);
                    }
                    isChanged = false;
                    // Pairs live row i with mapping i as in the RO method; the guard skips the
                    // copy when the mapping list is null or empty, so no row changes then.
                    for (int i = 0; i < collectionRoSetup.Count(x => !x.IsDeleted); i++)
                    {
                        if (_fuelPurifierMappingCollection != null && _fuelPurifierMappingCollection.Any())
                        {
                            // ComponentId is turned into a string before it is compared and
                            // stored, so SetupAnswer holds its text form.
                            if (_fuelPurifierMappingCollection[i].ComponentDetail != null && collectionRoSetup[i].SetupAnswer != _fuelPurifierMappingCollection[i].ComponentDetail.ComponentId.ToString())
                            {
                                collectionRoSetup[i].SetupAnswer = _fuelPurifierMappingCollection[i].ComponentDetail.ComponentId.ToString();
                                isChanged = true;
                            }
                            if (collectionRoSetup[i].SequenceNumber != _fuelPurifierMappingCollection[i].LabelCount)
                            {
                                collectionRoSetup[i].SequenceNumber = _fuelPurifierMappingCollection[i].LabelCount;
                                isChanged = true;
                            }
                        }
                    }
                    // As in the RO method, the rows of this kind are removed and the reworked list
                    // is appended to _entityCollection only when an answer or sequence number
                    // changed.
                    if (isChanged)
                    {
                        var roSetuptoBeRemoved = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).ToList();
                        if (roSetuptoBeRemoved != null)
                        {
                            for (int i = 0; i < roSetuptoBeRemoved.Count(); i++)
                            {
                                _entityCollection.Remove(roSetuptoBeRemoved[i]);
                            }
                        }
                        _entityCollection.AddRange(collectionRoSetup);
                    }
                }
            }
        }

        /// <summary>
        /// Follows the fuel purifier method for lube oil purifier rows, with two differences: fresh
        /// rows are created only when _lubPurifierMappingCollection has items, and the copy loop
        /// checks only that the list has items.
        /// </summary>
        public void SetLOPurifierEquipmentDetails()
        {
            if (_isInitialised)
            {
                if (_entityCollection != null)
                {
                    List<EngineLogBookVesselSetupViewModel> collectionRoSetup;
                    bool isChanged = false;
                    var setupValue = EnumsHelper.GetKeyValue<EngineLogBookSetup>(EngineLogBookSetup.LO_PURIFIER);
                    collectionRoSetup = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).ToList();
                    // A mapping list that exists but is empty marks every existing lube purifier
                    // row deleted; a null list skips this step.
                    if (_lubPurifierMappingCollection != null && !(_lubPurifierMappingCollection.Count > 0))
                    {
                        if (collectionRoSetup != null && collectionRoSetup.Any())
                        {
                            foreach (var collectionRoSetupItem in collectionRoSetup)
                            {
                                collectionRoSetupItem.IsDeleted = true;
                            }
                        }
                    }
                    if (collectionRoSetup == null || (collectionRoSetup != null && !collectionRoSetup.Any()))
                    {
                        if (_lubPurifierMappingCollection != null && _lubPurifierMappingCollection.Any())
                        {
                            collectionRoSetup = new List<EngineLogBookVesselSetupViewModel>(_lubPurifierMappingCollection.Count);
                            for (int i = 0; i < _lubPurifierMappingCollection.Count; i++)
                            {
                                var tempEngineLogBookVesselSetupVM = new EngineLogBookVesselSetupViewModel(NavigationContext)
                                {
                                    EngineLogBookSetupId = setupValue,
                                    VesselId = _vesselId
                                };
                                collectionRoSetup.Add(tempEngineLogBookVesselSetupVM);
                            }
                            collectionRoSetup.ForEach(x => x.IsDeleted = false);
                        }
                    }
                    // As with the fuel purifier, only the counts decide which rows are live.
                    // Example: 1 row and 3 mappings mark the row live and add two new ones.
                    if (_lubPurifierMappingCollection != null && _lubPurifierMappingCollection.Count > collectionRoSetup.Count)
                    {
                        collectionRoSetup.ForEach(x => x.IsDeleted = false);
                        for (int i = collectionRoSetup.Count; i < _lubPurifierMappingCollection.Count; i++)
                        {
                            var tempEngineLogBookVesselSetupVM = new EngineLogBookVesselSetupViewModel(NavigationContext)
                            {
                                EngineLogBookSetupId = setupValue,
                                VesselId = _vesselId
                            };
                            collectionRoSetup.Add(tempEngineLogBookVesselSetupVM);
                        }
                    }
                    else if (_lubPurifierMappingCollection != null && _lubPurifierMappingCollection.Count < collectionRoSetup.Count)
                    {
                        collectionRoSetup.ForEach(x => x.IsDeleted = false);
                        for (int i = collectionRoSetup.Count - 1; i >= _lubPurifierMappingCollection.Count; i--)
                        {
                            collectionRoSetup[i].IsDeleted = true;
                        }
                    }
                    else
                    {
                        // Equal counts or a null mapping list mark every existing row live again.
                        collectionRoSetup.ForEach(x => x.IsDeleted = false);
                    }
                    isChanged = false;
                    for (int i = 0; i < collectionRoSetup.Count(x => !x.IsDeleted); i++)
                    {
                        if (_lubPurifierMappingCollection.Any())
                        {
                            // As for the fuel purifier, ComponentId is compared and stored in its
                            // string form.
                            if (_lubPurifierMappingCollection[i].ComponentDetail != null && collectionRoSetup[i].SetupAnswer != _lubPurifierMappingCollection[i].ComponentDetail.ComponentId.ToString())
                            {
                                collectionRoSetup[i].SetupAnswer = _lubPurifierMappingCollection[i].ComponentDetail.ComponentId.ToString();
                                isChanged = true;
                            }
                            if (collectionRoSetup[i].SequenceNumber != _lubPurifierMappingCollection[i].LabelCount)
                            {
                                collectionRoSetup[i].SequenceNumber = _lubPurifierMappingCollection[i].LabelCount;
                                isChanged = true;
                            }
                        }
                    }
                    // Rewrites _entityCollection for this kind only when a value changed, and the
                    // appended rows land after all others.
                    if (isChanged)
                    {
                        var roSetuptoBeRemoved = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).ToList();
                        if (roSetuptoBeRemoved != null)
                        {
                            for (int i = 0; i < roSetuptoBeRemoved.Count(); i++)
                            {
                                _entityCollection.Remove(roSetuptoBeRemoved[i]);
                            }
                        }
                        _entityCollection.AddRange(collectionRoSetup);
                    }
                }
            }
        }
    }
}
