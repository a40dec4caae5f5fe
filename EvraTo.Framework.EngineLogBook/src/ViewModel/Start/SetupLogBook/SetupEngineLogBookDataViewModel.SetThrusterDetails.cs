/*
 * Keeps the vessel's engine log book setup entries in _entityCollection in step with the thruster
 * choices held by _selectedPropulsionViewModel. It works through four setup keys in order: whether
 * thrusters are available, how many there are, and one entry per selected thruster for its type
 * and for its device name. New entries are built with NavigationContext and _vesselId. When
 * thrusters are switched off, the count, type and device name entries stay in the collection and
 * are flagged IsDeleted rather than removed. Nothing happens until _isInitialised is set and both
 * the collection and the selected propulsion view model exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Resources;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.SetupLogBook
{
    public partial class SetupEngineLogBookDataViewModel : BaseViewModel
    {

        /// <summary>
        /// Call this after the propulsion selection changes. It edits entries in place, or removes
        /// and re-adds them, and returns nothing.
        /// </summary>
        public void SetThrusterDetails()
        {
            // Before initialisation the fields read below may not hold the vessel's data yet, so
            // the call does nothing.
            if (_isInitialised)
            {
                if (_entityCollection != null && _selectedPropulsionViewModel != null)
                {
                    EngineLogBookVesselSetupViewModel setupViewModel;
                    List<EngineLogBookVesselSetupViewModel> thrusterTypes;
                    // Shared by the type and device name sections, and reset before each so one
                    // section's changes do not trigger the other's rebuild.
                    bool isModified = false;

                    // Thruster - Availablility
                    string key = EnumsHelper.GetKeyValue(EngineLogBookSetup.IsThrusterAvailable);

                    // Takes the first stored entry for this key. If there is none, a new entry is
                    // built, but it joins the collection only when its answer differs from the
                    // current value below.
                    setupViewModel = _entityCollection.Where(x => x.EngineLogBookSetupId == key).FirstOrDefault();
                    if (setupViewModel == null)
                    {
                        setupViewModel = new EngineLogBookVesselSetupViewModel(NavigationContext);
                        setupViewModel.EngineLogBookSetupId = key;
                        setupViewModel.VesselId = _vesselId;

                    }
                    // Availability is stored as the text "Y" or "N", not as a boolean.
                    string isThrusterAvailable = _selectedPropulsionViewModel.IsThrusterAvailable ? "Y" : "N";

                    // Only the answer is compared here. An existing entry whose answer already
                    // matches is left alone, even if it is flagged deleted.
                    if (setupViewModel.SetupAnswer != isThrusterAvailable)
                    {
                        setupViewModel.SetupAnswer = isThrusterAvailable;
                        setupViewModel.IsDeleted = false;

                        // When an entry was found above, this is the same object. Removing it and
                        // adding it again moves it to the end of the collection. A new entry finds
                        // nothing to remove and is simply added.
                        EngineLogBookVesselSetupViewModel existingViewModel = _entityCollection.Where(x => x.EngineLogBookSetupId == key).FirstOrDefault();

                        if (existingViewModel != null)
                        {
                            _entityCollection.Remove(existingViewModel);
                        }

                        _entityCollection.Add(setupViewModel);
                    }

                    // Number of Thrusters

                    key = EnumsHelper.GetKeyValue(EngineLogBookSetup.ThrusterCount);
                    // Same lookup for the count key. Here no entry is created unless thrusters are
                    // available.
                    setupViewModel = _entityCollection.Where(x => x.EngineLogBookSetupId == key).FirstOrDefault();

                    // With thrusters switched off, the count entry stays in the collection and is
                    // only flagged, so a later switch back on can revive it.
                    if (_selectedPropulsionViewModel.IsThrusterAvailable == false)
                    {
                        if (setupViewModel != null)
                        {
                            setupViewModel.IsDeleted = true;
                        }
                    }
                    else
                    {
                        if (setupViewModel == null)
                        {
                            setupViewModel = new EngineLogBookVesselSetupViewModel(NavigationContext);
                            setupViewModel.EngineLogBookSetupId = key;
                            setupViewModel.VesselId = _vesselId;

                        }
                        // The count is stored as text, for example 2 becomes "2".
                        string thrusterCount = _selectedPropulsionViewModel.ThrusterCount.ToString();

                        // A matching answer on a deleted entry still counts as a change, so
                        // switching thrusters back on revives the entry with the current count.
                        if (setupViewModel.SetupAnswer != thrusterCount || setupViewModel.IsDeleted)
                        {
                            setupViewModel.SetupAnswer = thrusterCount;
                            setupViewModel.IsDeleted = false;
                            EngineLogBookVesselSetupViewModel existingViewModel = _entityCollection.Where(x => x.EngineLogBookSetupId == key).FirstOrDefault();

                            if (existingViewModel != null)
                            {
                                _entityCollection.Remove(existingViewModel);
                            }

                            _entityCollection.Add(setupViewModel);
                        }
                    }

                    //Thruster Type

                    if (_selectedPropulsionViewModel.SelectedThrusterTypeCollection != null)
                    {

                        key = EnumsHelper.GetKeyValue(EngineLogBookSetup.ThrusterType);
                        // ToList copies references to the same entry objects. IsDeleted and answer
                        // changes made through this list therefore show up in _entityCollection at
                        // once. Only adding new entries needs the rebuild further down.
                        thrusterTypes = _entityCollection.Where(x => x.EngineLogBookSetupId == key).ToList();

                        // Thruster not available
                        if (_selectedPropulsionViewModel.IsThrusterAvailable == false)
                        {
                            if (thrusterTypes != null && thrusterTypes.Any())
                            {
                                thrusterTypes.ForEach(x => x.IsDeleted = true);
                            }
                        }
                        else
                        {
                            // Thruster is available
                            if (thrusterTypes == null || (thrusterTypes != null && !thrusterTypes.Any()))
                            {
                                // When nothing is stored yet, one blank entry is built per
                                // selected thruster. These entries are not in _entityCollection
                                // until the rebuild adds them.
                                thrusterTypes = new List<EngineLogBookVesselSetupViewModel>(_selectedPropulsionViewModel.SelectedThrusterTypeCollection.Count);

                                for (int i = 0; i < _selectedPropulsionViewModel.SelectedThrusterTypeCollection.Count; i++)
                                {
                                    EngineLogBookVesselSetupViewModel thrusterType = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                    thrusterType.EngineLogBookSetupId = key;
                                    thrusterType.VesselId = _vesselId;
                                    thrusterTypes.Add(thrusterType);
                                }

                                thrusterTypes.ForEach(x => x.IsDeleted = false);
                            }

                            // All stored entries are revived first, so entries flagged while
                            // thrusters were off become live again before the list is resized.
                            thrusterTypes.ForEach(x => x.IsDeleted = false);

                            // Entries are added from the current end of the list up to the
                            // selected count.
                            if (_selectedPropulsionViewModel.SelectedThrusterTypeCollection.Count > thrusterTypes.Count)
                            {
                                // Entries are added from the current end of the list up to the
                                // selected count. For example, 5 selected types and 2 stored
                                // entries add 3.
                                for (int i = thrusterTypes.Count; i < _selectedPropulsionViewModel.SelectedThrusterTypeCollection.Count; i++)
                                {
                                    EngineLogBookVesselSetupViewModel setupEntityViewModel = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                    setupEntityViewModel.EngineLogBookSetupId = key;
                                    setupEntityViewModel.VesselId = _vesselId;
                                    thrusterTypes.Add(setupEntityViewModel);
                                }
                            }
                            else if (_selectedPropulsionViewModel.SelectedThrusterTypeCollection.Count < thrusterTypes.Count)
                            {
                                // Surplus entries are flagged from the end backwards, not removed.
                                // For example, 3 stored entries and 1 selected type flag indexes 2
                                // and 1 and keep index 0 live.
                                for (int i = thrusterTypes.Count - 1; i >= _selectedPropulsionViewModel.SelectedThrusterTypeCollection.Count; i--)
                                {
                                    thrusterTypes[i].IsDeleted = true;
                                }
                            }
                            else
                            {
                                thrusterTypes.ForEach(x => x.IsDeleted = false);
                            }

                            // From here each live entry is paired by index with the selected
                            // thruster at the same position.
                            isModified = false;

                            // After the resize above, the number of live entries equals the
                            // selected count, because all flagged entries sit at the end. The
                            // count is recomputed on every pass.
                            for (int i = 0; i < thrusterTypes.Where(x => x.IsDeleted == false).Count(); i++)
                            {
                                // The type is stored as the key value of the selected enumeration
                                // member, not as its display text.
                                if (thrusterTypes[i].SetupAnswer != EnumsHelper.GetKeyValue(_selectedPropulsionViewModel.SelectedThrusterTypeCollection[i].SelectedThrusterType))
                                {
                                    thrusterTypes[i].SetupAnswer = EnumsHelper.GetKeyValue(_selectedPropulsionViewModel.SelectedThrusterTypeCollection[i].SelectedThrusterType);
                                    isModified = true;
                                }
                                // SequenceNumber comes from the selected item's LabelCount, which
                                // ties each entry to the thruster it describes.
                                if (thrusterTypes[i].SequenceNumber != _selectedPropulsionViewModel.SelectedThrusterTypeCollection[i].LabelCount)
                                {
                                    thrusterTypes[i].SequenceNumber = _selectedPropulsionViewModel.SelectedThrusterTypeCollection[i].LabelCount;
                                    isModified = true;
                                }
                            }

                            // The rebuild runs only when an answer or sequence changed. When
                            // surplus entries were only flagged, they are already shared objects
                            // in the collection and need no rebuild.
                            if (isModified == true)
                            {
                                // Every stored entry for this key is removed and the whole list is
                                // appended, flagged ones included. This leaves the key's entries
                                // at the end of the collection, in list order.
                                List<EngineLogBookVesselSetupViewModel> removeItems = _entityCollection.Where(x => x.EngineLogBookSetupId == key).ToList();

                                if (removeItems != null)
                                {
                                    for (int i = 0; i < removeItems.Count(); i++)
                                    {
                                        _entityCollection.Remove(removeItems[i]);
                                    }
                                }
                                _entityCollection.AddRange(thrusterTypes);
                            }
                        }

                        // Thruster Type Device Name
                        key = EnumsHelper.GetKeyValue(EngineLogBookSetup.ThrusterDeviceName);
                        // Device names follow the same steps as thruster types, each entry holding
                        // the chosen component's id as text.
                        thrusterTypes = _entityCollection.Where(x => x.EngineLogBookSetupId == key).ToList();
                        if (_selectedPropulsionViewModel.IsThrusterAvailable == false)
                        {
                            if (thrusterTypes != null && thrusterTypes.Any())
                            {
                                thrusterTypes.ForEach(x => x.IsDeleted = true);
                            }
                        }
                        else
                        {
                            // Thruster is available
                            if (thrusterTypes == null || (thrusterTypes != null && !thrusterTypes.Any()))
                            {
                                thrusterTypes = new List<EngineLogBookVesselSetupViewModel>(_selectedPropulsionViewModel.SelectedThrusterTypeCollection.Count);

                                for (int i = 0; i < _selectedPropulsionViewModel.SelectedThrusterTypeCollection.Count; i++)
                                {
                                    EngineLogBookVesselSetupViewModel thrusterType = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                    thrusterType.EngineLogBookSetupId = key;
                                    thrusterType.VesselId = _vesselId;
                                    thrusterTypes.Add(thrusterType);
                                }

                                thrusterTypes.ForEach(x => x.IsDeleted = false);
                            }

                            thrusterTypes.ForEach(x => x.IsDeleted = false);

                            if (_selectedPropulsionViewModel.SelectedThrusterTypeCollection.Count > thrusterTypes.Count)
                            {
                                for (int i = thrusterTypes.Count; i < _selectedPropulsionViewModel.SelectedThrusterTypeCollection.Count; i++)
                                {
                                    EngineLogBookVesselSetupViewModel setupEntityViewModel = new EngineLogBookVesselSetupViewModel(NavigationContext);
                                    setupEntityViewModel.EngineLogBookSetupId = key;
                                    setupEntityViewModel.VesselId = _vesselId;
                                    thrusterTypes.Add(setupEntityViewModel);
                                }
                            }
                            else if (_selectedPropulsionViewModel.SelectedThrusterTypeCollection.Count < thrusterTypes.Count)
                            {
                                for (int i = thrusterTypes.Count - 1; i >= _selectedPropulsionViewModel.SelectedThrusterTypeCollection.Count; i--)
                                {
                                    thrusterTypes[i].IsDeleted = true;
                                }
                            }
                            else
                            {
                                thrusterTypes.ForEach(x => x.IsDeleted = false);
                            }

                            isModified = false;

                            for (int i = 0; i < thrusterTypes.Where(x => x.IsDeleted == false).Count(); i++)
                            {
                                // When a selected thruster has no component, its entry keeps its
                                // earlier answer, but its sequence number is still brought up to
                                // date.
                                if (_selectedPropulsionViewModel.SelectedThrusterTypeCollection[i].Component != null &&
                                    (thrusterTypes[i].SetupAnswer != _selectedPropulsionViewModel.SelectedThrusterTypeCollection[i].Component.ComponentId.ToString()))
                                {
                                    thrusterTypes[i].SetupAnswer = _selectedPropulsionViewModel.SelectedThrusterTypeCollection[i].Component.ComponentId.ToString();
                                    isModified = true;
                                }
                                if (thrusterTypes[i].SequenceNumber != _selectedPropulsionViewModel.SelectedThrusterTypeCollection[i].LabelCount)
                                {
                                    thrusterTypes[i].SequenceNumber = _selectedPropulsionViewModel.SelectedThrusterTypeCollection[i].LabelCount;
                                    isModified = true;
                                }
                            }

                            // As with types, a changed answer or sequence replaces all of this
                            // key's stored entries with the rebuilt list.
                            if (isModified == true)
                            {
                                List<EngineLogBookVesselSetupViewModel> removeItems = _entityCollection.Where(x => x.EngineLogBookSetupId == key).ToList();

                                if (removeItems != null)
                                {
                                    for (int i = 0; i < removeItems.Count(); i++)
                                    {
                                        _entityCollection.Remove(removeItems[i]);
                                    }
                                }
                                _entityCollection.AddRange(thrusterTypes);
                            }
                        }
                    }
                }

            }
        }
    }
}
