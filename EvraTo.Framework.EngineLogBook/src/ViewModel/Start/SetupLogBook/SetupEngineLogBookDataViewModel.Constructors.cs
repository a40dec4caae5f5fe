/*
 * Keeps a flat collection of vessel engine-log-book setup records in step with what the setup
 * screen edits: MARPOL tanks, main engines, vessel type, propulsion type, and tab and groupbox
 * entries. Records are grouped by a setup id key taken from EngineLogBookSetup. List-backed groups
 * are matched index by index against the on-screen list: new records are added when the list
 * grows, surplus ones are soft-deleted through IsDeleted, and the group is swapped into the shared
 * _entityCollection when any value changed. Both list matches do nothing until _isInitialised is
 * set and _entityCollection is non-null. GetCollectionToSave writes the single-value answers and
 * appends tab entries before returning that same collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EngineLogBook.ViewModel.Data;
using EvraTo.Framework.Resource;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.SetupLogBook
{
    public partial class SetupEngineLogBookDataViewModel : BaseViewModel
    {
        #region Properties

        /// <summary>
        /// Assigning a new tank list also brings the MARPOL group of _entityCollection into line
        /// with it, so the tank records always mirror the list order and length.
        /// </summary>
        public SpecialisedObservableCollection<TankDataViewModel> MarpolTankList
        {
            get { return _marpolTankList; }
            set
            {
                // Set returns false when the value is unchanged, so reassigning the same list
                // skips the whole match.
                if (Set(() => MarpolTankList, ref _marpolTankList, value))
                {
                    if (_isInitialised)
                    {
                        if (_entityCollection != null)
                        {
                            List<EngineLogBookVesselSetupViewModel> iem;
                            // Every MARPOL record shares this key, and the key is how the group is
                            // picked out of _entityCollection here and again when it is replaced.
                            var setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.MARPOL);
                            iem = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).ToList();

                            if (_marpolTankList.Count > 0)
                            {
                                // ToList never yields null, so this branch runs when no MARPOL
                                // record exists yet. It then builds one fresh record per tank,
                                // which leaves the counts equal so the final else clears their
                                // deleted flags.
                                if (iem is null || (iem != null && iem.Any() == false))
                                {
                                    iem = new List<EngineLogBookVesselSetupViewModel>();
                                    for (int i = 0; i < _marpolTankList.Count; i++)
                                    {
                                        iem.Add(new EngineLogBookVesselSetupViewModel(NavigationContext)
                                        {
                                            EngineLogBookSetupId = setupValue,
                                            VesselId = _vesselId
                                        });
                                    }
                                }

                                // Example: with 5 tanks and 3 stored records, 2 new records are
                                // appended and all 5 are marked live again.
                                if (_marpolTankList.Count > iem.Count)
                                {
                                    int missingCount = _marpolTankList.Count - iem.Count;
                                    for (int i = 0; i < missingCount; i++)
                                    {
                                        iem.Add(new EngineLogBookVesselSetupViewModel(NavigationContext)
                                        {
                                            EngineLogBookSetupId = setupValue,
                                            VesselId = _vesselId
                                        });
                                    }

                                    // Clearing the flag on every record revives any that an
                                    // earlier, shorter list had soft-deleted.
                                    iem.ForEach(x => x.IsDeleted = false);
                                }
                                else if (_marpolTankList.Count < iem.Count)
                                {
                                    // Records are flagged rather than removed, so the saved set
                                    // still carries them as deletions. Example: with 3 tanks and 5
                                    // records, indices 3 and 4 become deleted and 0 to 2 stay
                                    // live.
                                    for (int i = iem.Count - 1; i >= 0; i--)
                                    {
                                        iem[i].IsDeleted = i >= _marpolTankList.Count;
                                    }
                                }
                                else
                                {
                                    iem.ForEach(x => x.IsDeleted = false);
                                }

                                bool doSave = false;
                                // The bound counts live records, and only trailing indices are
                                // ever flagged, so the first N records pair with the first N tanks
                                // by index. With 3 tanks and 5 records the loop copies names and
                                // label counts into records 0 to 2.
                                for (int i = 0; i < iem.Where(x => x.IsDeleted == false).Count(); i++)
                                {
                                    if (iem[i].SetupAnswer != _marpolTankList[i].TankName)
                                    {
                                        iem[i].SetupAnswer = _marpolTankList[i].TankName;
                                        doSave = true;
                                    }
                                    if (iem[i].SequenceNumber != _marpolTankList[i].LabelCount)
                                    {
                                        iem[i].SequenceNumber = _marpolTankList[i].LabelCount;
                                        doSave = true;
                                    }
                                }

                                if (doSave)
                                {
                                    // Every stored MARPOL record is removed before iem is added
                                    // back, because iem holds those same objects and adding it
                                    // alone would duplicate them. The group then sits at the end
                                    // of the collection in tank order, soft-deleted records
                                    // included.
                                    var linsted = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue)?.ToList();
                                    if (linsted != null)
                                    {
                                        for (int i = 0; i < linsted.Count(); i++)
                                        {
                                            _entityCollection.Remove(linsted[i]);
                                        }
                                    }

                                    _entityCollection.AddRange(iem);
                                }
                            }
                            else
                            {
                                // With no tanks left, every stored MARPOL record is flagged
                                // deleted in place. They are the same objects held in
                                // _entityCollection, so nothing needs re-adding.
                                if (iem != null)
                                {
                                    iem.ForEach(x => x.IsDeleted = true);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each item carries a TabEntity record and an optional GroupboxList of records, which
        /// GetCollectionToSave appends to the saved set.
        /// </summary>
        public SpecialisedObservableCollection<ELBSetupTabVisibility> TabList
        {
            get { return _tabList; }
            set { Set(() => TabList, ref _tabList, value); }
        }


        #endregion

        #region Constructors
        /// <summary>
        /// Parameterless form built on a design-time navigation context, for use where no real
        /// context or vessel data exists.
        /// </summary>
        public SetupEngineLogBookDataViewModel()
            : base(Common.Services.Default.NavigationContext.DesignContext())
        { }

        /// <summary>
        /// The vessel id stored here is stamped on every record this class creates.
        /// </summary>
        public SetupEngineLogBookDataViewModel(SpecialisedObservableCollection<EngineLogBookVesselSetupViewModel> entityCollection, string vesselId, string vesselType, List<Lookup> vesselTypeList, INavigationContext context)
            : base(context)
        {
            this._vesselType = vesselType;
            this._vesselTypeList = vesselTypeList;
            _vesselId = vesselId;

            // Bool messages sent with this token, for this recipient, call
            // SetNumberOfMECamshaftLubOilTanks.
            Messenger.Default.Register<bool>(this, "UpdateMECamshaftLubOilTank", SetNumberOfMECamshaftLubOilTanks);
        }
        #endregion

        #region Behaviour
        /// <summary>
        /// Returns _entityCollection itself rather than a copy, after updating the vessel-type and
        /// propulsion-type answers and appending the tab records.
        /// </summary>
        public SpecialisedObservableCollection<EngineLogBookVesselSetupViewModel> GetCollectionToSave()
        {
            string _setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.PropulsionEquipAndVesselType);
            // If no vessel-type record exists a new one is made, but it only enters the collection
            // when its answer differs from the selection.
            var itemVTy = _entityCollection.Where(x => x.EngineLogBookSetupId == _setupValue).FirstOrDefault();
            if (itemVTy == null)
            {
                itemVTy = new EngineLogBookVesselSetupViewModel(NavigationContext)
                {
                    EngineLogBookSetupId = _setupValue,
                    VesselId = _vesselId
                };
            }

            // With nothing selected the new value is null, so a record that already holds null is
            // left untouched.
            var newValueVType = SelectedVesselType?.Identifier;
            if (itemVTy.SetupAnswer != newValueVType)
            {
                itemVTy.SetupAnswer = newValueVType;
                itemVTy.IsDeleted = false;

                // The first stored record for this key is removed before the updated one is added,
                // so only one vessel-type record remains. An existing record is removed and
                // re-added as the same object, which moves it to the end of the collection.
                var termpVtype = _entityCollection.Where(x => x.EngineLogBookSetupId == _setupValue).FirstOrDefault();
                if (termpVtype != null)
                {
                    _entityCollection.Remove(termpVtype);
                }

                this._entityCollection.Add(itemVTy);
            }


            // Same find-or-create and replace steps as above, this time keyed on main-engine
            // propulsion type, with _propulsionType stored through its enum key string.
            _setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.MainEnginePropulsionType);
            var itemPType = _entityCollection.Where(x => x.EngineLogBookSetupId == _setupValue).FirstOrDefault();
            if (itemPType == null)
            {
                itemPType = new EngineLogBookVesselSetupViewModel(NavigationContext)
                {
                    EngineLogBookSetupId = _setupValue,
                    VesselId = _vesselId
                };
            }

            // The answer is compared as the key string of _propulsionType, so only a change of
            // engine type rewrites the record and revives it if it was deleted.
            if (itemPType.SetupAnswer != EnumsHelper.GetKeyValue(_propulsionType))
            {
                itemPType.SetupAnswer = EnumsHelper.GetKeyValue(_propulsionType);
                itemPType.IsDeleted = false;

                var termpVtype = _entityCollection.Where(x => x.EngineLogBookSetupId == _setupValue).FirstOrDefault();
                if (termpVtype != null)
                {
                    _entityCollection.Remove(termpVtype);
                }

                this._entityCollection.Add(itemPType);
            }

            // Tab and groupbox records are added on every call without checking what the
            // collection already holds.
            if (TabList != null && TabList.Any())
            {
                foreach (var lst in TabList)
                {
                    _entityCollection.Add(lst.TabEntity);

                    if (lst.GroupboxList != null && lst.GroupboxList.Any())
                    {
                        foreach (var itm in lst.GroupboxList)
                        {
                            _entityCollection.Add(itm);
                        }
                    }
                }
            }

            // The caller receives the live collection, so later edits through this view model
            // change what it holds.
            return _entityCollection;
        }


        /// <summary>
        /// Matches the main-engine group of records to the engine list of the selected propulsion
        /// view model, using the same grow, soft-delete and replace steps as MarpolTankList.
        /// </summary>
        public void SetMainEngineEquipmentDetails()
        {
            if (_isInitialised)
            {
                if (_entityCollection != null)
                {
                    if (_selectedPropulsionViewModel != null)
                    {
                        // Only direct-drive and two-stroke propulsion use a MotorEngineViewModel.
                        // For any other type, or when the cast fails, nothing changes and the
                        // internal-component step is skipped as well.
                        if (PropulsionType == EngineType.DirectDrive || PropulsionType == EngineType.TwoStrokeMainEngine)
                        {
                            MotorEngineViewModel vm = _selectedPropulsionViewModel as MotorEngineViewModel;
                            if (vm != null)
                            {
                                if (vm.MotorPropulsionMainEngineList != null)
                                {
                                    string _setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.EngineListForMainEnginesPresent);
                                    List<EngineLogBookVesselSetupViewModel> iem;
                                    // Main-engine records are selected by their setup key, in the
                                    // same way MARPOL records are.
                                    iem = _entityCollection.Where(x => x.EngineLogBookSetupId == _setupValue).ToList();

                                    if (vm.MotorPropulsionMainEngineList.Count > 0)
                                    {
                                        if (iem is null || (iem != null && iem.Any() == false))
                                        {
                                            // One fresh record per engine, created only when no
                                            // main-engine record is stored yet.
                                            iem = new List<EngineLogBookVesselSetupViewModel>(vm.MotorPropulsionMainEngineList.Count);
                                            for (int i = 0; i < vm.MotorPropulsionMainEngineList.Count; i++)
                                            {
                                                iem.Add(new EngineLogBookVesselSetupViewModel(NavigationContext)
                                                {
                                                    EngineLogBookSetupId = _setupValue,
                                                    VesselId = _vesselId
                                                });
                                            }
                                        }

                                        if (vm.MotorPropulsionMainEngineList.Count > iem.Count)
                                        {
                                            int missingCount = vm.MotorPropulsionMainEngineList.Count - iem.Count;
                                            for (int i = 0; i < missingCount; i++)
                                            {
                                                iem.Add(new EngineLogBookVesselSetupViewModel(NavigationContext)
                                                {
                                                    EngineLogBookSetupId = _setupValue,
                                                    VesselId = _vesselId
                                                });
                                            }

                                            iem.ForEach(x => x.IsDeleted = false);
                                        }
                                        else if (vm.MotorPropulsionMainEngineList.Count < iem.Count)
                                        {
                                            // Engines beyond the list length are flagged deleted
                                            // from the end back, so live records stay at the
                                            // front. Example: with 2 engines and 4 records,
                                            // indices 2 and 3 are flagged.
                                            for (int i = iem.Count - 1; i >= 0; i--)
                                            {
                                                iem[i].IsDeleted = i >= vm.MotorPropulsionMainEngineList.Count;
                                            }
                                        }
                                        else
                                        {
                                            iem.ForEach(x => x.IsDeleted = false);
                                        }

                                        bool doSave = false;
                                        // Records pair with engines by index over the live count,
                                        // as in the MARPOL match.
                                        for (int i = 0; i < iem.Where(x => x.IsDeleted == false).Count(); i++)
                                        {
                                            // An engine with no Component keeps its old
                                            // SetupAnswer, but its label count is still copied
                                            // into SequenceNumber.
                                            if (vm.MotorPropulsionMainEngineList[i].Component != null)
                                            {
                                                if (iem[i].SetupAnswer != vm.MotorPropulsionMainEngineList[i].Component.ComponentId.ToString())
                                                {
                                                    iem[i].SetupAnswer = vm.MotorPropulsionMainEngineList[i].Component.ComponentId.ToString();
                                                    doSave = true;
                                                }
                                            }

                                            if (iem[i].SequenceNumber != vm.MotorPropulsionMainEngineList[i].LabelCount)
                                            {
                                                iem[i].SequenceNumber = vm.MotorPropulsionMainEngineList[i].LabelCount;
                                                doSave = true;
                                            }
                                        }

                                        // The group is only swapped in when an answer or sequence
                                        // number changed. Removing first keeps each record from
                                        // appearing twice.
                                        if (doSave)
                                        {
                                            var linsted = _entityCollection.Where(x => x.EngineLogBookSetupId == _setupValue)?.ToList();
                                            if (linsted != null)
                                            {
                                                for (int i = 0; i < linsted.Count(); i++)
                                                {
                                                    _entityCollection.Remove(linsted[i]);
                                                }
                                            }

                                            _entityCollection.AddRange(iem);
                                        }
                                    }
                                    else
                                    {
                                        // An empty engine list flags every stored main-engine
                                        // record as deleted in place.
                                        if (iem != null)
                                        {
                                            if (iem.Any())
                                            {
                                                foreach (var x1 in iem)
                                                {
                                                    x1.IsDeleted = true;
                                                }
                                            }
                                        }
                                    }

                                    // Runs whenever the engine list is non-null, empty or not, so
                                    // the internal-component records follow the main-engine
                                    // records just set.
                                    SetMainEngineInternalComponentsEquipmentDetails();
                                }
                            }
                        }
                    }
                }
            }
        }


    #endregion
}
}
