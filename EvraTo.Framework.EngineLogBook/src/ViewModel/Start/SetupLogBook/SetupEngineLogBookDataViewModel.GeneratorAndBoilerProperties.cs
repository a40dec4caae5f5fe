/*
 * Keeps the engine log book setup answers for generator flow meters, boilers and ballast pumps in
 * step with the values being edited. Each setter stores its value through MvvmLight's Set. It
 * writes a setup entry only when the value really changed, _isInitialised is true and
 * _entityCollection exists. It then finds the entry keyed by an EngineLogBookSetup member, creates
 * one for _vesselId if none is there, and writes the answer as "Y"/"N" or a count as text. Counts
 * depend on a parent flag (_isGeneratorFlowMeterAvailable, _isBoilerOnboard or
 * _isThermalBoilerAvailable), and while that flag is off their entry is only marked IsDeleted.
 */
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.CommandWpf;
using Unity;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Localization.DataServices;
using EvraTo.Framework.Resource.General;
using EvraTo.DataServices.Shared;
using Microsoft.Win32;
using EvraTo.Framework.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.SetupLogBook
{
    public partial class SetupEngineLogBookDataViewModel : BaseViewModel
    {
        #region Properties

        /// <summary>
        /// Backed by _isGeneratorFlowMeterAvailable, which the GeneratorFlowMeterCount setter also
        /// reads to decide whether its own entry is written or flagged deleted.
        /// </summary>
        public bool IsGeneratorFlowMeterAvailable
        {
            get
            {
                return _isGeneratorFlowMeterAvailable;
            }
            set
            {
                // Set assigns the field, raises PropertyChanged and returns true only when the
                // value differs, so assigning the same value again writes nothing to the setup
                // entries.
                if (Set(() => IsGeneratorFlowMeterAvailable, ref _isGeneratorFlowMeterAvailable, value))
                {
                    // While _isInitialised is false only the field changes; no setup entry is
                    // looked up, created or changed.
                    if (_isInitialised)
                    {
                        if (_entityCollection != null)
                        {
                            // The key of this setting, compared with EngineLogBookSetupId to find
                            // its entry in _entityCollection.
                            var setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.IsGeneratorFlowMeterInstalled);

                            // Only the first entry with this key is used; null means the
                            // collection holds none yet, and a later step creates it.
                            var vslsetup = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();

                            // Switching off never writes "N": an existing entry is marked
                            // IsDeleted and stays in the collection, and when there is none
                            // nothing is added.
                            if (!_isGeneratorFlowMeterAvailable)
                            {
                                if (vslsetup != null)
                                    vslsetup.IsDeleted = true;
                            }
                            else
                            {
                                // A new entry gets the setting key and the current _vesselId; it
                                // reaches the collection only through the Add below, once its
                                // answer is set.
                                if (vslsetup == null)
                                {
                                    vslsetup = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                    vslsetup.EngineLogBookSetupId = setupValue;
                                    vslsetup.VesselId = _vesselId;
                                }

                                // Inside this branch the flag is true, so the answer written here
                                // is always "Y".
                                var newAnswer = (_isGeneratorFlowMeterAvailable) ? "Y" : "N";
                                // An entry flagged IsDeleted by an earlier switch-off is brought
                                // back even when its stored answer already matches.
                                if (vslsetup.SetupAnswer != newAnswer || vslsetup.IsDeleted)
                                {
                                    vslsetup.SetupAnswer = newAnswer;
                                    vslsetup.IsDeleted = false;

                                    // When vslsetup came from the collection this finds that same
                                    // object, so it is removed and added back rather than held
                                    // twice; for a new entry there is nothing to remove.
                                    var oldSetup = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                                    if (oldSetup != null)
                                    {
                                        _entityCollection.Remove(oldSetup);
                                    }

                                    _entityCollection.Add(vslsetup);
                                }
                            }


                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stores the common generator flow meter answer under its own key, using the same find,
        /// create, update and delete-flag steps as IsGeneratorFlowMeterAvailable.
        /// </summary>
        public bool IsGeneratorCommonFlowMeterAvailable
        {
            get
            {
                return _isGeneratorCommonFlowMeterAvailable;
            }
            set
            {
                if (Set(() => IsGeneratorCommonFlowMeterAvailable, ref _isGeneratorCommonFlowMeterAvailable, value))
                {
                    if (_isInitialised)
                    {
                        if (_entityCollection != null)
                        {
                            // The common flow meter has its own EngineLogBookSetup key, so its
                            // entry is kept apart from the generator flow meter entry.
                            var setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.IsGeneratorCommonFlowMeterInstalled);

                            var vslsetup = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();

                            if (!_isGeneratorFlowMeterAvailable)
                            {
                                if (vslsetup != null)
                                    vslsetup.IsDeleted = true;
                            }
                            else
                            {
                                if (vslsetup == null)
                                {
                                    vslsetup = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                    vslsetup.EngineLogBookSetupId = setupValue;
                                    vslsetup.VesselId = _vesselId;
                                }

                                // The answer comes from this property's own field, so both "Y" and
                                // "N" can be written here.
                                var newAnswer = (_isGeneratorCommonFlowMeterAvailable) ? "Y" : "N";
                                if (vslsetup.SetupAnswer != newAnswer || vslsetup.IsDeleted)
                                {
                                    vslsetup.SetupAnswer = newAnswer;
                                    vslsetup.IsDeleted = false;


                                    var oldSetup = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                                    if (oldSetup != null)
                                    {
                                        _entityCollection.Remove(oldSetup);
                                    }

                                    _entityCollection.Add(vslsetup);
                                }
                            }


                        }
                    }
                }
            }
        }

        /// <summary>
        /// Number of generator flow meters, stored as text under the GeneratorFlowMeterCount key
        /// and written only while _isGeneratorFlowMeterAvailable is true.
        /// </summary>
        public int GeneratorFlowMeterCount
        {
            get
            {
                return _generatorFlowMeterCount;
            }
            set
            {
                if (Set(() => GeneratorFlowMeterCount, ref _generatorFlowMeterCount, value))
                {
                    if (_isInitialised)
                    {
                        if (_entityCollection != null)
                        {
                            // Count entries use the same string-answer entry type as the flags;
                            // only the key differs.
                            var setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.GeneratorFlowMeterCount);

                            var vslsetup = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();

                            // With no generator flow meter the count entry, if present, is only
                            // flagged deleted; the field still keeps the new count.
                            if (!_isGeneratorFlowMeterAvailable)
                            {
                                if (vslsetup != null)
                                    vslsetup.IsDeleted = true;
                            }
                            else
                            {
                                if (vslsetup == null)
                                {
                                   vslsetup = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                    vslsetup.EngineLogBookSetupId = setupValue;
                                    vslsetup.VesselId = _vesselId;
                                }
                                
                                // The count is compared as text: 3 is stored and compared as "3".
                                // An entry flagged deleted is revived even if its text already
                                // matches.
                                if (vslsetup.SetupAnswer != _generatorFlowMeterCount.ToString() || vslsetup.IsDeleted)
                                {
                                    vslsetup.SetupAnswer = _generatorFlowMeterCount.ToString();
                                    vslsetup.IsDeleted = false;


                                    var oldSetup = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                                    if (oldSetup != null)
                                    {
                                        _entityCollection.Remove(oldSetup);
                                    }

                                    _entityCollection.Add(vslsetup);
                                }
                            }


                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the gated settings, this flag writes an entry for both states, "Y" or "N",
        /// instead of flagging it deleted when turned off; AuxiliaryBoilersCount reads it as its
        /// gate.
        /// </summary>
        public bool IsBoilerOnboard
        {
            get
            {
                return _isBoilerOnboard;
            }
            set
            {
                if (Set(() => IsBoilerOnboard, ref _isBoilerOnboard, value))
                {
                    if (_isInitialised)
                    {
                        if (_entityCollection != null)
                        {
                            // Key of the boiler-onboard setting; its entry is looked up first and
                            // created below if missing.
                            var setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.IsBoilerOnboard);

                            var vslsetup = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();

                            // A new entry is created whether the flag turns on or off, since both
                            // states are stored as answers.
                            if (vslsetup == null)
                            {
                                vslsetup = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                vslsetup.EngineLogBookSetupId = setupValue;
                                vslsetup.VesselId = _vesselId;
                            }

                                var newAnswer = (_isBoilerOnboard) ? "Y" : "N";
                                // Only a differing answer triggers the write, so an entry that
                                // already holds the same answer keeps its current IsDeleted state.
                                if (vslsetup.SetupAnswer != newAnswer)
                                {
                                    vslsetup.SetupAnswer = newAnswer;
                                    vslsetup.IsDeleted = false;

                                    var oldSetup = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                                    if (oldSetup != null)
                                    {
                                        _entityCollection.Remove(oldSetup);
                                    }

                                    _entityCollection.Add(vslsetup);
                                }
                            

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Count of auxiliary boilers, written only while _isBoilerOnboard is true.
        /// </summary>
        public int AuxiliaryBoilersCount
        {
            get
            {
                return _auxiliaryBoilersCount;
            }
            set
            {
                if (Set(() => AuxiliaryBoilersCount, ref _auxiliaryBoilersCount, value))
                {
                    if (_isInitialised)
                    {
                        if (_entityCollection != null)
                        {
                            var setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.AuxiliaryBoilersCount);

                            var vslsetup = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();

                            // With the boiler flag off, setting 2 updates the field but the count
                            // entry, if any, is only flagged deleted; with the flag on, "2" is
                            // written.
                            if (!_isBoilerOnboard)
                            {
                                if (vslsetup != null)
                                    vslsetup.IsDeleted = true;
                            }
                            else
                            {
                                if (vslsetup == null)
                                {
                                    vslsetup = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                    vslsetup.EngineLogBookSetupId = setupValue;
                                    vslsetup.VesselId = _vesselId;
                                }

                                // Including IsDeleted in the check brings back an entry that was
                                // flagged while the boiler flag was off, even when its text is
                                // unchanged.
                                if (vslsetup.SetupAnswer != _auxiliaryBoilersCount.ToString() || vslsetup.IsDeleted)
                                {
                                    vslsetup.SetupAnswer = _auxiliaryBoilersCount.ToString();
                                    vslsetup.IsDeleted = false;


                                    var oldSetup = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                                    if (oldSetup != null)
                                    {
                                        _entityCollection.Remove(oldSetup);
                                    }

                                    _entityCollection.Add(vslsetup);
                                }
                            }


                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mapping of auxiliary boiler components; a replaced collection is passed on by calling
        /// SetAuxBoilerEquipmentDetails, without the _isInitialised or _entityCollection checks the
        /// setup answers use.
        /// </summary>
        public SpecialisedObservableCollection<ComponentDetailViewModel> AuxBoilerMappingCollection
        {
            get
            {
                return _auxBoilerMappingCollection;
            }
            set
            {
                // SetAuxBoilerEquipmentDetails runs only when Set reports a change, so assigning a
                // collection Set treats as equal does not call it again.
                if (Set(() => AuxBoilerMappingCollection, ref _auxBoilerMappingCollection, value))
                {
                    SetAuxBoilerEquipmentDetails();
                }
            }
        }

        /// <summary>
        /// Ballast pump count with no parent flag: every change is written as text, e.g. 4 becomes
        /// "4", and the entry is never flagged deleted here.
        /// </summary>
        public int BallastPumpsCount
        {
            get
            {
                return _ballastPumpsCount;
            }
            set
            {
                if (Set(() => BallastPumpsCount, ref _ballastPumpsCount, value))
                {
                    if (_isInitialised)
                    {
                        if (_entityCollection != null)
                        {
                            // Key of the ballast pump count setting, used for both lookup and
                            // removal below.
                            var setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.BallastPumpsCount);

                            var vslsetup = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();

                            if (vslsetup == null)
                            {
                                vslsetup = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                vslsetup.EngineLogBookSetupId = setupValue;
                                vslsetup.VesselId = _vesselId;
                            }

                                // Matching text leaves the entry as it is, including its IsDeleted
                                // state; a differing value also clears IsDeleted.
                                if (vslsetup.SetupAnswer != _ballastPumpsCount.ToString())
                                {
                                    vslsetup.SetupAnswer = _ballastPumpsCount.ToString();
                                    vslsetup.IsDeleted = false;


                                    var oldSetup = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                                    if (oldSetup != null)
                                    {
                                        _entityCollection.Remove(oldSetup);
                                    }

                                    _entityCollection.Add(vslsetup);
                                }
                            

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Thermal boiler flag, written as "Y" or "N" whenever it changes; ThermalBoilerCount reads
        /// its field to write or flag its own entry.
        /// </summary>
        public bool IsThermalBoilerAvailable
        {
            get
            {
                return _isThermalBoilerAvailable;
            }
            set
            {
                if (Set(() => IsThermalBoilerAvailable, ref _isThermalBoilerAvailable, value))
                {
                    if (_isInitialised)
                    {
                        if (_entityCollection != null)
                        {
                            var setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.IsThermalBoilerAvailable);

                            var vslsetup = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();

                            if (vslsetup == null)
                            {
                                vslsetup = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                vslsetup.EngineLogBookSetupId = setupValue;
                                vslsetup.VesselId = _vesselId;
                            }

                            // Both states are stored, so turning the flag off writes "N" rather
                            // than flagging the entry deleted.
                            var newAnswer = (_isThermalBoilerAvailable) ? "Y" : "N";
                            if (vslsetup.SetupAnswer != newAnswer)
                            {
                                vslsetup.SetupAnswer = newAnswer;
                                vslsetup.IsDeleted = false;

                                var oldSetup = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                                if (oldSetup != null)
                                {
                                    _entityCollection.Remove(oldSetup);
                                }

                                _entityCollection.Add(vslsetup);
                            }

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Thermal boiler count, gated on _isThermalBoilerAvailable in the same way
        /// AuxiliaryBoilersCount is gated on _isBoilerOnboard.
        /// </summary>
        public int ThermalBoilerCount
        {
            get
            {
                return _thermalBoilerCount;
            }
            set
            {
                if (Set(() => ThermalBoilerCount, ref _thermalBoilerCount, value))
                {
                    if (_isInitialised)
                    {
                        if (_entityCollection != null)
                        {
                            var setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.ThermalBoilerCount);

                            var vslsetup = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();

                            // With no thermal boiler the count entry is only flagged deleted;
                            // nothing is created when there is no entry yet.
                            if (!_isThermalBoilerAvailable)
                            {
                                if (vslsetup != null)
                                    vslsetup.IsDeleted = true;
                            }
                            else
                            {
                                if (vslsetup == null)
                                {
                                    vslsetup = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                    vslsetup.EngineLogBookSetupId = setupValue;
                                    vslsetup.VesselId = _vesselId;
                                }

                                // Compared as text, so a count of 1 is stored as "1"; an entry
                                // flagged deleted is brought back even if its text matches.
                                if (vslsetup.SetupAnswer != _thermalBoilerCount.ToString() || vslsetup.IsDeleted)
                                {
                                    vslsetup.SetupAnswer = _thermalBoilerCount.ToString();
                                    vslsetup.IsDeleted = false;


                                    var oldSetup = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                                    if (oldSetup != null)
                                    {
                                        _entityCollection.Remove(oldSetup);
                                    }

                                    _entityCollection.Add(vslsetup);
                                }
                            }


                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mapping of thermal boiler components; a replaced collection is passed on to
        /// SetThermalBoilerEquipmentDetails regardless of _isInitialised.
        /// </summary>
        public SpecialisedObservableCollection<ComponentDetailViewModel> ThermalBoilerMappingCollection
        {
            get
            {
                return _thermalBoilerMappingCollection;
            }
            set
            {
                // Runs only when Set reports a change, so assigning an equal collection does not
                // call it again.
                if (Set(() => ThermalBoilerMappingCollection, ref _thermalBoilerMappingCollection, value))
                {
                    SetThermalBoilerEquipmentDetails();
                }
            }
        }

        /// <summary>
        /// Boiler flow meter flag with no parent flag: each change writes "Y" or "N" to its own
        /// entry.
        /// </summary>
        public bool IsBoilerFlowMeterAvailable
        {
            get
            {
                return _isBoilerFlowMeterAvailable;
            }
            set
            {
                if (Set(() => IsBoilerFlowMeterAvailable, ref _isBoilerFlowMeterAvailable, value))
                {
                    if (_isInitialised)
                    {
                        if (_entityCollection != null)
                        {
                            var setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.IsBoilerFlowMeterAvailable);

                            var vslsetup = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();

                            if (vslsetup == null)
                            {
                                vslsetup = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                vslsetup.EngineLogBookSetupId = setupValue;
                                vslsetup.VesselId = _vesselId;
                            }

                            // Turning the flag off writes "N" to the entry instead of flagging it
                            // deleted.
                            var newAnswer = (_isBoilerFlowMeterAvailable) ? "Y" : "N";
                            if (vslsetup.SetupAnswer != newAnswer)
                            {
                                vslsetup.SetupAnswer = newAnswer;
                                vslsetup.IsDeleted = false;

                                var oldSetup = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                                if (oldSetup != null)
                                {
                                    _entityCollection.Remove(oldSetup);
                                }

                                // As in the other setters, the entry is removed and added back, so
                                // this path leaves it in the collection only once under this key.
                                _entityCollection.Add(vslsetup);
                            }

                        }
                    }
                }
            }
        }

        #endregion
    }
}
