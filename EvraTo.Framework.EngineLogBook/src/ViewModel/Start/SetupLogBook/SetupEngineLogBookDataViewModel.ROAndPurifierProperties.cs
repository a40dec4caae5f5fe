/*
 * Binds the fresh water generator, reverse osmosis and purifier setup answers of one vessel to a
 * shared collection of setup entries. Each scalar setter stores the value through MvvmLight's Set,
 * which raises PropertyChanged and returns true only when the value really changed. Only then, and
 * only once _isInitialised is true and _entityCollection exists, does it look up the entry whose
 * EngineLogBookSetupId is the key of one EngineLogBookSetup value. Flags are written as "Y" or "N"
 * and counts as their decimal text. Answers that depend on a fitted flag (_isFWGFitted or
 * _isROFitted) are marked IsDeleted while that flag is false instead of being removed. The three
 * mapping collection setters instead call the matching Set...EquipmentDetails method whenever a
 * different collection instance is assigned.
 */
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using System.Windows.Controls;


namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.SetupLogBook
{
    public partial class SetupEngineLogBookDataViewModel : BaseViewModel
    {
        #region Public Properties
        /// <summary>
        /// Whether one flow meter is shared. It is stored under the FWGSetup1 key and kept only
        /// while _isFWGFitted is true.
        /// </summary>
        public bool IsFWGCommonFlowMeterFitted
        {
            get
            {
                return _isFWGCommonFlowMeterFitted;
            }
            set
            {
                // Set assigns the backing field before returning true, so the code below reads
                // _isFWGCommonFlowMeterFitted and already sees the new value; setting the same
                // value again skips the whole sync.
                if (Set<bool>(() => IsFWGCommonFlowMeterFitted, ref _isFWGCommonFlowMeterFitted, value))
                {
                    // Before initialisation the value only updates the field and the binding, so
                    // loading stored values does not create or rewrite any setup entries.
                    if (_isInitialised)
                    {
                        if (_entityCollection != null)
                        {
                            // The entry is matched by the enum's key text, so at most one entry
                            // per setup key is expected in _entityCollection; FirstOrDefault takes
                            // the first if more exist.
                            string setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.FWGSetup1);
                            EngineLogBookVesselSetupViewModel entity = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                            // When the parent FWG flag is off, an existing answer is only flagged
                            // IsDeleted and keeps its old SetupAnswer; if no entry exists, nothing
                            // is created.
                            if (!_isFWGFitted)
                            {
                                if (entity != null)
                                    entity.IsDeleted = true;
                            }
                            else
                            {
                                // A new entry gets the current vessel id and this view model's
                                // NavigationContext, but it is not in the collection until the Add
                                // below runs.
                                if (entity == null)
                                {
                                    entity = new EngineLogBookVesselSetupViewModel(this.NavigationContext);
                                    entity.EngineLogBookSetupId = setupValue;
                                    entity.VesselId = _vesselId;
                                }
                                // For example, true gives "Y"; if the stored entry holds "N", the
                                // check below sees a difference and rewrites it.
                                string newAnswer = _isFWGCommonFlowMeterFitted ? "Y" : "N";
                                // IsDeleted is part of the check so that an entry hidden while FWG
                                // was not fitted comes back even when its stored answer already
                                // matches.
                                if (entity.SetupAnswer != newAnswer || entity.IsDeleted)
                                {
                                    entity.SetupAnswer = newAnswer;
                                    entity.IsDeleted = false;
                                    // This finds the same instance as entity when it was already
                                    // present. Removing it before the Add keeps a single entry per
                                    // key and puts the updated entry at the end; for a new entity
                                    // nothing is removed.
                                    var existingEntity = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                                    if (existingEntity != null)
                                        _entityCollection.Remove(existingEntity);
                                    _entityCollection.Add(entity);
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Number of FWG flow meters, stored under FWGSetup2 as text and tied to _isFWGFitted in
        /// the same way as the common flow meter flag.
        /// </summary>
        public int FWGFlowMeterCount
        {
            get
            {
                return _fwgFlowMeterCount;
            }
            set
            {
                if (Set<int>(() => FWGFlowMeterCount, ref _fwgFlowMeterCount, value))
                {
                    if (_isInitialised)
                    {
                        if (_entityCollection != null)
                        {
                            string setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.FWGSetup2);
                            EngineLogBookVesselSetupViewModel entity = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                            // With FWG not fitted, the count answer is soft-deleted and the new
                            // count is kept only in the field.
                            if (!_isFWGFitted)
                            {
                                if (entity != null)
                                    entity.IsDeleted = true;
                            }
                            else
                            {
                                if (entity == null)
                                {
                                    entity = new EngineLogBookVesselSetupViewModel(this.NavigationContext);
                                    entity.EngineLogBookSetupId = setupValue;
                                    entity.VesselId = _vesselId;
                                }
                                // For example, a new count of 2 against a stored "1" writes "2",
                                // clears IsDeleted and moves the entry to the end of the
                                // collection; a stored "2" that is not deleted is left alone.
                                if (entity.SetupAnswer != _fwgFlowMeterCount.ToString() || entity.IsDeleted)
                                {
                                    entity.SetupAnswer = _fwgFlowMeterCount.ToString();
                                    entity.IsDeleted = false;
                                    var existingEntity = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                                    if (existingEntity != null)
                                        _entityCollection.Remove(existingEntity);
                                    _entityCollection.Add(entity);
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Top-level RO flag stored under ROSetup1. It has no parent flag, so its entry is created
        /// or updated whenever the value changes after initialisation.
        /// </summary>
        public bool IsROFitted
        {
            get
            {
                return _isROFitted;
            }
            set
            {
                if (Set<bool>(() => IsROFitted, ref _isROFitted, value))
                {
                    if (_isInitialised)
                    {
                        if (_entityCollection != null)
                        {
                            string setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.ROSetup1);
                            EngineLogBookVesselSetupViewModel entity = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                            // Unlike the dependent answers, this entry is never soft-deleted here;
                            // turning RO off writes "N".
                            if (entity == null)
                            {
                                entity = new EngineLogBookVesselSetupViewModel(this.NavigationContext);
                                entity.EngineLogBookSetupId = setupValue;
                                entity.VesselId = _vesselId;
                            }
                            string newAnswer = _isROFitted ? "Y" : "N";
                            // Only the answer text is compared, so an entry already holding the
                            // same text while marked IsDeleted is left untouched. This setter does
                            // not revisit the ROSetup2 to ROSetup4 entries; they check _isROFitted
                            // only when their own setters run.
                            if (entity.SetupAnswer != newAnswer)
                            {
                                entity.SetupAnswer = newAnswer;
                                entity.IsDeleted = false;
                                var existingEntity = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                                if (existingEntity != null)
                                    _entityCollection.Remove(existingEntity);
                                _entityCollection.Add(entity);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Number of RO plants, stored under ROSetup2 and kept only while _isROFitted is true.
        /// </summary>
        public int ROPlantCount
        {
            get
            {
                return _roPlantCount;
            }
            set
            {
                if (Set<int>(() => ROPlantCount, ref _roPlantCount, value))
                {
                    if (_isInitialised)
                    {
                        if (_entityCollection != null)
                        {
                            string setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.ROSetup2);
                            EngineLogBookVesselSetupViewModel entity = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                            // Reads the field, not IsROFitted, so it uses whatever the RO flag
                            // holds at the moment this count changes.
                            if (!_isROFitted)
                            {
                                if (entity != null)
                                    entity.IsDeleted = true;
                            }
                            else
                            {
                                if (entity == null)
                                {
                                    entity = new EngineLogBookVesselSetupViewModel(this.NavigationContext);
                                    entity.EngineLogBookSetupId = setupValue;
                                    entity.VesselId = _vesselId;
                                }
                                // A soft-deleted entry is restored here even if its stored count
                                // already equals the new one, because IsDeleted is part of the
                                // check.
                                if (entity.SetupAnswer != _roPlantCount.ToString() || entity.IsDeleted)
                                {
                                    entity.SetupAnswer = _roPlantCount.ToString();
                                    entity.IsDeleted = false;
                                    var existingEntity = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                                    if (existingEntity != null)
                                        _entityCollection.Remove(existingEntity);
                                    _entityCollection.Add(entity);
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Component mappings for the RO plants. Assigning a new instance triggers
        /// SetROEquipmentDetails, whatever the value of _isInitialised.
        /// </summary>
        public SpecialisedObservableCollection<ComponentDetailViewModel> ROMappingCollection
        {
            get
            {
                return _roMappingCollection;
            }
            set
            {
                // Set compares by reference, so changing the items inside the current collection
                // does not reach SetROEquipmentDetails through this setter.
                if (Set<SpecialisedObservableCollection<ComponentDetailViewModel>>(() => ROMappingCollection, ref _roMappingCollection, value))
                {
                    SetROEquipmentDetails();
                }
            }
        }
        /// <summary>
        /// Whether the RO plants share one flow meter, stored under ROSetup3 as "Y" or "N" and
        /// soft-deleted while RO is not fitted.
        /// </summary>
        public bool IsROCommonFlowMeterFitted
        {
            get
            {
                return _isROCommonFlowMeterFitted;
            }
            set
            {
                if (Set<bool>(() => IsROCommonFlowMeterFitted, ref _isROCommonFlowMeterFitted, value))
                {
                    if (_isInitialised)
                    {
                        if (_entityCollection != null)
                        {
                            string setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.ROSetup3);
                            EngineLogBookVesselSetupViewModel entity = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                            // The entry stays in the collection with IsDeleted set, so turning RO
                            // back on and setting this flag again restores the same key instead of
                            // adding a second one.
                            if (!_isROFitted)
                            {
                                if (entity != null)
                                    entity.IsDeleted = true;
                            }
                            else
                            {
                                if (entity == null)
                                {
                                    entity = new EngineLogBookVesselSetupViewModel(this.NavigationContext);
                                    entity.EngineLogBookSetupId = setupValue;
                                    entity.VesselId = _vesselId;
                                }
                                string newAnswer = _isROCommonFlowMeterFitted ? "Y" : "N";
                                if (entity.SetupAnswer != newAnswer || entity.IsDeleted)
                                {
                                    entity.SetupAnswer = newAnswer;
                                    entity.IsDeleted = false;
                                    var existingEntity = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                                    if (existingEntity != null)
                                        _entityCollection.Remove(existingEntity);
                                    _entityCollection.Add(entity);
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Number of RO flow meters, stored under ROSetup4 as text and bound to _isROFitted like
        /// the other RO answers.
        /// </summary>
        public int ROFlowMeterCount
        {
            get
            {
                return _roFlowMeterCount;
            }
            set
            {
                if (Set<int>(() => ROFlowMeterCount, ref _roFlowMeterCount, value))
                {
                    if (_isInitialised)
                    {
                        if (_entityCollection != null)
                        {
                            string setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.ROSetup4);
                            EngineLogBookVesselSetupViewModel entity = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                            if (!_isROFitted)
                            {
                                if (entity != null)
                                    entity.IsDeleted = true;
                            }
                            else
                            {
                                if (entity == null)
                                {
                                    entity = new EngineLogBookVesselSetupViewModel(this.NavigationContext);
                                    entity.EngineLogBookSetupId = setupValue;
                                    entity.VesselId = _vesselId;
                                }
                                // For example, with RO fitted and no entry yet, a value of 3
                                // creates a new entry with "3" and adds it; nothing is removed
                                // first because no entry has this key.
                                if (entity.SetupAnswer != _roFlowMeterCount.ToString() || entity.IsDeleted)
                                {
                                    entity.SetupAnswer = _roFlowMeterCount.ToString();
                                    entity.IsDeleted = false;
                                    var existingEntity = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                                    if (existingEntity != null)
                                        _entityCollection.Remove(existingEntity);
                                    _entityCollection.Add(entity);
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Fuel oil purifier count, stored under FOPSetup. It has no parent flag, so zero is stored
        /// as "0" instead of hiding the entry.
        /// </summary>
        public int FuelPurifiersCount
        {
            get
            {
                return _fuelPurifiersCount;
            }
            set
            {
                if (Set<int>(() => FuelPurifiersCount, ref _fuelPurifiersCount, value))
                {
                    if (_isInitialised)
                    {
                        if (_entityCollection != null)
                        {
                            string setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.FOPSetup);
                            EngineLogBookVesselSetupViewModel entity = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                            if (entity == null)
                            {
                                entity = new EngineLogBookVesselSetupViewModel(this.NavigationContext);
                                entity.EngineLogBookSetupId = setupValue;
                                entity.VesselId = _vesselId;
                            }
                            // Only the text is compared, so an entry already marked IsDeleted that
                            // holds the same count stays deleted.
                            if (entity.SetupAnswer != _fuelPurifiersCount.ToString())
                            {
                                entity.SetupAnswer = _fuelPurifiersCount.ToString();
                                entity.IsDeleted = false;
                                var existingEntity = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                                if (existingEntity != null)
                                    _entityCollection.Remove(existingEntity);
                                _entityCollection.Add(entity);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Fuel oil purifier component mappings; a new collection instance is passed on to
        /// SetFOPurifierEquipmentDetails.
        /// </summary>
        public SpecialisedObservableCollection<ComponentDetailViewModel> FuelPurifierMappingCollection
        {
            get
            {
                return _fuelPurifierMappingCollection;
            }
            set
            {
                if (Set<SpecialisedObservableCollection<ComponentDetailViewModel>>(() => FuelPurifierMappingCollection, ref _fuelPurifierMappingCollection, value))
                {
                    SetFOPurifierEquipmentDetails();
                }
            }
        }
        /// <summary>
        /// Lube oil purifier count stored under LOPSetup, with the same unconditional create or
        /// update as the fuel purifier count.
        /// </summary>
        public int LubOilPurifiersCount
        {
            get
            {
                return _lubOilPurifiersCount;
            }
            set
            {
                if (Set<int>(() => LubOilPurifiersCount, ref _lubOilPurifiersCount, value))
                {
                    if (_isInitialised)
                    {
                        if (_entityCollection != null)
                        {
                            string setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.LOPSetup);
                            EngineLogBookVesselSetupViewModel entity = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                            if (entity == null)
                            {
                                entity = new EngineLogBookVesselSetupViewModel(this.NavigationContext);
                                entity.EngineLogBookSetupId = setupValue;
                                entity.VesselId = _vesselId;
                            }
                            // For example, changing from 1 to 2 when the entry holds "1" writes
                            // "2", sets IsDeleted to false and re-adds the entry at the end.
                            if (entity.SetupAnswer != _lubOilPurifiersCount.ToString())
                            {
                                entity.SetupAnswer = _lubOilPurifiersCount.ToString();
                                entity.IsDeleted = false;
                                var existingEntity = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                                if (existingEntity != null)
                                    _entityCollection.Remove(existingEntity);
                                _entityCollection.Add(entity);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Lube oil purifier component mappings; assigning a new instance calls
        /// SetLOPurifierEquipmentDetails.
        /// </summary>
        public SpecialisedObservableCollection<ComponentDetailViewModel> LubPurifierMappingCollection
        {
            get
            {
                return _lubPurifierMappingCollection;
            }
            set
            {
                if (Set<SpecialisedObservableCollection<ComponentDetailViewModel>>(() => LubPurifierMappingCollection, ref _lubPurifierMappingCollection, value))
                {
                    SetLOPurifierEquipmentDetails();
                }
            }
        }
        /// <summary>
        /// Diesel oil purifier count stored under DOPSetup; like the other purifier counts, it
        /// depends on no fitted flag.
        /// </summary>
        public int DieselOilPurifiersCount
        {
            get
            {
                return _dieselOilPurifiersCount;
            }
            set
            {
                if (Set<int>(() => DieselOilPurifiersCount, ref _dieselOilPurifiersCount, value))
                {
                    if (_isInitialised)
                    {
                        if (_entityCollection != null)
                        {
                            string setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.DOPSetup);
                            EngineLogBookVesselSetupViewModel entity = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                            if (entity == null)
                            {
                                entity = new EngineLogBookVesselSetupViewModel(this.NavigationContext);
                                entity.EngineLogBookSetupId = setupValue;
                                entity.VesselId = _vesselId;
                            }
                            // If the entry was just created, its SetupAnswer is compared with the
                            // new count text; when the two differ the entry is filled in and
                            // added, and when they match the new entry is never added to the
                            // collection.
                            if (entity.SetupAnswer != _dieselOilPurifiersCount.ToString())
                            {
                                entity.SetupAnswer = _dieselOilPurifiersCount.ToString();
                                entity.IsDeleted = false;
                                var existingEntity = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                                if (existingEntity != null)
                                    _entityCollection.Remove(existingEntity);
                                _entityCollection.Add(entity);
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
