/*
 * Reconciles the setup rows held in the shared _entityCollection with an equipment mapping list,
 * once each for diesel purifiers, main air compressors and ref compressors, each keyed by its own
 * EngineLogBookSetup value. Each method selects the rows carrying its key. It then adds new rows
 * or flags surplus ones as deleted until the count of live rows matches the mapping count, and
 * copies each mapping entry's ComponentId and LabelCount onto the row at the same index. Only when
 * some answer or sequence number changed does it swap the old rows for the reconciled list in
 * _entityCollection. Nothing happens until _isInitialised is set and _entityCollection exists.
 */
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
        /// Brings the diesel purifier rows in line with _dieselPurifierMappingCollection, pairing
        /// row i with mapping entry i, so the order of the mapping decides which row gets which
        /// component.
        /// </summary>
        public void SetDOPurifierEquipmentDetails()
        {
            // Both guards make a call that arrives before setup data is loaded do nothing, rather
            // than fail.
            if (_isInitialised)
            {
                if (_entityCollection != null)
                {
                    List<EngineLogBookVesselSetupViewModel> allSetupData;
                    var hasNewEntryToInsert = false;

                    // The same key selects the existing rows here, stamps new rows and picks the
                    // rows to replace at the end, so all three steps work on one group.
                    var setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.DieselPurifierComponentIds);
                    allSetupData =_entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).ToList();

                    // An empty but non-null mapping means every purifier was removed, so all
                    // stored rows are flagged deleted instead of dropped. The shrink branch below
                    // gives the same result, since every index is at or past a count of zero.
                    if (_dieselPurifierMappingCollection != null && _dieselPurifierMappingCollection.Count <= 0)
                    {
                        if (allSetupData != null && allSetupData.Any())
                        {
                            foreach (var data in allSetupData)
                            {
                                 data.IsDeleted = true;
                            }
                        }
                    }

                    // With no stored rows yet, one fresh live row is built per mapping entry. The
                    // list then has exactly the mapping count, so the size checks below fall
                    // through to the last branch.
                    if (allSetupData == null || (allSetupData != null && !allSetupData.Any()))
                    {
                        if (_dieselPurifierMappingCollection != null && _dieselPurifierMappingCollection.Any())
                        {
                            allSetupData = new List<EngineLogBookVesselSetupViewModel>(_dieselPurifierMappingCollection.Count);
                            for (var i = 0; i < _dieselPurifierMappingCollection.Count; i++)
                            {
                                var dataEntity = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                dataEntity.EngineLogBookSetupId = setupValue;
                                dataEntity.VesselId = _vesselId;
                                allSetupData.Add(dataEntity);
                            }

                            allSetupData.ForEach(x => x.IsDeleted = false);
                        }   
                    }

                    // Growth case: 2 stored rows and 4 mapping entries revive both rows and append
                    // 2 new ones stamped with the setup key and vessel id, leaving 4 live rows.
                    if (_dieselPurifierMappingCollection != null && _dieselPurifierMappingCollection.Count > allSetupData.Count)
                    {
                        allSetupData.ForEach(x => x.IsDeleted = false);
                        for (var i = allSetupData.Count; i < _dieselPurifierMappingCollection.Count; i++)
                        {
                            var dataEntity = new EngineLogBookVesselSetupViewModel(NavigationContext);
                            dataEntity.EngineLogBookSetupId = setupValue;
                            dataEntity.VesselId = _vesselId;
                            allSetupData.Add(dataEntity);
                        }
                    }
                    else if (_dieselPurifierMappingCollection != null && _dieselPurifierMappingCollection.Count < allSetupData.Count)
                    {
                        // Surplus entries at the end are flagged rather than removed, so the
                        // deletion can still be saved. Entries before the mapping count are treated
                        // as live again.
                        for (var i = allSetupData.Count - 1; i >= 0; i--)
                        {
                            // Trace with 5 rows and 3 mapping entries: indices 0 to 2 become live
                            // and 3 and 4 are flagged, so the live rows always form the leading
                            // part of the list.
                            allSetupData[i].IsDeleted = i >= _dieselPurifierMappingCollection.Count;
                        }
                    }
                    else
                    {
                        // Equal counts, or a null mapping, land here, and every row is made live.
                        allSetupData.ForEach(x => x.IsDeleted = false);    
                    }

                    hasNewEntryToInsert = false;
                    // The bound is the number of live rows, which by now sit at the front of the
                    // list and equal the mapping count, so index i addresses row i and mapping
                    // entry i together. Flagged rows at the tail are not touched.
                    for (var i = 0; i < allSetupData.Count(x => !x.IsDeleted); i++)
                    {
                        if (_dieselPurifierMappingCollection.Any())
                        {
                            //If Model/ID is not equal update
                            if (_dieselPurifierMappingCollection[i].ComponentDetail != null &&
                                allSetupData[i].SetupAnswer !=
                                _dieselPurifierMappingCollection[i].ComponentDetail.ComponentId.ToString())
                            {
                                // The component id is stored in its string form, and the check
                                // above compares that string, so a row already holding the same id
                                // text is left unchanged.
                                allSetupData[i].SetupAnswer =
                                    _dieselPurifierMappingCollection[i].ComponentDetail.ComponentId.ToString();
                                hasNewEntryToInsert = true;
                            }

                            // LabelCount becomes the row's sequence number. A change here alone is
                            // enough to trigger the replacement below.
                            if (allSetupData[i].SequenceNumber != _dieselPurifierMappingCollection[i].LabelCount)
                            {
                                allSetupData[i].SequenceNumber = _dieselPurifierMappingCollection[i].LabelCount;
                                hasNewEntryToInsert = true;
                            }
                        }
                    }

                    // Replacement happens only when an answer or a sequence number changed. A pass
                    // that changes nothing but deletion flags does not swap the rows.
                    if (hasNewEntryToInsert)
                    {
                        // The rows are picked again from _entityCollection rather than taken from
                        // allSetupData, because allSetupData may now hold newly built rows that
                        // are not in the collection.
                        var unsavedEntityData = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).ToList();
                        for (var i = 0; i < unsavedEntityData.Count(); i++)
                        {
                            // Removing first keeps each existing row from being listed twice after
                            // AddRange. The re-added rows end up at the end of _entityCollection.
                            _entityCollection.Remove(unsavedEntityData[i]);
                        }

                        // The appended list includes rows flagged deleted, so their deletion stays
                        // in the collection with them.
                        _entityCollection.AddRange(allSetupData);
                    }
                }
            }
        }

        /// <summary>
        /// Same reconciliation as the purifier method, applied to main air compressor rows and
        /// _mainCompressorMappingCollection under the MainAirCompressorComponentIds key.
        /// </summary>
        public void SetMainAirCompressorsEquipmentDetails()
        {
            if (_isInitialised)
            {
                if (_entityCollection != null)
                {
                    List<EngineLogBookVesselSetupViewModel> collection;
                    var hasNewEntryToInsert = false;

                    var setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.MainAirCompressorComponentIds);
                    collection =_entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).ToList();

                    if (_mainCompressorMappingCollection != null && _mainCompressorMappingCollection.Count <= 0)
                    {
                        if (collection != null && collection.Any())
                        {
                            foreach (var data in collection)
                            {
                                data.IsDeleted = true;
                            }
                        }
                    }

                    // When no rows are stored, one live row is created per mapping entry, so the
                    // count branches below see equal sizes.
                    if (collection == null || (collection != null && !collection.Any()))
                    {
                        if (_mainCompressorMappingCollection != null && _mainCompressorMappingCollection.Any())
                        {
                            collection = new List<EngineLogBookVesselSetupViewModel>(_mainCompressorMappingCollection.Count);
                            for (var i = 0; i < _mainCompressorMappingCollection.Count; i++)
                            {
                                var dataEntity = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                dataEntity.EngineLogBookSetupId = setupValue;
                                dataEntity.VesselId = _vesselId;
                                collection.Add(dataEntity);
                            }

                            collection.ForEach(x => x.IsDeleted = false);
                        }   
                    }

                    // Growth: 1 stored row and 3 mapping entries give 3 live rows, two of them
                    // new.
                    if (_mainCompressorMappingCollection != null && _mainCompressorMappingCollection.Count > collection.Count)
                    {
                        collection.ForEach(x => x.IsDeleted = false);
                        for (var i = collection.Count; i < _mainCompressorMappingCollection.Count; i++)
                        {

                            var dataEntity = new EngineLogBookVesselSetupViewModel(NavigationContext);
                            dataEntity.EngineLogBookSetupId = setupValue;
                            dataEntity.VesselId = _vesselId;
                            collection.Add(dataEntity);
                        }
                    }
                    else if (_mainCompressorMappingCollection != null && _mainCompressorMappingCollection.Count < collection.Count)
                    {
                        // All rows are revived first, and then only indices from the mapping count
                        // upward are flagged. For example, 4 rows and 1 mapping entry leave row 0
                        // live and rows 1 to 3 deleted, the same outcome as the purifier method's
                        // single loop.
                        collection.ForEach(x => x.IsDeleted = false);
                        for (var i = collection.Count - 1; i >= _mainCompressorMappingCollection.Count; i--)
                        {
                            collection[i].IsDeleted = true;
                        }
                    }
                    else
                    {
                        collection.ForEach(x => x.IsDeleted = false);    
                    }

                    hasNewEntryToInsert = false;
                    // As in the purifier method, the live rows sit at the front, so row i pairs
                    // with mapping entry i for every i below the mapping count.
                    for (var i = 0; i < collection.Count(x => !x.IsDeleted); i++)
                    {
                        //compressorMappingCollection
                        if (_mainCompressorMappingCollection.Any())
                        {
                            //If Model/ID is not equal update
                            if (_mainCompressorMappingCollection[i].ComponentDetail != null &&
                                collection[i].SetupAnswer !=
                                _mainCompressorMappingCollection[i].ComponentDetail.ComponentId.ToString())
                            {
                                collection[i].SetupAnswer =
                                    _mainCompressorMappingCollection[i].ComponentDetail.ComponentId.ToString();
                                hasNewEntryToInsert = true;
                            }

                            if (collection[i].SequenceNumber != _mainCompressorMappingCollection[i].LabelCount)
                            {
                                collection[i].SequenceNumber = _mainCompressorMappingCollection[i].LabelCount;
                                hasNewEntryToInsert = true;
                            }
                        }
                    }

                    // Rows are swapped into _entityCollection only after some SetupAnswer or
                    // SequenceNumber changed. This is also the only point where newly created rows
                    // join the collection.
                    if (hasNewEntryToInsert)
                    {
                        var unsavedEntityData = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).ToList();
                        for (var i = 0; i < unsavedEntityData.Count(); i++)
                        {
                            _entityCollection.Remove(unsavedEntityData[i]);
                        }

                        _entityCollection.AddRange(collection);
                    }
                }
            }
        }

        /// <summary>
        /// Same reconciliation again for ref compressor rows, driven by
        /// _refCompressorMappingCollection and the RefAirCompressorComponentIds key.
        /// </summary>
        public void SetRefCompressorsEquipmentDetails()
        {
            if (_isInitialised)
            {
                if (_entityCollection != null)
                {
                    List<EngineLogBookVesselSetupViewModel> collection;
                    var hasNewEntryToInsert = false;

                    var setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.RefAirCompressorComponentIds);
                    collection =_entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).ToList();

                    // An empty mapping flags every stored ref compressor row as deleted. The
                    // shrink branch below then keeps them all flagged.
                    if (_refCompressorMappingCollection != null && _refCompressorMappingCollection.Count <= 0)
                    {
                        if (collection != null && collection.Any())
                        {
                            foreach (var data in collection)
                            {
                                data.IsDeleted = true;
                            }
                        }
                    }

                    if (collection == null || (collection != null && !collection.Any()))
                    {
                        if (_refCompressorMappingCollection != null && _refCompressorMappingCollection.Any())
                        {
                            collection = new List<EngineLogBookVesselSetupViewModel>(_refCompressorMappingCollection.Count);
                            for (var i = 0; i < _refCompressorMappingCollection.Count; i++)
                            {
                                var dataEntity = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                dataEntity.EngineLogBookSetupId = setupValue;
                                dataEntity.VesselId = _vesselId;
                                collection.Add(dataEntity);
                            }

                            collection.ForEach(x => x.IsDeleted = false);
                        }   
                    }

                    if (_refCompressorMappingCollection != null && _refCompressorMappingCollection.Count > collection.Count)
                    {
                        collection.ForEach(x => x.IsDeleted = false);
                        for (var i = collection.Count; i < _refCompressorMappingCollection.Count; i++)
                        {

                            var dataEntity = new EngineLogBookVesselSetupViewModel(NavigationContext);
                            dataEntity.EngineLogBookSetupId = setupValue;
                            dataEntity.VesselId = _vesselId;
                            collection.Add(dataEntity);
                        }
                    }
                    else if (_refCompressorMappingCollection != null && _refCompressorMappingCollection.Count < collection.Count)
                    {
                        // Rows below the mapping count are revived, and the loop below flags the
                        // rest. For example, 3 rows and 2 entries leave row 2 deleted.
                        collection.ForEach(x => x.IsDeleted = false);
                        for (var i = collection.Count - 1; i >= _refCompressorMappingCollection.Count; i--)
                        {
                            collection[i].IsDeleted = true;
                        }
                    }
                    else
                    {
                        collection.ForEach(x => x.IsDeleted = false);    
                    }

                    hasNewEntryToInsert = false;
                    // Each live row takes the ComponentId text and LabelCount of the mapping entry
                    // at its index. A null ComponentDetail leaves the row's answer as it was, but
                    // the sequence number is still updated.
                    for (var i = 0; i < collection.Count(x => !x.IsDeleted); i++)
                    {
                        //compressorMappingCollection
                        if (_refCompressorMappingCollection.Any())
                        {
                            //If Model/ID is not equal update
                            if (_refCompressorMappingCollection[i].ComponentDetail != null &&
                                collection[i].SetupAnswer !=
                                _refCompressorMappingCollection[i].ComponentDetail.ComponentId.ToString())
                            {
                                collection[i].SetupAnswer =
                                    _refCompressorMappingCollection[i].ComponentDetail.ComponentId.ToString();
                                hasNewEntryToInsert = true;
                            }

                            if (collection[i].SequenceNumber != _refCompressorMappingCollection[i].LabelCount)
                            {
                                collection[i].SequenceNumber = _refCompressorMappingCollection[i].LabelCount;
                                hasNewEntryToInsert = true;
                            }
                        }
                    }

                    if (hasNewEntryToInsert)
                    {
                        // Old rows for this key are removed before the reconciled list is
                        // appended, so none is listed twice and the new rows are included.
                        var unsavedEntityData = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).ToList();
                        for (var i = 0; i < unsavedEntityData.Count(); i++)
                        {
                            _entityCollection.Remove(unsavedEntityData[i]);
                        }

                        _entityCollection.AddRange(collection);
                    }
                }
            }
        }
    }
}
