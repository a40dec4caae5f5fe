/*
 * Keeps the compressor and refrigeration answers of the engine log book setup screen in step with
 * the shared collection of per-vessel setup entries, `_entityCollection`. Each availability flag
 * is stored as a "Y" or "N" answer and each count as its decimal text. The refrigerated
 * compartment list is stored as one entry per tank, holding the tank name and label count. All
 * these entries are keyed by a setup id taken from the EngineLogBookSetup enumeration. Entries are
 * written only once `_isInitialised` is true and `_entityCollection` exists, so values applied
 * before that never reach the collection. Count and compartment entries read the matching
 * availability field at the moment they are set, so the flag must be assigned before its count.
 * The mapping-collection setters only hand the new collection to the matching
 * Set...EquipmentDetails method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model;
using EvraTo.DataServices.Shared.Enumerations;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using CommonServiceLocator;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.Utility;
using EvraTo.DataServices.Shared.DTO;
using System.Data;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.SetupLogBook
{
    public partial class SetupEngineLogBookDataViewModel : BaseViewModel
    {
        #region Public Members

        /// <summary>
        /// Property for DieselPurifierMappingCollection
        /// </summary>
        public SpecialisedObservableCollection<ComponentDetailViewModel> DieselPurifierMappingCollection
        {
            get
            {
                return this._dieselPurifierMappingCollection;
            }
            set
            {
                // Set raises the change notification and returns true only when it sees a
                // different value, so assigning the same collection again does not refresh the
                // purifier equipment details.
                if (Set(() => this.DieselPurifierMappingCollection, ref this._dieselPurifierMappingCollection, value))
                {
                    // Runs after the backing field already holds the new collection, so
                    // SetDOPurifierEquipmentDetails works on the value just assigned.
                    SetDOPurifierEquipmentDetails();
                }
            }
        }

        /// <summary>
        /// Property for IsMainCompressorAvailable
        /// </summary>
        public bool IsMainCompressorAvailable
        {
            get
            {
                return this._isMainCompressorAvailable;
            }
            set
            {
                // Nothing below runs unless Set reports a change, so assigning the current value
                // writes no setup entry.
                if (Set(() => this.IsMainCompressorAvailable, ref this._isMainCompressorAvailable, value))
                {
                    // Before initialisation the field still changes and notifies, but
                    // `_entityCollection` is left untouched, so loaded values are not written back
                    // as entries.
                    if (_isInitialised)
                    {
                        if (_entityCollection != null)
                        {
                            // The id from the MainCompressorAvailable member is the key shared by
                            // every entry for this question; lookups below compare only this id.
                            var setupSetupId = EnumsHelper.GetKeyValue(EngineLogBookSetup.MainCompressorAvailable);
                            // Only the first entry with this id is considered; any later entry
                            // with the same id is left as it is.
                            var setupItem = _entityCollection.Where(x => x.EngineLogBookSetupId == setupSetupId).FirstOrDefault();
                            // With no existing entry a fresh one is built for `_vesselId`; it is
                            // not in the collection until the answer check below adds it.
                            if (setupItem == null)
                            {
                                setupItem = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                setupItem.EngineLogBookSetupId = setupSetupId;
                                setupItem.VesselId = _vesselId;
                            }
                            // The flag becomes text: true gives "Y", false gives "N".
                            string answer = _isMainCompressorAvailable? "Y" : "N";
                            // An entry already holding the same answer is left alone, including
                            // whatever IsDeleted value it carries.
                            if (setupItem.SetupAnswer != answer)
                            {
                                setupItem.SetupAnswer = answer;
                                setupItem.IsDeleted = false;
                                // When the entry already existed this lookup finds that same
                                // instance, so Remove followed by Add moves it to the end of the
                                // collection. A new entry finds nothing here and is simply added.
                                var oldItem = _entityCollection.Where(x => x.EngineLogBookSetupId == setupSetupId).FirstOrDefault();
                                if (oldItem != null)
                                {
                                    _entityCollection.Remove(oldItem);
                                }
                                _entityCollection.Add(setupItem);
                            }                            
                            
                        }
                    }
                   
                }

            }
        }

        /// <summary>
        /// Property for MainCompressorCount
        /// </summary>
        public int MainCompressorCount
        {
            get
            {
                return this._mainCompressorCount;
            }
            set
            {
                // Changing IsMainCompressorAvailable alone leaves the count entry as it was; this
                // setter is the only code here that re-evaluates it, and only when the count value
                // changes.
                if (Set(() => this.MainCompressorCount, ref this._mainCompressorCount, value))
                {
                    if (_isInitialised)
                    {
                        if (_entityCollection != null)
                        {
                            var setupSetupId = EnumsHelper.GetKeyValue(EngineLogBookSetup.MainCompressorCount);
                            var setupItem = _entityCollection.Where(x => x.EngineLogBookSetupId == setupSetupId).FirstOrDefault();
                            // Reads the availability field as it is now; with compressors
                            // unavailable a count change is never recorded as a live answer.
                            if (_isMainCompressorAvailable == false)
                            {
                                // The existing entry is flagged deleted in place, keeping its old
                                // answer and its position in `_entityCollection`. With no entry,
                                // nothing is created.
                                if(setupItem != null)
                                {
                                    setupItem.IsDeleted = true;
                                }
                            }
                            else
                            {
                                if (setupItem == null)
                                {
                                    setupItem = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                    setupItem.EngineLogBookSetupId = setupSetupId;
                                    setupItem.VesselId = _vesselId;                                    
                                }
                                // The IsDeleted test revives an entry flagged while compressors
                                // were unavailable, even if its text already matches. For example,
                                // a deleted entry holding "2" with a new count of 2 gets IsDeleted
                                // cleared and is moved to the end of the collection.
                                if (setupItem.SetupAnswer != _mainCompressorCount.ToString() || setupItem.IsDeleted)
                                {
                                    setupItem.SetupAnswer = _mainCompressorCount.ToString();
                                    setupItem.IsDeleted = false;
                                    // Finds the same instance when one existed, so this Remove and
                                    // Add pair moves it to the end; a new entry is just added.
                                    var oldItem = _entityCollection.Where(x => x.EngineLogBookSetupId == setupSetupId).FirstOrDefault();
                                    if (oldItem != null)
                                    {
                                        _entityCollection.Remove(oldItem);
                                    }
                                    _entityCollection.Add(setupItem);
                                }  
                            }
                                                                                                                                                
                        }
                    }                      

                }

            }
        }

        /// <summary>
        /// Property for MainCompressorMappingCollection
        /// </summary>
        public SpecialisedObservableCollection<ComponentDetailViewModel> MainCompressorMappingCollection
        {
            get
            {
                return this._mainCompressorMappingCollection;
            }
            set
            {
                if (Set(() => this.MainCompressorMappingCollection, ref this._mainCompressorMappingCollection, value))
                {
                    // Runs only after Set reports a change, with the new collection already
                    // stored.
                    SetMainAirCompressorsEquipmentDetails();
                }
            }
        }
        /// <summary>
        /// Property for IsRefCompressorAvailable
        /// </summary>
        public bool IsRefCompressorAvailable
        {
            get
            {
                return this._isRefCompressorAvailable;
            }
            set
            {
                if (Set(() => this.IsRefCompressorAvailable, ref this._isRefCompressorAvailable, value))
                {

                    if (_isInitialised)
                    {
                        if (_entityCollection != null)
                        {
                            // Same pattern as the main compressor flag, keyed by the
                            // RefCompressorsAvailable member.
                            var setupSetupId = EnumsHelper.GetKeyValue(EngineLogBookSetup.RefCompressorsAvailable);
                            var setupItem = _entityCollection.Where(x => x.EngineLogBookSetupId == setupSetupId).FirstOrDefault();
                            if (setupItem == null)
                            {
                                setupItem = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                setupItem.EngineLogBookSetupId = setupSetupId;
                                setupItem.VesselId = _vesselId;                                
                            }
                            string answer = _isRefCompressorAvailable ? "Y" : "N";
                            // As above, a matching answer leaves the entry untouched even when it
                            // is flagged deleted.
                            if (setupItem.SetupAnswer != answer)
                            {
                                setupItem.SetupAnswer = answer;
                                setupItem.IsDeleted = false;
                                var oldItem = _entityCollection.Where(x => x.EngineLogBookSetupId == setupSetupId).FirstOrDefault();
                                if (oldItem != null)
                                {
                                    _entityCollection.Remove(oldItem);
                                }
                                _entityCollection.Add(setupItem);
                            }                                                                                  
                        }
                    }
                   

                }

            }
        }

        /// <summary>
        /// Property for RefCompressorCount
        /// </summary>
        public int RefCompressorCount
        {
            get
            {
                return this._refCompressorCount;
            }
            set
            {
                if (Set(() => this.RefCompressorCount, ref this._refCompressorCount, value))
                {
                    if (_isInitialised)
                    {
                        if (_entityCollection != null)
                        {
                            var setupSetupId = EnumsHelper.GetKeyValue(EngineLogBookSetup.RefCompressorsCount);
                            var setupItem = _entityCollection.Where(x => x.EngineLogBookSetupId == setupSetupId).FirstOrDefault();
                            // Keyed by RefCompressorsCount; the refrigeration compressor flag must
                            // already be true for the count to be stored as a live answer.
                            if (_isRefCompressorAvailable == false)
                            {
                                if (setupItem != null)
                                {
                                    setupItem.IsDeleted = true;
                                }
                            }
                            else
                            {
                                if (setupItem == null)
                                {
                                    setupItem = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                    setupItem.EngineLogBookSetupId = setupSetupId;
                                    setupItem.VesselId = _vesselId;
                                }
                                // A stored "4" with the count still 4 is rewritten only when the
                                // entry carries the deleted flag.
                                if (setupItem.SetupAnswer != _refCompressorCount.ToString() || setupItem.IsDeleted)
                                {
                                    setupItem.SetupAnswer = _refCompressorCount.ToString();
                                    setupItem.IsDeleted = false;
                                    var oldItem = _entityCollection.Where(x => x.EngineLogBookSetupId == setupSetupId).FirstOrDefault();
                                    if (oldItem != null)
                                    {
                                        _entityCollection.Remove(oldItem);
                                    }
                                    _entityCollection.Add(setupItem);
                                }   
                            }
                                                                                    
                        }
                    }                   

                }

            }
        }

        /// <summary>
        /// Property for RefCompressorMappingCollection
        /// </summary>
        public SpecialisedObservableCollection<ComponentDetailViewModel> RefCompressorMappingCollection
        {
            get
            {
                return this._refCompressorMappingCollection;
            }
            set
            {
                if (Set(() => this.RefCompressorMappingCollection, ref this._refCompressorMappingCollection, value))
                {
                    // Hands the new refrigeration compressor mapping to
                    // SetRefCompressorsEquipmentDetails once Set has stored it.
                    SetRefCompressorsEquipmentDetails();
                }
            }
        }
        /// <summary>
        /// Property for IsRefCompartmentAvailable
        /// </summary>
        public bool IsRefCompartmentAvailable
        {
            get
            {
                return this._isRefCompartmentAvailable;
            }
            set
            {
                if (Set(() => this.IsRefCompartmentAvailable, ref this._isRefCompartmentAvailable, value))
                {
                    if (_isInitialised)
                    {
                        if (_entityCollection != null)
                        {
                            // Keyed by the RefCompartmentAvailable member. The RefCompartmentCount
                            // and RefCompartments setters below read the resulting
                            // `_isRefCompartmentAvailable` field.
                            var setupSetupId = EnumsHelper.GetKeyValue(EngineLogBookSetup.RefCompartmentAvailable);
                            var setupItem = _entityCollection.Where(x => x.EngineLogBookSetupId == setupSetupId).FirstOrDefault();
                            if (setupItem == null)
                            {
                                setupItem = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                setupItem.EngineLogBookSetupId = setupSetupId;
                                setupItem.VesselId = _vesselId;
                            }
                            string answer = _isRefCompartmentAvailable ? "Y" : "N";
                            // Only a changed "Y"/"N" answer clears IsDeleted and re-adds the entry
                            // at the end.
                            if (setupItem.SetupAnswer != answer)
                            {
                                setupItem.SetupAnswer = answer;
                                setupItem.IsDeleted = false;
                                var oldItem = _entityCollection.Where(x => x.EngineLogBookSetupId == setupSetupId).FirstOrDefault();
                                if (oldItem != null)
                                {
                                    _entityCollection.Remove(oldItem);
                                }
                                _entityCollection.Add(setupItem);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Property for RefCompartmentCount
        /// </summary>
        public int RefCompartmentCount
        {
            get
            {
                return this._refCompartmentCount;
            }
            set
            {
                if (Set(() => this.RefCompartmentCount, ref this._refCompartmentCount, value))
                {
                    if (_isInitialised)
                    {
                        if (_entityCollection != null)
                        {
                            var setupSetupId = EnumsHelper.GetKeyValue(EngineLogBookSetup.RefCompartmentCount);
                            var setupItem = _entityCollection.Where(x => x.EngineLogBookSetupId == setupSetupId).FirstOrDefault();
                            // A false flag flags the existing RefCompartmentCount entry deleted in
                            // place and creates none.
                            if (_isRefCompartmentAvailable == false)
                            {
                                if (setupItem != null)
                                {
                                    setupItem.IsDeleted = true;
                                }
                            }
                            else
                            {
                                if (setupItem == null)
                                {
                                    setupItem = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                    setupItem.EngineLogBookSetupId = setupSetupId;
                                    setupItem.VesselId = _vesselId;
                                }
                                // Count text is compared as a string, so 0 is stored and compared
                                // as "0".
                                if (setupItem.SetupAnswer != _refCompartmentCount.ToString() || setupItem.IsDeleted)
                                {
                                    setupItem.SetupAnswer = _refCompartmentCount.ToString();
                                    setupItem.IsDeleted = false;
                                    var oldItem = _entityCollection.Where(x => x.EngineLogBookSetupId == setupSetupId).FirstOrDefault();
                                    if (oldItem != null)
                                    {
                                        _entityCollection.Remove(oldItem);
                                    }
                                    _entityCollection.Add(setupItem);
                                }
                            }

                        }
                    }                    
                   
                }

            }
        }

        /// <summary>
        /// Property for RefCompartments
        /// </summary>
        public SpecialisedObservableCollection<TankDataViewModel> RefCompartments
        {
            get
            {
                return this._refCompartments;
            }
            set
            {
                // Adding or editing tanks inside the existing collection does not call this
                // setter; the synchronisation below runs only on an assignment that Set reports as
                // a change.
                if (Set(() => this.RefCompartments, ref this._refCompartments, value))
                {
                    if (_isInitialised)
                    {
                        if (_entityCollection != null)
                        {
                            List<EngineLogBookVesselSetupViewModel> setupItems;
                            bool isChanged = false;

                            // Every tank is its own entry under the single
                            // RefCompartmentsTankNames id, so the whole group is gathered. The
                            // list holds the same entry objects as `_entityCollection`, so flag
                            // changes made through it apply there directly.
                            var setupSetupId = EnumsHelper.GetKeyValue(EngineLogBookSetup.RefCompartmentsTankNames);
                            setupItems = _entityCollection.Where(x => x.EngineLogBookSetupId == setupSetupId).ToList();
                            
                            // When compartments are unavailable, each existing tank entry is
                            // flagged deleted in place and nothing else is written.
                            if (_isRefCompartmentAvailable == false)
                            {
                                if (setupItems != null && setupItems.Any())
                                {
                                    setupItems.ForEach(x => x.IsDeleted = true);
                                }
                            }
                            else
                            {
                                // With no existing entries, one blank entry per compartment is
                                // created. These live only in the local list until the replace
                                // step at the end.
                                if(setupItems == null || (setupItems != null && !setupItems.Any()))
                                {
                                    if (_refCompartments != null)
                                    {
                                        setupItems = new List<EngineLogBookVesselSetupViewModel>();
                                        for (int iCount = 0; iCount < _refCompartments.Count; iCount++)
                                        {
                                            var setupItem = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                            setupItem.EngineLogBookSetupId = setupSetupId;
                                            setupItem.VesselId = _vesselId;
                                            setupItems.Add(setupItem);
                                        }
                                        setupItems.ForEach(x => x.IsDeleted = false);
                                    }                                    
                                }
                                // Every gathered entry is made live again before trimming, so a
                                // compartment list that grows back revives entries flagged
                                // earlier.
                                setupItems.ForEach(x => x.IsDeleted = false);
                                // Entries are matched to compartments by position. With more
                                // compartments than entries, new entries are appended for the
                                // extra positions; for example, 2 entries and 4 compartments adds
                                // entries at indexes 2 and 3.
                                if(_refCompartments != null && _refCompartments.Count > setupItems.Count)
                                {
                                    for (int iCount = setupItems.Count; iCount < _refCompartments.Count; iCount++)
                                    {
                                        var setupItem = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                        setupItem.EngineLogBookSetupId = setupSetupId;
                                        setupItem.VesselId = _vesselId;
                                        setupItems.Add(setupItem);
                                    }
                                }
                                else if(_refCompartments != null && _refCompartments.Count < setupItems.Count)
                                {
                                    // With fewer compartments than entries, the surplus tail is
                                    // flagged deleted from the last index down to the compartment
                                    // count. For example, 5 entries and 3 compartments flags
                                    // indexes 4 and 3.
                                    for (int iCount = setupItems.Count - 1; iCount >= _refCompartments.Count; iCount--)
                                    {
                                        setupItems[iCount].IsDeleted = true;
                                    }
                                }
                                else
                                {
                                    // Equal counts, or a null compartment collection, leave every
                                    // gathered entry live.
                                    setupItems.ForEach(x => x.IsDeleted = false);
                                }

                                // For update label count update delete
                                isChanged = false;
                                // After the steps above, deleted entries only sit at the tail. The
                                // number of live entries therefore marks the index range that
                                // lines up with existing compartments.
                                if(_refCompartments != null && _refCompartments.Any() && setupItems != null && setupItems.Any())
                                {
                                    // The live count is recomputed on each pass but cannot change
                                    // inside the loop, since only answers and sequence numbers are
                                    // written.
                                    for (int iCount = 0; iCount < setupItems.Where(x => !x.IsDeleted).Count(); iCount++)
                                    {
                                        if (_refCompartments.Count > iCount)
                                        {
                                            // Each live entry takes the tank name at its own
                                            // position as its answer; any difference marks the
                                            // group for write-back.
                                            if (setupItems[iCount].SetupAnswer != _refCompartments[iCount].TankName)
                                            {
                                                setupItems[iCount].SetupAnswer = _refCompartments[iCount].TankName;
                                                isChanged = true;
                                            }
                                            // LabelCount is copied into SequenceNumber, so the
                                            // label order travels with the entry that holds that
                                            // tank's name.
                                            if (setupItems[iCount].SequenceNumber != _refCompartments[iCount].LabelCount)
                                            {
                                                setupItems[iCount].SequenceNumber = _refCompartments[iCount].LabelCount;
                                                isChanged = true;
                                            }
                                        }
                                    }
                                }                                
                                // The group is written back only when some name or label count
                                // changed. All entries with this id are removed, then the full
                                // local list is added in compartment order, including flagged tail
                                // entries and newly created ones. New entries reach
                                // `_entityCollection` only through this step, while flags on
                                // existing entries already apply in place.
                                if (isChanged)
                                {
                                    List<EngineLogBookVesselSetupViewModel> oldItems = _entityCollection.Where(x => x.EngineLogBookSetupId == setupSetupId).ToList();
                                    if(oldItems != null)
                                    {
                                        for (int iCount = 0; iCount < oldItems.Count(); iCount++)
                                        {
                                            _entityCollection.Remove(oldItems[iCount]);
                                        }
                                    }                                    

                                    // AddRange on SpecialisedObservableCollection appends the
                                    // whole list after the removals, so the tank entries end up
                                    // grouped at the end of the collection.
                                    _entityCollection.AddRange(setupItems);
                                }                                
                            }
                        }
                    }
                }
            }
        }
        #endregion Public Members


    }
}
