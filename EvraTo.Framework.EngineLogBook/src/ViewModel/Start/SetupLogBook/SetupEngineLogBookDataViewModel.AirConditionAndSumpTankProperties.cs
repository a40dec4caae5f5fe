/*
 * Keeps a set of vessel setup answers in step with the properties a setup screen binds to: air
 * conditioning and accommodation blower availability and counts, and counts of sump, expansion and
 * turbocharger drain tanks. Each setter stores the value through Set and, only when the value
 * changed and the view model is initialised with a non-null _entityCollection, finds the record
 * for its EngineLogBookSetup key. It creates the record if none exists, writes the value as text,
 * then swaps the record back into the collection. Dependent records are flagged IsDeleted instead
 * of being removed, so a later change can bring them back.
 */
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
        /// Stored as a "Y"/"N" answer under the AirConditionAvail setup key. The same value also
        /// controls whether the AirConditionCount and accommodation blower records are kept or
        /// flagged deleted.
        /// </summary>
        public bool IsAirConditionAvailable
        {
            get
            {
                return _isAirConditionAvailable;
            }
            set
            {
                // The record sync below runs only when Set reports that the value actually
                // changed, so assigning the same value again writes nothing.
                if (Set(() => IsAirConditionAvailable, ref _isAirConditionAvailable, value))
                {
                    // Without this guard, filling the properties from already loaded data before
                    // initialisation would create or rewrite setup records for values the user
                    // never edited.
                    if (_isInitialised)
                    {
                        if (_entityCollection != null)
                        {
                            // The enum key is turned into the id used to match records. Each
                            // property looks up its own key, so a setup id has at most one record
                            // that this code maintains.
                            var setupValue = EnumsHelper.GetKeyValue<EngineLogBookSetup>(EngineLogBookSetup.AirConditionAvail);
                            var item = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();

                            // No stored answer yet: a new record is built for the current vessel.
                            // It joins the collection only if the answer check below passes, and
                            // for a new record it always does, because its answer is not yet "Y"
                            // or "N".
                            if (item == null)
                            {
                                item = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                item.EngineLogBookSetupId = setupValue;
                                item.VesselId = _vesselId;
                            }

                            // Example: setting true gives "Y". If the stored record already says
                            // "Y", nothing is written.
                            var answer = _isAirConditionAvailable == true ? "Y" : "N";

                            // Only the answer text is compared here. A record already flagged
                            // IsDeleted that holds the same answer stays flagged.
                            if (item.SetupAnswer != answer)
                            {
                                item.SetupAnswer = answer;
                                item.IsDeleted = false;

                                // When the record came from the collection, this finds the same
                                // instance. Removing it before Add keeps the collection from
                                // holding it twice, and the record ends up at the end of the
                                // collection. When the record is new, nothing is found and it is
                                // simply added.
                                var orignal = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();

                                if (orignal != null)
                                {
                                    _entityCollection.Remove(orignal);
                                }
                                _entityCollection.Add(item);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Saved as a text answer under the AirConditionCount key, and only while air conditioning
        /// is marked available.
        /// </summary>
        public int AirConditionCount
        {
            get
            {
                return _airConditionCount;
            }
            set
            {
                if (Set(() => AirConditionCount, ref _airConditionCount, value))
                {
                    if (_isInitialised)
                    {
                        if (_entityCollection != null)
                        {
                            var setupValue = EnumsHelper.GetKeyValue<EngineLogBookSetup>(EngineLogBookSetup.AirConditionCount);
                            var item = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();


                            // With air conditioning off, any existing count record is only flagged
                            // deleted and no new one is created. The field still keeps the new
                            // number, so if availability is turned back on, the record is
                            // rewritten only when this count changes again.
                            if (_isAirConditionAvailable == false)
                            {
                                if (item != null)
                                {
                                    item.IsDeleted = true;
                                }                                
                            }
							else
                            {
                                // Air conditioning is available: make sure a record exists for
                                // this vessel before writing the count.
                                if (item == null)
                                {
                                    item = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                    item.EngineLogBookSetupId = setupValue;
                                    item.VesselId = _vesselId;
                                    
								}

								// Example: a count of 3 is stored as "3", and a count of 0 is
								// stored as "0" rather than being treated as absent.
								var answer = _airConditionCount.ToString();

                                // Also checking IsDeleted brings back a record that was flagged
                                // while air conditioning was off, even when its stored number
                                // already matches. For example, a record flagged deleted with
                                // answer "2" is cleared and re-added when the count is set to 2.
                                if (item.SetupAnswer != answer || item.IsDeleted)
                                {
                                    item.SetupAnswer = answer;
                                    item.IsDeleted = false;

                                    var orignal = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();

                                    if (orignal != null)
                                    {
                                        _entityCollection.Remove(orignal);
                                    }
                                    _entityCollection.Add(item);
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Equipment detail rows for the air conditioning mapping. Replacing the whole collection
        /// refreshes the compressor equipment details.
        /// </summary>
        public SpecialisedObservableCollection<ComponentDetailViewModel> AirConditionMappingCollection
        {
            get
            {
                return _airConditionMappingCollection;
            }
            set
            {
                // Unlike the other setters, this one runs SetACCompressorsEquipmentDetails
                // whenever the collection reference changes, with no initialisation or
                // _entityCollection check.
                if (Set(() => AirConditionMappingCollection, ref _airConditionMappingCollection, value))
                {
                    SetACCompressorsEquipmentDetails();
                }
            }
        }
        /// <summary>
        /// Saved as "Y"/"N" under the AccomodationBlowerAvail key, and kept only while air
        /// conditioning is available.
        /// </summary>
        public bool IsAccomodationBlowerAvailable
        {
            get
            {
                return _isAccomodationBlowerAvailable;
            }
            set
            {
                if (Set(() => IsAccomodationBlowerAvailable, ref _isAccomodationBlowerAvailable, value))
                {
                    if (_isInitialised)
                    {
                        if (_entityCollection != null)
                        {
                            var setupValue = EnumsHelper.GetKeyValue<EngineLogBookSetup>(EngineLogBookSetup.AccomodationBlowerAvail);
                            var item = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();

                            // The check here is on air conditioning availability, not on the
                            // blower value. With air conditioning off, the blower record is
                            // flagged deleted whatever the new value is.
                            if (_isAirConditionAvailable == false)
                            {
                                if (item != null)
                                {
                                    item.IsDeleted = true;
                                }
                            }
                            else
                            {
                                if (item == null)
                                {
                                    item = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                    item.EngineLogBookSetupId = setupValue;
                                    item.VesselId = _vesselId;
                                    
								}

								// Example: true becomes "Y" and false becomes "N". An explicit "N"
								// is stored while air conditioning is on.
								var answer = _isAccomodationBlowerAvailable == true ? "Y" : "N";

                                // A flagged record is restored, as with the air conditioning
                                // count, even if its answer already matches.
                                if (item.SetupAnswer != answer || item.IsDeleted)
                                {
                                    item.SetupAnswer = answer;
                                    item.IsDeleted = false;

                                    var orignal = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();

                                    if (orignal != null)
                                    {
                                        _entityCollection.Remove(orignal);
                                    }
                                    _entityCollection.Add(item);
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Saved as text under the AccomodationBlowerCount key, and only while the blower is marked
        /// available.
        /// </summary>
        public int AccomodationBlowerCount
        {
            get
            {
                return _accomodationBlowerCount;
            }
            set
            {
                if (Set(() => AccomodationBlowerCount, ref _accomodationBlowerCount, value))
                {
                    if (_isInitialised)
                    {
                        if (_entityCollection != null)
                        {
                            var setupValue = EnumsHelper.GetKeyValue<EngineLogBookSetup>(EngineLogBookSetup.AccomodationBlowerCount);
                            var item = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();

                            // This depends on the blower flag alone. Air conditioning availability
                            // is not rechecked here, so the count can still be written while air
                            // conditioning is off if the blower flag is true.
                            if (_isAccomodationBlowerAvailable == false)
                            {
                                if (item != null)
                                {
                                    item.IsDeleted = true;
                                }
                            }
                            else
                            {
                                if (item == null)
                                {
                                    item = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                    item.EngineLogBookSetupId = setupValue;
                                    item.VesselId = _vesselId;
                                    
								}

								var answer = _accomodationBlowerCount.ToString();

                                if (item.SetupAnswer != answer || item.IsDeleted)
                                {
                                    item.SetupAnswer = answer;
                                    item.IsDeleted = false;

                                    var orignal = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();

                                    if (orignal != null)
                                    {
                                        _entityCollection.Remove(orignal);
                                    }
                                    _entityCollection.Add(item);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Main engine sump tank count. It has no availability condition: every change after
        /// initialisation creates or updates its record under MESumpTankCount.
        /// </summary>
        public int MESumpTankCount
        {
            get
            {
                return _meSumpTankCount;
            }
            set
            {
                if (Set(() => MESumpTankCount, ref _meSumpTankCount, value))
                {
                    if (_isInitialised)
                    {
                        if (_entityCollection != null)
                        {
                            // Only the first matching record is used. If duplicates share this
                            // setup id, the others are left as they are.
                            var setupValue = EnumsHelper.GetKeyValue<EngineLogBookSetup>(EngineLogBookSetup.MESumpTankCount);
                            var item = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();

                            if (item == null)
                            {
                                item = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                item.EngineLogBookSetupId = setupValue;
                                item.VesselId = _vesselId;
                                
							}

							// As with the other counts, 0 is saved as "0". The record is never
							// flagged deleted here, and IsDeleted is cleared only when the answer
							// text changes.
							var answer = _meSumpTankCount.ToString();

                            if (item.SetupAnswer != answer)
                            {
                                item.SetupAnswer = answer;
                                item.IsDeleted = false;

                                var orignal = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();

                                if (orignal != null)
                                {
                                    _entityCollection.Remove(orignal);
                                }
                                _entityCollection.Add(item);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same unconditional pattern as the main engine sump tank count, using the DGSumpTankCount
        /// key.
        /// </summary>
        public int DGSumpTankCount
        {
            get
            {
                return _dgSumpTankCount;
            }
            set
            {
                if (Set(() => DGSumpTankCount, ref _dgSumpTankCount, value))
                {
                    if (_isInitialised)
                    {
                        if (_entityCollection != null)
                        {
                            var setupValue = EnumsHelper.GetKeyValue<EngineLogBookSetup>(EngineLogBookSetup.DGSumpTankCount);
                            var item = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();

                            if (item == null)
                            {
                                item = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                item.EngineLogBookSetupId = setupValue;
                                item.VesselId = _vesselId;
                                
							}

							var answer = _dgSumpTankCount.ToString();

                            if (item.SetupAnswer != answer)
                            {
                                item.SetupAnswer = answer;
                                item.IsDeleted = false;

                                var orignal = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();

                                if (orignal != null)
                                {
                                    _entityCollection.Remove(orignal);
                                }
                                _entityCollection.Add(item);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Main engine expansion tank count, saved under MEExpansionTankCount with no availability
        /// condition.
        /// </summary>
        public int MEExpansionTankCount
        {
            get
            {
                return _meExpansionTankCount;
            }
            set
            {
                if (Set(() => MEExpansionTankCount, ref _meExpansionTankCount, value))
                {
                    if (_isInitialised)
                    {
                        if (_entityCollection != null)
                        {
                            var setupValue = EnumsHelper.GetKeyValue<EngineLogBookSetup>(EngineLogBookSetup.MEExpansionTankCount);
                            var item = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();

                            if (item == null)
                            {
                                item = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                item.EngineLogBookSetupId = setupValue;
                                item.VesselId = _vesselId;
                                
							}

							var answer = _meExpansionTankCount.ToString();

                            if (item.SetupAnswer != answer)
                            {
                                item.SetupAnswer = answer;
                                item.IsDeleted = false;

                                var orignal = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();

                                if (orignal != null)
                                {
                                    _entityCollection.Remove(orignal);
                                }
                                _entityCollection.Add(item);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Diesel generator expansion tank count, saved under DGExpansionTankCount following the
        /// same create, compare and swap steps.
        /// </summary>
        public int DGExpansionTankCount
        {
            get
            {
                return _dgExpansionTankCount;
            }
            set
            {
                if (Set(() => DGExpansionTankCount, ref _dgExpansionTankCount, value))
                {
                    if (_isInitialised)
                    {
                        if (_entityCollection != null)
                        {
                            var setupValue = EnumsHelper.GetKeyValue<EngineLogBookSetup>(EngineLogBookSetup.DGExpansionTankCount);
                            var item = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();

                            if (item == null)
                            {
                                item = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                item.EngineLogBookSetupId = setupValue;
                                item.VesselId = _vesselId;
                                
							}

							var answer = _dgExpansionTankCount.ToString();

                            if (item.SetupAnswer != answer)
                            {
                                item.SetupAnswer = answer;
                                item.IsDeleted = false;

                                var orignal = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();

                                if (orignal != null)
                                {
                                    _entityCollection.Remove(orignal);
                                }
                                _entityCollection.Add(item);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Turbocharger drain tank count. The property name says TCDrainTanksCount, but the setup
        /// key it writes is TCDrainTankCount.
        /// </summary>
        public int TCDrainTanksCount
        {
            get
            {
                return _tcDrainTanksCount;
            }
            set
            {
                if (Set(() => TCDrainTanksCount, ref _tcDrainTanksCount, value))
                {
                    if (_isInitialised)
                    {
                        if (_entityCollection != null)
                        {
                            // The key name differs from the property name, so renaming either one
                            // means checking the EngineLogBookSetup member used here.
                            var setupValue = EnumsHelper.GetKeyValue<EngineLogBookSetup>(EngineLogBookSetup.TCDrainTankCount);
                            var item = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();

                            if (item == null)
                            {
                                item = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                item.EngineLogBookSetupId = setupValue;
                                item.VesselId = _vesselId;
                                
							}

							// Example: changing the count from 1 to 2 turns "1" into "2", clears
							// IsDeleted, and moves the record to the end of the collection.
							// Setting it to 2 again is stopped earlier by Set.
							var answer = _tcDrainTanksCount.ToString();

                            if (item.SetupAnswer != answer)
                            {
                                item.SetupAnswer = answer;
                                item.IsDeleted = false;

                                var orignal = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();

                                if (orignal != null)
                                {
                                    _entityCollection.Remove(orignal);
                                }
                                _entityCollection.Add(item);
                            }
                        }
                    }
                }
            }
        }
    }
}
