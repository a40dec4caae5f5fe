/*
 * Writes this view model's tank counts and tank names into _entityCollection as setup answer
 * records, each keyed by an EngineLogBookSetup question id and tied to _vesselId. Twelve count
 * questions each get one record whose SetupAnswer is the count as text. A count record is built
 * when none exists, and it is removed and added back whenever its answer changes. Two name
 * questions, water tanks and MARPOL tank names, get one record per tank. Those rows are grown,
 * revived or flagged IsDeleted to match _fwTankCount or _marpolTankCount, then filled by position
 * from _waterTankList or _marpolTankList. Rows no longer needed are flagged rather than taken out
 * of the collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using System.Windows;
using CommonServiceLocator;
using System.Windows.Controls;
using EvraTo.Framework.Common.Module.ViewModelBase;

using Newtonsoft.Json;
using Telerik.Windows.Controls;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using Telerik.Windows.Controls.GridView;
using EvraTo.DataServices.Shared.Enumerations;
using System.Security.Cryptography;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.Events;


namespace EvraTo.Framework.Vessel.ViewModels.Start.SetupEngineLogBook
{
    public partial class SetupEngineLogBookDataViewModel : BaseViewModel
    {

        /// <summary>
        /// Set the count fields and both tank lists before calling. When the fields have not
        /// changed since the previous call, each comparison below finds its record already matching
        /// and leaves the collection as it is.
        /// </summary>
        public void SetTanksFields()
        {
            // A null collection makes the whole method do nothing. An empty one is handled: every
            // lookup misses, so records are built from scratch.
            if (_entityCollection != null)
            {
                #region ME Sump Tanks Start
                // FirstOrDefault takes only the first record for the question. Any later record
                // with the same setup id is left untouched by this block.
                EngineLogBookVesselSetupViewModel vModel = _entityCollection
                     .Where(x => x.EngineLogBookSetupId == EnumsHelper.GetKeyValue(EngineLogBookSetup.SetupSumpTanksQuestion)).FirstOrDefault();

                // A record built here exists only in memory. It joins _entityCollection only
                // through the Add below, which runs only when its answer differs from the count
                // text.
                if (vModel == null)
                {
                    vModel = new EngineLogBookVesselSetupViewModel(NavigationContext);
                    vModel.EngineLogBookSetupId = EnumsHelper.GetKeyValue(EngineLogBookSetup.SetupSumpTanksQuestion);
                    vModel.VesselId = _vesselId;
                    // Count questions always use SequenceNumber 0, unlike the per-tank name rows
                    // further down, which take theirs from LabelCount.
                    vModel.SequenceNumber = 0;
                    vModel.IsDeleted = false;
                }
                // The count is compared as text, so a count of 3 is checked against "3". Equal
                // text means the record is left where it is and nothing is re-added.
                if (vModel.SetupAnswer != _meSumpTankCount.ToString())
                {
                    vModel.SetupAnswer = _meSumpTankCount.ToString();               

                        // add the record to reload the change.  Just replacing the value does not seem to push to the Grid
                        var oldModel = _entityCollection
                       .Where(x => x.EngineLogBookSetupId == EnumsHelper.GetKeyValue(EngineLogBookSetup.SetupSumpTanksQuestion)).FirstOrDefault();
                        // When vModel came from the lookup above, this finds that same record, so
                        // it is removed only to be added back. For a freshly built record the
                        // lookup finds nothing and no removal happens.
                        if (oldModel != null)
                        {
                            _entityCollection.Remove(oldModel);
                        }
                    // Adding after the Remove places the record at the end, so a changed count
                    // also moves its row to the end of the collection's order.
                    _entityCollection.Add(vModel);
                }
                #endregion


                #region GS Sump Tanks 
                // Same steps for the DG sump count from _dgSumpTankCount. vModel is reused, so
                // each block must overwrite it with its own lookup before testing it.
                vModel = _entityCollection
                .Where(x => x.EngineLogBookSetupId == EnumsHelper.GetKeyValue(EngineLogBookSetup.SetupDGSumpTanksQuestion)).FirstOrDefault();

                if (vModel == null)
                {
                    vModel = new EngineLogBookVesselSetupViewModel(NavigationContext);
                    vModel.EngineLogBookSetupId = EnumsHelper.GetKeyValue(EngineLogBookSetup.SetupDGSumpTanksQuestion);
                    vModel.VesselId = _vesselId;
                    vModel.SequenceNumber = 0;
                    vModel.IsDeleted = false;
                }
                // For example, a stored answer "2" with _dgSumpTankCount at 3 becomes "3", and the
                // record is removed and added back.
                if (vModel.SetupAnswer != _dgSumpTankCount.ToString())
                {
                    vModel.SetupAnswer = _dgSumpTankCount.ToString();

                        // add the record to reload the change.  Just replacing the value does not seem to push to the Grid
                        var oldModel = _entityCollection
                       .Where(x => x.EngineLogBookSetupId == EnumsHelper.GetKeyValue(EngineLogBookSetup.SetupDGSumpTanksQuestion)).FirstOrDefault();
                        if (oldModel != null)
                        {
                            _entityCollection.Remove(oldModel);
                        }
                    _entityCollection.Add(vModel);
                }
                #endregion

                #region ME Cam shaft Lub oil Sump tanks
                // Camshaft lube oil sump count from _meCamShaftLubOilSumpTankCount. The setup id
                // must match in the lookup, the new record and the removal lookup, or the Remove
                // would miss and the collection would hold two records for one question.
                vModel = _entityCollection
               .Where(x => x.EngineLogBookSetupId == EnumsHelper.GetKeyValue(EngineLogBookSetup.SetupMECamShaftOilSumpTanksQuestion)).FirstOrDefault();

                if (vModel == null)
                {
                    vModel = new EngineLogBookVesselSetupViewModel(NavigationContext);
                    vModel.EngineLogBookSetupId = EnumsHelper.GetKeyValue(EngineLogBookSetup.SetupMECamShaftOilSumpTanksQuestion);
                    vModel.VesselId = _vesselId;
                    vModel.SequenceNumber = 0;
                    vModel.IsDeleted = false;
                }
                // Only a differing count string triggers the rewrite; the vessel id and sequence
                // number of an existing record are not refreshed here.
                if (vModel.SetupAnswer != _meCamShaftLubOilSumpTankCount.ToString())
                {
                    vModel.SetupAnswer = _meCamShaftLubOilSumpTankCount.ToString();

                        // add the record to reload the change.  Just replacing the value does not seem to push to the Grid
                        var oldModel = _entityCollection
                       .Where(x => x.EngineLogBookSetupId == EnumsHelper.GetKeyValue(EngineLogBookSetup.SetupMECamShaftOilSumpTanksQuestion)).FirstOrDefault();
                        if (oldModel != null)
                        {
                            _entityCollection.Remove(oldModel);
                        }
                    _entityCollection.Add(vModel);
                }
                #endregion

                #region Fuel oil Settling tanks
                // Fuel oil settling tank count from _fuelOilSettlingTankCount, handled as a single
                // count record.
                vModel = _entityCollection
              .Where(x => x.EngineLogBookSetupId == EnumsHelper.GetKeyValue(EngineLogBookSetup.SetupFOSettlingTanksQuestion)).FirstOrDefault();

                if (vModel == null)
                {
                    vModel = new EngineLogBookVesselSetupViewModel(NavigationContext);
                    vModel.EngineLogBookSetupId = EnumsHelper.GetKeyValue(EngineLogBookSetup.SetupFOSettlingTanksQuestion);
                    vModel.VesselId = _vesselId;
                    vModel.SequenceNumber = 0;
                    vModel.IsDeleted = false;
                }
                // A count of 0 is written as "0" like any other value. No count block deletes or
                // skips its record because of a zero count.
                if (vModel.SetupAnswer != _fuelOilSettlingTankCount.ToString())
                {
                    vModel.SetupAnswer = _fuelOilSettlingTankCount.ToString();

                        // add the record to reload the change.  Just replacing the value does not seem to push to the Grid
                        var oldModel = _entityCollection
                       .Where(x => x.EngineLogBookSetupId == EnumsHelper.GetKeyValue(EngineLogBookSetup.SetupFOSettlingTanksQuestion)).FirstOrDefault();
                        if (oldModel != null)
                        {
                            _entityCollection.Remove(oldModel);
                        }
                    _entityCollection.Add(vModel);
                }
                #endregion

                #region Fuel oil Service tanks
                // Fuel oil service tank count from _fuelOilServiceTankCount, same single-record
                // pattern.
                vModel = _entityCollection
               .Where(x => x.EngineLogBookSetupId == EnumsHelper.GetKeyValue(EngineLogBookSetup.SetupFOServiceTanksQuestion)).FirstOrDefault();

                if (vModel == null)
                {
                    vModel = new EngineLogBookVesselSetupViewModel(NavigationContext);
                    vModel.EngineLogBookSetupId = EnumsHelper.GetKeyValue(EngineLogBookSetup.SetupFOServiceTanksQuestion);
                    vModel.VesselId = _vesselId;
                    vModel.SequenceNumber = 0;
                    vModel.IsDeleted = false;
                }
                if (vModel.SetupAnswer != _fuelOilServiceTankCount.ToString())
                {
                    vModel.SetupAnswer = _fuelOilServiceTankCount.ToString();

                        // add the record to reload the change.  Just replacing the value does not seem to push to the Grid
                        var oldModel = _entityCollection
                       .Where(x => x.EngineLogBookSetupId == EnumsHelper.GetKeyValue(EngineLogBookSetup.SetupFOServiceTanksQuestion)).FirstOrDefault();
                        if (oldModel != null)
                        {
                            _entityCollection.Remove(oldModel);
                        }
                    _entityCollection.Add(vModel);
                }
                #endregion

                #region FW Cooling Tanks
                // Cooling tank count from _fvCoolingTanksCount, stored under the
                // SetupFVCoolingTanksQuestion id.
                vModel = _entityCollection
              .Where(x => x.EngineLogBookSetupId == EnumsHelper.GetKeyValue(EngineLogBookSetup.SetupFVCoolingTanksQuestion)).FirstOrDefault();

                if (vModel == null)
                {
                    vModel = new EngineLogBookVesselSetupViewModel(NavigationContext);
                    vModel.EngineLogBookSetupId = EnumsHelper.GetKeyValue(EngineLogBookSetup.SetupFVCoolingTanksQuestion);
                    vModel.VesselId = _vesselId;
                    vModel.SequenceNumber = 0;
                    vModel.IsDeleted = false;
                }
                // The comparison again works on the text form, so the stored answer must be the
                // plain ToString of the count to count as unchanged.
                if (vModel.SetupAnswer != _fvCoolingTanksCount.ToString())
                {
                    vModel.SetupAnswer = _fvCoolingTanksCount.ToString();

                        // add the record to reload the change.  Just replacing the value does not seem to push to the Grid
                        var oldModel = _entityCollection
                       .Where(x => x.EngineLogBookSetupId == EnumsHelper.GetKeyValue(EngineLogBookSetup.SetupFVCoolingTanksQuestion)).FirstOrDefault();
                        if (oldModel != null)
                        {
                            _entityCollection.Remove(oldModel);
                        }
                    _entityCollection.Add(vModel);
                }
                #endregion

                #region Stern Tube Drain Tanks
                // Stern tube drain tank count from _sternTubeDrainTanksCount.
                vModel = _entityCollection
               .Where(x => x.EngineLogBookSetupId == EnumsHelper.GetKeyValue(EngineLogBookSetup.SetupSternTubeDrainTanksQuestion)).FirstOrDefault();

                if (vModel == null)
                {
                    vModel = new EngineLogBookVesselSetupViewModel(NavigationContext);
                    vModel.EngineLogBookSetupId = EnumsHelper.GetKeyValue(EngineLogBookSetup.SetupSternTubeDrainTanksQuestion);
                    vModel.VesselId = _vesselId;
                    vModel.SequenceNumber = 0;
                    vModel.IsDeleted = false;
                }
                if (vModel.SetupAnswer != _sternTubeDrainTanksCount.ToString())
                {
                    vModel.SetupAnswer = _sternTubeDrainTanksCount.ToString();

                        // add the record to reload the change.  Just replacing the value does not seem to push to the Grid
                        var oldModel = _entityCollection
                       .Where(x => x.EngineLogBookSetupId == EnumsHelper.GetKeyValue(EngineLogBookSetup.SetupSternTubeDrainTanksQuestion)).FirstOrDefault();
                        if (oldModel != null)
                        {
                            _entityCollection.Remove(oldModel);
                        }
                    _entityCollection.Add(vModel);
                }
                #endregion

                #region TC Drain Tanks
                // TC drain tank count from _tcDrainTanksCount.
                vModel = _entityCollection
              .Where(x => x.EngineLogBookSetupId == EnumsHelper.GetKeyValue(EngineLogBookSetup.SetupTCDrainTanksQuestion)).FirstOrDefault();

                if (vModel == null)
                {
                    vModel = new EngineLogBookVesselSetupViewModel(NavigationContext);
                    vModel.EngineLogBookSetupId = EnumsHelper.GetKeyValue(EngineLogBookSetup.SetupTCDrainTanksQuestion);
                    vModel.VesselId = _vesselId;
                    vModel.SequenceNumber = 0;
                    vModel.IsDeleted = false;
                }
                if (vModel.SetupAnswer != _tcDrainTanksCount.ToString())
                {
                    vModel.SetupAnswer = _tcDrainTanksCount.ToString();

                        // add the record to reload the change.  Just replacing the value does not seem to push to the Grid
                        var oldModel = _entityCollection
                       .Where(x => x.EngineLogBookSetupId == EnumsHelper.GetKeyValue(EngineLogBookSetup.SetupTCDrainTanksQuestion)).FirstOrDefault();
                        if (oldModel != null)
                        {
                            _entityCollection.Remove(oldModel);
                        }
                    _entityCollection.Add(vModel);
                }
                #endregion


                #region ME Expansion tanks
                // ME expansion tank count from _meExpansionTankCount.
                vModel = _entityCollection
               .Where(x => x.EngineLogBookSetupId == EnumsHelper.GetKeyValue(EngineLogBookSetup.SetupMEExpansionTanksQuestion)).FirstOrDefault();

                if (vModel == null)
                {
                    vModel = new EngineLogBookVesselSetupViewModel(NavigationContext);
                    vModel.EngineLogBookSetupId = EnumsHelper.GetKeyValue(EngineLogBookSetup.SetupMEExpansionTanksQuestion);
                    vModel.VesselId = _vesselId;
                    vModel.SequenceNumber = 0;
                    vModel.IsDeleted = false;
                }
                if (vModel.SetupAnswer != _meExpansionTankCount.ToString())
                {
                    vModel.SetupAnswer = _meExpansionTankCount.ToString();

                        // add the record to reload the change.  Just replacing the value does not seem to push to the Grid
                        var oldModel = _entityCollection
                       .Where(x => x.EngineLogBookSetupId == EnumsHelper.GetKeyValue(EngineLogBookSetup.SetupMEExpansionTanksQuestion)).FirstOrDefault();
                        if (oldModel != null)
                        {
                            _entityCollection.Remove(oldModel);
                        }
                    _entityCollection.Add(vModel);
                }
                #endregion

                #region DG Expansion tanks
                // DG expansion tank count from _dgExpansionTankCount.
                vModel = _entityCollection
              .Where(x => x.EngineLogBookSetupId == EnumsHelper.GetKeyValue(EngineLogBookSetup.SetupDGExpansionTanksQuestion)).FirstOrDefault();

                if (vModel == null)
                {
                    vModel = new EngineLogBookVesselSetupViewModel(NavigationContext);
                    vModel.EngineLogBookSetupId = EnumsHelper.GetKeyValue(EngineLogBookSetup.SetupDGExpansionTanksQuestion);
                    vModel.VesselId = _vesselId;
                    vModel.SequenceNumber = 0;
                    vModel.IsDeleted = false;
                }
                if (vModel.SetupAnswer != _dgExpansionTankCount.ToString())
                {
                    vModel.SetupAnswer = _dgExpansionTankCount.ToString();

                        // add the record to reload the change.  Just replacing the value does not seem to push to the Grid
                        var oldModel = _entityCollection
                       .Where(x => x.EngineLogBookSetupId == EnumsHelper.GetKeyValue(EngineLogBookSetup.SetupDGExpansionTanksQuestion)).FirstOrDefault();
                        if (oldModel != null)
                        {
                            _entityCollection.Remove(oldModel);
                        }
                    _entityCollection.Add(vModel);
                }
                #endregion


                #region FW tanks
                // FW tank count from _fwTankCount. The same field also sets how many water tank
                // name rows the next block keeps live.
                vModel = _entityCollection
              .Where(x => x.EngineLogBookSetupId == EnumsHelper.GetKeyValue(EngineLogBookSetup.SetupFWTanksQuestion)).FirstOrDefault();

                if (vModel == null)
                {
                    vModel = new EngineLogBookVesselSetupViewModel(NavigationContext);
                    vModel.EngineLogBookSetupId = EnumsHelper.GetKeyValue(EngineLogBookSetup.SetupFWTanksQuestion);
                    vModel.VesselId = _vesselId;
                    vModel.SequenceNumber = 0;
                    vModel.IsDeleted = false;
                }
                // This record holds only the number; the names of those tanks go into separate
                // rows under SetupWaterTanksQuestion.
                if (vModel.SetupAnswer != _fwTankCount.ToString())
                {
                    vModel.SetupAnswer = _fwTankCount.ToString();

                        // add the record to reload the change.  Just replacing the value does not seem to push to the Grid
                        var oldModel = _entityCollection
                       .Where(x => x.EngineLogBookSetupId == EnumsHelper.GetKeyValue(EngineLogBookSetup.SetupFWTanksQuestion)).FirstOrDefault();
                        if (oldModel != null)
                        {
                            _entityCollection.Remove(oldModel);
                        }
                    _entityCollection.Add(vModel);
                }
                #endregion

                #region Water tanks
                // This question has one record per tank, so all matching records are taken. ToList
                // copies the references, so flag changes below act on records that are still
                // inside _entityCollection.
                List<EngineLogBookVesselSetupViewModel> vModelList = _entityCollection
                .Where(x => x.EngineLogBookSetupId == EnumsHelper.GetKeyValue(EngineLogBookSetup.SetupWaterTanksQuestion)).ToList();

                // A count of 0 or less takes the else branch, which flags every existing water
                // tank row as deleted.
                if (_fwTankCount > 0)  // set the tanks
                {
                    // With no stored rows, exactly _fwTankCount new rows are built. They reach
                    // _entityCollection only through the AddRange further down, when isDirty is
                    // set.
                    if (vModelList == null || (vModelList != null && !vModelList.Any()))
                    {
                        vModelList = new List<EngineLogBookVesselSetupViewModel>();
                        for (int i = 0; i < _fwTankCount; i++)
                        {
                            vModel = new EngineLogBookVesselSetupViewModel(NavigationContext);
                            vModel.EngineLogBookSetupId = EnumsHelper.GetKeyValue(EngineLogBookSetup.SetupWaterTanksQuestion);
                            vModel.VesselId = _vesselId;
                             vModel.IsDeleted = false;
                            vModelList.Add(vModel);
                        }
                    }

                    // Revives the front rows up to the count, so rows flagged by an earlier
                    // smaller count come back. For example, 4 stored rows with rows 2 and 3
                    // flagged and a count of 3 leave rows 0 to 2 live.
                    for (int i = 0; i < Math.Min(_fwTankCount, vModelList.Count); i++)
                    {
                        vModelList[i].IsDeleted = false;
                    }

                    // After this step the first _fwTankCount rows are live and any beyond them are
                    // flagged. The naming loop below depends on that layout.
                    if (_fwTankCount > vModelList.Count)
                    {  // add more rows
                        // For example, 2 stored rows and a count of 5 add 3 new rows at the end of
                        // vModelList.
                        int rowsToAdd = _fwTankCount - vModelList.Count;
                        for (int i = 0; i < rowsToAdd; i++)
                        {
                            vModel = new EngineLogBookVesselSetupViewModel(NavigationContext);
                            vModel.EngineLogBookSetupId = EnumsHelper.GetKeyValue(EngineLogBookSetup.SetupWaterTanksQuestion);
                            vModel.VesselId = _vesselId;
                            vModel.IsDeleted = false;
                            vModelList.Add(vModel);
                        }
                    }
                    else if (_fwTankCount < vModelList.Count)
                    {  // remove some rows
                        // Walking back from the end flags every row at index _fwTankCount or
                        // above. For example, 5 rows with a count of 2 flag rows 4, 3 and 2, which
                        // stay in the list.
                        for (int i = vModelList.Count - 1; i >= _fwTankCount; i--)
                        {
                            vModelList[i].IsDeleted = true;
                        }

                    }

                    // The live row count here equals _fwTankCount. Rows are matched to
                    // _waterTankList by position, so that list must hold at least _fwTankCount
                    // entries, in the order the rows should take.
                    bool isDirty = false;  // see if the table are dirty
                    for (int i = 0; i < vModelList.Where(x => x.IsDeleted == false).Count(); i++)
                    {
                        // TankName becomes the row's answer and LabelCount its SequenceNumber. A
                        // difference in either marks the set dirty.
                        if (vModelList[i].SetupAnswer != _waterTankList[i].TankName)
                        {
                            vModelList[i].SetupAnswer = _waterTankList[i].TankName;
                            isDirty = true;
                        } 
                        if (vModelList[i].SequenceNumber != _waterTankList[i].LabelCount)
                        {
                            vModelList[i].SequenceNumber = _waterTankList[i].LabelCount;
                            isDirty = true;
                        }
                    }

                    // When nothing differed, new rows stay out of the collection, and revived or
                    // flagged rows change only in place, with no remove and re-add.
                    if (isDirty)
                    {
                        // reatached the records
                        var oldlist = _entityCollection.Where(x => x.EngineLogBookSetupId == EnumsHelper.GetKeyValue(EngineLogBookSetup.SetupWaterTanksQuestion)).ToList();
                        // Every record for this question is removed before the whole list is added
                        // back, flagged rows included. Each row therefore appears once, and the
                        // set moves to the end of the collection.
                        for (int i = 0; i < oldlist.Count; i++)
                        {
                            _entityCollection.Remove(oldlist[i]);
                        }

                        _entityCollection.AddRange(vModelList);
                    }
                }
                else
                {
                    // Rows are only flagged here. None are removed or re-added, so the flag change
                    // is the only update these records get.
                    if (vModelList != null && vModelList.Any())
                    {
                        vModelList.ForEach(x => x.IsDeleted = true);
                    }
                }
                #endregion


                #region MARPOL tanks
                // MARPOL tank count from _marpolTankCount. It also sets how many MARPOL tank name
                // rows the next block keeps live.
                vModel = _entityCollection
             .Where(x => x.EngineLogBookSetupId == EnumsHelper.GetKeyValue(EngineLogBookSetup.SetupMarpolTanksQuestion)).FirstOrDefault();

                if (vModel == null)
                {
                    vModel = new EngineLogBookVesselSetupViewModel(NavigationContext);
                    vModel.EngineLogBookSetupId = EnumsHelper.GetKeyValue(EngineLogBookSetup.SetupMarpolTanksQuestion);
                    vModel.VesselId = _vesselId;
                    vModel.SequenceNumber = 0;
                    vModel.IsDeleted = false;
                }
                // As with the other counts, a changed answer removes the record and adds it back
                // at the end.
                if (vModel.SetupAnswer != _marpolTankCount.ToString())
                {
                    vModel.SetupAnswer = _marpolTankCount.ToString();

                        // add the record to reload the change.  Just replacing the value does not seem to push to the Grid
                        var oldModel = _entityCollection
                       .Where(x => x.EngineLogBookSetupId == EnumsHelper.GetKeyValue(EngineLogBookSetup.SetupMarpolTanksQuestion)).FirstOrDefault();
                        if (oldModel != null)
                        {
                            _entityCollection.Remove(oldModel);
                        }
                    _entityCollection.Add(vModel);
                }
                #endregion

                #region MARPOL Tanks Names
                // Same sizing and naming steps as the water tank rows, driven by _marpolTankCount
                // and filled from _marpolTankList.
                vModelList = _entityCollection
               .Where(x => x.EngineLogBookSetupId == EnumsHelper.GetKeyValue(EngineLogBookSetup.SetupMarpolTanksNameQuestion)).ToList();

                if (_marpolTankCount > 0)  // set the tanks
                {
                    // With no stored name rows, _marpolTankCount new rows are built. They join the
                    // collection only if the naming loop marks the set dirty.
                    if (vModelList == null || (vModelList != null && !vModelList.Any()))
                    {
                        vModelList = new List<EngineLogBookVesselSetupViewModel>();
                        for (int i = 0; i < _marpolTankCount; i++)
                        {
                            vModel = new EngineLogBookVesselSetupViewModel(NavigationContext);
                            vModel.EngineLogBookSetupId = EnumsHelper.GetKeyValue(EngineLogBookSetup.SetupMarpolTanksNameQuestion);
                            vModel.VesselId = _vesselId;
                            vModel.IsDeleted = false;
                            vModelList.Add(vModel);
                        }
                    }

                    // Revives the first rows up to the MARPOL count. For example, 3 stored rows
                    // with row 2 flagged and a count of 3 make all three live again.
                    for (int i = 0; i < Math.Min(_marpolTankCount, vModelList.Count); i++)
                    {
                        vModelList[i].IsDeleted = false;
                    }

                    // For example, 1 stored row and a count of 4 add 3 rows. A count below the
                    // stored number flags the surplus at the end instead.
                    if (_marpolTankCount > vModelList.Count)
                    {  // add more rows
                        int rowsToAdd = _marpolTankCount - vModelList.Count;
                        for (int i = 0; i < rowsToAdd; i++)
                        {
                            vModel = new EngineLogBookVesselSetupViewModel(NavigationContext);
                            vModel.EngineLogBookSetupId = EnumsHelper.GetKeyValue(EngineLogBookSetup.SetupMarpolTanksNameQuestion);
                            vModel.VesselId = _vesselId;
                            vModel.IsDeleted = false;
                            vModelList.Add(vModel);
                        }
                    }
                    else if (_marpolTankCount < vModelList.Count)
                    {  // remove some rows
                        // Rows at index _marpolTankCount and above are flagged, so after this step
                        // the live rows are exactly the first _marpolTankCount.
                        for (int i = vModelList.Count - 1; i >= _marpolTankCount; i--)
                        {
                            vModelList[i].IsDeleted = true;
                        }

                    }

                    // Positional matching again: _marpolTankList must hold at least
                    // _marpolTankCount entries, or indexing it throws.
                    bool isDirty = false;  // see if the table are dirty
                    for (int i = 0; i < vModelList.Where(x => x.IsDeleted == false).Count(); i++)
                    {
                        // Name and label are copied separately. Changing only the order of names
                        // in _marpolTankList still marks the set dirty, because each position's
                        // answer changes.
                        if (vModelList[i].SetupAnswer != _marpolTankList[i].TankName)
                        {
                            vModelList[i].SetupAnswer = _marpolTankList[i].TankName;
                            isDirty = true;
                        }
                        if (vModelList[i].SequenceNumber != _marpolTankList[i].LabelCount)
                        {
                            vModelList[i].SequenceNumber = _marpolTankList[i].LabelCount;
                            isDirty = true;
                        }
                    }

                    // Only a dirty set is re-attached. That step also brings any newly built name
                    // rows into the collection.
                    if (isDirty)
                    {
                        // reatached the records
                        var oldlist = _entityCollection.Where(x => x.EngineLogBookSetupId == EnumsHelper.GetKeyValue(EngineLogBookSetup.SetupMarpolTanksNameQuestion)).ToList();
                        for (int i = 0; i < oldlist.Count; i++)
                        {
                            _entityCollection.Remove(oldlist[i]);
                        }

                        _entityCollection.AddRange(vModelList);
                    }
                }
                else
                {
                    // A MARPOL count of 0 or less flags every stored name row and leaves them in
                    // the collection.
                    if (vModelList != null && vModelList.Any())
                    {
                        vModelList.ForEach(x => x.IsDeleted = true);
                    }
                }
                #endregion
            }
        }

    }
}
