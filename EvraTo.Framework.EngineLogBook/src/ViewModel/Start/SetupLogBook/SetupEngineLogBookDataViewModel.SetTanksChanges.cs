/*
 * Reconciles the setup records in _entityCollection that belong to one setup key with a current
 * list of selections. The selections are the air-conditioning compressor mappings or, through
 * SetTanksChanges, the refrigerated compartments, water tanks or Marpol tanks. Each pass gathers
 * the records for its key, then grows the group or flags its tail as deleted until its live
 * records match the selection count. It then copies each selection's answer and label count onto
 * the record at the same index. When any of these values changed, the whole group is removed from
 * _entityCollection and re-added in its new order.
 */
using GalaSoft.MvvmLight.Command;

using CommonServiceLocator;

using System;
using System.Collections.Generic;
using System.Linq;

using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.EngineLogBook.ViewModel.Data.Enumerations;
using EvraTo.Framework.Resource;
using EvraTo.Framework.EngineLogBook.ViewModel.Data;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.SetupLogBook
{
    /// <summary>
    /// This class contain properties of Setup engine logbook data  
    /// </summary>
    public partial class SetupEngineLogBookDataViewModel : BaseViewModel
    {
        #region Method declaration

        #region Save
        #region Compartment AC Electricity

        /// <summary>
        /// Sets the Refrigeration Air Conditioner Compressor's Equipment Details  
        /// </summary>
        public void SetACCompressorsEquipmentDetails()
        {
            // Before _isInitialised is set the call returns without touching any record.
            if (_isInitialised)
            {
                if (_entityCollection != null)
                {
                    List<EngineLogBookVesselSetupViewModel> entityList;
                    bool isAnyChangesFound = false;
                    // The enum member is turned into the string key that EngineLogBookSetupId
                    // holds, and every record created below is stamped with it so later passes
                    // find the same group again.
                    string setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.Compartment_AC_Electricity);
                    // Where/ToList copies references, not records, so entityList holds the very
                    // objects stored in _entityCollection. Flags set on them below take effect in
                    // the collection even when the group is never re-added.
                    entityList = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).ToList();
                    // A null mapping collection is replaced by an empty one, so a missing
                    // selection is handled like an empty one and every record of the key ends up
                    // flagged deleted.
                    if ((_airConditionMappingCollection == null))
                    {
                        _airConditionMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();
                    }
                    // collection is empty
                    if (!(_airConditionMappingCollection.Count > 0))
                    {
                        // delete condition
                        if (entityList != null && entityList.Any())
                        {
                            // With no compressors selected, existing records are flagged rather
                            // than removed. The count check further down flags them again: with a
                            // target of zero, the decrease branch clears every flag and then marks
                            // each index from the last down to 0.
                            foreach (var item in entityList)
                            {
                                item.IsDeleted = true;
                            }
                        }
                    }
                    // add condition
                    if ((entityList == null || (entityList != null && !entityList.Any())))
                    {
                        // ToList never returns null, so this branch runs when the key has no
                        // records yet. It builds one fresh record per selected compressor. With an
                        // empty selection it yields an empty list, the counts then match at zero
                        // and nothing changes.
                        entityList = new List<EngineLogBookVesselSetupViewModel>(_airConditionMappingCollection.Count);
                        for (int i = 0; i < _airConditionMappingCollection.Count; i++)
                        {
                            // New records carry only the key and _vesselId at this point; their
                            // answer and sequence number are filled in by the update loop below.
                            EngineLogBookVesselSetupViewModel entity = new EngineLogBookVesselSetupViewModel(this.NavigationContext);
                            entity.EngineLogBookSetupId = setupValue;
                            entity.VesselId = _vesselId;
                            entityList.Add(entity);
                        }
                        // Fresh records start live, so after this the live count equals the
                        // selection count.
                        entityList.ForEach(x => x.IsDeleted = false);
                    }
                    // check if count has increased
                    // add 
                    if (_airConditionMappingCollection.Count > entityList.Count)
                    {
                        // Records flagged deleted earlier are brought back, so that the live
                        // records stay a prefix of the list.
                        entityList.ForEach(x => x.IsDeleted = false);
                        // Records are added from the current end of the list up to the selected
                        // count.
                        for (int i = entityList.Count; i < _airConditionMappingCollection.Count; i++)
                        {
                            // Example: three stored records and five selected compressors append
                            // two new records at indexes 3 and 4, giving five live records.
                            EngineLogBookVesselSetupViewModel entity = new EngineLogBookVesselSetupViewModel(this.NavigationContext);
                            entity.EngineLogBookSetupId = setupValue;
                            entity.VesselId = _vesselId;
                            entityList.Add(entity);
                        }
                    }
                    // check if count has decreased
                    // delete 
                    else if (_airConditionMappingCollection.Count < entityList.Count)
                    {
                        // Every flag is cleared first, whatever earlier passes left, so that only
                        // the records beyond the selection count end up deleted.
                        entityList.ForEach(x => x.IsDeleted = false);
                        // Example: five stored records and two compressors flag indexes 4, 3 and 2
                        // and leave indexes 0 and 1 live.
                        for (int i = entityList.Count - 1; i >= _airConditionMappingCollection.Count; i--)
                        {
                            // Deleted records stay in entityList, so when the group is re-added
                            // they return to _entityCollection carrying the flag instead of
                            // disappearing.
                            entityList[i].IsDeleted = true;
                        }
                    }
                    else
                    {
                        // undelete if count is same, if entity is previously deleted
                        entityList.ForEach(x => x.IsDeleted = false);
                    }
                    // check if any changes found
                    isAnyChangesFound = false;
                    // update values
                    for (int i = 0; i < entityList.Where(x => x.IsDeleted == false).Count(); i++)
                    {
                        // to avoid null
                        if (_airConditionMappingCollection.Any())
                        {
                            // The loop bound counts the records not flagged deleted, which after
                            // the steps above are indexes 0 up to the selection count, so index i
                            // is valid in both lists. When a mapping has no ComponentDetail, the
                            // stored answer is left as it was and only the sequence number is
                            // compared.
                            if (_airConditionMappingCollection[i].ComponentDetail != null)
                            {
                                // The component id is stored as text in SetupAnswer, so the
                                // comparison is on its string form.
                                if (entityList[i].SetupAnswer != _airConditionMappingCollection[i].ComponentDetail.ComponentId.ToString())
                                {
                                    entityList[i].SetupAnswer = _airConditionMappingCollection[i].ComponentDetail.ComponentId.ToString();
                                    // One differing value anywhere in the group is enough to
                                    // trigger the re-insert below.
                                    isAnyChangesFound = true;
                                }
                            }
                            // The LabelCount of the selection at the same position becomes the
                            // record's SequenceNumber, so the stored order follows the selection
                            // order.
                            if (entityList[i].SequenceNumber != _airConditionMappingCollection[i].LabelCount)
                            {
                                entityList[i].SequenceNumber = _airConditionMappingCollection[i].LabelCount;
                                isAnyChangesFound = true;
                            }
                        }
                    }
                    // The group is re-inserted only when an answer or sequence number moved. A
                    // pure drop in count changes flags on stored objects in place. Newly created
                    // records, however, reach _entityCollection only through the AddRange below,
                    // so they are kept only when the loop saw a change.
                    if (isAnyChangesFound)
                    {
                        // Only the records currently stored under the key are collected for
                        // removal. entityList may also hold new records that the collection does
                        // not contain yet.
                        List<EngineLogBookVesselSetupViewModel> listToDelete = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).ToList();
                        if (listToDelete != null)
                        {
                            for (int i = 0; i < listToDelete.Count(); i++)
                            {
                                // Every old record of the key is removed before AddRange, which
                                // keeps the group from appearing twice, since entityList contains
                                // those same objects.
                                _entityCollection.Remove(listToDelete[i]);
                            }
                        }
                        // The group is appended at the end of _entityCollection in entityList
                        // order: live records first, then any flagged deleted.
                        _entityCollection.AddRange(entityList);
                    }
                }
            }
        }
        #endregion

        #region Common
        /// <summary>
        /// Set the Modification done for applicable Cargo type  
        /// </summary>
        /// <param name="changeTankType"></param>
        public void SetTanksChanges(TanksChangeType changeTankType)
        {
            // Before _isInitialised is set the call does nothing for any change type.
            if (_isInitialised)
            {
                // Each case reconciles its own setup key with its own source using the same steps
                // as SetACCompressorsEquipmentDetails. A TanksChangeType value without a case
                // leaves every record untouched.
                switch (changeTankType)
                {
                    // Refrigerated compartments are stored under the Running_Hrs_of_Compressors
                    // key. Whether they apply comes from _isRefCompartmentAvailable, and the
                    // target count comes from _refCompartmentCount rather than from the size of
                    // _refCompartments.
                    case TanksChangeType.RefCompartments:
                        {
                            if (_entityCollection != null)
                            {
                                List<EngineLogBookVesselSetupViewModel> entityList;
                                bool isAnyChangesFound = false;
                                string setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.Running_Hrs_of_Compressors);
                                entityList = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).ToList();
                                // When compartments are unavailable, the stored records are only
                                // flagged deleted and the group is not re-added. Because
                                // entityList holds the stored objects themselves, the flags
                                // already apply in _entityCollection.
                                if (!_isRefCompartmentAvailable)
                                {
                                    if (entityList != null && entityList.Any())
                                    {
                                        entityList.ForEach(x => x.IsDeleted = true);
                                    }
                                }
                                else
                                {
                                    // For a key with no records yet, _refCompartmentCount fresh
                                    // records are created. A count of zero gives an empty list,
                                    // and the pass ends with no change.
                                    if ((entityList == null || (entityList != null && !entityList.Any())))
                                    {
                                        entityList = new List<EngineLogBookVesselSetupViewModel>();
                                        for (int i = 0; i < _refCompartmentCount; i++)
                                        {
                                            EngineLogBookVesselSetupViewModel entity = new EngineLogBookVesselSetupViewModel(this.NavigationContext);
                                            entity.EngineLogBookSetupId = setupValue;
                                            entity.VesselId = _vesselId;
                                            entityList.Add(entity);
                                        }
                                        entityList.ForEach(x => x.IsDeleted = false);
                                    }
                                    // check if count has increased
                                    // add 
                                    if (_refCompartmentCount > entityList.Count)
                                    {
                                        // Records flagged by an earlier unavailable or smaller
                                        // pass are made live again before the new ones are
                                        // appended.
                                        entityList.ForEach(x => x.IsDeleted = false);
                                        // Example: two stored records and a count of four append
                                        // records at indexes 2 and 3.
                                        for (int i = entityList.Count; i < _refCompartmentCount; i++)
                                        {
                                            EngineLogBookVesselSetupViewModel entity = new EngineLogBookVesselSetupViewModel(this.NavigationContext);
                                            entity.EngineLogBookSetupId = setupValue;
                                            entity.VesselId = _vesselId;
                                            entityList.Add(entity);
                                        }
                                    }
                                    // check if count has decreased
                                    // delete 
                                    else if (_refCompartmentCount < entityList.Count)
                                    {
                                        // Clearing first means a record flagged by an earlier pass
                                        // inside the new count becomes live again.
                                        entityList.ForEach(x => x.IsDeleted = false);
                                        // Example: four stored records and a count of one flag
                                        // indexes 3, 2 and 1, leaving index 0 live.
                                        for (int i = entityList.Count - 1; i >= _refCompartmentCount; i--)
                                        {
                                            entityList[i].IsDeleted = true;
                                        }
                                    }
                                    else
                                    {
                                        // undelete if count is same, if entity is previously deleted
                                        entityList.ForEach(x => x.IsDeleted = false);
                                    }
                                    // check if any changes found
                                    isAnyChangesFound = false;
                                    // update values
                                    for (int i = 0; i < entityList.Where(x => x.IsDeleted == false).Count(); i++)
                                    {
                                        // _refCompartments is indexed up to _refCompartmentCount -
                                        // 1, so it must hold at least that many entries. The tank
                                        // name at each position becomes the stored answer.
                                        if (entityList[i].SetupAnswer != _refCompartments[i].TankName)
                                        {
                                            entityList[i].SetupAnswer = _refCompartments[i].TankName;
                                            isAnyChangesFound = true;
                                        }
                                        // LabelCount at the same position becomes SequenceNumber,
                                        // and a difference alone marks the group changed.
                                        if (entityList[i].SequenceNumber != _refCompartments[i].LabelCount)
                                        {
                                            entityList[i].SequenceNumber = _refCompartments[i].LabelCount;
                                            isAnyChangesFound = true;
                                        }
                                    }
                                    // As in the compressor method, the group is swapped out of
                                    // _entityCollection only when a live record's answer or
                                    // sequence number changed.
                                    if (isAnyChangesFound)
                                    {
                                        List<EngineLogBookVesselSetupViewModel> listToDelete = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).ToList();
                                        if (listToDelete != null)
                                        {
                                            for (int i = 0; i < listToDelete.Count(); i++)
                                            {
                                                _entityCollection.Remove(listToDelete[i]);
                                            }
                                        }
                                        // Re-added records include any flagged deleted, so
                                        // shrinking the count keeps those records in the
                                        // collection with the flag set.
                                        _entityCollection.AddRange(entityList);
                                    }
                                }
                            }
                            break;
                        }
                    // Water tanks are stored under the Cargo_Tanks key. Both the live test and the
                    // target count come from _waterTankList.Count.
                    case TanksChangeType.WaterTanks:
                        {
                            if (_entityCollection != null)
                            {
                                List<EngineLogBookVesselSetupViewModel> entityList;
                                bool isAnyChangesFound = false;
                                string setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.Cargo_Tanks);
                                entityList = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).ToList();
                                // An empty _waterTankList flags every stored record deleted in
                                // place and skips the rest of this case.
                                if (!(_waterTankList.Count > 0))
                                {
                                    if (entityList != null && entityList.Any())
                                    {
                                        entityList.ForEach(x => x.IsDeleted = true);
                                    }
                                }
                                else
                                {
                                    // For a key with no records yet, one fresh record per water
                                    // tank is created and starts live.
                                    if ((entityList == null || (entityList != null && !entityList.Any())))
                                    {
                                        entityList = new List<EngineLogBookVesselSetupViewModel>();
                                        for (int i = 0; i < _waterTankList.Count; i++)
                                        {
                                            EngineLogBookVesselSetupViewModel entity = new EngineLogBookVesselSetupViewModel(this.NavigationContext);
                                            entity.EngineLogBookSetupId = setupValue;
                                            entity.VesselId = _vesselId;
                                            entityList.Add(entity);
                                        }
                                        entityList.ForEach(x => x.IsDeleted = false);
                                    }
                                    // check if count has increased
                                    // add 
                                    if (_waterTankList.Count > entityList.Count)
                                    {
                                        // Flags are cleared so that every existing record counts
                                        // as live before new ones are added.
                                        entityList.ForEach(x => x.IsDeleted = false);
                                        // Example: one stored record and three water tanks append
                                        // records at indexes 1 and 2.
                                        for (int i = entityList.Count; i < _waterTankList.Count; i++)
                                        {
                                            EngineLogBookVesselSetupViewModel entity = new EngineLogBookVesselSetupViewModel(this.NavigationContext);
                                            entity.EngineLogBookSetupId = setupValue;
                                            entity.VesselId = _vesselId;
                                            entityList.Add(entity);
                                        }
                                    }
                                    // check if count has decreased
                                    // delete 
                                    else if (_waterTankList.Count < entityList.Count)
                                    {
                                        entityList.ForEach(x => x.IsDeleted = false);
                                        // Example: four stored records and two water tanks flag
                                        // indexes 3 and 2, leaving 0 and 1 live.
                                        for (int i = entityList.Count - 1; i >= _waterTankList.Count; i--)
                                        {
                                            entityList[i].IsDeleted = true;
                                        }
                                    }
                                    else
                                    {
                                        // undelete if count is same, if entity is previously deleted
                                        entityList.ForEach(x => x.IsDeleted = false);
                                    }
                                    // check if any changes found
                                    isAnyChangesFound = false;
                                    // update values
                                    for (int i = 0; i < entityList.Where(x => x.IsDeleted == false).Count(); i++)
                                    {
                                        // The tank name of the water tank at the same index
                                        // becomes the stored answer. The live records and
                                        // _waterTankList have equal length here, so the index
                                        // stays in range.
                                        if (entityList[i].SetupAnswer != _waterTankList[i].TankName)
                                        {
                                            entityList[i].SetupAnswer = _waterTankList[i].TankName;
                                            isAnyChangesFound = true;
                                        }
                                        if (entityList[i].SequenceNumber != _waterTankList[i].LabelCount)
                                        {
                                            entityList[i].SequenceNumber = _waterTankList[i].LabelCount;
                                            isAnyChangesFound = true;
                                        }
                                    }
                                    // The Cargo_Tanks group is swapped out and appended again only
                                    // when a tank name or label count differed.
                                    if (isAnyChangesFound)
                                    {
                                        List<EngineLogBookVesselSetupViewModel> listToDelete = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).ToList();
                                        if (listToDelete != null)
                                        {
                                            for (int i = 0; i < listToDelete.Count(); i++)
                                            {
                                                _entityCollection.Remove(listToDelete[i]);
                                            }
                                        }
                                        _entityCollection.AddRange(entityList);
                                    }
                                }
                            }
                            break;
                        }
                    // Marpol tanks are stored under the Cargo_Tanks_Marpol key and follow the same
                    // steps, driven by _marpolTankList.
                    case TanksChangeType.MarpolTanks:
                        {
                            if (_entityCollection != null)
                            {
                                List<EngineLogBookVesselSetupViewModel> entityList;
                                bool isAnyChangesFound = false;
                                string setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.Cargo_Tanks_Marpol);
                                entityList = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).ToList();
                                // An empty _marpolTankList flags every stored record deleted in
                                // place and skips the rest of this case.
                                if (!(_marpolTankList.Count > 0))
                                {
                                    if (entityList != null && entityList.Any())
                                    {
                                        entityList.ForEach(x => x.IsDeleted = true);
                                    }
                                }
                                else
                                {
                                    // For a key with no records yet, one fresh record per Marpol
                                    // tank is created and starts live.
                                    if ((entityList == null || (entityList != null && !entityList.Any())))
                                    {
                                        entityList = new List<EngineLogBookVesselSetupViewModel>();
                                        for (int i = 0; i < _marpolTankList.Count; i++)
                                        {
                                            EngineLogBookVesselSetupViewModel entity = new EngineLogBookVesselSetupViewModel(this.NavigationContext);
                                            entity.EngineLogBookSetupId = setupValue;
                                            entity.VesselId = _vesselId;
                                            entityList.Add(entity);
                                        }
                                        entityList.ForEach(x => x.IsDeleted = false);
                                    }
                                    // check if count has increased
                                    // add 
                                    if (_marpolTankList.Count > entityList.Count)
                                    {
                                        entityList.ForEach(x => x.IsDeleted = false);
                                        // Example: two stored records and five Marpol tanks append
                                        // records at indexes 2, 3 and 4.
                                        for (int i = entityList.Count; i < _marpolTankList.Count; i++)
                                        {
                                            EngineLogBookVesselSetupViewModel entity = new EngineLogBookVesselSetupViewModel(this.NavigationContext);
                                            entity.EngineLogBookSetupId = setupValue;
                                            entity.VesselId = _vesselId;
                                            entityList.Add(entity);
                                        }
                                    }
                                    // check if count has decreased
                                    // delete 
                                    else if (_marpolTankList.Count < entityList.Count)
                                    {
                                        entityList.ForEach(x => x.IsDeleted = false);
                                        // Example: three stored records and one Marpol tank flag
                                        // indexes 2 and 1, leaving index 0 live.
                                        for (int i = entityList.Count - 1; i >= _marpolTankList.Count; i--)
                                        {
                                            entityList[i].IsDeleted = true;
                                        }
                                    }
                                    else
                                    {
                                        // undelete if count is same, if entity is previously deleted
                                        entityList.ForEach(x => x.IsDeleted = false);
                                    }
                                    // check if any changes found
                                    isAnyChangesFound = false;
                                    // update values
                                    for (int i = 0; i < entityList.Where(x => x.IsDeleted == false).Count(); i++)
                                    {
                                        // The tank name of the Marpol tank at the same index
                                        // becomes the stored answer, and its LabelCount becomes
                                        // the sequence number.
                                        if (entityList[i].SetupAnswer != _marpolTankList[i].TankName)
                                        {
                                            entityList[i].SetupAnswer = _marpolTankList[i].TankName;
                                            isAnyChangesFound = true;
                                        }
                                        if (entityList[i].SequenceNumber != _marpolTankList[i].LabelCount)
                                        {
                                            entityList[i].SequenceNumber = _marpolTankList[i].LabelCount;
                                            isAnyChangesFound = true;
                                        }
                                    }
                                    // New Marpol records reach _entityCollection only through this
                                    // re-insert, which runs when a live record's answer or
                                    // sequence number changed.
                                    if (isAnyChangesFound)
                                    {
                                        List<EngineLogBookVesselSetupViewModel> listToDelete = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).ToList();
                                        if (listToDelete != null)
                                        {
                                            for (int i = 0; i < listToDelete.Count(); i++)
                                            {
                                                _entityCollection.Remove(listToDelete[i]);
                                            }
                                        }
                                        // The group lands at the end of _entityCollection with
                                        // live records first and any flagged deleted after them.
                                        _entityCollection.AddRange(entityList);
                                    }
                                }
                            }
                            break;
                        }
                }
            }
        }
        #endregion
        #endregion
        #endregion
    }
}
