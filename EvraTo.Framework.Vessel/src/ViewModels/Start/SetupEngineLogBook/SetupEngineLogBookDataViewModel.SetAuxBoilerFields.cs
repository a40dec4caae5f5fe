/*
 * Brings the engine log book setup entries in _entityCollection into line with this view model's
 * boiler, flow-meter, ballast-pump and vessel-type fields, one setup key at a time. Each key is
 * found by EngineLogBookSetupId and created when absent. It then gets an answer string built from
 * a field: "Y"/"N" for flags, a decimal count, a vessel-type key, or component ids for mapping
 * rows. Entries that no longer apply get IsDeleted set to true instead of leaving the collection.
 * An entry whose answer changed is removed and added back, so it ends up at the end of the
 * collection. Dependent keys (counts, mapping rows, the common flow meter, vessel-type children)
 * follow their parent flag, and the method reads only fields, so those fields must hold the chosen
 * values before it runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.Vessel.ViewModels.Start.SetupEngineLogBook
{
    public partial class SetupEngineLogBookDataViewModel : EvraTo.Framework.Common.ViewModel.BaseViewModel
    {
        /// <summary>
        /// Every block below follows the same upsert: take the first entry for a key, or build a
        /// new one with this vessel's id, sequence 0 and not deleted; then write the answer. A new
        /// entry reaches the collection only through the Add inside the "answer differs" branch. So
        /// it is added only when its answer differs from the SetupAnswer it was created with.
        /// </summary>
        public void SetAuxBoilerFields()
        {
            #region AuxBoilers Fields

            // With no collection loaded the method does nothing at all; no entry is created and no
            // field is read.
            if (_entityCollection != null)
            {
                // Reused by every single-entry key below; each block reassigns it before use, so
                // no value carries over from one key to the next.
                EngineLogBookVesselSetupViewModel componentSetup;
                #region 033 - Ws There Aux Boiler

                // Despite its name this local serves as a "mapping rows changed" flag for the 096
                // and 097 blocks. It is reset to false before each of them.
                bool _isAuxBoilerExists = false;

                // EnumsHelper.GetKeyValue turns the enum member into the string stored in
                // EngineLogBookSetupId. Every lookup in this method compares against such a
                // string.
                string keyValue = EnumsHelper.GetKeyValue(EngineLogBookSetup._033___Ws_There_Aux_Boiler);

                // FirstOrDefault takes only the first match. If the collection held two entries
                // with this id, the second would be left untouched here.
                componentSetup = _entityCollection.Where(x => x.EngineLogBookSetupId == keyValue).FirstOrDefault();

                // A new entry is not yet in the collection; it is added only if the answer check
                // below finds a change.
                if (componentSetup == null)
                {
                    componentSetup = new EngineLogBookVesselSetupViewModel(NavigationContext);

                    componentSetup.EngineLogBookSetupId = keyValue;
                    componentSetup.VesselId = _vesselId;
                    componentSetup.SequenceNumber = 0;
                    componentSetup.IsDeleted = false;
                }

                // The flag becomes "Y" or "N"; no other answer is written for this key.
                string answer = _isBoilerOnboard ? "Y" : "N";
                // When the stored answer already matches, the collection is left as is and the
                // entry keeps its position.
                if (componentSetup.SetupAnswer != answer)
                {
                    componentSetup.SetupAnswer = answer;
                    // For an entry found at the top this is the same object, so Remove followed by
                    // Add moves it to the end of the collection. For a freshly built entry nothing
                    // matches and the Add simply inserts it.
                    var existingSetup = _entityCollection.Where(x => x.EngineLogBookSetupId == keyValue).FirstOrDefault();
                    if (existingSetup != null)
                    {
                        _entityCollection.Remove(existingSetup);
                    }

                    // Adding after the removal keeps exactly one entry for the key in the
                    // collection, assuming there was at most one before.
                    _entityCollection.Add(componentSetup);
                }

                #region 034 - Number Of Aux Boiler

                // The boiler count entry depends on the 033 flag just written: it is soft-deleted
                // when there is no boiler and revived otherwise.
                keyValue = EnumsHelper.GetKeyValue(EngineLogBookSetup._034___Number_of_Aux_Boiler);
                componentSetup = _entityCollection.Where(x => x.EngineLogBookSetupId == keyValue).FirstOrDefault();

                // With no boiler the count entry is only flagged deleted; its old answer stays,
                // and nothing is created if it does not exist.
                if (!_isBoilerOnboard)
                {
                    if (componentSetup != null)
                    {
                        componentSetup.IsDeleted = true;
                    }
                }
                else
                {
                    // Only reached when a boiler is onboard, so a missing count entry is created
                    // only in that case.
                    if (componentSetup == null)
                    {
                        componentSetup = new EngineLogBookVesselSetupViewModel(NavigationContext);

                        componentSetup.EngineLogBookSetupId = keyValue;
                        componentSetup.VesselId = _vesselId;
                        componentSetup.SequenceNumber = 0;
                        componentSetup.IsDeleted = false;
                    }

                    // Clears a deletion flag left by an earlier call made while the boiler flag
                    // was off. This is set even when the answer is unchanged.
                    componentSetup.IsDeleted = false;
                    // The count is stored as its decimal string, e.g. 2 becomes "2". A change in
                    // that string triggers the move-to-end below.
                    if (componentSetup.SetupAnswer != _auxiliaryBoilersCount.ToString())
                    {
                        componentSetup.SetupAnswer = _auxiliaryBoilersCount.ToString();
                        // Same remove-then-add as for 033; the entry found here is normally the
                        // componentSetup object itself.
                        var existingSetup = _entityCollection.Where(x => x.EngineLogBookSetupId == keyValue).FirstOrDefault();
                        if (existingSetup != null)
                        {
                            _entityCollection.Remove(existingSetup);
                        }

                        _entityCollection.Add(componentSetup);
                    }


                }

                #endregion

                #endregion

                #region 096 - Aux Boilers 

                // Mapping rows: one entry per auxiliary boiler, all sharing this key. They are
                // told apart by list position and SequenceNumber.
                keyValue = EnumsHelper.GetKeyValue(EngineLogBookSetup._096___Mapping_Aux_Boilers);
                // ToList copies the matching entries into a new list. Later Add calls on
                // existingSetups do not touch _entityCollection until the AddRange further down.
                var existingSetups = _entityCollection.Where(x => x.EngineLogBookSetupId == keyValue).ToList();
                // Without a boiler every existing mapping row is flagged deleted, but the rows
                // stay in the collection.
                if (!_isBoilerOnboard)
                {
                    if (existingSetups != null && existingSetups.Any())
                    {
                        foreach (var item in existingSetups)
                        {
                            item.IsDeleted = true;
                        }
                    }
                }
                // Where followed by ToList never returns null, so in practice this branch runs
                // when no row exists yet for the key. It builds _auxiliaryBoilersCount new rows
                // that are not yet in the collection.
                if (existingSetups == null || (existingSetups != null && !existingSetups.Any()))
                {
                    // The count is passed as the list's initial capacity; a negative count would
                    // make the List constructor throw.
                    existingSetups = new List<EngineLogBookVesselSetupViewModel>(_auxiliaryBoilersCount);
                    for (int i = 0; i < _auxiliaryBoilersCount; i++)
                    {
                        EngineLogBookVesselSetupViewModel setup = new EngineLogBookVesselSetupViewModel(NavigationContext);

                        setup.EngineLogBookSetupId = keyValue;
                        setup.VesselId = _vesselId;
                        setup.IsDeleted = false;
                        existingSetups.Add(setup);
                    }
                }
                // The first min(count, rows) entries are revived. Example: 3 rows and count 2
                // revive rows 0 and 1; 1 row and count 3 revives row 0.
                if (_isBoilerOnboard)
                {
                    // Math.Min keeps the index inside the list when the count exceeds the rows
                    // present; the shortfall is handled just below.
                    for (int i = 0; i < Math.Min(_auxiliaryBoilersCount, existingSetups.Count); i++)
                    {
                        existingSetups[i].IsDeleted = false;
                    }
                }
                // Grows or trims the row list to match the count. Rows beyond the count are
                // flagged deleted, not removed, so their ids and answers survive if the count goes
                // back up.
                if (_auxiliaryBoilersCount > existingSetups.Count)
                {
                    // Example: count 4 with 2 rows appends 2 new rows, so the list holds 4 and all
                    // are non-deleted.
                    int missingSetupsCount = _auxiliaryBoilersCount - existingSetups.Count;
                    for (int i = 0; i < missingSetupsCount; i++)
                    {
                        EngineLogBookVesselSetupViewModel setup = new EngineLogBookVesselSetupViewModel(NavigationContext);

                        setup.EngineLogBookSetupId = keyValue;
                        setup.VesselId = _vesselId;
                        setup.IsDeleted = false;
                        existingSetups.Add(setup);
                    }
                }
                else if (_auxiliaryBoilersCount < existingSetups.Count)
                {
                    // Walks back from the last row down to index count, e.g. 5 rows and count 3
                    // flag rows 4 and 3.
                    for (int i = existingSetups.Count - 1; i >= _auxiliaryBoilersCount; i--)
                    {
                        existingSetups[i].IsDeleted = true;
                    }
                }
                // Reset so that only changes made in the loop below decide whether the rows are
                // written back.
                _isAuxBoilerExists = false;
                // The bound is recounted on each pass. After the steps above, the non-deleted rows
                // are the first count rows in the list, so index i lines up with mapping entry i.
                // Example: count 2 with 3 rows runs i = 0 and 1.
                for (int i = 0; i < existingSetups.Count(x => !x.IsDeleted); i++)
                {

                    // When the mapping collection is empty no row gets an answer. Otherwise
                    // mapping entry i is read for each live row, so the mapping collection must
                    // hold at least as many items as there are live rows.
                    if (_auxBoilerMappingCollection.Any())
                    {
                        // A mapping item without ComponentDetail leaves that row's answer as it
                        // was. When present, the component id is stored as a string.
                        if (_auxBoilerMappingCollection[i].ComponentDetail != null && existingSetups[i].SetupAnswer != _auxBoilerMappingCollection[i].ComponentDetail.ComponentId.ToString())
                        {
                            existingSetups[i].SetupAnswer = _auxBoilerMappingCollection[i].ComponentDetail.ComponentId.ToString();
                            _isAuxBoilerExists = true;
                        }
                        // LabelCount becomes the row's SequenceNumber. This is checked
                        // independently of the answer, so either change alone sets the flag.
                        if (existingSetups[i].SequenceNumber != _auxBoilerMappingCollection[i].LabelCount)
                        {
                            existingSetups[i].SequenceNumber = _auxBoilerMappingCollection[i].LabelCount;
                            _isAuxBoilerExists = true;
                        }
                    }
                }
                // Rows are written back only when an answer or sequence changed. Soft-deletes,
                // revivals and new rows from the steps above do not on their own put new rows into
                // the collection.
                if (_isAuxBoilerExists)
                {
                    // Collects the rows with this key currently in the collection, then removes
                    // each one.
                    var existingsetupLocation = _entityCollection.Where(x => x.EngineLogBookSetupId == keyValue).ToList();
                    for (int i = 0; i < existingsetupLocation.Count(); i++)
                    {
                        _entityCollection.Remove(existingsetupLocation[i]);
                    }

                    // Adds the whole working list, deleted rows included. For found rows this
                    // reinserts the same objects at the end of the collection.
                    _entityCollection.AddRange(existingSetups);
                }

                #endregion

                #endregion

                #region Thermal Boiler

                #region 037 - is Aux Boiler Flow Meter Available

                // Flow-meter availability flag; keys 038 and 039 below depend on it.
                keyValue = EnumsHelper.GetKeyValue(EngineLogBookSetup._037___Ave_Aux_Boiler_Flow_Meters);
                componentSetup = _entityCollection.Where(x => x.EngineLogBookSetupId == keyValue).FirstOrDefault();

                if (componentSetup == null)
                {
                    componentSetup = new EngineLogBookVesselSetupViewModel(NavigationContext);

                    componentSetup.EngineLogBookSetupId = keyValue;
                    componentSetup.VesselId = _vesselId;
                    componentSetup.SequenceNumber = 0;
                    componentSetup.IsDeleted = false;
                }

                // Reuses the answer local from 033; it is reassigned before each use.
                answer = _isBoilerFlowMeterAvailable ? "Y" : "N";
                if (componentSetup.SetupAnswer != answer)
                {
                    componentSetup.SetupAnswer = answer;
                    var existingSetup = _entityCollection.Where(x => x.EngineLogBookSetupId == keyValue).FirstOrDefault();
                    if (existingSetup != null)
                    {
                        _entityCollection.Remove(existingSetup);
                    }

                    _entityCollection.Add(componentSetup);
                }

                #endregion

                #region 038 - Aux Boiler Flow Meter Common

                // The "common flow meter" answer is kept only while flow meters are available.
                // Otherwise the entry is soft-deleted.
                keyValue = EnumsHelper.GetKeyValue(EngineLogBookSetup._038___Is_Aux_Boiler_CommonFlowMeter);

                componentSetup = _entityCollection.Where(x => x.EngineLogBookSetupId == keyValue).FirstOrDefault();

                // Same parent-flag rule as 034: no flow meters means only the deletion flag is
                // set, with no entry created.
                if (!_isBoilerFlowMeterAvailable)
                {
                    if (componentSetup != null)
                    {
                        componentSetup.IsDeleted = true;
                    }
                }
                else
                {
                    if (componentSetup == null)
                    {
                        componentSetup = new EngineLogBookVesselSetupViewModel(NavigationContext);

                        componentSetup.EngineLogBookSetupId = keyValue;
                        componentSetup.VesselId = _vesselId;
                        componentSetup.SequenceNumber = 0;
                        componentSetup.IsDeleted = false;
                    }

                    componentSetup.IsDeleted = false;
                    // The common flow meter flag is written as "Y"/"N" only in this branch. It is
                    // ignored while _isBoilerFlowMeterAvailable is false.
                    string auxBoilerCommonFlowMeterStatus = _isBoilerCommonFlowMeterAvailable ? "Y" : "N";
                    if (componentSetup.SetupAnswer != auxBoilerCommonFlowMeterStatus)
                    {
                        componentSetup.SetupAnswer = auxBoilerCommonFlowMeterStatus;
                        var existingSetup = _entityCollection.Where(x => x.EngineLogBookSetupId == keyValue).FirstOrDefault();
                        if (existingSetup != null)
                        {
                            _entityCollection.Remove(existingSetup);
                        }

                        _entityCollection.Add(componentSetup);
                    }


                }

                #endregion

                #region 039 - Aux Boiler Flow Meter Count

                // Number of flow meters, stored as a decimal string. It is kept live only while
                // flow meters are available.
                keyValue = EnumsHelper.GetKeyValue(EngineLogBookSetup._039___Num_of_Boiler_Flow_Meters);
                componentSetup = _entityCollection.Where(x => x.EngineLogBookSetupId == keyValue).FirstOrDefault();

                // Same parent rule as 038, tied to _isBoilerFlowMeterAvailable rather than to the
                // boiler flag.
                if (!_isBoilerFlowMeterAvailable)
                {
                    if (componentSetup != null)
                    {
                        componentSetup.IsDeleted = true;
                    }
                }
                else
                {
                    if (componentSetup == null)
                    {
                        componentSetup = new EngineLogBookVesselSetupViewModel(NavigationContext);

                        componentSetup.EngineLogBookSetupId = keyValue;
                        componentSetup.VesselId = _vesselId;
                        componentSetup.SequenceNumber = 0;
                        componentSetup.IsDeleted = false;
                    }

                    componentSetup.IsDeleted = false;
                    // Example: a count of 0 is written as "0". It is not treated as "none", so the
                    // entry stays live while flow meters are available.
                    if (componentSetup.SetupAnswer != _boilerFlowMeterCount.ToString())
                    {
                        componentSetup.SetupAnswer = _boilerFlowMeterCount.ToString();
                        var existingSetup = _entityCollection.Where(x => x.EngineLogBookSetupId == keyValue).FirstOrDefault();
                        if (existingSetup != null)
                        {
                            _entityCollection.Remove(existingSetup);
                        }

                        _entityCollection.Add(componentSetup);
                    }


                }

                #endregion

                #region 035 - Ws There Thermal Boiler

                // Thermal boiler flag; 036 and the 097 mapping rows below follow it the same way
                // 034 and 096 follow 033.
                keyValue = EnumsHelper.GetKeyValue(EngineLogBookSetup._035___Ws_there_Thermal_Boiler);

                componentSetup = _entityCollection.Where(x => x.EngineLogBookSetupId == keyValue).FirstOrDefault();

                if (componentSetup == null)
                {
                    componentSetup = new EngineLogBookVesselSetupViewModel(NavigationContext);

                    componentSetup.EngineLogBookSetupId = keyValue;
                    componentSetup.VesselId = _vesselId;
                    componentSetup.SequenceNumber = 0;
                    componentSetup.IsDeleted = false;
                }

                // Answer is "Y" or "N" from _isThermalBoilerAvailable.
                string isThermalBoiler = _isThermalBoilerAvailable ? "Y" : "N";
                if (componentSetup.SetupAnswer != isThermalBoiler)
                {
                    componentSetup.SetupAnswer = isThermalBoiler;
                    var existingSetup = _entityCollection.Where(x => x.EngineLogBookSetupId == keyValue).FirstOrDefault();
                    if (existingSetup != null)
                    {
                        _entityCollection.Remove(existingSetup);
                    }

                    _entityCollection.Add(componentSetup);
                }

                #region 036 - Number Of Thermal Boiler

                // Thermal boiler count, soft-deleted when there is no thermal boiler and otherwise
                // revived and updated.
                keyValue = EnumsHelper.GetKeyValue(EngineLogBookSetup._036___Number_of_Thermal_Boiler);
                componentSetup = _entityCollection.Where(x => x.EngineLogBookSetupId == keyValue).FirstOrDefault();

                // No thermal boiler means only the deletion flag is set; no new entry is created.
                if (!_isThermalBoilerAvailable)
                {
                    if (componentSetup != null)
                    {
                        componentSetup.IsDeleted = true;
                    }
                }
                else
                {
                    if (componentSetup == null)
                    {
                        componentSetup = new EngineLogBookVesselSetupViewModel(NavigationContext);

                        componentSetup.EngineLogBookSetupId = keyValue;
                        componentSetup.VesselId = _vesselId;
                        componentSetup.SequenceNumber = 0;
                        componentSetup.IsDeleted = false;
                    }

                    componentSetup.IsDeleted = false;
                    if (componentSetup.SetupAnswer != _thermalBoilerCount.ToString())
                    {
                        componentSetup.SetupAnswer = _thermalBoilerCount.ToString();
                        var existingSetup = _entityCollection.Where(x => x.EngineLogBookSetupId == keyValue).FirstOrDefault();
                        if (existingSetup != null)
                        {
                            _entityCollection.Remove(existingSetup);
                        }

                        _entityCollection.Add(componentSetup);
                    }


                }

                #endregion

                #region 097 - Thermal Boilers 

                // Thermal mapping rows. This block follows the same steps as the 096 block, using
                // _thermalBoilerCount and _thermalBoilerMappingCollection.
                keyValue = EnumsHelper.GetKeyValue(EngineLogBookSetup._097___Mapping_Thermal_Boilers);
                existingSetups = _entityCollection.Where(x => x.EngineLogBookSetupId == keyValue).ToList();
                // existingSetups is reassigned here, so the auxiliary boiler rows above are no
                // longer referenced by it.
                if (!_isThermalBoilerAvailable)
                {
                    if (existingSetups != null && existingSetups.Any())
                    {
                        foreach (var item in existingSetups)
                        {
                            item.IsDeleted = true;
                        }
                    }
                }
                // As in 096, this runs when no row exists yet for the key. It builds
                // _thermalBoilerCount detached rows.
                if (existingSetups == null || (existingSetups != null && !existingSetups.Any()))
                {
                    existingSetups = new List<EngineLogBookVesselSetupViewModel>(_thermalBoilerCount);
                    for (int i = 0; i < _thermalBoilerCount; i++)
                    {
                        EngineLogBookVesselSetupViewModel setup = new EngineLogBookVesselSetupViewModel(NavigationContext);

                        setup.EngineLogBookSetupId = keyValue;
                        setup.VesselId = _vesselId;
                        setup.IsDeleted = false;
                        existingSetups.Add(setup);
                    }
                }
                // Revives the first min(count, rows) rows when a thermal boiler is present.
                if (_isThermalBoilerAvailable)
                {
                    for (int i = 0; i < Math.Min(_thermalBoilerCount, existingSetups.Count); i++)
                    {
                        existingSetups[i].IsDeleted = false;
                    }
                }
                // Appends missing rows or flags surplus rows as deleted. Example: count 1 with 3
                // rows flags rows 2 and 1.
                if (_thermalBoilerCount > existingSetups.Count)
                {
                    int missingSetupsCount = _thermalBoilerCount - existingSetups.Count;
                    for (int i = 0; i < missingSetupsCount; i++)
                    {
                        EngineLogBookVesselSetupViewModel setup = new EngineLogBookVesselSetupViewModel(NavigationContext);

                        setup.EngineLogBookSetupId = keyValue;
                        setup.VesselId = _vesselId;
                        setup.IsDeleted = false;
                        existingSetups.Add(setup);
                    }
                }
                else if (_thermalBoilerCount < existingSetups.Count)
                {
                    // Iterates downward from the last index to _thermalBoilerCount, flagging each
                    // of those rows.
                    for (int i = existingSetups.Count - 1; i >= _thermalBoilerCount; i--)
                    {
                        existingSetups[i].IsDeleted = true;
                    }
                }
                // The change flag is cleared again so the aux boiler result does not leak into
                // this write-back decision.
                _isAuxBoilerExists = false;
                // Live rows are again the first count rows, so row i is paired with thermal
                // mapping entry i.
                for (int i = 0; i < existingSetups.Count(x => !x.IsDeleted); i++)
                {

                    if (_thermalBoilerMappingCollection.Any())
                    {
                        // Copies the mapped component id as a string when ComponentDetail is set,
                        // and marks a change.
                        if (_thermalBoilerMappingCollection[i].ComponentDetail != null && existingSetups[i].SetupAnswer != _thermalBoilerMappingCollection[i].ComponentDetail.ComponentId.ToString())
                        {
                            existingSetups[i].SetupAnswer = _thermalBoilerMappingCollection[i].ComponentDetail.ComponentId.ToString();
                            _isAuxBoilerExists = true;
                        }
                        if (existingSetups[i].SequenceNumber != _thermalBoilerMappingCollection[i].LabelCount)
                        {
                            existingSetups[i].SequenceNumber = _thermalBoilerMappingCollection[i].LabelCount;
                            _isAuxBoilerExists = true;
                        }
                    }
                }
                // Thermal rows are swapped into the collection only when some answer or sequence
                // changed.
                if (_isAuxBoilerExists)
                {
                    var existingsetupLocation = _entityCollection.Where(x => x.EngineLogBookSetupId == keyValue).ToList();
                    for (int i = 0; i < existingsetupLocation.Count(); i++)
                    {
                        _entityCollection.Remove(existingsetupLocation[i]);
                    }

                    // Adds every row in the working list, deleted ones included, at the end of the
                    // collection.
                    _entityCollection.AddRange(existingSetups);
                }

                #endregion

                #endregion

                #endregion

                #region Vessel Type

                #region 040 - Is There Ballast Pump

                // Despite the key's name, the answer stored is the ballast pump count as a decimal
                // string, not a "Y"/"N" flag.
                keyValue = EnumsHelper.GetKeyValue(EngineLogBookSetup._040___Ws_there_Ballast_Pump);
                componentSetup = _entityCollection.Where(x => x.EngineLogBookSetupId == keyValue).FirstOrDefault();

                if (componentSetup == null)
                {
                    componentSetup = new EngineLogBookVesselSetupViewModel(NavigationContext);

                    componentSetup.EngineLogBookSetupId = keyValue;
                    componentSetup.VesselId = _vesselId;
                    componentSetup.SequenceNumber = 0;
                    componentSetup.IsDeleted = false;
                }

                // Example: 0 pumps is stored as "0". Nothing here soft-deletes this entry.
                if (componentSetup.SetupAnswer != _ballastPumpsCount.ToString())
                {
                    componentSetup.SetupAnswer = _ballastPumpsCount.ToString();
                    var existingSetup = _entityCollection.Where(x => x.EngineLogBookSetupId == keyValue).FirstOrDefault();
                    if (existingSetup != null)
                    {
                        _entityCollection.Remove(existingSetup);
                    }

                    _entityCollection.Add(componentSetup);
                }

                #endregion

                #region 041 - Kind Of Vessel

                // Kind of vessel: the parent key whose child entries the switch below keeps or
                // soft-deletes.
                keyValue = EnumsHelper.GetKeyValue(EngineLogBookSetup._041___Kind_of_Vessel);
                componentSetup = _entityCollection.Where(x => x.EngineLogBookSetupId == keyValue).FirstOrDefault();

                if (componentSetup == null)
                {
                    componentSetup = new EngineLogBookVesselSetupViewModel(NavigationContext);

                    componentSetup.EngineLogBookSetupId = keyValue;
                    componentSetup.VesselId = _vesselId;
                    componentSetup.SequenceNumber = 0;
                    componentSetup.IsDeleted = false;
                }

                // The answer is the key string of the selected vessel type enum value, computed
                // the same way as the setup ids.
                var setupAnswer = EnumsHelper.GetKeyValue(_selectedVesselType);

                // The answer is updated before the switch. Child handling below runs on every
                // call, changed or not.
                if (componentSetup.SetupAnswer != setupAnswer)
                {
                    componentSetup.SetupAnswer = setupAnswer;
                    var existingSetup = _entityCollection.Where(x => x.EngineLogBookSetupId == keyValue).FirstOrDefault();
                    if (existingSetup != null)
                    {
                        _entityCollection.Remove(existingSetup);
                    }
                    _entityCollection.Add(componentSetup);
                }

                // Each branch soft-deletes the vessel-type children it does not use and upserts
                // the ones it does. Values with no case leave all children as they are.
                switch (_selectedVesselType)
                {
                    #region Bulk Carrier && "Container Vessel" && "Heavy Lift Cargo Vessel"

                    // Bulk carriers, container vessels and heavy-lift cargo vessels share one set
                    // of children: geared flag (042) and crane count (043).
                    case VesselTypeGroup._Bulk_Carrier:
                    case VesselTypeGroup._Container_Vessel:
                    case VesselTypeGroup._Heavy_Lift_Cargo_Vessel:

                        // Picks entries whose parent id is the 041 key, except 042 and 043. The
                        // query is deferred and runs during the foreach; the loop only changes
                        // flags, so the collection is not modified while it is enumerated.
                        var existingSetupCollection = _entityCollection.Where(x => x.ParentEngineLogBookVesselSetupId == EnumsHelper.GetKeyValue(EngineLogBookSetup._041___Kind_of_Vessel)
                                                                                   && x.EngineLogBookSetupId != EnumsHelper.GetKeyValue(EngineLogBookSetup._042___Ws_Vessel_Geared)
                                                                                   && x.EngineLogBookSetupId != EnumsHelper.GetKeyValue(EngineLogBookSetup._043___Cranes_Count));
                        // These children belong to other vessel types; they are hidden through
                        // IsDeleted rather than removed.
                        foreach (var existingSetup in existingSetupCollection)
                        {
                            existingSetup.IsDeleted = true;
                        }

                        #region 042 - Is Vessel Geared
                        // Upsert of the geared flag. Entries created here get no parent id in this
                        // method.
                        keyValue = EnumsHelper.GetKeyValue(EngineLogBookSetup._042___Ws_Vessel_Geared);
                        componentSetup = _entityCollection.Where(x => x.EngineLogBookSetupId == keyValue).FirstOrDefault();

                        if (componentSetup == null)
                        {
                            componentSetup = new EngineLogBookVesselSetupViewModel(NavigationContext);

                            componentSetup.EngineLogBookSetupId = keyValue;
                            componentSetup.VesselId = _vesselId;
                            componentSetup.SequenceNumber = 0;
                            componentSetup.IsDeleted = false;
                        }

                        // Revives an entry that a previous call soft-deleted while a different
                        // vessel type was selected.
                        componentSetup.IsDeleted = false;
                        string vesselGearedStatus = _isVesselGeared ? "Y" : "N";
                        if (componentSetup.SetupAnswer != vesselGearedStatus)
                        {
                            componentSetup.SetupAnswer = vesselGearedStatus;
                            var existingSetup = _entityCollection.Where(x => x.EngineLogBookSetupId == keyValue).FirstOrDefault();
                            if (existingSetup != null)
                            {
                                _entityCollection.Remove(existingSetup);
                            }
                            _entityCollection.Add(componentSetup);
                        }

                        #endregion

                        #region 043 - Cranes Count

                        // Crane count, kept live for this group regardless of the geared flag.
                        keyValue = EnumsHelper.GetKeyValue(EngineLogBookSetup._043___Cranes_Count);
                        componentSetup = _entityCollection.Where(x => x.EngineLogBookSetupId == keyValue).FirstOrDefault();

                        if (componentSetup == null)
                        {
                            componentSetup = new EngineLogBookVesselSetupViewModel(NavigationContext);

                            componentSetup.EngineLogBookSetupId = keyValue;
                            componentSetup.VesselId = _vesselId;
                            componentSetup.SequenceNumber = 0;
                            componentSetup.IsDeleted = false;
                        }

                        // Always revived for this group, then given the crane count as a decimal
                        // string.
                        componentSetup.IsDeleted = false;
                        if (componentSetup.SetupAnswer != _cranesCount.ToString())
                        {
                            componentSetup.SetupAnswer = _cranesCount.ToString();

                            var existingSetup = _entityCollection.Where(x => x.EngineLogBookSetupId == keyValue).FirstOrDefault();
                            if (existingSetup != null)
                            {
                                _entityCollection.Remove(existingSetup);
                            }
                            _entityCollection.Add(componentSetup);
                        }

                        #endregion

                        break;

                    #endregion

                    #region Chemical Tanker

                    // Chemical tankers keep the stripping-pump count (045) and cargo-pump count
                    // (083).
                    case VesselTypeGroup._Chemical_Tanker:

                        // All 041 children except 045 and 083 are flagged deleted, including 042
                        // and 043 from the group above.
                        existingSetupCollection = _entityCollection.Where(x => x.ParentEngineLogBookVesselSetupId == EnumsHelper.GetKeyValue(EngineLogBookSetup._041___Kind_of_Vessel)
                                                                                   && x.EngineLogBookSetupId != EnumsHelper.GetKeyValue(EngineLogBookSetup._045___Vessel_Strip_Pumps_Count)
                                                                                   && x.EngineLogBookSetupId != EnumsHelper.GetKeyValue(EngineLogBookSetup._083___Cargo_Pump_Count));
                        foreach (var existingSetup in existingSetupCollection)
                        {
                            existingSetup.IsDeleted = true;
                        }

                        #region 045 - Stripping Pumps Count

                        // Stripping pumps count; the LNG branch uses the same key and field.
                        keyValue = EnumsHelper.GetKeyValue(EngineLogBookSetup._045___Vessel_Strip_Pumps_Count);
                        componentSetup = _entityCollection.Where(x => x.EngineLogBookSetupId == keyValue).FirstOrDefault();

                        if (componentSetup == null)
                        {
                            componentSetup = new EngineLogBookVesselSetupViewModel(NavigationContext);

                            componentSetup.EngineLogBookSetupId = keyValue;
                            componentSetup.VesselId = _vesselId;
                            componentSetup.SequenceNumber = 0;
                            componentSetup.IsDeleted = false;
                        }

                        componentSetup.IsDeleted = false;

                        if (componentSetup.SetupAnswer != _strippingPumpsCount.ToString())
                        {
                            componentSetup.SetupAnswer = _strippingPumpsCount.ToString();

                            var existingSetup = _entityCollection.Where(x => x.EngineLogBookSetupId == keyValue).FirstOrDefault();
                            if (existingSetup != null)
                            {
                                _entityCollection.Remove(existingSetup);
                            }
                            _entityCollection.Add(componentSetup);
                        }

                        #endregion

                        #region 083 - Cargo Pump Count
                        // Cargo pump count, written from _cargoPumpsCount.
                        keyValue = EnumsHelper.GetKeyValue(EngineLogBookSetup._083___Cargo_Pump_Count);
                        componentSetup = _entityCollection.Where(x => x.EngineLogBookSetupId == keyValue).FirstOrDefault();

                        if (componentSetup == null)
                        {
                            componentSetup = new EngineLogBookVesselSetupViewModel(NavigationContext);

                            componentSetup.EngineLogBookSetupId = keyValue;
                            componentSetup.VesselId = _vesselId;
                            componentSetup.SequenceNumber = 0;
                            componentSetup.IsDeleted = false;
                        }

                        componentSetup.IsDeleted = false;

                        if (componentSetup.SetupAnswer != _cargoPumpsCount.ToString())
                        {
                            componentSetup.SetupAnswer = _cargoPumpsCount.ToString();

                            var existingSetup = _entityCollection.Where(x => x.EngineLogBookSetupId == keyValue).FirstOrDefault();
                            if (existingSetup != null)
                            {
                                _entityCollection.Remove(existingSetup);
                            }
                            _entityCollection.Add(componentSetup);
                        }

                        #endregion

                        break;

                    #endregion

                    #region LNG Carrier

                    // LNG carriers keep the stripping-pump count (045) and compressor count (044).
                    case VesselTypeGroup._LNG_Carrier:

                        // Same exclusion filter shape as the chemical branch, with 044 in place of
                        // 083.
                        existingSetupCollection = _entityCollection.Where(x => x.ParentEngineLogBookVesselSetupId == EnumsHelper.GetKeyValue(EngineLogBookSetup._041___Kind_of_Vessel)
                                                                                   && x.EngineLogBookSetupId != EnumsHelper.GetKeyValue(EngineLogBookSetup._045___Vessel_Strip_Pumps_Count)
                                                                                   && x.EngineLogBookSetupId != EnumsHelper.GetKeyValue(EngineLogBookSetup._044___Number_Of_Compressors));
                        foreach (var existingSetup in existingSetupCollection)
                        {
                            existingSetup.IsDeleted = true;
                        }

                        #region 045 - Stripping Pumps Count

                        // Same upsert as the chemical branch's 045 block, so switching between
                        // these two types keeps one live 045 entry.
                        keyValue = EnumsHelper.GetKeyValue(EngineLogBookSetup._045___Vessel_Strip_Pumps_Count);
                        componentSetup = _entityCollection.Where(x => x.EngineLogBookSetupId == keyValue).FirstOrDefault();

                        if (componentSetup == null)
                        {
                            componentSetup = new EngineLogBookVesselSetupViewModel(NavigationContext);

                            componentSetup.EngineLogBookSetupId = keyValue;
                            componentSetup.VesselId = _vesselId;
                            componentSetup.SequenceNumber = 0;
                            componentSetup.IsDeleted = false;
                        }

                        componentSetup.IsDeleted = false;

                        if (componentSetup.SetupAnswer != _strippingPumpsCount.ToString())
                        {
                            componentSetup.SetupAnswer = _strippingPumpsCount.ToString();

                            var existingSetup = _entityCollection.Where(x => x.EngineLogBookSetupId == keyValue).FirstOrDefault();
                            if (existingSetup != null)
                            {
                                _entityCollection.Remove(existingSetup);
                            }
                            _entityCollection.Add(componentSetup);
                        }

                        #endregion

                        #region 044 - Compressors Count
                        // Compressor count, stored as a decimal string from _compressorCount.
                        keyValue = EnumsHelper.GetKeyValue(EngineLogBookSetup._044___Number_Of_Compressors);
                        componentSetup = _entityCollection.Where(x => x.EngineLogBookSetupId == keyValue).FirstOrDefault();

                        if (componentSetup == null)
                        {
                            componentSetup = new EngineLogBookVesselSetupViewModel(NavigationContext);

                            componentSetup.EngineLogBookSetupId = keyValue;
                            componentSetup.VesselId = _vesselId;
                            componentSetup.SequenceNumber = 0;
                            componentSetup.IsDeleted = false;
                        }

                        componentSetup.IsDeleted = false;

                        if (componentSetup.SetupAnswer != _compressorCount.ToString())
                        {
                            componentSetup.SetupAnswer = _compressorCount.ToString();

                            var existingSetup = _entityCollection.Where(x => x.EngineLogBookSetupId == keyValue).FirstOrDefault();
                            if (existingSetup != null)
                            {
                                _entityCollection.Remove(existingSetup);
                            }
                            _entityCollection.Add(componentSetup);
                        }

                        #endregion

                        break;

                    #endregion

                    #region "Cement Carrier" && "Jackup" && "OffShore Vessel"

                    // These vessel types use no 041 children at all.
                    case VesselTypeGroup._Cement_Carrier:
                    case VesselTypeGroup._Jackup:
                    case VesselTypeGroup._OffShore_Vessel:

                        // Every entry whose parent id is the 041 key is flagged deleted, with no
                        // exclusions.
                        existingSetupCollection = _entityCollection.Where(x => x.ParentEngineLogBookVesselSetupId == EnumsHelper.GetKeyValue(EngineLogBookSetup._041___Kind_of_Vessel));
                        foreach (var existingSetup in existingSetupCollection)
                        {
                            existingSetup.IsDeleted = true;
                        }

                        break;

                    #endregion

                    #region "Oil Tanker" && "Product Tanker"

                    // Oil and product tankers change no children here. Entries left by an earlier
                    // type, deleted or not, stay exactly as they were.
                    case VesselTypeGroup._Oil_Tanker:
                    case VesselTypeGroup._Product_Tanker:
                        break;

                    #endregion
                }
                #endregion
            }
            #endregion
        }
    }
}
