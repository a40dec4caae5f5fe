/*
 * Keeps a set of tank counts and a water tank list in step with _entityCollection, which holds
 * EngineLogBookVesselSetupViewModel records keyed by EngineLogBookSetupId for the vessel in
 * _vesselId. Each count setter first stores the value through Set. Only when that reports a
 * change, _isInitialised is true and _entityCollection is not null does it find or create the
 * record for its setup key and write the count into SetupAnswer as text. The WaterTankList setter
 * keeps one record per tank under a single key, flagging surplus records with IsDeleted instead of
 * removing them. While _isInitialised is false, assigning these properties changes only the
 * backing fields and leaves _entityCollection untouched.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.SetupLogBook
{
    public partial class SetupEngineLogBookDataViewModel : BaseViewModel
    {
        #region Variables

        /// <summary>
        /// Count of stern tube drain tanks, stored in the setup record under the
        /// STERN_TUBE_DRAIN_TANKS key; the other count properties below follow the same steps with
        /// their own field and key.
        /// </summary>
        public int SternTubeDrainTanksCount
        {
            get
            {
                return _sternTubeDrainTanksCount;
            }

            set
            {
                // Everything below runs only when Set reports that the value changed, so assigning
                // the current value again leaves _entityCollection alone.
                if (Set(() => SternTubeDrainTanksCount, ref _sternTubeDrainTanksCount, value))
                {
                    // Until _isInitialised is set, the field is updated without creating or
                    // changing any setup record.
                    if (_isInitialised)
                    {
                        if (_entityCollection != null)
                        {
                            // The enum member is turned into the string key that identifies this
                            // setting's record in _entityCollection.
                            string setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.STERN_TUBE_DRAIN_TANKS);
                            var setupModel = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                            // With no record yet for this key, a new one is built for the current
                            // vessel; it is not part of _entityCollection until the Add below.
                            if (setupModel == null)
                            {
                                setupModel = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                setupModel.EngineLogBookSetupId = setupValue;
                                setupModel.VesselId = _vesselId;
                            }

                            // Counts are compared as text, so a stored answer of "3" and a count
                            // of 3 match and nothing is written. Only a differing answer is
                            // updated and marked as not deleted.
                            if (setupModel.SetupAnswer != _sternTubeDrainTanksCount.ToString())
                            {
                                setupModel.SetupAnswer = _sternTubeDrainTanksCount.ToString();
                                setupModel.IsDeleted = false;

                                // The same lookup runs again. If the record was found above, this
                                // returns that same first match, so Remove and Add move it to the
                                // end of the collection. If it was just created, nothing matches
                                // and the new record is only appended.
                                var alreadyIncludedModel = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                                if (alreadyIncludedModel != null)
                                {
                                    _entityCollection.Remove(alreadyIncludedModel);
                                }

                                _entityCollection.Add(setupModel);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stored under the FW_COOLING_WATER_TANKS key, with the same find-or-create,
        /// compare-as-text and replace steps as SternTubeDrainTanksCount.
        /// </summary>
        public int FVCoolingTanksCount
        {
            get
            {
                return _fvCoolingTanksCount;
            }

            set
            {
                if (Set(() => FVCoolingTanksCount, ref _fvCoolingTanksCount, value))
                {
                    if (_isInitialised)
                    {
                        if (_entityCollection != null)
                        {
                            // The key used here is FW_COOLING_WATER_TANKS, whatever the property
                            // name suggests.
                            string setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.FW_COOLING_WATER_TANKS);
                            var setupModel = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                            if (setupModel == null)
                            {
                                setupModel = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                setupModel.EngineLogBookSetupId = setupValue;
                                setupModel.VesselId = _vesselId;
                            }

                            if (setupModel.SetupAnswer != _fvCoolingTanksCount.ToString())
                            {
                                setupModel.SetupAnswer = _fvCoolingTanksCount.ToString();
                                setupModel.IsDeleted = false;

                                var alreadyIncludedModel = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                                if (alreadyIncludedModel != null)
                                {
                                    _entityCollection.Remove(alreadyIncludedModel);
                                }

                                _entityCollection.Add(setupModel);
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Stored under the ME_CAMSHAFT_SUMP_TANKS key, using the same steps as the other count
        /// setters.
        /// </summary>
        public int MECamShaftLubOilSumpTankCount
        {
            get
            {
                return _meCamShaftLubOilSumpTankCount;
            }

            set
            {
                if (Set(() => MECamShaftLubOilSumpTankCount, ref _meCamShaftLubOilSumpTankCount, value))
                {
                    if (_isInitialised)
                    {
                        if (_entityCollection != null)
                        {
                            string setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.ME_CAMSHAFT_SUMP_TANKS);
                            var setupModel = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                            if (setupModel == null)
                            {
                                setupModel = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                setupModel.EngineLogBookSetupId = setupValue;
                                setupModel.VesselId = _vesselId;
                            }

                            if (setupModel.SetupAnswer != _meCamShaftLubOilSumpTankCount.ToString())
                            {
                                setupModel.SetupAnswer = _meCamShaftLubOilSumpTankCount.ToString();
                                setupModel.IsDeleted = false;

                                var alreadyIncludedModel = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                                if (alreadyIncludedModel != null)
                                {
                                    _entityCollection.Remove(alreadyIncludedModel);
                                }

                                _entityCollection.Add(setupModel);
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Stored under the SETTLING_TANKS key, using the same steps as the other count setters.
        /// </summary>
        public int FuelOilSettlingTankCount
        {
            get
            {
                return _fuelOilSettlingTankCount;
            }

            set
            {
                if (Set(() => FuelOilSettlingTankCount, ref _fuelOilSettlingTankCount, value))
                {
                    if (_isInitialised)
                    {
                        if (_entityCollection != null)
                        {
                            string setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.SETTLING_TANKS);
                            var setupModel = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                            if (setupModel == null)
                            {
                                setupModel = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                setupModel.EngineLogBookSetupId = setupValue;
                                setupModel.VesselId = _vesselId;
                            }

                            if (setupModel.SetupAnswer != _fuelOilSettlingTankCount.ToString())
                            {
                                setupModel.SetupAnswer = _fuelOilSettlingTankCount.ToString();
                                setupModel.IsDeleted = false;

                                var alreadyIncludedModel = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                                if (alreadyIncludedModel != null)
                                {
                                    _entityCollection.Remove(alreadyIncludedModel);
                                }

                                _entityCollection.Add(setupModel);
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Stored under the SERVICE_TANKS key, using the same steps as the other count setters.
        /// </summary>
        public int FuelOilServiceTankCount
        {
            get
            {
                return _fuelOilServiceTankCount;
            }

            set
            {
                if (Set(() => FuelOilServiceTankCount, ref _fuelOilServiceTankCount, value))
                {
                    if (_isInitialised)
                    {
                        if (_entityCollection != null)
                        {
                            string setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.SERVICE_TANKS);
                            var setupModel = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                            if (setupModel == null)
                            {
                                setupModel = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                setupModel.EngineLogBookSetupId = setupValue;
                                setupModel.VesselId = _vesselId;
                            }

                            if (setupModel.SetupAnswer != _fuelOilServiceTankCount.ToString())
                            {
                                setupModel.SetupAnswer = _fuelOilServiceTankCount.ToString();
                                setupModel.IsDeleted = false;

                                var alreadyIncludedModel = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                                if (alreadyIncludedModel != null)
                                {
                                    _entityCollection.Remove(alreadyIncludedModel);
                                }

                                _entityCollection.Add(setupModel);
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Stored under the FRESH_WATER_TANKS key, using the same steps as the other count setters.
        /// </summary>
        public int FWTankCount
        {
            get
            {
                return _fwTankCount;
            }

            set
            {
                if (Set(() => FWTankCount, ref _fwTankCount, value))
                {
                    if (_isInitialised)
                    {
                        if (_entityCollection != null)
                        {
                            string setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.FRESH_WATER_TANKS);
                            var setupModel = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                            if (setupModel == null)
                            {
                                setupModel = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                setupModel.EngineLogBookSetupId = setupValue;
                                setupModel.VesselId = _vesselId;
                            }

                            if (setupModel.SetupAnswer != _fwTankCount.ToString())
                            {
                                setupModel.SetupAnswer = _fwTankCount.ToString();
                                setupModel.IsDeleted = false;

                                var alreadyIncludedModel = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                                if (alreadyIncludedModel != null)
                                {
                                    _entityCollection.Remove(alreadyIncludedModel);
                                }

                                _entityCollection.Add(setupModel);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Water tanks are mapped to several records that share the WATER_TANKS_SETUP key, one per
        /// tank in list order. Each record's SetupAnswer holds the tank name and its SequenceNumber
        /// holds the tank's LabelCount. Surplus records are kept in the collection but flagged with
        /// IsDeleted.
        /// </summary>
        public SpecialisedObservableCollection<TankDataViewModel> WaterTankList
        {
            get
            {
                return _waterTankList;
            }

            set
            {
                if (Set(() => WaterTankList, ref _waterTankList, value))
                {
                    if (_isInitialised)
                    {
                        if (_entityCollection != null)
                        {
                            string setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.WATER_TANKS_SETUP);
                            // ToList takes every record already stored under the water tank key,
                            // in collection order; this list is empty, not null, when none exist.
                            var alreadyIncludedModel = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).ToList();
                            // An empty tank list flags every existing water tank record as
                            // deleted. No record is removed or added, so the flags are the only
                            // change.
                            if (_waterTankList.Count <= 0)
                            {
                                if (alreadyIncludedModel != null && alreadyIncludedModel.Any())
                                {
                                    alreadyIncludedModel.ForEach(x => x.IsDeleted = true);
                                }
                            }
                            else
                            {
                                // With no stored records, one new record per tank is built here.
                                // They join _entityCollection only through the AddRange at the
                                // end.
                                if (alreadyIncludedModel == null || (alreadyIncludedModel != null && !alreadyIncludedModel.Any()))
                                {
                                    alreadyIncludedModel = new System.Collections.Generic.List<EngineLogBookVesselSetupViewModel>();
                                    for (var index = 0; index < _waterTankList.Count; index++)
                                    {
                                        var setupModel = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                        setupModel.EngineLogBookSetupId = setupValue;
                                        setupModel.VesselId = _vesselId;
                                        alreadyIncludedModel.Add(setupModel);
                                    }
                                }

                                // All records start out active again, so tanks that were removed
                                // earlier and are now back reuse their old records.
                                alreadyIncludedModel.ForEach(x => x.IsDeleted = false);

                                // Growing list: for example, 2 stored records and 4 tanks add two
                                // new records at indexes 2 and 3.
                                if (_waterTankList.Count > alreadyIncludedModel.Count)
                                {
                                    for (var index = alreadyIncludedModel.Count; index < _waterTankList.Count; index++)
                                    {
                                        var setupModel = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                        setupModel.EngineLogBookSetupId = setupValue;
                                        setupModel.VesselId = _vesselId;
                                        alreadyIncludedModel.Add(setupModel);
                                    }
                                }
                                else if (_waterTankList.Count < alreadyIncludedModel.Count)
                                {
                                    // Shrinking list: for example, 5 stored records and 3 tanks
                                    // flag indexes 4 and 3 as deleted. Deleted records are always
                                    // the trailing ones, so indexes 0 to 2 still line up with the
                                    // tanks.
                                    for (var index = (alreadyIncludedModel.Count - 1); index >= _waterTankList.Count; index--)
                                    {
                                        alreadyIncludedModel[index].IsDeleted = true;
                                    }
                                }
                                else
                                {
                                    // Equal counts need no records added or flagged, and every
                                    // record stays active.
                                    alreadyIncludedModel.ForEach(x => x.IsDeleted = false);
                                }

                                bool isChangedValue = false;
                                // The loop runs once per active record. Because the deleted
                                // records sit at the end, index i pairs record i with tank i. For
                                // example, with tanks "A" and "B" at label counts 1 and 2, records
                                // 0 and 1 receive those names and sequence numbers.
                                for (var index = 0; index < alreadyIncludedModel.Where(x => !x.IsDeleted).Count(); index++)
                                {
                                    // Copying the tank name into SetupAnswer, and raising the flag
                                    // only on a real difference, decides whether the records are
                                    // rewritten below.
                                    if (alreadyIncludedModel[index].SetupAnswer != _waterTankList[index].TankName)
                                    {
                                        alreadyIncludedModel[index].SetupAnswer = _waterTankList[index].TankName;
                                        isChangedValue = true;
                                    }

                                    if (alreadyIncludedModel[index].SequenceNumber != _waterTankList[index].LabelCount)
                                    {
                                        alreadyIncludedModel[index].SequenceNumber = _waterTankList[index].LabelCount;
                                        isChangedValue = true;
                                    }
                                }

                                // The records in _entityCollection are replaced only when a name
                                // or sequence number changed. Flagging records as deleted or
                                // active does not set isChangedValue on its own.
                                if (isChangedValue)
                                {
                                    // Removals run over this ToList snapshot, not over
                                    // _entityCollection itself, so the collection can change while
                                    // the loop walks the records to remove.
                                    var alreadyIncludedRecords = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).ToList();
                                    if (alreadyIncludedRecords != null)
                                    {
                                        for (var index = 0; index < alreadyIncludedRecords.Count(); index++)
                                        {
                                            _entityCollection.Remove(alreadyIncludedRecords[index]);
                                        }
                                    }

                                    // The rebuilt list is appended in tank order, with any deleted
                                    // records last, so the stored order follows the tank order.
                                    _entityCollection.AddRange(alreadyIncludedModel);
                                }
                            }
                        }
                    }
                }
            }
        }


        
        /// <summary>
        /// Stored under the MARPOL_TANKS_COUNT key, using the same find-or-create, compare-as-text
        /// and replace steps as the other count setters.
        /// </summary>
        public int MarpolTankCount
        {
            get
            {
                return _marpolTankCount;
            }

            set
            {
                if (Set(() => MarpolTankCount, ref _marpolTankCount, value))
                {
                    if (_isInitialised)
                    {
                        if (_entityCollection != null)
                        {
                            string setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.MARPOL_TANKS_COUNT);
                            var setupModel = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                            if (setupModel == null)
                            {
                                setupModel = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                setupModel.EngineLogBookSetupId = setupValue;
                                setupModel.VesselId = _vesselId;
                            }

                            if (setupModel.SetupAnswer != _marpolTankCount.ToString())
                            {
                                setupModel.SetupAnswer = _marpolTankCount.ToString();
                                setupModel.IsDeleted = false;

                                var alreadyIncludedModel = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                                if (alreadyIncludedModel != null)
                                {
                                    _entityCollection.Remove(alreadyIncludedModel);
                                }

                                _entityCollection.Add(setupModel);
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
