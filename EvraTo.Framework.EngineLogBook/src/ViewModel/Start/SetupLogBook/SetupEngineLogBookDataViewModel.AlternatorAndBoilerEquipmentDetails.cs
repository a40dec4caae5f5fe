/*
 * Reconciles the vessel setup entries kept in _entityCollection with four equipment mapping
 * collections, one method per equipment kind, each keyed by its own EngineLogBookSetup value
 * (ShaftAlternator, ShaftGenerator, BoilerUnit, DedicatedHeater). Each method picks out the
 * entries with its setup id and grows or trims that list so the number of live entries equals the
 * mapping count. It then copies each mapping's component id and label count onto the entry at the
 * same position. Only if a field changed does it replace the stored entries with the reconciled
 * list. All four do nothing until _isInitialised is true and _entityCollection is set, and all
 * give new entries the shared _vesselId and NavigationContext.
 */
namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.SetupLogBook
{
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;

    using Unity;

    using System.Collections.Generic;
    using System.Linq;

    using EvraTo.Framework.Resource.Properties;
    using EvraTo.Framework.Common.Module;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.Module.ViewModelBase;

    using System;
    using System.Windows;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.DataServices.Shared.Enumerations;

    /// <summary>
    /// The setup engine LogBook data view model class.
    /// </summary>
    public partial class SetupEngineLogBookDataViewModel : BaseViewModel
    {
        #region Methods

        /// <summary>
        /// The set turbo alternator equipment details.
        /// </summary>
        public void SetTurboAlternatorEquipmentDetails()
        {
            // Every step below reads or writes _entityCollection and a mapping collection, so the
            // method does nothing until the class is marked initialised and the collection exists.
            if (_isInitialised)
            {
                if (_entityCollection != null)
                {
                    List<EngineLogBookVesselSetupViewModel> vesselSetups;
                    var isModified = false;
                    // The enum member is turned into the key stored in EngineLogBookSetupId; every
                    // entry this method reads, creates or replaces is matched or tagged with this
                    // one value.
                    var setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.ShaftAlternator);

                    // ToList takes a snapshot of the matching entries. The list holds the same
                    // objects as _entityCollection, so flag and field changes made on them below
                    // show up in the collection even when the list is not added back at the end.
                    vesselSetups = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).ToList();
                    // When no turbo alternator is available, each stored entry for this setup id
                    // is flagged as deleted instead of being removed, so the objects stay in the
                    // collection.
                    if (!this._isTurboAvailable)
                    {
                        if (vesselSetups != null && vesselSetups.Any())
                        {
                            foreach (var setup in vesselSetups)
                            {
                                setup.IsDeleted = true;
                            }
                        }
                    }

                    // Reconciliation needs a mapping collection; if it is null the method ends
                    // after the deletion flags above.
                    if (this._turboAlternatorMappingCollection != null)
                    {
                        // With no stored entries, one blank entry per mapping is built and tagged
                        // with the setup id and vessel id. These objects exist only in
                        // vesselSetups until the final AddRange. Example: 3 mappings and no stored
                        // entries give 3 new entries, so the count check below takes the equal
                        // branch.
                        if (vesselSetups == null || (vesselSetups != null && !vesselSetups.Any()))
                        {
                            vesselSetups = new List<EngineLogBookVesselSetupViewModel>(this._turboAlternatorMappingCollection.Count);
                            for (int index = 0; index < this._turboAlternatorMappingCollection.Count; index++)
                            {
                                EngineLogBookVesselSetupViewModel doVesselSetup = new EngineLogBookVesselSetupViewModel(this.NavigationContext);
                                doVesselSetup.EngineLogBookSetupId = setupValue;
                                doVesselSetup.VesselId = this._vesselId;
                                vesselSetups.Add(doVesselSetup);
                            }
                        }

                        // Too few entries: every entry is made live again and blanks are appended
                        // until the counts match. Example: 2 entries and 5 mappings give
                        // missingCount 3, for 5 entries in all.
                        if (this._turboAlternatorMappingCollection.Count > vesselSetups.Count)
                        {
                            vesselSetups.ForEach(x => x.IsDeleted = false);
                            var missingCount = this._turboAlternatorMappingCollection.Count - vesselSetups.Count;
                            for (int index = 0; index < missingCount; index++)
                            {
                                EngineLogBookVesselSetupViewModel doVesselSetup = new EngineLogBookVesselSetupViewModel(this.NavigationContext);
                                doVesselSetup.EngineLogBookSetupId = setupValue;
                                doVesselSetup.VesselId = this._vesselId;
                                vesselSetups.Add(doVesselSetup);
                            }
                        }
                        else if (this._turboAlternatorMappingCollection.Count < vesselSetups.Count)
                        {
                            vesselSetups.ForEach(x => x.IsDeleted = false);
                            // Too many entries: after all are made live, the surplus at the end is
                            // flagged deleted, walking down from the last index to the mapping
                            // count. Example: 5 entries and 3 mappings flag indices 4 and 3,
                            // leaving 0 to 2 live.
                            for (int index = vesselSetups.Count - 1; index >= this._turboAlternatorMappingCollection.Count; index--)
                            {
                                vesselSetups[index].IsDeleted = true;
                            }
                        }
                        else
                        {
                            // Counts already match, so every entry is made live again.
                            vesselSetups.ForEach(x => x.IsDeleted = false);
                        }

                        // After any branch above, the live entries are exactly the first
                        // mapping-count entries of vesselSetups. That is what lets the loop below
                        // pair vesselSetups[index] with the mapping at the same index.
                        isModified = false;

                        // The bound recounts the live entries on each pass and equals the mapping
                        // count here, so index stays inside both lists. An empty mapping
                        // collection gives a bound of zero and no pass.
                        for (int index = 0; index < vesselSetups.Where(x => x.IsDeleted == false).Count(); index++)
                        {
                            if (this._turboAlternatorMappingCollection.Any())
                            {
                                // A mapping without ComponentDetail leaves SetupAnswer as it is,
                                // but the sequence number below is still synced. SetupAnswer holds
                                // the component id as a string, so the comparison is between
                                // strings.
                                if (this._turboAlternatorMappingCollection[index].ComponentDetail != null)
                                {
                                    if (vesselSetups[index].SetupAnswer != this._turboAlternatorMappingCollection[index].ComponentDetail.ComponentId.ToString())
                                    {
                                        vesselSetups[index].SetupAnswer = this._turboAlternatorMappingCollection[index].ComponentDetail.ComponentId.ToString();
                                        isModified = true;
                                    }
                                }

                                // LabelCount is copied into SequenceNumber whenever the two
                                // differ, and that also counts as a change.
                                if (vesselSetups[index].SequenceNumber != this._turboAlternatorMappingCollection[index].LabelCount)
                                {
                                    vesselSetups[index].SequenceNumber = this._turboAlternatorMappingCollection[index].LabelCount;
                                    isModified = true;
                                }
                            }
                        }

                        // Only a change to SetupAnswer or SequenceNumber triggers the write-back.
                        // Flag changes alone do not, and blank entries built above reach
                        // _entityCollection only if at least one field differed.
                        if (isModified)
                        {
                            // A fresh query for every stored entry with this setup id, made into a
                            // list so that removing items from _entityCollection inside the loop
                            // does not disturb the enumeration.
                            var vesselSetupWithOnlySelectedSetup = this._entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).ToList();
                            if (vesselSetupWithOnlySelectedSetup != null)
                            {
                                // Each entry in the snapshot is removed by its own Remove call.
                                for (int index = 0; index < vesselSetupWithOnlySelectedSetup.Count(); index++)
                                {
                                    this._entityCollection.Remove(vesselSetupWithOnlySelectedSetup[index]);
                                }
                            }

                            // Adds the whole reconciled list, including entries flagged deleted,
                            // so the stored entries for this setup id become exactly those in
                            // vesselSetups.
                            this._entityCollection.AddRange(vesselSetups);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The set shaft generator equipment details.
        /// </summary>
        public void SetShaftGeneratorEquipmentDetails()
        {
            // Same guard as the turbo alternator method: no work until initialised and the entity
            // collection exists.
            if (_isInitialised)
            {
                if (_entityCollection != null)
                {
                    List<EngineLogBookVesselSetupViewModel> vesselSetups;
                    var isModified = false;
                    // Shaft generator entries use the ShaftGenerator setup id, so they are kept
                    // apart from the ShaftAlternator entries handled above.
                    var setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.ShaftGenerator);

                    vesselSetups = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).ToList();
                    // When _isShaftGeneratorAvailable is false, each stored shaft generator entry
                    // is flagged as deleted.
                    if (!this._isShaftGeneratorAvailable)
                    {
                        if (vesselSetups != null && vesselSetups.Any())
                        {
                            foreach (var setup in vesselSetups)
                            {
                                setup.IsDeleted = true;
                            }
                        }
                    }

                    // A null _shaftGeneratorMappingCollection ends the method here. Otherwise the
                    // create, grow, trim and copy steps follow the same pattern as
                    // SetTurboAlternatorEquipmentDetails.
                    if (this._shaftGeneratorMappingCollection != null)
                    {
                        if (vesselSetups == null || (vesselSetups != null && !vesselSetups.Any()))
                        {
                            vesselSetups = new List<EngineLogBookVesselSetupViewModel>(this._shaftGeneratorMappingCollection.Count);
                            for (int index = 0; index < this._shaftGeneratorMappingCollection.Count; index++)
                            {
                                EngineLogBookVesselSetupViewModel doVesselSetup = new EngineLogBookVesselSetupViewModel(this.NavigationContext);
                                doVesselSetup.EngineLogBookSetupId = setupValue;
                                doVesselSetup.VesselId = this._vesselId;
                                vesselSetups.Add(doVesselSetup);
                            }
                        }

                        // Example: 1 stored entry and 4 mappings give missingCount 3, so three
                        // blank entries with this setup id and vessel id are appended.
                        if (this._shaftGeneratorMappingCollection.Count > vesselSetups.Count)
                        {
                            vesselSetups.ForEach(x => x.IsDeleted = false);
                            var missingCount = this._shaftGeneratorMappingCollection.Count - vesselSetups.Count;
                            for (int index = 0; index < missingCount; index++)
                            {
                                EngineLogBookVesselSetupViewModel doVesselSetup = new EngineLogBookVesselSetupViewModel(this.NavigationContext);
                                doVesselSetup.EngineLogBookSetupId = setupValue;
                                doVesselSetup.VesselId = this._vesselId;
                                vesselSetups.Add(doVesselSetup);
                            }
                        }
                        else if (this._shaftGeneratorMappingCollection.Count < vesselSetups.Count)
                        {
                            vesselSetups.ForEach(x => x.IsDeleted = false);
                            // Example: 4 entries and 1 mapping flag indices 3, 2 and 1 as deleted,
                            // and only index 0 stays live.
                            for (int index = vesselSetups.Count - 1; index >= this._shaftGeneratorMappingCollection.Count; index--)
                            {
                                vesselSetups[index].IsDeleted = true;
                            }
                        }
                        else
                        {
                            vesselSetups.ForEach(x => x.IsDeleted = false);
                        }

                        isModified = false;

                        // Live entries now match the mapping count, so each index is valid in both
                        // vesselSetups and _shaftGeneratorMappingCollection.
                        for (int index = 0; index < vesselSetups.Where(x => x.IsDeleted == false).Count(); index++)
                        {
                            if (this._shaftGeneratorMappingCollection.Any())
                            {
                                if (this._shaftGeneratorMappingCollection[index].ComponentDetail != null)
                                {
                                    if (vesselSetups[index].SetupAnswer != this._shaftGeneratorMappingCollection[index].ComponentDetail.ComponentId.ToString())
                                    {
                                        vesselSetups[index].SetupAnswer = this._shaftGeneratorMappingCollection[index].ComponentDetail.ComponentId.ToString();
                                        isModified = true;
                                    }
                                }

                                if (vesselSetups[index].SequenceNumber != this._shaftGeneratorMappingCollection[index].LabelCount)
                                {
                                    vesselSetups[index].SequenceNumber = this._shaftGeneratorMappingCollection[index].LabelCount;
                                    isModified = true;
                                }
                            }
                        }

                        // On a change, the stored shaft generator entries are removed and the
                        // reconciled list is added back in their place.
                        if (isModified)
                        {
                            var vesselSetupWithOnlySelectedSetup = this._entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).ToList();
                            if (vesselSetupWithOnlySelectedSetup != null)
                            {
                                for (int index = 0; index < vesselSetupWithOnlySelectedSetup.Count(); index++)
                                {
                                    this._entityCollection.Remove(vesselSetupWithOnlySelectedSetup[index]);
                                }
                            }

                            this._entityCollection.AddRange(vesselSetups);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The set aux boiler equipment details.
        /// </summary>
        public void SetAuxBoilerEquipmentDetails()
        {
            // Same guard as the two methods above.
            if (_isInitialised)
            {
                if (_entityCollection != null)
                {
                    List<EngineLogBookVesselSetupViewModel> vesselSetups;
                    var isModified = false;
                    // BoilerUnit is the setup id under which auxiliary boiler entries are stored.
                    var setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.BoilerUnit);

                    vesselSetups = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).ToList();
                    // When _isBoilerOnboard is false, each stored boiler entry is flagged as
                    // deleted.
                    if (!this._isBoilerOnboard)
                    {
                        if (vesselSetups != null && vesselSetups.Any())
                        {
                            foreach (var setup in vesselSetups)
                            {
                                setup.IsDeleted = true;
                            }
                        }
                    }

                    // Unlike the two methods above, the null check on _auxBoilerMappingCollection
                    // sits inside this block and on each branch below, so the method goes on even
                    // with a null mapping collection. With no stored entries and a null
                    // collection, vesselSetups stays the empty list from the query.
                    if (vesselSetups == null || (vesselSetups != null && !vesselSetups.Any()))
                    {
                        if (this._auxBoilerMappingCollection != null)
                        {
                            vesselSetups = new List<EngineLogBookVesselSetupViewModel>(this._auxBoilerMappingCollection.Count);
                            for (int index = 0; index < this._auxBoilerMappingCollection.Count; index++)
                            {
                                EngineLogBookVesselSetupViewModel doVesselSetup = new EngineLogBookVesselSetupViewModel(this.NavigationContext);
                                doVesselSetup.EngineLogBookSetupId = setupValue;
                                doVesselSetup.VesselId = this._vesselId;
                                vesselSetups.Add(doVesselSetup);
                            }
                        }
                    }

                    // With a null mapping collection, both count branches are skipped and control
                    // falls to the final else.
                    if (this._auxBoilerMappingCollection != null && this._auxBoilerMappingCollection.Count > vesselSetups.Count)
                    {
                        vesselSetups.ForEach(x => x.IsDeleted = false);
                        var missingCount = this._auxBoilerMappingCollection.Count - vesselSetups.Count;
                        for (int index = 0; index < missingCount; index++)
                        {
                            EngineLogBookVesselSetupViewModel doVesselSetup = new EngineLogBookVesselSetupViewModel(this.NavigationContext);
                            doVesselSetup.EngineLogBookSetupId = setupValue;
                            doVesselSetup.VesselId = this._vesselId;
                            vesselSetups.Add(doVesselSetup);
                        }
                    }
                    else if (this._auxBoilerMappingCollection != null && this._auxBoilerMappingCollection.Count < vesselSetups.Count)
                    {
                        vesselSetups.ForEach(x => x.IsDeleted = false);
                        // Example: 3 entries and 2 mappings flag only index 2 as deleted.
                        for (int index = vesselSetups.Count - 1; index >= this._auxBoilerMappingCollection.Count; index--)
                        {
                            vesselSetups[index].IsDeleted = true;
                        }
                    }
                    else
                    {
                        // Reached when the counts match or when _auxBoilerMappingCollection is
                        // null; in both cases every entry in vesselSetups is made live.
                        vesselSetups.ForEach(x => x.IsDeleted = false);
                    }

                    isModified = false;

                    // With a null mapping collection, the loop can still run, but the check inside
                    // skips every pass, so isModified stays false and nothing is written back.
                    for (int index = 0; index < vesselSetups.Where(x => x.IsDeleted == false).Count(); index++)
                    {
                        // The null check is repeated on every pass because this method reaches the
                        // loop without an outer non-null check on the mapping collection.
                        if (this._auxBoilerMappingCollection != null && this._auxBoilerMappingCollection.Any())
                        {
                            if (this._auxBoilerMappingCollection[index].ComponentDetail != null)
                            {
                                if (vesselSetups[index].SetupAnswer != this._auxBoilerMappingCollection[index].ComponentDetail.ComponentId.ToString())
                                {
                                    vesselSetups[index].SetupAnswer = this._auxBoilerMappingCollection[index].ComponentDetail.ComponentId.ToString();
                                    isModified = true;
                                }
                            }

                            if (vesselSetups[index].SequenceNumber != this._auxBoilerMappingCollection[index].LabelCount)
                            {
                                vesselSetups[index].SequenceNumber = this._auxBoilerMappingCollection[index].LabelCount;
                                isModified = true;
                            }
                        }
                    }

                    // As in the other methods, the stored entries are replaced only when a
                    // SetupAnswer or SequenceNumber changed.
                    if (isModified)
                    {
                        var vesselSetupWithOnlySelectedSetup = this._entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).ToList();
                        if (vesselSetupWithOnlySelectedSetup != null)
                        {
                            for (int index = 0; index < vesselSetupWithOnlySelectedSetup.Count(); index++)
                            {
                                this._entityCollection.Remove(vesselSetupWithOnlySelectedSetup[index]);
                            }
                        }

                        // The reconciled boiler entries, including those flagged deleted, are
                        // added back after the old ones were removed.
                        this._entityCollection.AddRange(vesselSetups);
                    }
                }
            }
        }

        /// <summary>
        /// The set thermal boiler equipment details.
        /// </summary>
        public void SetThermalBoilerEquipmentDetails()
        {
            // Same guard as the other three methods.
            if (_isInitialised)
            {
                if (_entityCollection != null)
                {
                    List<EngineLogBookVesselSetupViewModel> vesselSetups;
                    var isModified = false;
                    // DedicatedHeater is the setup id under which thermal boiler entries are
                    // stored.
                    var setupValue = EnumsHelper.GetKeyValue(EngineLogBookSetup.DedicatedHeater);

                    vesselSetups = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).ToList();
                    // When _isThermalBoilerAvailable is false, each stored thermal boiler entry is
                    // flagged as deleted.
                    if (!this._isThermalBoilerAvailable)
                    {
                        if (vesselSetups != null && vesselSetups.Any())
                        {
                            foreach (var setup in vesselSetups)
                            {
                                setup.IsDeleted = true;
                            }
                        }
                    }

                    // Same structure as SetAuxBoilerEquipmentDetails: blank entries are built only
                    // when none are stored and _thermalBoilerMappingCollection is not null.
                    if(( vesselSetups == null) || (vesselSetups != null && !vesselSetups.Any()))
                    {
                        if (this._thermalBoilerMappingCollection != null)
                        {
                            vesselSetups = new List<EngineLogBookVesselSetupViewModel>(this._thermalBoilerMappingCollection.Count);
                            for (int index = 0; index < this._thermalBoilerMappingCollection.Count; index++)
                            {
                                EngineLogBookVesselSetupViewModel doVesselSetup = new EngineLogBookVesselSetupViewModel(this.NavigationContext);
                                doVesselSetup.EngineLogBookSetupId = setupValue;
                                doVesselSetup.VesselId = this._vesselId;
                                vesselSetups.Add(doVesselSetup);
                            }
                        }
                    } 
                    
                    // Example: no stored entries and 2 mappings: the block above has already built
                    // 2 entries, so this branch is skipped and the else branch makes them live.
                    if (this._thermalBoilerMappingCollection != null && this._thermalBoilerMappingCollection.Count > vesselSetups.Count)
                    {
                        vesselSetups.ForEach(x => x.IsDeleted = false);
                        var missingCount = this._thermalBoilerMappingCollection.Count - vesselSetups.Count;
                        for (int index = 0; index < missingCount; index++)
                        {
                            EngineLogBookVesselSetupViewModel doVesselSetup = new EngineLogBookVesselSetupViewModel(this.NavigationContext);
                            doVesselSetup.EngineLogBookSetupId = setupValue;
                            doVesselSetup.VesselId = this._vesselId;
                            vesselSetups.Add(doVesselSetup);
                        }
                    }
                    else if (this._thermalBoilerMappingCollection != null && this._thermalBoilerMappingCollection.Count < vesselSetups.Count)
                    {
                        vesselSetups.ForEach(x => x.IsDeleted = false);
                        // Surplus entries past the mapping count are flagged deleted from the end
                        // backwards; for example, 6 entries and 4 mappings flag indices 5 and 4.
                        for (int index = vesselSetups.Count - 1; index >= this._thermalBoilerMappingCollection.Count; index--)
                        {
                            vesselSetups[index].IsDeleted = true;
                        }
                    }
                    else
                    {
                        // Covers equal counts and a null mapping collection alike.
                        vesselSetups.ForEach(x => x.IsDeleted = false);
                    }

                    isModified = false;

                    // Pairs each live entry with the thermal boiler mapping at the same position,
                    // with the bound recounted on each pass.
                    for (int index = 0; index < vesselSetups.Where(x => x.IsDeleted == false).Count(); index++)
                    {
                        // A null or empty mapping collection skips the pass, leaving isModified
                        // unchanged.
                        if (this._thermalBoilerMappingCollection != null && this._thermalBoilerMappingCollection.Any())
                        {
                            if (this._thermalBoilerMappingCollection[index].ComponentDetail != null)
                            {
                                if (vesselSetups[index].SetupAnswer != this._thermalBoilerMappingCollection[index].ComponentDetail.ComponentId.ToString())
                                {
                                    vesselSetups[index].SetupAnswer = this._thermalBoilerMappingCollection[index].ComponentDetail.ComponentId.ToString();
                                    isModified = true;
                                }
                            }

                            if (vesselSetups[index].SequenceNumber != this._thermalBoilerMappingCollection[index].LabelCount)
                            {
                                vesselSetups[index].SequenceNumber = this._thermalBoilerMappingCollection[index].LabelCount;
                                isModified = true;
                            }
                        }
                    }

                    // The write-back runs only when at least one entry field was updated.
                    if (isModified)
                    {
                        var vesselSetupWithOnlySelectedSetup = this._entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).ToList();
                        if (vesselSetupWithOnlySelectedSetup != null)
                        {
                            for (int index = 0; index < vesselSetupWithOnlySelectedSetup.Count(); index++)
                            {
                                this._entityCollection.Remove(vesselSetupWithOnlySelectedSetup[index]);
                            }
                        }

                        // After this, the entries in _entityCollection with the DedicatedHeater id
                        // are exactly those in vesselSetups.
                        this._entityCollection.AddRange(vesselSetups);
                    }
                }
            }
        }

        #endregion
    }
}
