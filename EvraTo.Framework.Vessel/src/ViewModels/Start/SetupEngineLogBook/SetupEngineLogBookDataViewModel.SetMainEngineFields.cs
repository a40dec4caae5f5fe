/*
 * Copies the settings of the selected propulsion into the flat list of engine log book set-up rows
 * held in _entityCollection, one block per EngineLogBookSetup key, run top to bottom in a fixed
 * order. The main engine blocks read the same object cast to MotorEngineViewModel, and the later
 * blocks read _selectedPropulsionViewModel directly. Single-value blocks find or build one row and
 * put it back at the end of the collection when its text answer changes. List blocks size a local
 * copy of the rows against a count, then write answers by position from a matching item
 * collection. Cylinder, turbocharger and air cooler detail rows are built inside their engine
 * loops and grouped per engine by SequenceNumber.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.Vessel.ViewModels.Start.SetupEngineLogBook
{
    public partial class SetupEngineLogBookDataViewModel : EvraTo.Framework.Common.ViewModel.BaseViewModel
    {
        /// <summary>
        /// Keeps the vessel's engine log book set-up answers in _entityCollection in step with the
        /// propulsion settings entered. Each answer is keyed by an EngineLogBookSetup value through
        /// EngineLogBookSetupId. Single answers are updated where they stand or created, and
        /// per-item answers are grown, trimmed or flagged IsDeleted to match the counts. Nothing is
        /// ever removed for good here: rows past a count are only flagged IsDeleted, so the store
        /// sees the change on save.
        /// </summary>
        public void SetMainEngineFields()
        {
            // Both the collection and the selected propulsion must be set before anything is
            // written; if either is null the method does nothing at all.
            if (this._entityCollection != null && this._selectedPropulsionViewModel != null)
            {
                // Main engine answers are only written for multi engine and electric motor
                // propulsion. The gear box, flow meter, propeller, torsion meter and thruster
                // answers below are written for every propulsion type.
                if (PropulsionType == EngineType.MultiEngine || PropulsionType == EngineType.ElectricMotor)
                {
                    // The main engine blocks below rely on this cast succeeding, because every
                    // member they read comes from the motor view model.
                    MotorEngineViewModel motorPropulsionViewModel = _selectedPropulsionViewModel as MotorEngineViewModel;

                    // Main Engine Dropdown
                    {
                        // Single-answer pattern used by most blocks: look up the one row for this
                        // key, build a fresh one with SequenceNumber 0 when none exists, then
                        // write only if the answer text differs. Calling the method twice with
                        // unchanged input leaves the collection untouched.
                        string setupValue = EngineLogBookSetup.MainEngineDropdown.GetKeyValue();
                        // The lookup is by key only and ignores IsDeleted, so a row flagged
                        // deleted earlier is found and reused as it is. If several rows share this
                        // key, only the first in collection order is read. Only that one is
                        // removed and added back below; the others stay where they are.
                        EngineLogBookVesselSetupViewModel existingDataForType = this._entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).
                                                                                    FirstOrDefault();
                        // Null means the collection has no row for this key yet. The new row is
                        // built outside the collection and joins it only through the Add below, so
                        // it is added only when its answer differs from whatever SetupAnswer the
                        // constructor left.
                        if (existingDataForType == null)
                        {
                            // Every row built in this method takes this view model's
                            // NavigationContext and _vesselId. Rows from all blocks therefore
                            // carry the same vessel id.
                            existingDataForType = new EngineLogBookVesselSetupViewModel(this.NavigationContext);
                            existingDataForType.EngineLogBookSetupId = setupValue;
                            existingDataForType.VesselId = _vesselId;
                            // Single-answer rows always get SequenceNumber 0 here. The per-item
                            // rows further down take theirs from each item's LabelCount instead.
                            existingDataForType.SequenceNumber = 0;
                            existingDataForType.IsDeleted = false;
                        }

                        // The propulsion type is stored through its key value, so a change from
                        // multi engine to electric motor rewrites this answer.
                        if (existingDataForType.SetupAnswer != PropulsionType.GetKeyValue())
                        {
                            // For a row found by the lookup, the collection already holds this
                            // same object, so the new text is in place before the move below.
                            existingDataForType.SetupAnswer = PropulsionType.GetKeyValue();

                            // The row is taken out and added back, not only edited. A new row
                            // therefore joins the collection here, and an existing row moves to
                            // the end.
                            var oldData = this._entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                            // oldData comes from the same query as existingDataForType. For a row
                            // that already existed it is that very object, and for a new row it is
                            // null, so only the Add runs.
                            if (oldData != null)
                            {
                                this._entityCollection.Remove(oldData);
                            }
                            // Add appends, so a changed row ends up after every row that kept its
                            // place in this call.
                            this._entityCollection.Add(existingDataForType);
                        }
                    }

                    // Engine Type Dropdown
                    {
                        // Same single-answer steps as the main engine dropdown, but the answer is
                        // worked out from the motor's propeller type rather than from the
                        // propulsion type.
                        string setupValue = EngineLogBookSetup.EngineTypeDropdown.GetKeyValue();
                        EngineLogBookVesselSetupViewModel existingData = this._entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).
                                                                                             FirstOrDefault();

                        if (existingData == null)
                        {
                            existingData = new EngineLogBookVesselSetupViewModel(this.NavigationContext);
                            existingData.EngineLogBookSetupId = setupValue;
                            existingData.VesselId = _vesselId;
                            existingData.SequenceNumber = 0;
                            existingData.IsDeleted = false;
                        }

                        // Any propeller type other than FixedPitch is stored as "V", so only the
                        // fixed pitch choice gives "F".
                        string compareValue = motorPropulsionViewModel.SelectedPropellerType == PropellerType.FixedPitch ? "F" : "V";

                        // Example: a stored "V" with a fixed pitch selection gives compareValue
                        // "F", so the row is rewritten and moved to the end. With "F" already
                        // stored, nothing happens.
                        if (existingData.SetupAnswer != compareValue)
                        {
                            existingData.SetupAnswer = compareValue;

                            var oldData = this._entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                            if (oldData != null)
                            {
                                this._entityCollection.Remove(oldData);
                            }
                            this._entityCollection.Add(existingData);
                        }
                    }

                    // Number of MainEngines
                    {
                        // The engine count is kept as one single answer. The per-engine blocks
                        // that follow each build one row per engine from this same
                        // MainEngineCount.
                        string setupValue = EngineLogBookSetup.NumberOfMainEngines.GetKeyValue();
                        EngineLogBookVesselSetupViewModel existingData = this._entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).
                                                                                             FirstOrDefault();

                        if (existingData == null)
                        {
                            existingData = new EngineLogBookVesselSetupViewModel(this.NavigationContext);
                            existingData.EngineLogBookSetupId = setupValue;
                            existingData.VesselId = _vesselId;
                            existingData.SequenceNumber = 0;
                            existingData.IsDeleted = false;
                        }

                        // The engine count is stored as text; for example two engines give the
                        // answer "2".
                        if (existingData.SetupAnswer != motorPropulsionViewModel.MainEngineCount.ToString())
                        {
                            // Example: a stored "1" with MainEngineCount 2 rewrites the answer to
                            // "2" and moves the row. The per-engine blocks below then grow each of
                            // their lists to two live rows.
                            existingData.SetupAnswer = motorPropulsionViewModel.MainEngineCount.ToString();

                            var oldData = this._entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                            if (oldData != null)
                            {
                                this._entityCollection.Remove(oldData);
                            }
                            this._entityCollection.Add(existingData);
                        }
                    }

                    // CheckBox - RPM Following up for Main Engine Available for readings
                    {
                        // Per-item pattern: one row per main engine under the same key. Rows are
                        // matched to engines by list position, so row i always describes
                        // MotorPropulsionMainEngineList[i].
                        string setupValue = EngineLogBookSetup.MainEngineRPMFollowingUpAvailableForReading.GetKeyValue();

                        // ToList copies the matching references into a new list. Changes to a
                        // row's flag or answer made through this list show in _entityCollection at
                        // once, because the rows are the same objects. Rows added to the list stay
                        // outside the collection until the swap at the end of the block.
                        List<EngineLogBookVesselSetupViewModel> existingCollection = this._entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).
                                                                                 ToList();
                        // With no main engines every existing row is flagged deleted. The count
                        // checks below then find nothing to add.
                        if (!(motorPropulsionViewModel.MainEngineCount > 0))
                        {
                            if (existingCollection != null && existingCollection.Any())
                            {
                                // These flags act on the shared row objects, so they take effect
                                // even if the worked list is never swapped back in.
                                foreach (var existingData in existingCollection)
                                {
                                    existingData.IsDeleted = true;
                                }
                            }
                        }

                        // When no rows exist yet, a row is built for each engine. Rows made here
                        // have no SetupAnswer and keep the default SequenceNumber until the loop
                        // below fills them.
                        if (existingCollection == null || (existingCollection != null && !existingCollection.Any()))
                        {
                            // The capacity is the engine count. A negative count would throw here
                            // as a list capacity, and zero gives an empty list and skips the loop.
                            existingCollection = new List<EngineLogBookVesselSetupViewModel>(motorPropulsionViewModel.MainEngineCount);

                            // Example: with no rows yet and three engines, rows are built at
                            // positions 0, 1 and 2, to be matched with entries 0 to 2 of
                            // MotorPropulsionMainEngineList.
                            for (int i = 0; i < motorPropulsionViewModel.MainEngineCount; i++)
                            {
                                EngineLogBookVesselSetupViewModel existingData = new EngineLogBookVesselSetupViewModel(this.NavigationContext);
                                existingData.EngineLogBookSetupId = setupValue;
                                existingData.VesselId = _vesselId;
                                existingData.IsDeleted = false;
                                // Rows built here exist only in the local list until the swap
                                // guarded by isDataChanged adds them to the collection.
                                existingCollection.Add(existingData);
                            }
                        }

                        // Rows are only added until the list matches the engine count. Rows past
                        // the count are flagged deleted but stay in the list, so the list length
                        // can stay above the count.
                        if (motorPropulsionViewModel.MainEngineCount > existingCollection.Count)
                        {
                            // Rows are added from the current end of the list up to the engine
                            // count. For example, going from 1 row to 4 engines adds 3 rows.
                            for (int i = existingCollection.Count; i < motorPropulsionViewModel.MainEngineCount; i++)
                            {
                                // Rows added by the grow step are built like the first rows: no
                                // answer and no sequence number yet, both left to the write loop
                                // below.
                                EngineLogBookVesselSetupViewModel newData = new EngineLogBookVesselSetupViewModel(this.NavigationContext);
                                newData.EngineLogBookSetupId = setupValue;
                                newData.VesselId = _vesselId;
                                newData.IsDeleted = false;
                                existingCollection.Add(newData);
                            }
                        }
                        else if (motorPropulsionViewModel.MainEngineCount < existingCollection.Count)
                        {
                            // Trimming runs from the end, so rows for the first engines keep their
                            // answers. For example, going from 3 rows to 1 engine flags rows 2 and
                            // 1 deleted.
                            for (int i = (existingCollection.Count - 1); i >= motorPropulsionViewModel.MainEngineCount; i--)
                            {
                                existingCollection[i].IsDeleted = true;
                            }
                        }

                        // The first MainEngineCount rows are always set live again, so rows
                        // trimmed by an earlier call with fewer engines come back with their old
                        // answers. Example: rows [live, deleted, deleted] and two engines give
                        // [live, live, deleted], and row 1 is only rewritten if its earlier answer
                        // differs.
                        for (int i = 0; i < motorPropulsionViewModel.MainEngineCount; i++)
                        {
                            existingCollection[i].IsDeleted = false;
                        }

                        // isDataChanged records whether any row in this block got a new answer or
                        // sequence number. New rows reach the collection only through the swap it
                        // guards.
                        bool isDataChanged = false;
                        // The bound counts live rows, but rows are read by position. This holds as
                        // long as deleted rows only sit at the end of the list.
                        for (int i = 0; i < existingCollection.Where(x => !x.IsDeleted).Count(); i++)
                        {
                            // When no component is chosen for an engine, the earlier answer is
                            // kept rather than cleared.
                            if (motorPropulsionViewModel.MotorPropulsionMainEngineList[i].Component != null && existingCollection[i].SetupAnswer != motorPropulsionViewModel.MotorPropulsionMainEngineList[i].Component.ComponentId.ToString())
                            {
                                // The answer is the chosen component's id as text. Example: engine
                                // 0 with ComponentId 42 and a row holding "17" is rewritten to
                                // "42" and marks the block changed. MotorPropulsionMainEngineList
                                // must have an entry at each live position i, since it is indexed
                                // directly.
                                existingCollection[i].SetupAnswer = motorPropulsionViewModel.MotorPropulsionMainEngineList[i].Component.ComponentId.ToString();
                                isDataChanged = true;
                            }

                            // SequenceNumber follows the engine's LabelCount, which ties each
                            // answer to its engine number.
                            if (existingCollection[i].SequenceNumber != motorPropulsionViewModel.MotorPropulsionMainEngineList[i].LabelCount)
                            {
                                // LabelCount is copied as it is. The cylinder, turbocharger and
                                // air cooler detail rows later find their engine by this same
                                // number.
                                existingCollection[i].SequenceNumber = motorPropulsionViewModel.MotorPropulsionMainEngineList[i].LabelCount;
                                isDataChanged = true;
                            }
                        }

                        // When anything changed, all rows under this key are swapped for the
                        // worked list, flagged-deleted ones included, so they are still in the
                        // collection when it is saved.
                        if (isDataChanged)
                        {
                            // The old rows are found again by key at swap time, and every row
                            // under this key is removed before the worked list is appended.
                            List<EngineLogBookVesselSetupViewModel> oldCollection = this._entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).
                                                                                                 ToList();
                            // oldCollection is a separate list, so removing from _entityCollection
                            // while walking it does not disturb this loop. Removal is by
                            // reference, so rows that were already present are taken out and then
                            // appended again with the new ones.
                            for (int i = 0; i < oldCollection.Count(); i++)
                            {
                                this._entityCollection.Remove(oldCollection[i]);
                            }
                            // After AddRange, the rows under this key sit at the end of the
                            // collection in position order, flagged rows included.
                            this._entityCollection.AddRange(existingCollection);
                        }
                    }

                    // CheckBox - CylinderCount Following up for Main Engine Available for readings
                    {
                        // Same per-engine pattern, with each engine's cylinder count as the
                        // answer. Unlike the RPM block, zero engines does not flag every row
                        // deleted up front; the trim below does it.
                        string setupValue = EngineLogBookSetup.CylinderCountFollowingupAvailableForReadings.GetKeyValue();
                        // Rows come back in collection order, so position i here lines up with
                        // engine i because earlier swaps appended the worked list in position
                        // order.
                        List<EngineLogBookVesselSetupViewModel> existingCollection = this._entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).
                                                                                 ToList();

                        if (existingCollection == null || (existingCollection != null && !existingCollection.Any()))
                        {
                            // Unlike the other list blocks, no capacity is given here, so a
                            // negative engine count just leaves this list empty.
                            existingCollection = new List<EngineLogBookVesselSetupViewModel>();

                            // Example: with no cylinder count rows yet and two engines, rows 0 and
                            // 1 are built and filled by the write loop below.
                            for (int i = 0; i < motorPropulsionViewModel.MainEngineCount; i++)
                            {
                                EngineLogBookVesselSetupViewModel existingData = new EngineLogBookVesselSetupViewModel(this.NavigationContext);
                                existingData.EngineLogBookSetupId = setupValue;
                                existingData.VesselId = _vesselId;
                                existingData.IsDeleted = false;
                                existingCollection.Add(existingData);
                            }
                        }

                        // Example: two existing rows and four engines add rows at positions 2 and
                        // 3.
                        if (motorPropulsionViewModel.MainEngineCount > existingCollection.Count)
                        {
                            for (int i = existingCollection.Count; i < motorPropulsionViewModel.MainEngineCount; i++)
                            {
                                EngineLogBookVesselSetupViewModel newData = new EngineLogBookVesselSetupViewModel(this.NavigationContext);
                                newData.EngineLogBookSetupId = setupValue;
                                newData.VesselId = _vesselId;
                                newData.IsDeleted = false;
                                existingCollection.Add(newData);
                            }
                        }
                        else if (motorPropulsionViewModel.MainEngineCount < existingCollection.Count)
                        {
                            // Example: five rows and two engines flag rows 4, 3 and 2. With zero
                            // engines every row is flagged, which gives the same result as the
                            // up-front flagging in the RPM block.
                            for (int i = (existingCollection.Count - 1); i >= motorPropulsionViewModel.MainEngineCount; i--)
                            {
                                existingCollection[i].IsDeleted = true;
                            }
                        }

                        // Rows up to the engine count are made live again, so an engine row
                        // trimmed on an earlier call returns with its stored cylinder count.
                        for (int i = 0; i < motorPropulsionViewModel.MainEngineCount; i++)
                        {
                            existingCollection[i].IsDeleted = false;
                        }

                        bool isDataChanged = false;
                        // Each pass through this loop also rebuilds the cylinder detail rows for
                        // engine i.
                        for (int i = 0; i < existingCollection.Where(x => !x.IsDeleted).Count(); i++)
                        {
                            // The cylinder count is stored as text; for example six cylinders give
                            // "6".
                            if (existingCollection[i].SetupAnswer != motorPropulsionViewModel.MotorPropulsionMainEngineList[i].CylinderCount.ToString())
                            {
                                // Example: an engine with eight cylinders and a row holding "6" is
                                // rewritten to "8". If six detail rows exist for that engine, the
                                // nested block below then grows them to eight.
                                existingCollection[i].SetupAnswer = motorPropulsionViewModel.MotorPropulsionMainEngineList[i].CylinderCount.ToString();
                                isDataChanged = true;
                            }

                            if (existingCollection[i].SequenceNumber != motorPropulsionViewModel.MotorPropulsionMainEngineList[i].LabelCount)
                            {
                                // The engine row takes the engine's LabelCount before the nested
                                // lookup, which uses that same LabelCount to find this engine's
                                // cylinder rows.
                                existingCollection[i].SequenceNumber = motorPropulsionViewModel.MotorPropulsionMainEngineList[i].LabelCount;
                                isDataChanged = true;
                            }

                            #region CylinderDetailMapping
                            //Engine - Cylinder Detail
                            {
                                // Cylinder detail rows are looked up by key and by the engine's
                                // LabelCount, so each engine works on its own set of rows.
                                string internalSetupValue = EngineLogBookSetup.Cylinder.GetKeyValue();
                                // The filter also matches rows flagged deleted, so a cylinder row
                                // trimmed on an earlier call is found again and can be revived.
                                // ToList runs at once, so the lambda reads i for the current
                                // engine only.
                                List<EngineLogBookVesselSetupViewModel> existingData = this._entityCollection.Where(x => x.EngineLogBookSetupId == internalSetupValue && x.SequenceNumber == motorPropulsionViewModel.MotorPropulsionMainEngineList[i].LabelCount).ToList();

                                // A zero cylinder count for this engine flags every cylinder row
                                // of this engine deleted.
                                if (!(motorPropulsionViewModel.MotorPropulsionMainEngineList[i].CylinderCount > 0))
                                {
                                    if (existingData != null && existingData.Any())
                                    {
                                        foreach (var existingItem in existingData)
                                        {
                                            // A zero or negative cylinder count brings every row
                                            // of this engine here. The trim step below then
                                            // reaches the same rows again, since zero is below any
                                            // row count.
                                            existingItem.IsDeleted = true;
                                        }
                                    }
                                }

                                // Built to this engine's cylinder count; for example six cylinders
                                // give six fresh rows.
                                if (existingData == null || (existingData != null && !existingData.Any()))
                                {
                                    // The capacity is this engine's cylinder count, so a negative
                                    // value would throw here when the engine has no cylinder rows
                                    // yet.
                                    existingData = new List<EngineLogBookVesselSetupViewModel>(motorPropulsionViewModel.MotorPropulsionMainEngineList[i].CylinderCount);

                                    for (int j = 0; j < motorPropulsionViewModel.MotorPropulsionMainEngineList[i].CylinderCount; j++)
                                    {
                                        EngineLogBookVesselSetupViewModel existingItem = new EngineLogBookVesselSetupViewModel(this.NavigationContext);
                                        existingItem.EngineLogBookSetupId = internalSetupValue;
                                        existingItem.VesselId = _vesselId;
                                        // Unlike the engine-level rows, new cylinder rows get
                                        // their SequenceNumber when they are built, because the
                                        // next call finds them by key and this number alone.
                                        existingItem.SequenceNumber = motorPropulsionViewModel.MotorPropulsionMainEngineList[i].LabelCount;
                                        existingItem.IsDeleted = false;
                                        existingData.Add(existingItem);
                                    }
                                }

                                // Example: an engine with four cylinder rows and six cylinders
                                // adds rows 4 and 5, each stamped with the engine's LabelCount.
                                if (motorPropulsionViewModel.MotorPropulsionMainEngineList[i].CylinderCount > existingData.Count)
                                {
                                    for (int j = existingData.Count; j < motorPropulsionViewModel.MotorPropulsionMainEngineList[i].CylinderCount; j++)
                                    {
                                        EngineLogBookVesselSetupViewModel newData = new EngineLogBookVesselSetupViewModel(this.NavigationContext);
                                        newData.EngineLogBookSetupId = internalSetupValue;
                                        newData.VesselId = _vesselId;
                                        newData.SequenceNumber = motorPropulsionViewModel.MotorPropulsionMainEngineList[i].LabelCount;
                                        newData.IsDeleted = false;
                                        existingData.Add(newData);
                                    }
                                }
                                else if (motorPropulsionViewModel.MotorPropulsionMainEngineList[i].CylinderCount < existingData.Count)
                                {
                                    // Trimming from the end keeps the answers of the lower
                                    // cylinders. For example, six rows and four cylinders flag
                                    // rows 5 and 4.
                                    for (int j = (existingData.Count - 1); j >= motorPropulsionViewModel.MotorPropulsionMainEngineList[i].CylinderCount; j--)
                                    {
                                        existingData[j].IsDeleted = true;
                                    }
                                }

                                // Rows up to the cylinder count are made live again, so a cylinder
                                // trimmed on an earlier call returns with its stored component id.
                                for (int j = 0; j < motorPropulsionViewModel.MotorPropulsionMainEngineList[i].CylinderCount; j++)
                                {
                                    existingData[j].IsDeleted = false;
                                }

                                // When the engine has no cylinder mappings yet, the rows are left
                                // as they are. Mapping j is read for every live row j, so the
                                // mapping list needs at least that many entries.
                                for (int j = 0; j < existingData.Where(x => !x.IsDeleted).Count(); j++)
                                {
                                    // Any() does not depend on j, so it allows writes for every
                                    // row of this engine or for none.
                                    if (motorPropulsionViewModel.MotorPropulsionMainEngineList[i].CylinderMappingCollection.Any())
                                    {
                                        // Mapping j pairs with row j. A mapping without
                                        // ComponentDetail leaves the stored answer in place, and
                                        // otherwise the component id is written as text.
                                        if (motorPropulsionViewModel.MotorPropulsionMainEngineList[i].CylinderMappingCollection[j].ComponentDetail != null && existingData[j].SetupAnswer != motorPropulsionViewModel.MotorPropulsionMainEngineList[i].CylinderMappingCollection[j].ComponentDetail.ComponentId.ToString())
                                        {
                                            existingData[j].SetupAnswer = motorPropulsionViewModel.MotorPropulsionMainEngineList[i].CylinderMappingCollection[j].ComponentDetail.ComponentId.ToString();
                                            isDataChanged = true;
                                        }
                                        // Each cylinder row takes its engine's LabelCount as
                                        // SequenceNumber and its own mapping LabelCount as
                                        // CylinderCounter, so the two together name the engine and
                                        // the cylinder.
                                        if (existingData[j].SequenceNumber != motorPropulsionViewModel.MotorPropulsionMainEngineList[i].LabelCount)
                                        {
                                            existingData[j].SequenceNumber = motorPropulsionViewModel.MotorPropulsionMainEngineList[i].LabelCount;
                                            isDataChanged = true;
                                        }
                                        if (existingData[j].CylinderCounter != motorPropulsionViewModel.MotorPropulsionMainEngineList[i].CylinderMappingCollection[j].LabelCount)
                                        {
                                            // Example: an engine with LabelCount 2 and a mapping
                                            // with LabelCount 3 give the row SequenceNumber 2 and
                                            // CylinderCounter 3.
                                            existingData[j].CylinderCounter = motorPropulsionViewModel.MotorPropulsionMainEngineList[i].CylinderMappingCollection[j].LabelCount;
                                            isDataChanged = true;
                                        }
                                    }

                                }

                                // isDataChanged is shared with the engine-level rows. Once any
                                // earlier change sets it, the cylinder rows are swapped again on
                                // every later engine, and the engine rows are swapped after the
                                // loop.
                                if (isDataChanged)
                                {
                                    // This engine's old cylinder rows are found by key and by the
                                    // engine's LabelCount, removed by reference, and replaced by
                                    // the worked list, flagged rows included.
                                    List<EngineLogBookVesselSetupViewModel> oldCollection = this._entityCollection.Where(x => x.EngineLogBookSetupId == internalSetupValue && x.SequenceNumber == motorPropulsionViewModel.MotorPropulsionMainEngineList[i].LabelCount).
                                                                                                         ToList();
                                    for (int k = 0; k < oldCollection.Count(); k++)
                                    {
                                        this._entityCollection.Remove(oldCollection[k]);
                                    }
                                    this._entityCollection.AddRange(existingData);
                                }
                            }
                            #endregion
                        }

                        // This swap runs when any engine row or any cylinder row of any engine
                        // changed, because both levels share the one flag.
                        if (isDataChanged)
                        {
                            List<EngineLogBookVesselSetupViewModel> oldCollection = this._entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).
                                                                                                 ToList();
                            for (int i = 0; i < oldCollection.Count(); i++)
                            {
                                this._entityCollection.Remove(oldCollection[i]);
                            }
                            this._entityCollection.AddRange(existingCollection);
                        }
                    }

                    // CheckBox - TurboChargers Following up for Main Engine Available for readings
                    {
                        // Same per-engine pattern as the cylinder block, with the turbocharger
                        // count as the answer and turbocharger detail rows nested under it.
                        string setupValue = EngineLogBookSetup.TurboChargersFollowingUpAvailableForReadings.GetKeyValue();
                        // Rows for this key are gathered apart from the cylinder rows, so each of
                        // the three per-engine blocks keeps its own list and its own
                        // isDataChanged.
                        List<EngineLogBookVesselSetupViewModel> existingCollection = this._entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).
                                                                                 ToList();

                        if (existingCollection == null || (existingCollection != null && !existingCollection.Any()))
                        {
                            // The capacity is MainEngineCount, as in the RPM block, so a negative
                            // count would throw here when no rows exist yet.
                            existingCollection = new List<EngineLogBookVesselSetupViewModel>(motorPropulsionViewModel.MainEngineCount);

                            for (int i = 0; i < motorPropulsionViewModel.MainEngineCount; i++)
                            {
                                EngineLogBookVesselSetupViewModel existingData = new EngineLogBookVesselSetupViewModel(this.NavigationContext);
                                existingData.EngineLogBookSetupId = setupValue;
                                existingData.VesselId = _vesselId;
                                existingData.IsDeleted = false;
                                existingCollection.Add(existingData);
                            }
                        }

                        // Example: one existing row and three engines add rows at positions 1 and
                        // 2.
                        if (motorPropulsionViewModel.MainEngineCount > existingCollection.Count)
                        {
                            for (int i = existingCollection.Count; i < motorPropulsionViewModel.MainEngineCount; i++)
                            {
                                EngineLogBookVesselSetupViewModel newData = new EngineLogBookVesselSetupViewModel(this.NavigationContext);
                                newData.EngineLogBookSetupId = setupValue;
                                newData.VesselId = _vesselId;
                                newData.IsDeleted = false;
                                existingCollection.Add(newData);
                            }
                        }
                        else if (motorPropulsionViewModel.MainEngineCount < existingCollection.Count)
                        {
                            // With zero engines this trim flags every turbocharger count row,
                            // because this block has no up-front flagging. For example, two rows
                            // and zero engines flag rows 1 and 0.
                            for (int i = (existingCollection.Count - 1); i >= motorPropulsionViewModel.MainEngineCount; i--)
                            {
                                existingCollection[i].IsDeleted = true;
                            }
                        }

                        // Revival makes the first MainEngineCount rows live, so an engine row
                        // trimmed earlier comes back with its stored count.
                        for (int i = 0; i < motorPropulsionViewModel.MainEngineCount; i++)
                        {
                            existingCollection[i].IsDeleted = false;
                        }

                        // The flag starts fresh for this block, so changes made in the cylinder
                        // block do not force a swap here.
                        bool isDataChanged = false;
                        for (int i = 0; i < existingCollection.Where(x => !x.IsDeleted).Count(); i++)
                        {
                            if (existingCollection[i].SetupAnswer != motorPropulsionViewModel.MotorPropulsionMainEngineList[i].TurboChargersCount.ToString())
                            {
                                // Example: two turbochargers give "2". The nested block below then
                                // sizes this engine's turbocharger rows to two.
                                existingCollection[i].SetupAnswer = motorPropulsionViewModel.MotorPropulsionMainEngineList[i].TurboChargersCount.ToString();
                                isDataChanged = true;
                            }

                            if (existingCollection[i].SequenceNumber != motorPropulsionViewModel.MotorPropulsionMainEngineList[i].LabelCount)
                            {
                                existingCollection[i].SequenceNumber = motorPropulsionViewModel.MotorPropulsionMainEngineList[i].LabelCount;
                                isDataChanged = true;
                            }

                            #region TurboChargersMapping
                            //Engine - TurboChargers
                            {
                                // Turbocharger detail rows are keyed by the turbocharger setup
                                // value and the engine's LabelCount, so each engine keeps its own
                                // rows in the same way as the cylinder rows.
                                string internalSetupValue = EngineLogBookSetup.TurboChargers.GetKeyValue();
                                // Matches rows of this key whose SequenceNumber equals the
                                // engine's LabelCount, flagged ones included, so trimmed
                                // turbocharger rows can be revived.
                                List<EngineLogBookVesselSetupViewModel> existingData = this._entityCollection.Where(x => x.EngineLogBookSetupId == internalSetupValue && x.SequenceNumber == motorPropulsionViewModel.MotorPropulsionMainEngineList[i].LabelCount).ToList();

                                // A zero or negative turbocharger count flags all of this engine's
                                // turbocharger rows on the shared objects.
                                if (!(motorPropulsionViewModel.MotorPropulsionMainEngineList[i].TurboChargersCount > 0))
                                {
                                    if (existingData != null && existingData.Any())
                                    {
                                        foreach (var existingItem in existingData)
                                        {
                                            existingItem.IsDeleted = true;
                                        }
                                    }
                                }

                                if (existingData == null || (existingData != null && !existingData.Any()))
                                {
                                    // The capacity is this engine's turbocharger count, so a
                                    // negative count would throw here when no rows exist yet.
                                    existingData = new List<EngineLogBookVesselSetupViewModel>(motorPropulsionViewModel.MotorPropulsionMainEngineList[i].TurboChargersCount);

                                    for (int j = 0; j < motorPropulsionViewModel.MotorPropulsionMainEngineList[i].TurboChargersCount; j++)
                                    {
                                        EngineLogBookVesselSetupViewModel existingItem = new EngineLogBookVesselSetupViewModel(this.NavigationContext);
                                        existingItem.EngineLogBookSetupId = internalSetupValue;
                                        existingItem.VesselId = _vesselId;
                                        // New turbocharger rows are stamped with the engine's
                                        // LabelCount, which the lookup above uses to find them on
                                        // the next call.
                                        existingItem.SequenceNumber = motorPropulsionViewModel.MotorPropulsionMainEngineList[i].LabelCount;
                                        existingItem.IsDeleted = false;
                                        existingData.Add(existingItem);
                                    }
                                }

                                // Example: one turbocharger row and three turbochargers add rows 1
                                // and 2 for this engine.
                                if (motorPropulsionViewModel.MotorPropulsionMainEngineList[i].TurboChargersCount > existingData.Count)
                                {
                                    for (int j = existingData.Count; j < motorPropulsionViewModel.MotorPropulsionMainEngineList[i].TurboChargersCount; j++)
                                    {
                                        EngineLogBookVesselSetupViewModel newData = new EngineLogBookVesselSetupViewModel(this.NavigationContext);
                                        newData.EngineLogBookSetupId = internalSetupValue;
                                        newData.VesselId = _vesselId;
                                        newData.SequenceNumber = motorPropulsionViewModel.MotorPropulsionMainEngineList[i].LabelCount;
                                        newData.IsDeleted = false;
                                        existingData.Add(newData);
                                    }
                                }
                                else if (motorPropulsionViewModel.MotorPropulsionMainEngineList[i].TurboChargersCount < existingData.Count)
                                {
                                    // Example: three rows and one turbocharger flag rows 2 and 1,
                                    // so turbocharger 0 keeps its component.
                                    for (int j = (existingData.Count - 1); j >= motorPropulsionViewModel.MotorPropulsionMainEngineList[i].TurboChargersCount; j--)
                                    {
                                        existingData[j].IsDeleted = true;
                                    }
                                }

                                // Rows up to the turbocharger count are made live again before the
                                // write loop counts the live rows.
                                for (int j = 0; j < motorPropulsionViewModel.MotorPropulsionMainEngineList[i].TurboChargersCount; j++)
                                {
                                    existingData[j].IsDeleted = false;
                                }

                                for (int j = 0; j < existingData.Where(x => !x.IsDeleted).Count(); j++)
                                {
                                    // Without turbocharger mappings for this engine, nothing is
                                    // written for any row. Rows built on this pass then join the
                                    // collection only if some other change in the block sets the
                                    // shared flag.
                                    if (motorPropulsionViewModel.MotorPropulsionMainEngineList[i].TurboChargerMappingCollection.Any())
                                    {
                                        // Row j takes the component id of mapping j. A mapping
                                        // without ComponentDetail leaves the stored answer as it
                                        // is.
                                        if (motorPropulsionViewModel.MotorPropulsionMainEngineList[i].TurboChargerMappingCollection[j].ComponentDetail != null && existingData[j].SetupAnswer != motorPropulsionViewModel.MotorPropulsionMainEngineList[i].TurboChargerMappingCollection[j].ComponentDetail.ComponentId.ToString())
                                        {
                                            existingData[j].SetupAnswer = motorPropulsionViewModel.MotorPropulsionMainEngineList[i].TurboChargerMappingCollection[j].ComponentDetail.ComponentId.ToString();
                                            isDataChanged = true;
                                        }
                                        if (existingData[j].SequenceNumber != motorPropulsionViewModel.MotorPropulsionMainEngineList[i].LabelCount)
                                        {
                                            existingData[j].SequenceNumber = motorPropulsionViewModel.MotorPropulsionMainEngineList[i].LabelCount;
                                            isDataChanged = true;
                                        }
                                        // CylinderCounter here holds the turbocharger mapping's
                                        // LabelCount, which numbers each turbocharger within its
                                        // engine.
                                        if (existingData[j].CylinderCounter != motorPropulsionViewModel.MotorPropulsionMainEngineList[i].TurboChargerMappingCollection[j].LabelCount)
                                        {
                                            existingData[j].CylinderCounter = motorPropulsionViewModel.MotorPropulsionMainEngineList[i].TurboChargerMappingCollection[j].LabelCount;
                                            isDataChanged = true;
                                        }
                                    }

                                }

                                // Example: if engine 0 changed, engine 1's turbocharger rows are
                                // still removed and appended again, which moves them to the end
                                // without changing their content.
                                if (isDataChanged)
                                {
                                    List<EngineLogBookVesselSetupViewModel> oldCollection = this._entityCollection.Where(x => x.EngineLogBookSetupId == internalSetupValue && x.SequenceNumber == motorPropulsionViewModel.MotorPropulsionMainEngineList[i].LabelCount).
                                                                                                         ToList();
                                    for (int k = 0; k < oldCollection.Count(); k++)
                                    {
                                        this._entityCollection.Remove(oldCollection[k]);
                                    }
                                    this._entityCollection.AddRange(existingData);
                                }
                            }
                            #endregion
                        }

                        // The engine-level turbocharger count rows are swapped once, after every
                        // engine and its detail rows have been worked.
                        if (isDataChanged)
                        {
                            List<EngineLogBookVesselSetupViewModel> oldCollection = this._entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).
                                                                                                 ToList();
                            for (int i = 0; i < oldCollection.Count(); i++)
                            {
                                this._entityCollection.Remove(oldCollection[i]);
                            }
                            this._entityCollection.AddRange(existingCollection);
                        }
                    }

                    // CheckBox - AirCoolers Following up for Main Engine Available for readings
                    {
                        // Same per-engine pattern again, with the air cooler count as the answer
                        // and air cooler detail rows nested under it.
                        string setupValue = EngineLogBookSetup.AirCoolersFollowingUpAvailableForReadings.GetKeyValue();
                        // The air cooler block follows the turbocharger block step for step, with
                        // AirCoolersCount and AirCoolersMappingCollection in place of the
                        // turbocharger members.
                        List<EngineLogBookVesselSetupViewModel> existingCollection = this._entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).
                                                                                 ToList();

                        if (existingCollection == null || (existingCollection != null && !existingCollection.Any()))
                        {
                            existingCollection = new List<EngineLogBookVesselSetupViewModel>(motorPropulsionViewModel.MainEngineCount);

                            for (int i = 0; i < motorPropulsionViewModel.MainEngineCount; i++)
                            {
                                EngineLogBookVesselSetupViewModel existingData = new EngineLogBookVesselSetupViewModel(this.NavigationContext);
                                existingData.EngineLogBookSetupId = setupValue;
                                existingData.VesselId = _vesselId;
                                existingData.IsDeleted = false;
                                existingCollection.Add(existingData);
                            }
                        }

                        // Example: two rows and three engines add one row at position 2.
                        if (motorPropulsionViewModel.MainEngineCount > existingCollection.Count)
                        {
                            for (int i = existingCollection.Count; i < motorPropulsionViewModel.MainEngineCount; i++)
                            {
                                EngineLogBookVesselSetupViewModel newData = new EngineLogBookVesselSetupViewModel(this.NavigationContext);
                                newData.EngineLogBookSetupId = setupValue;
                                newData.VesselId = _vesselId;
                                newData.IsDeleted = false;
                                existingCollection.Add(newData);
                            }
                        }
                        else if (motorPropulsionViewModel.MainEngineCount < existingCollection.Count)
                        {
                            // Example: three rows and two engines flag row 2. With zero engines
                            // every row is flagged here.
                            for (int i = (existingCollection.Count - 1); i >= motorPropulsionViewModel.MainEngineCount; i--)
                            {
                                existingCollection[i].IsDeleted = true;
                            }
                        }

                        // Revival keeps the first MainEngineCount rows live, so their stored air
                        // cooler counts come back when the engine count grows again.
                        for (int i = 0; i < motorPropulsionViewModel.MainEngineCount; i++)
                        {
                            existingCollection[i].IsDeleted = false;
                        }

                        // A fresh flag for this block, apart from the turbocharger and cylinder
                        // flags.
                        bool isDataChanged = false;
                        for (int i = 0; i < existingCollection.Where(x => !x.IsDeleted).Count(); i++)
                        {
                            if (existingCollection[i].SetupAnswer != motorPropulsionViewModel.MotorPropulsionMainEngineList[i].AirCoolersCount.ToString())
                            {
                                // Example: four air coolers give "4", and the nested block below
                                // then sizes this engine's air cooler rows to four.
                                existingCollection[i].SetupAnswer = motorPropulsionViewModel.MotorPropulsionMainEngineList[i].AirCoolersCount.ToString();
                                isDataChanged = true;
                            }

                            if (existingCollection[i].SequenceNumber != motorPropulsionViewModel.MotorPropulsionMainEngineList[i].LabelCount)
                            {
                                existingCollection[i].SequenceNumber = motorPropulsionViewModel.MotorPropulsionMainEngineList[i].LabelCount;
                                isDataChanged = true;
                            }

                            #region AirCoolersMapping
                            //Engine - AirCoolers
                            {
                                // Air cooler detail rows use the AirCoolers key and are grouped
                                // per engine by SequenceNumber, as the cylinder and turbocharger
                                // rows are.
                                string internalSetupValue = EngineLogBookSetup.AirCoolers.GetKeyValue();
                                // Flagged rows are matched too, so an air cooler row trimmed
                                // earlier can be revived by the steps below.
                                List<EngineLogBookVesselSetupViewModel> existingData = this._entityCollection.Where(x => x.EngineLogBookSetupId == internalSetupValue && x.SequenceNumber == motorPropulsionViewModel.MotorPropulsionMainEngineList[i].LabelCount).ToList();

                                // A zero or negative air cooler count flags all of this engine's
                                // air cooler rows.
                                if (!(motorPropulsionViewModel.MotorPropulsionMainEngineList[i].AirCoolersCount > 0))
                                {
                                    if (existingData != null && existingData.Any())
                                    {
                                        foreach (var existingItem in existingData)
                                        {
                                            existingItem.IsDeleted = true;
                                        }
                                    }
                                }

                                if (existingData == null || (existingData != null && !existingData.Any()))
                                {
                                    // The capacity is this engine's air cooler count, so a
                                    // negative value would throw here when no rows exist yet.
                                    existingData = new List<EngineLogBookVesselSetupViewModel>(motorPropulsionViewModel.MotorPropulsionMainEngineList[i].AirCoolersCount);

                                    for (int j = 0; j < motorPropulsionViewModel.MotorPropulsionMainEngineList[i].AirCoolersCount; j++)
                                    {
                                        EngineLogBookVesselSetupViewModel existingItem = new EngineLogBookVesselSetupViewModel(this.NavigationContext);
                                        existingItem.EngineLogBookSetupId = internalSetupValue;
                                        existingItem.VesselId = _vesselId;
                                        // The engine's LabelCount is set at creation, so the next
                                        // call's lookup finds this row under its engine.
                                        existingItem.SequenceNumber = motorPropulsionViewModel.MotorPropulsionMainEngineList[i].LabelCount;
                                        existingItem.IsDeleted = false;
                                        existingData.Add(existingItem);
                                    }
                                }

                                // Example: two air cooler rows and four air coolers add rows 2 and
                                // 3 for this engine.
                                if (motorPropulsionViewModel.MotorPropulsionMainEngineList[i].AirCoolersCount > existingData.Count)
                                {
                                    for (int j = existingData.Count; j < motorPropulsionViewModel.MotorPropulsionMainEngineList[i].AirCoolersCount; j++)
                                    {
                                        EngineLogBookVesselSetupViewModel newData = new EngineLogBookVesselSetupViewModel(this.NavigationContext);
                                        newData.EngineLogBookSetupId = internalSetupValue;
                                        newData.VesselId = _vesselId;
                                        newData.SequenceNumber = motorPropulsionViewModel.MotorPropulsionMainEngineList[i].LabelCount;
                                        newData.IsDeleted = false;
                                        existingData.Add(newData);
                                    }
                                }
                                else if (motorPropulsionViewModel.MotorPropulsionMainEngineList[i].AirCoolersCount < existingData.Count)
                                {
                                    // Example: four rows and one air cooler flag rows 3, 2 and 1.
                                    for (int j = (existingData.Count - 1); j >= motorPropulsionViewModel.MotorPropulsionMainEngineList[i].AirCoolersCount; j--)
                                    {
                                        existingData[j].IsDeleted = true;
                                    }
                                }

                                // The first AirCoolersCount rows are made live again so the write
                                // loop covers them.
                                for (int j = 0; j < motorPropulsionViewModel.MotorPropulsionMainEngineList[i].AirCoolersCount; j++)
                                {
                                    existingData[j].IsDeleted = false;
                                }

                                for (int j = 0; j < existingData.Where(x => !x.IsDeleted).Count(); j++)
                                {
                                    // With an empty mapping collection this engine's air cooler
                                    // rows get no writes, and any built on this pass are added
                                    // only if the shared flag is set elsewhere.
                                    if (motorPropulsionViewModel.MotorPropulsionMainEngineList[i].AirCoolersMappingCollection.Any())
                                    {
                                        // Mapping j supplies row j. A mapping without
                                        // ComponentDetail keeps the earlier answer.
                                        if (motorPropulsionViewModel.MotorPropulsionMainEngineList[i].AirCoolersMappingCollection[j].ComponentDetail != null && existingData[j].SetupAnswer != motorPropulsionViewModel.MotorPropulsionMainEngineList[i].AirCoolersMappingCollection[j].ComponentDetail.ComponentId.ToString())
                                        {
                                            existingData[j].SetupAnswer = motorPropulsionViewModel.MotorPropulsionMainEngineList[i].AirCoolersMappingCollection[j].ComponentDetail.ComponentId.ToString();
                                            isDataChanged = true;
                                        }
                                        if (existingData[j].SequenceNumber != motorPropulsionViewModel.MotorPropulsionMainEngineList[i].LabelCount)
                                        {
                                            existingData[j].SequenceNumber = motorPropulsionViewModel.MotorPropulsionMainEngineList[i].LabelCount;
                                            isDataChanged = true;
                                        }
                                        // CylinderCounter holds the air cooler mapping's
                                        // LabelCount, which numbers each air cooler within its
                                        // engine.
                                        if (existingData[j].CylinderCounter != motorPropulsionViewModel.MotorPropulsionMainEngineList[i].AirCoolersMappingCollection[j].LabelCount)
                                        {
                                            existingData[j].CylinderCounter = motorPropulsionViewModel.MotorPropulsionMainEngineList[i].AirCoolersMappingCollection[j].LabelCount;
                                            isDataChanged = true;
                                        }
                                    }

                                }

                                // This swap also runs for engines whose own air cooler rows did
                                // not change once the shared flag is set, moving them to the end
                                // of the collection.
                                if (isDataChanged)
                                {
                                    List<EngineLogBookVesselSetupViewModel> oldCollection = this._entityCollection.Where(x => x.EngineLogBookSetupId == internalSetupValue && x.SequenceNumber == motorPropulsionViewModel.MotorPropulsionMainEngineList[i].LabelCount).
                                                                                                         ToList();
                                    for (int k = 0; k < oldCollection.Count(); k++)
                                    {
                                        this._entityCollection.Remove(oldCollection[k]);
                                    }
                                    this._entityCollection.AddRange(existingData);
                                }
                            }
                            #endregion
                        }

                        // The engine-level air cooler count rows are replaced by the worked list,
                        // flagged rows included.
                        if (isDataChanged)
                        {
                            List<EngineLogBookVesselSetupViewModel> oldCollection = this._entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).
                                                                                                 ToList();
                            for (int i = 0; i < oldCollection.Count(); i++)
                            {
                                this._entityCollection.Remove(oldCollection[i]);
                            }
                            this._entityCollection.AddRange(existingCollection);
                        }
                    }

                    // CheckBox - Revolution Counter available
                    {
                        // Single yes/no answer. IsDeleted is never changed for an existing row
                        // here, so the row keeps whatever flag it has.
                        string setupValue = EngineLogBookSetup.RevolutionCounterAvailable.GetKeyValue();
                        EngineLogBookVesselSetupViewModel existingData = this._entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).
                                                                                             FirstOrDefault();

                        if (existingData == null)
                        {
                            existingData = new EngineLogBookVesselSetupViewModel(this.NavigationContext);
                            existingData.EngineLogBookSetupId = setupValue;
                            existingData.VesselId = _vesselId;
                            existingData.SequenceNumber = 0;
                            existingData.IsDeleted = false;
                        }

                        // Yes/no answers are stored as "Y" or "N".
                        string compareValue = motorPropulsionViewModel.IsRevolutionCounterAvailable ? "Y" : "N";

                        // Example: IsRevolutionCounterAvailable true with a stored "N" writes "Y"
                        // and moves the row to the end of the collection.
                        if (existingData.SetupAnswer != compareValue)
                        {
                            existingData.SetupAnswer = compareValue;

                            var oldData = this._entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                            if (oldData != null)
                            {
                                this._entityCollection.Remove(oldData);
                            }
                            this._entityCollection.Add(existingData);
                        }
                    }

                    // Checkbox - Indicator Camshaft & Tank Access Possible available
                    {
                        // Same yes/no steps, with the answer read from the motor's
                        // IsCamshaftTankAvailable.
                        string setupValue = EngineLogBookSetup.IndicatorCamshaftTankIsAvailable.GetKeyValue();
                        EngineLogBookVesselSetupViewModel existingData = this._entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).
                                                                                             FirstOrDefault();

                        if (existingData == null)
                        {
                            existingData = new EngineLogBookVesselSetupViewModel(this.NavigationContext);
                            existingData.EngineLogBookSetupId = setupValue;
                            existingData.VesselId = _vesselId;
                            existingData.SequenceNumber = 0;
                            existingData.IsDeleted = false;
                        }

                        string compareValue = motorPropulsionViewModel.IsCamshaftTankAvailable ? "Y" : "N";

                        // Example: a new row and a false flag give "N", and the row is appended if
                        // its constructor SetupAnswer differs from "N".
                        if (existingData.SetupAnswer != compareValue)
                        {
                            existingData.SetupAnswer = compareValue;

                            var oldData = this._entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                            if (oldData != null)
                            {
                                this._entityCollection.Remove(oldData);
                            }
                            this._entityCollection.Add(existingData);
                        }
                    }

                    // Checkbox - Indicator Crankpin Bearing Available
                    {
                        string setupValue = EngineLogBookSetup.IndicatorCrankpinBearingIsAvailable.GetKeyValue();
                        EngineLogBookVesselSetupViewModel existingData = this._entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).
                                                                                             FirstOrDefault();

                        if (existingData == null)
                        {
                            existingData = new EngineLogBookVesselSetupViewModel(this.NavigationContext);
                            existingData.EngineLogBookSetupId = setupValue;
                            existingData.VesselId = _vesselId;
                            existingData.SequenceNumber = 0;
                            existingData.IsDeleted = false;
                        }

                        // This answer is filed under the crankpin bearing key, but its value is
                        // read from the crankpin bearing motoring on board flag.
                        string compareValue = motorPropulsionViewModel.IsSelectedCrankpinBearingMotoringOnboardAvailable ? "Y" : "N";

                        // Example: a stored "Y" with the flag now false rewrites the answer to "N"
                        // and moves the row.
                        if (existingData.SetupAnswer != compareValue)
                        {
                            existingData.SetupAnswer = compareValue;

                            var oldData = this._entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                            if (oldData != null)
                            {
                                this._entityCollection.Remove(oldData);
                            }
                            this._entityCollection.Add(existingData);
                        }
                    }

                    // Checkbox - Indicator Main Bearing Available
                    {
                        // Yes/no answer read from IsMainBearingMotoringOnboardAvailable, written
                        // only when it differs from the stored text.
                        string setupValue = EngineLogBookSetup.IndicatorMainBearingIsAvailable.GetKeyValue();
                        EngineLogBookVesselSetupViewModel existingData = this._entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).
                                                                                             FirstOrDefault();

                        if (existingData == null)
                        {
                            existingData = new EngineLogBookVesselSetupViewModel(this.NavigationContext);
                            existingData.EngineLogBookSetupId = setupValue;
                            existingData.VesselId = _vesselId;
                            existingData.SequenceNumber = 0;
                            existingData.IsDeleted = false;
                        }

                        string compareValue = motorPropulsionViewModel.IsMainBearingMotoringOnboardAvailable ? "Y" : "N";

                        // Unchanged input leaves this row where it is, so calling the method again
                        // makes no further change here.
                        if (existingData.SetupAnswer != compareValue)
                        {
                            existingData.SetupAnswer = compareValue;

                            var oldData = this._entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                            if (oldData != null)
                            {
                                this._entityCollection.Remove(oldData);
                            }
                            this._entityCollection.Add(existingData);
                        }
                    }
                }

                // Checkbox - GearBox
                {
                    // The gear box flag row is kept for every propulsion type. The gear box count
                    // row below is flagged deleted whenever this flag is off.
                    string setupValue = EngineLogBookSetup.GearBoxIsAvailable.GetKeyValue();
                    EngineLogBookVesselSetupViewModel existingData = this._entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).
                                                                                         FirstOrDefault();

                    if (existingData == null)
                    {
                        existingData = new EngineLogBookVesselSetupViewModel(this.NavigationContext);
                        existingData.EngineLogBookSetupId = setupValue;
                        existingData.VesselId = _vesselId;
                        existingData.SequenceNumber = 0;
                        existingData.IsDeleted = false;
                    }

                    // From here on, values are read from the selected propulsion itself, so they
                    // apply to every propulsion type.
                    string compareValue = _selectedPropulsionViewModel.IsGearBoxAvailable ? "Y" : "N";

                    // Example: turning the gear box off rewrites a stored "Y" to "N" and moves the
                    // row, and the count block then flags its row.
                    if (existingData.SetupAnswer != compareValue)
                    {
                        existingData.SetupAnswer = compareValue;

                        var oldData = this._entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                        if (oldData != null)
                        {
                            this._entityCollection.Remove(oldData);
                        }
                        this._entityCollection.Add(existingData);
                    }
                }

                // GearBoxCount
                {
                    string setupValue = EngineLogBookSetup.GearBoxCount.GetKeyValue();
                    EngineLogBookVesselSetupViewModel existingData = this._entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).
                                                                                         FirstOrDefault();

                    // Without a gear box, an existing count row is flagged deleted and no new row
                    // is made.
                    if (!_selectedPropulsionViewModel.IsGearBoxAvailable)
                    {
                        // Only an existing row is flagged. It is already in the collection, so no
                        // re-add is needed, and a missing row is simply not built.
                        if (existingData != null)
                            existingData.IsDeleted = true;
                    }
                    else
                    {
                        if (existingData == null)
                        {
                            existingData = new EngineLogBookVesselSetupViewModel(this.NavigationContext);
                            existingData.EngineLogBookSetupId = setupValue;
                            existingData.VesselId = _vesselId;
                            existingData.SequenceNumber = 0;
                            existingData.IsDeleted = false;
                        }

                        // Clearing IsDeleted here revives a row flagged on an earlier call when
                        // the gear box was off. That row is already in the collection, so the
                        // revival holds even when the count is unchanged and the re-add below is
                        // skipped.
                        existingData.IsDeleted = false;

                        if (existingData.SetupAnswer != _selectedPropulsionViewModel.GearBoxCount.ToString())
                        {
                            // Example: with the gear box back on, a stored "2" and GearBoxCount 2
                            // revive the row without moving it, while GearBoxCount 3 also rewrites
                            // it to "3".
                            existingData.SetupAnswer = _selectedPropulsionViewModel.GearBoxCount.ToString();

                            var oldData = this._entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                            if (oldData != null)
                            {
                                this._entityCollection.Remove(oldData);
                            }
                            this._entityCollection.Add(existingData);
                        }
                    }
                }

                // Checkbox - Flowmeter
                {
                    // The flow meter flag, the common flow meter flag and the flow meter count all
                    // depend on IsFlowMeterAvailable, so the three rows are flagged or revived
                    // together.
                    string setupValue = EngineLogBookSetup.FlowMeterIsAvailable.GetKeyValue();
                    EngineLogBookVesselSetupViewModel existingData = this._entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).
                                                                                         FirstOrDefault();

                    // With no flow meter, the row is flagged deleted and no "N" is written. When
                    // it is present, the answer can only be "Y".
                    if (!_selectedPropulsionViewModel.IsFlowMeterAvailable)
                    {
                        // The row keeps its stored "Y" text while flagged; only IsDeleted changes.
                        if (existingData != null)
                            existingData.IsDeleted = true;
                    }
                    else
                    {
                        if (existingData == null)
                        {
                            existingData = new EngineLogBookVesselSetupViewModel(this.NavigationContext);
                            existingData.EngineLogBookSetupId = setupValue;
                            existingData.VesselId = _vesselId;
                            existingData.SequenceNumber = 0;
                            existingData.IsDeleted = false;
                        }

                        // Revives a row flagged when the flow meter was off earlier, whether or
                        // not its answer changes below.
                        existingData.IsDeleted = false;

                        string compareValue = _selectedPropulsionViewModel.IsFlowMeterAvailable ? "Y" : "N";

                        if (existingData.SetupAnswer != compareValue)
                        {
                            // Example: a new row built on the first call with a flow meter gets
                            // "Y" if its constructor SetupAnswer differs and is appended.
                            existingData.SetupAnswer = compareValue;

                            var oldData = this._entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                            if (oldData != null)
                            {
                                this._entityCollection.Remove(oldData);
                            }
                            this._entityCollection.Add(existingData);
                        }
                    }
                }

                // Checkbox - Common Flowmeter
                {
                    string setupValue = EngineLogBookSetup.CommonFlowMeterIsAvailable.GetKeyValue();
                    EngineLogBookVesselSetupViewModel existingData = this._entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).
                                                                                         FirstOrDefault();

                    // The common flow meter answer is kept only while a flow meter is present; its
                    // value comes from the separate common flow meter flag.
                    if (!_selectedPropulsionViewModel.IsFlowMeterAvailable)
                    {
                        // With no flow meter the common flow meter row is flagged, but its stored
                        // "Y" or "N" is left as it is.
                        if (existingData != null)
                            existingData.IsDeleted = true;
                    }
                    else
                    {
                        if (existingData == null)
                        {
                            existingData = new EngineLogBookVesselSetupViewModel(this.NavigationContext);
                            existingData.EngineLogBookSetupId = setupValue;
                            existingData.VesselId = _vesselId;
                            existingData.SequenceNumber = 0;
                            existingData.IsDeleted = false;
                        }

                        // The common flow meter row is made live again whenever a flow meter is
                        // present.
                        existingData.IsDeleted = false;

                        string compareValue = _selectedPropulsionViewModel.IsCommonFlowMeterAvailable ? "Y" : "N";

                        if (existingData.SetupAnswer != compareValue)
                        {
                            // Example: flow meter on with the common flag off stores "N". Turning
                            // the flow meter off afterwards flags that "N" row without changing
                            // its text.
                            existingData.SetupAnswer = compareValue;

                            var oldData = this._entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                            if (oldData != null)
                            {
                                this._entityCollection.Remove(oldData);
                            }
                            this._entityCollection.Add(existingData);
                        }
                    }
                }

                // Flowmeter Count
                {
                    string setupValue = EngineLogBookSetup.NumberOfFlowMeters.GetKeyValue();
                    EngineLogBookVesselSetupViewModel existingData = this._entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).
                                                                                         FirstOrDefault();

                    if (!_selectedPropulsionViewModel.IsFlowMeterAvailable)
                    {
                        // Only an existing count row is flagged; no row is built while the flow
                        // meter is off.
                        if (existingData != null)
                            existingData.IsDeleted = true;
                    }
                    else
                    {
                        if (existingData == null)
                        {
                            existingData = new EngineLogBookVesselSetupViewModel(this.NavigationContext);
                            existingData.EngineLogBookSetupId = setupValue;
                            existingData.VesselId = _vesselId;
                            existingData.SequenceNumber = 0;
                            existingData.IsDeleted = false;
                        }

                        // A flow meter count row flagged earlier is revived before its count is
                        // compared.
                        existingData.IsDeleted = false;

                        if (existingData.SetupAnswer != _selectedPropulsionViewModel.FlowMeterCount.ToString())
                        {
                            // Example: three flow meters give "3", replacing a stored "2" and
                            // moving the row.
                            existingData.SetupAnswer = _selectedPropulsionViewModel.FlowMeterCount.ToString();

                            var oldData = this._entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                            if (oldData != null)
                            {
                                this._entityCollection.Remove(oldData);
                            }
                            this._entityCollection.Add(existingData);
                        }
                    }
                }

                // Time Slot Type
                {
                    // The time slot type is written for every propulsion type, and this block
                    // never flags its row deleted.
                    string setupValue = EngineLogBookSetup.TimeSlotType.GetKeyValue();
                    EngineLogBookVesselSetupViewModel existingData = this._entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).
                                                                                         FirstOrDefault();

                    if (existingData == null)
                    {
                        existingData = new EngineLogBookVesselSetupViewModel(this.NavigationContext);
                        existingData.EngineLogBookSetupId = setupValue;
                        existingData.VesselId = _vesselId;
                        existingData.SequenceNumber = 0;
                        existingData.IsDeleted = false;
                    }

                    // The selected time slot type is stored through its key value.
                    string compareValue = _selectedPropulsionViewModel.SelectedTimeSlotType.GetKeyValue();

                    if (existingData.SetupAnswer != compareValue)
                    {
                        // A change of selected time slot type rewrites the row with the new key
                        // value and moves it to the end.
                        existingData.SetupAnswer = compareValue;

                        var oldData = this._entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                        if (oldData != null)
                        {
                            this._entityCollection.Remove(oldData);
                        }
                        this._entityCollection.Add(existingData);
                    }
                }

                // Propeller Count
                {
                    // The propeller count row is a single answer with no IsDeleted handling. The
                    // next two blocks build one row per propeller from the same PropellerCount.
                    string setupValue = EngineLogBookSetup.NumberOfPropeller.GetKeyValue();
                    EngineLogBookVesselSetupViewModel existingData = this._entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).
                                                                                         FirstOrDefault();

                    if (existingData == null)
                    {
                        existingData = new EngineLogBookVesselSetupViewModel(this.NavigationContext);
                        existingData.EngineLogBookSetupId = setupValue;
                        existingData.VesselId = _vesselId;
                        existingData.SequenceNumber = 0;
                        existingData.IsDeleted = false;
                    }

                    string compareValue = _selectedPropulsionViewModel.PropellerCount.ToString();

                    if (existingData.SetupAnswer != compareValue)
                    {
                        // Example: two propellers give "2".
                        existingData.SetupAnswer = compareValue;

                        var oldData = this._entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                        if (oldData != null)
                        {
                            this._entityCollection.Remove(oldData);
                        }
                        this._entityCollection.Add(existingData);
                    }
                }

                // CheckBox - RPM Following up for Propeller Available for readings
                {
                    // Per-propeller rows follow the same grow, trim and positional pattern as the
                    // per-engine blocks. Row i matches PropellerPitchCollection[i].
                    string setupValue = EngineLogBookSetup.PropellerRPMFollowingUpAvailableForReading.GetKeyValue();

                    // Gathers every row under the propeller RPM key in collection order, flagged
                    // ones included.
                    List<EngineLogBookVesselSetupViewModel> existingCollection = this._entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).
                                                                             ToList();
                    // With zero propellers every row is flagged deleted.
                    if (!(_selectedPropulsionViewModel.PropellerCount > 0))
                    {
                        if (existingCollection != null && existingCollection.Any())
                        {
                            foreach (var existingData in existingCollection)
                            {
                                // With zero propellers, the trim step below reaches these same
                                // rows again, since every row count is above zero.
                                existingData.IsDeleted = true;
                            }
                        }
                    }

                    if (existingCollection == null || (existingCollection != null && !existingCollection.Any()))
                    {
                        // The capacity is PropellerCount, so a negative count would throw here
                        // when no rows exist yet.
                        existingCollection = new List<EngineLogBookVesselSetupViewModel>(_selectedPropulsionViewModel.PropellerCount);

                        // Example: two propellers with no rows yet build rows 0 and 1, to be
                        // matched with PropellerPitchCollection[0] and [1].
                        for (int i = 0; i < _selectedPropulsionViewModel.PropellerCount; i++)
                        {
                            EngineLogBookVesselSetupViewModel existingData = new EngineLogBookVesselSetupViewModel(this.NavigationContext);
                            existingData.EngineLogBookSetupId = setupValue;
                            existingData.VesselId = _vesselId;
                            existingData.IsDeleted = false;
                            existingCollection.Add(existingData);

                        }
                    }

                    if (_selectedPropulsionViewModel.PropellerCount > existingCollection.Count)
                    {
                        for (int i = existingCollection.Count; i < _selectedPropulsionViewModel.PropellerCount; i++)
                        {
                            EngineLogBookVesselSetupViewModel newData = new EngineLogBookVesselSetupViewModel(this.NavigationContext);
                            newData.EngineLogBookSetupId = setupValue;
                            newData.VesselId = _vesselId;
                            newData.IsDeleted = false;
                            // Example: one row and three propellers add rows 1 and 2.
                            existingCollection.Add(newData);
                        }
                    }
                    else if (_selectedPropulsionViewModel.PropellerCount < existingCollection.Count)
                    {
                        for (int i = (existingCollection.Count - 1); i >= _selectedPropulsionViewModel.PropellerCount; i--)
                        {
                            // Example: three rows and one propeller flag rows 2 and 1, so
                            // propeller 0 keeps its stored pitch.
                            existingCollection[i].IsDeleted = true;
                        }
                    }

                    for (int i = 0; i < _selectedPropulsionViewModel.PropellerCount; i++)
                    {
                        // The first PropellerCount rows are made live again, reviving pitch rows
                        // trimmed on an earlier call.
                        existingCollection[i].IsDeleted = false;
                    }

                    // A fresh flag for the pitch rows alone.
                    bool isDataChanged = false;
                    for (int i = 0; i < existingCollection.Where(x => !x.IsDeleted).Count(); i++)
                    {
                        // The pitch is stored as text and is written even when no component is
                        // chosen.
                        if (existingCollection[i].SetupAnswer != _selectedPropulsionViewModel.PropellerPitchCollection[i].Pitch.ToString())
                        {
                            // Pitch is compared as text, so the stored answer changes whenever the
                            // ToString form of the pitch changes. PropellerPitchCollection must
                            // have an entry at each live position.
                            existingCollection[i].SetupAnswer = _selectedPropulsionViewModel.PropellerPitchCollection[i].Pitch.ToString();
                            isDataChanged = true;
                        }

                        if (existingCollection[i].SequenceNumber != _selectedPropulsionViewModel.PropellerPitchCollection[i].LabelCount)
                        {
                            // Each propeller row takes its LabelCount as SequenceNumber, tying the
                            // row to its propeller number.
                            existingCollection[i].SequenceNumber = _selectedPropulsionViewModel.PropellerPitchCollection[i].LabelCount;
                            isDataChanged = true;
                        }
                    }

                    if (isDataChanged)
                    {
                        List<EngineLogBookVesselSetupViewModel> oldCollection = this._entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).
                                                                                             ToList();
                        for (int i = 0; i < oldCollection.Count(); i++)
                        {
                            this._entityCollection.Remove(oldCollection[i]);
                        }
                        // All pitch rows under this key are replaced by the worked list, which
                        // moves them to the end in position order.
                        this._entityCollection.AddRange(existingCollection);
                    }
                }

                // CheckBox - Propeller Count Following up Available for readings
                {
                    // Same per-propeller pattern, but the answer is the propeller component id.
                    // When no component is chosen, the earlier answer is kept.
                    string setupValue = EngineLogBookSetup.PropellerCountFollowingupAvailableForReadings.GetKeyValue();
                    // The component rows use their own key, so they are sized and swapped apart
                    // from the pitch rows even though both follow PropellerCount.
                    List<EngineLogBookVesselSetupViewModel> existingCollection = this._entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).
                                                                             ToList();
                    if (!(_selectedPropulsionViewModel.PropellerCount > 0))
                    {
                        if (existingCollection != null && existingCollection.Any())
                        {
                            foreach (var existingData in existingCollection)
                            {
                                existingData.IsDeleted = true;
                            }
                        }
                    }

                    if (existingCollection == null || (existingCollection != null && !existingCollection.Any()))
                    {
                        // The capacity is PropellerCount, as in the pitch block.
                        existingCollection = new List<EngineLogBookVesselSetupViewModel>(_selectedPropulsionViewModel.PropellerCount);

                        for (int i = 0; i < _selectedPropulsionViewModel.PropellerCount; i++)
                        {
                            EngineLogBookVesselSetupViewModel existingData = new EngineLogBookVesselSetupViewModel(this.NavigationContext);
                            existingData.EngineLogBookSetupId = setupValue;
                            existingData.VesselId = _vesselId;
                            existingData.IsDeleted = false;
                            existingCollection.Add(existingData);
                        }
                    }

                    if (_selectedPropulsionViewModel.PropellerCount > existingCollection.Count)
                    {
                        for (int i = existingCollection.Count; i < _selectedPropulsionViewModel.PropellerCount; i++)
                        {
                            EngineLogBookVesselSetupViewModel newData = new EngineLogBookVesselSetupViewModel(this.NavigationContext);
                            newData.EngineLogBookSetupId = setupValue;
                            newData.VesselId = _vesselId;
                            newData.IsDeleted = false;
                            // Rows added here have no answer until a component is chosen for their
                            // propeller.
                            existingCollection.Add(newData);
                        }
                    }
                    else if (_selectedPropulsionViewModel.PropellerCount < existingCollection.Count)
                    {
                        for (int i = (existingCollection.Count - 1); i >= _selectedPropulsionViewModel.PropellerCount; i--)
                        {
                            // Example: two rows and one propeller flag row 1.
                            existingCollection[i].IsDeleted = true;
                        }
                    }

                    for (int i = 0; i < _selectedPropulsionViewModel.PropellerCount; i++)
                    {
                        // The first PropellerCount rows are set live again before the write loop
                        // counts live rows.
                        existingCollection[i].IsDeleted = false;
                    }

                    bool isDataChanged = false;
                    for (int i = 0; i < existingCollection.Where(x => !x.IsDeleted).Count(); i++)
                    {
                        if (_selectedPropulsionViewModel.PropellerPitchCollection[i].Component != null && existingCollection[i].SetupAnswer != _selectedPropulsionViewModel.PropellerPitchCollection[i].Component.ComponentId.ToString())
                        {
                            // Example: propeller 1 with ComponentId 7 and a row holding "7" leaves
                            // the answer alone, and only its SequenceNumber may still change.
                            existingCollection[i].SetupAnswer = _selectedPropulsionViewModel.PropellerPitchCollection[i].Component.ComponentId.ToString();
                            isDataChanged = true;
                        }

                        if (existingCollection[i].SequenceNumber != _selectedPropulsionViewModel.PropellerPitchCollection[i].LabelCount)
                        {
                            existingCollection[i].SequenceNumber = _selectedPropulsionViewModel.PropellerPitchCollection[i].LabelCount;
                            isDataChanged = true;
                        }
                    }

                    if (isDataChanged)
                    {
                        List<EngineLogBookVesselSetupViewModel> oldCollection = this._entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).
                                                                                             ToList();
                        for (int i = 0; i < oldCollection.Count(); i++)
                        {
                            this._entityCollection.Remove(oldCollection[i]);
                        }
                        // The component rows under this key are replaced by the worked list,
                        // flagged rows included.
                        this._entityCollection.AddRange(existingCollection);
                    }
                }

                // Checkbox - Torsionmeter
                {
                    string setupValue = EngineLogBookSetup.TorsionMeterIsAvailable.GetKeyValue();
                    EngineLogBookVesselSetupViewModel existingData = this._entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).
                                                                                         FirstOrDefault();

                    if (existingData == null)
                    {
                        existingData = new EngineLogBookVesselSetupViewModel(this.NavigationContext);
                        existingData.EngineLogBookSetupId = setupValue;
                        existingData.VesselId = _vesselId;
                        existingData.SequenceNumber = 0;
                        existingData.IsDeleted = false;
                    }

                    // The torsion meter flag is always written as "Y" or "N". The count row below
                    // exists only while the flag is set.
                    string compareValue = _selectedPropulsionViewModel.IsTorsionMeterAvailable ? "Y" : "N";

                    if (existingData.SetupAnswer != compareValue)
                    {
                        // Example: turning the torsion meter on rewrites "N" to "Y", and the count
                        // block below then builds or revives its row.
                        existingData.SetupAnswer = compareValue;

                        var oldData = this._entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                        if (oldData != null)
                        {
                            this._entityCollection.Remove(oldData);
                        }
                        this._entityCollection.Add(existingData);
                    }
                }

                // Torsionmeter Count
                {
                    string setupValue = EngineLogBookSetup.NumberOfTorsionMeters.GetKeyValue();
                    EngineLogBookVesselSetupViewModel existingData = this._entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).
                                                                                         FirstOrDefault();

                    if (!_selectedPropulsionViewModel.IsTorsionMeterAvailable)
                    {
                        // With the torsion meter off, the count row is flagged but its old count
                        // text is kept.
                        if (existingData != null)
                            existingData.IsDeleted = true;
                    }
                    else
                    {
                        if (existingData == null)
                        {
                            existingData = new EngineLogBookVesselSetupViewModel(this.NavigationContext);
                            existingData.EngineLogBookSetupId = setupValue;
                            existingData.VesselId = _vesselId;
                            existingData.SequenceNumber = 0;
                            existingData.IsDeleted = false;
                        }

                        // A count row flagged while the torsion meter was off is revived here,
                        // even if its count then matches.
                        existingData.IsDeleted = false;

                        if (existingData.SetupAnswer != _selectedPropulsionViewModel.TorsionMeterCount.ToString())
                        {
                            // Example: two torsion meters give "2", replacing a stored "1" and
                            // moving the row.
                            existingData.SetupAnswer = _selectedPropulsionViewModel.TorsionMeterCount.ToString();

                            var oldData = this._entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                            if (oldData != null)
                            {
                                this._entityCollection.Remove(oldData);
                            }
                            this._entityCollection.Add(existingData);
                        }
                    }
                }

                // Checkbox - Thruster
                {
                    string setupValue = EngineLogBookSetup.ThrusterIsAvailable.GetKeyValue();
                    EngineLogBookVesselSetupViewModel existingData = this._entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).
                                                                                         FirstOrDefault();

                    if (existingData == null)
                    {
                        existingData = new EngineLogBookVesselSetupViewModel(this.NavigationContext);
                        existingData.EngineLogBookSetupId = setupValue;
                        existingData.VesselId = _vesselId;
                        existingData.SequenceNumber = 0;
                        existingData.IsDeleted = false;
                    }

                    // The thruster flag is always written. The count and the per-thruster rows
                    // below depend on it.
                    string compareValue = _selectedPropulsionViewModel.IsThrusterAvailable ? "Y" : "N";

                    if (existingData.SetupAnswer != compareValue)
                    {
                        // Example: a stored "Y" with no thruster now rewrites the answer to "N".
                        // The count and per-thruster blocks then flag their rows.
                        existingData.SetupAnswer = compareValue;

                        var oldData = this._entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                        if (oldData != null)
                        {
                            this._entityCollection.Remove(oldData);
                        }
                        this._entityCollection.Add(existingData);
                    }
                }

                // Thruster Count
                {
                    string setupValue = EngineLogBookSetup.NumberOfThrusters.GetKeyValue();
                    EngineLogBookVesselSetupViewModel existingData = this._entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).
                                                                                         FirstOrDefault();

                    if (!_selectedPropulsionViewModel.IsThrusterAvailable)
                    {
                        // Only an existing thruster count row is flagged, and its stored text is
                        // left as it is.
                        if (existingData != null)
                            existingData.IsDeleted = true;
                    }
                    else
                    {
                        if (existingData == null)
                        {
                            existingData = new EngineLogBookVesselSetupViewModel(this.NavigationContext);
                            existingData.EngineLogBookSetupId = setupValue;
                            existingData.VesselId = _vesselId;
                            existingData.SequenceNumber = 0;
                            existingData.IsDeleted = false;
                        }

                        // A thruster count row flagged earlier is revived whenever thrusters are
                        // present.
                        existingData.IsDeleted = false;

                        if (existingData.SetupAnswer != _selectedPropulsionViewModel.ThrusterCount.ToString())
                        {
                            // Example: three thrusters give "3".
                            existingData.SetupAnswer = _selectedPropulsionViewModel.ThrusterCount.ToString();

                            var oldData = this._entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                            if (oldData != null)
                            {
                                this._entityCollection.Remove(oldData);
                            }
                            this._entityCollection.Add(existingData);
                        }
                    }
                }

                // CheckBox - RPM Following up for Thruster Available for readings
                {
                    // One row per thruster, matched by position to SelectedThrusterTypeCollection.
                    // Without thrusters every row is flagged deleted and nothing else is done.
                    string setupValue = EngineLogBookSetup.ThrusterRPMFollowingUpAvailableForReading.GetKeyValue();
                    // Gathers the thruster RPM rows in collection order, flagged ones included.
                    List<EngineLogBookVesselSetupViewModel> existingCollection = this._entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).
                                                                                 ToList();
                    if (!_selectedPropulsionViewModel.IsThrusterAvailable)
                    {
                        if (existingCollection != null && existingCollection.Any())
                        {
                            // List ForEach flags every gathered row. These are the shared objects,
                            // so the flags show in the collection with no swap.
                            existingCollection.ForEach(x => x.IsDeleted = true);
                        }
                    }
                    else
                    {
                        if (existingCollection == null || (existingCollection != null && !existingCollection.Any()))
                        {
                            // The capacity is ThrusterCount, so a negative count would throw here
                            // when no rows exist yet.
                            existingCollection = new List<EngineLogBookVesselSetupViewModel>(_selectedPropulsionViewModel.ThrusterCount);

                            // Example: two thrusters with no rows yet build rows 0 and 1, matched
                            // with SelectedThrusterTypeCollection[0] and [1].
                            for (int i = 0; i < _selectedPropulsionViewModel.ThrusterCount; i++)
                            {
                                EngineLogBookVesselSetupViewModel existingData = new EngineLogBookVesselSetupViewModel(this.NavigationContext);
                                existingData.EngineLogBookSetupId = setupValue;
                                existingData.VesselId = _vesselId;
                                existingData.IsDeleted = false;
                                existingCollection.Add(existingData);
                            }
                        }

                        if (_selectedPropulsionViewModel.ThrusterCount > existingCollection.Count)
                        {
                            for (int i = existingCollection.Count; i < _selectedPropulsionViewModel.ThrusterCount; i++)
                            {
                                EngineLogBookVesselSetupViewModel newData = new EngineLogBookVesselSetupViewModel(this.NavigationContext);
                                newData.EngineLogBookSetupId = setupValue;
                                newData.VesselId = _vesselId;
                                newData.IsDeleted = false;
                                // Example: one row and three thrusters add rows 1 and 2.
                                existingCollection.Add(newData);
                            }
                        }
                        else if (_selectedPropulsionViewModel.ThrusterCount < existingCollection.Count)
                        {
                            for (int i = (existingCollection.Count - 1); i >= _selectedPropulsionViewModel.ThrusterCount; i--)
                            {
                                // Example: three rows and one thruster flag rows 2 and 1.
                                existingCollection[i].IsDeleted = true;
                            }
                        }

                        for (int i = 0; i < _selectedPropulsionViewModel.ThrusterCount; i++)
                        {
                            // The first ThrusterCount rows are made live again, reviving rows
                            // flagged while thrusters were absent.
                            existingCollection[i].IsDeleted = false;
                        }

                        bool isDataChanged = false;
                        for (int i = 0; i < existingCollection.Where(x => !x.IsDeleted).Count(); i++)
                        {
                            // The answer is the key value of the selected thruster type.
                            if (existingCollection[i].SetupAnswer != _selectedPropulsionViewModel.SelectedThrusterTypeCollection[i].SelectedThrusterType.GetKeyValue())
                            {
                                // The stored text is the selected thruster type's key value.
                                // SelectedThrusterTypeCollection must have an entry at each live
                                // position.
                                existingCollection[i].SetupAnswer = _selectedPropulsionViewModel.SelectedThrusterTypeCollection[i].SelectedThrusterType.GetKeyValue();
                                isDataChanged = true;
                            }

                            if (existingCollection[i].SequenceNumber != _selectedPropulsionViewModel.SelectedThrusterTypeCollection[i].LabelCount)
                            {
                                // Each thruster row takes its LabelCount as SequenceNumber, tying
                                // the row to its thruster number.
                                existingCollection[i].SequenceNumber = _selectedPropulsionViewModel.SelectedThrusterTypeCollection[i].LabelCount;
                                isDataChanged = true;
                            }
                        }

                        if (isDataChanged)
                        {
                            List<EngineLogBookVesselSetupViewModel> oldCollection = this._entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).
                                                                                                 ToList();
                            for (int i = 0; i < oldCollection.Count(); i++)
                            {
                                this._entityCollection.Remove(oldCollection[i]);
                            }
                            // All thruster RPM rows are replaced by the worked list in position
                            // order, flagged rows included.
                            this._entityCollection.AddRange(existingCollection);
                        }
                    }
                }

                // CheckBox - RPM Following up for Thruster count Available for readings
                {
                    // Unlike the RPM block above, this block still runs the grow and trim steps
                    // when thrusters are absent, working from ThrusterCount.
                    string setupValue = EngineLogBookSetup.ThrusterCountFollowingupAvailableForReadings.GetKeyValue();
                    List<EngineLogBookVesselSetupViewModel> existingCollection = this._entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).
                                                                                 ToList();
                    if (!_selectedPropulsionViewModel.IsThrusterAvailable)
                    {
                        if (existingCollection != null && existingCollection.Any())
                        {
                            // Flags every thruster component row on the shared objects while
                            // thrusters are absent.
                            existingCollection.ForEach(x => x.IsDeleted = true);
                        }
                    }

                    // With thrusters absent and no rows yet, rows are still built for
                    // ThrusterCount and start out live.
                    if (existingCollection == null || (existingCollection != null && !existingCollection.Any()))
                    {
                        existingCollection = new List<EngineLogBookVesselSetupViewModel>(_selectedPropulsionViewModel.ThrusterCount);

                        for (int i = 0; i < _selectedPropulsionViewModel.ThrusterCount; i++)
                        {
                            EngineLogBookVesselSetupViewModel existingData = new EngineLogBookVesselSetupViewModel(this.NavigationContext);
                            existingData.EngineLogBookSetupId = setupValue;
                            existingData.VesselId = _vesselId;
                            existingData.IsDeleted = false;
                            existingCollection.Add(existingData);
                        }
                    }

                    if (_selectedPropulsionViewModel.ThrusterCount > existingCollection.Count)
                    {
                        for (int i = existingCollection.Count; i < _selectedPropulsionViewModel.ThrusterCount; i++)
                        {
                            EngineLogBookVesselSetupViewModel newData = new EngineLogBookVesselSetupViewModel(this.NavigationContext);
                            newData.EngineLogBookSetupId = setupValue;
                            newData.VesselId = _vesselId;
                            newData.IsDeleted = false;
                            existingCollection.Add(newData);
                        }
                    }
                    else if (_selectedPropulsionViewModel.ThrusterCount < existingCollection.Count)
                    {
                        for (int i = (existingCollection.Count - 1); i >= _selectedPropulsionViewModel.ThrusterCount; i--)
                        {
                            existingCollection[i].IsDeleted = true;
                        }
                    }

                    // Revival depends on IsThrusterAvailable, so rows flagged at the top of this
                    // block while thrusters are absent stay flagged.
                    if (_selectedPropulsionViewModel.IsThrusterAvailable)
                    {
                        for (int i = 0; i < _selectedPropulsionViewModel.ThrusterCount; i++)
                        {
                            existingCollection[i].IsDeleted = false;
                        }
                    }

                    bool isDataChanged = false;
                    // The loop reads SelectedThrusterTypeCollection[i] for each live position, so
                    // that collection must have at least as many entries as there are live rows.
                    for (int i = 0; i < existingCollection.Where(x => !x.IsDeleted).Count(); i++)
                    {
                        // When no component is chosen for a thruster, the earlier answer is kept.
                        if (_selectedPropulsionViewModel.SelectedThrusterTypeCollection[i].Component != null && existingCollection[i].SetupAnswer != _selectedPropulsionViewModel.SelectedThrusterTypeCollection[i].Component.ComponentId.ToString())
                        {
                            // Example: thruster 0 with ComponentId 12 and a row holding "9" is
                            // rewritten to "12" and marks the block changed.
                            existingCollection[i].SetupAnswer = _selectedPropulsionViewModel.SelectedThrusterTypeCollection[i].Component.ComponentId.ToString();
                            isDataChanged = true;
                        }

                        if (existingCollection[i].SequenceNumber != _selectedPropulsionViewModel.SelectedThrusterTypeCollection[i].LabelCount)
                        {
                            // SequenceNumber follows the thruster's LabelCount, as in the thruster
                            // RPM block.
                            existingCollection[i].SequenceNumber = _selectedPropulsionViewModel.SelectedThrusterTypeCollection[i].LabelCount;
                            isDataChanged = true;
                        }
                    }

                    if (isDataChanged)
                    {
                        List<EngineLogBookVesselSetupViewModel> oldCollection = this._entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).
                                                                                             ToList();
                        for (int i = 0; i < oldCollection.Count(); i++)
                        {
                            this._entityCollection.Remove(oldCollection[i]);
                        }
                        // The thruster component rows are replaced by the worked list, including
                        // rows flagged above.
                        this._entityCollection.AddRange(existingCollection);
                    }
                }
            }
        }
    }
}
