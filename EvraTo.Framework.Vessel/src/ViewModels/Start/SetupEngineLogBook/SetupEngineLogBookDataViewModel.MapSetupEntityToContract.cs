/*
 * Rebuilds the engine log book setup screen from the saved setup entries in _entityCollection,
 * taking them one at a time in the order the collection yields them. Each entry's numeric id
 * becomes an EngineLogBookSetup member that one switch dispatches on. The answer text is read as a
 * "Y" flag, an integer count, a decimal pitch, an enum key value or a component id. Count entries
 * create fresh row collections labelled 1..n, and the mapping, name, pitch and type entries that
 * follow write into rows found by label or by index. The main shared state is
 * SelectedPropulsionViewModel, which OverallPropulsionType replaces and most propulsion entries
 * read, plus GeneratorList and the many equipment and tank collections on this view model. No
 * exception is caught here, so a parse failure leaves the entries already applied in place and
 * skips the rest.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Resources;
using static EvraTo.Framework.Vessel.ViewModels.Start.Data.Enumerations;
using EvraTo.Framework.Vessel.ViewModels.Start.Data;

namespace EvraTo.Framework.Vessel.ViewModels.Start.SetupEngineLogBook
{
    public partial class SetupEngineLogBookDataViewModel : BaseViewModel
    {
        /// <summary>
        /// Maps the saved setup entities to the view model.
        /// </summary>
        private void MapSetupEntityToContract()
        {
            // Nothing is reset when the collection is null or empty, so the screen keeps whatever
            // state it already had. Entries are applied strictly in collection order, and many
            // cases depend on earlier ones.
            if (_entityCollection != null && _entityCollection.Any())
            {
                // Order matters. OverallPropulsionType must come before every propulsion entry,
                // and each count entry must come before its mapping or name entries. Count cases
                // replace their lists, and mapping cases only fill rows that already exist.
                foreach (var setupEntity in _entityCollection)
                {
                    // Converts the stored numeric setup id into an EngineLogBookSetup member name.
                    // An entry whose id yields a null or empty name is skipped without error.
                    string setupType = EnumsHelper.GetEnumItemFromKeyValue(typeof(EngineLogBookSetup), setupEntity.EngineLogBookSetupId);

                    // Guards the Enum.Parse below. Enum.Parse throws on a null or empty name, so
                    // only ids that resolved to a name reach the switch.
                    if (!string.IsNullOrEmpty(setupType))
                    {
                        // The member name is turned back into an EngineLogBookSetup value so the
                        // switch can branch on enum members rather than strings. Enum.Parse
                        // without the ignoreCase argument matches the name case-sensitively.
                        EngineLogBookSetup setup = (EngineLogBookSetup)Enum.Parse(typeof(EngineLogBookSetup), setupType);

                        // The switch has no default branch, so a member with no case here leaves
                        // the screen unchanged and the loop moves on to the next entry.
                        switch (setup)
                        {
                            // Replaces SelectedPropulsionViewModel with a new instance, which
                            // discards every propulsion detail applied by earlier entries. This
                            // entry therefore has to precede the engine, propeller, thruster and
                            // flow meter entries.
                            case EngineLogBookSetup.OverallPropulsionType:
                                // SetupAnswer holds the enum key value, not the name. If it maps
                                // to no EngineType name, Enum.Parse throws and the rest of the
                                // load stops.
                                EngineType engineType = (EngineType)Enum.Parse(typeof(EngineType),
                                    EnumsHelper.GetEnumItemFromKeyValue(typeof(EngineType), setupEntity.SetupAnswer));

                                // MechanicalFWP and Steam both use MotorEngineViewModel and differ
                                // only in IsGearBoxEnable.
                                if (engineType == EngineType.MechanicalFWP)
                                {
                                    // IsSteamPropulsionAvailable is false here even though this
                                    // branch is not the steam-engine branch. Only the final else
                                    // sets it to true.
                                    IsSteamPropulsionAvailable = false;
                                    // Every branch except the last sets both propulsion flags. A
                                    // second OverallPropulsionType entry therefore overrides the
                                    // flags left by the first, and the last such entry in the
                                    // collection decides the screen.
                                    IsDieselElectricSelected = false;
                                    // Main engine count, cylinder, air cooler, turbocharger and
                                    // bearing entries later act only when this view model is a
                                    // MotorEngineViewModel. The "as" casts below skip them
                                    // otherwise.
                                    SelectedPropulsionViewModel = new MotorEngineViewModel(NavigationContext);
                                    // IsGearBoxEnable is false only in this MechanicalFWP branch;
                                    // the Steam, DieselElectric and fallback branches all set it
                                    // to true. It is assigned after the new instance is stored, so
                                    // the value lands on the fresh view model and not on the one
                                    // being replaced.
                                    SelectedPropulsionViewModel.IsGearBoxEnable = false;
                                }
                                else if (engineType == EngineType.Steam)
                                {
                                    // These are the same two flag values as in the MechanicalFWP
                                    // branch, so an answer that resolves to Steam marks neither
                                    // steam propulsion nor diesel-electric on this view model.
                                    IsSteamPropulsionAvailable = false;
                                    IsDieselElectricSelected = false;
                                    SelectedPropulsionViewModel = new MotorEngineViewModel(NavigationContext);
                                    // This true value is the only difference from the
                                    // MechanicalFWP branch.
                                    SelectedPropulsionViewModel.IsGearBoxEnable = true;
                                }
                                else if (engineType == EngineType.DieselElectric)
                                {
                                    // Diesel-electric is the only branch that sets
                                    // IsDieselElectricSelected to true.
                                    IsSteamPropulsionAvailable = false;
                                    IsDieselElectricSelected = true;
                                    // The diesel-electric view model still receives every entry
                                    // that goes through SelectedPropulsionViewModel directly, such
                                    // as the time slot, gear box, propeller, thruster, torsion
                                    // meter and flow meter settings.
                                    SelectedPropulsionViewModel = new DieselElectricEngineViewModel(NavigationContext);
                                    SelectedPropulsionViewModel.IsGearBoxEnable = true;
                                }
                                else
                                {
                                    // Any other EngineType, including values added to the enum
                                    // later, lands here with SteamEngineViewModel.
                                    IsSteamPropulsionAvailable = true;
                                    // This branch does not assign IsDieselElectricSelected, so it
                                    // keeps its previous value.
                                    SelectedPropulsionViewModel = new SteamEngineViewModel(NavigationContext);
                                    // As in the Steam and DieselElectric branches, the gear box is
                                    // enabled on this fallback view model.
                                    SelectedPropulsionViewModel.IsGearBoxEnable = true;
                                }
                                // After the break, the new propulsion view model stays in place
                                // for every later entry in the same loop until another
                                // OverallPropulsionType entry replaces it.
                                break;
                            // Acts only for a MotorEngineViewModel. A missing or different
                            // propulsion view model skips the entry without error.
                            case EngineLogBookSetup.MainEngineCount:
                                // When SelectedPropulsionViewModel is null, the main engine count
                                // is dropped without error and no engine rows are built.
                                if (SelectedPropulsionViewModel != null)
                                {
                                    // The as operator yields null instead of throwing for a view
                                    // model of another type, and the next check turns that into a
                                    // silent skip.
                                    var motorEngineViewModel = SelectedPropulsionViewModel as MotorEngineViewModel;

                                    if (motorEngineViewModel != null)
                                    {
                                        // int.Parse throws FormatException on a non-numeric answer
                                        // and OverflowException beyond Int32. There is no TryParse
                                        // fallback anywhere in this method.
                                        motorEngineViewModel.MainEngineCount = int.Parse(setupEntity.SetupAnswer);

                                        // With a count of zero or less,
                                        // MotorPropulsionMainEngineList is left untouched, so a
                                        // list from an earlier entry survives.
                                        if (motorEngineViewModel.MainEngineCount > 0)
                                        {
                                            // A fresh list drops any main engine mappings loaded
                                            // before this entry, so the count entry must precede
                                            // them.
                                            motorEngineViewModel.MotorPropulsionMainEngineList = new MotorPropulsionMainEngineListViewModel(NavigationContext);

                                            // Rows are labelled 1..count. For example, a count of
                                            // 3 gives LabelCount 1, 2 and 3, which later entries
                                            // match against SequenceNumber.
                                            for (int i = 0; i < motorEngineViewModel.MainEngineCount; i++)
                                            {
                                                // Each row gets three new empty component lists of
                                                // its own, so no two engine rows share a list. The
                                                // label i + 1 is the value that
                                                // MainEngineMappingView and the MappingOf entries
                                                // compare against.
                                                motorEngineViewModel.MotorPropulsionMainEngineList.Add(new CylinderDetailViewModel(NavigationContext, true, (i + 1), null, new List<ComponentDetailViewModel>(), new List<ComponentDetailViewModel>(), new List<ComponentDetailViewModel>()));
                                            }
                                        }
                                    }
                                }
                                break;
                            // Matches the engine row by LabelCount equal to SequenceNumber. If no
                            // row matches, the component id is dropped without error.
                            case EngineLogBookSetup.MainEngineMappingView:
                                // The same null and type checks as in MainEngineCount guard this
                                // mapping, so a non-motor propulsion view model ignores main
                                // engine component ids.
                                if (SelectedPropulsionViewModel != null)
                                {
                                    var motorEngineViewModel = SelectedPropulsionViewModel as MotorEngineViewModel;

                                    if (motorEngineViewModel != null)
                                    {
                                        // Assumes MotorPropulsionMainEngineList was built by a
                                        // MainEngineCount entry. The count check alone does not
                                        // guarantee the list is non-null.
                                        if (motorEngineViewModel.MainEngineCount > 0)
                                        {
                                            if (motorEngineViewModel.MotorPropulsionMainEngineList.Any())
                                            {
                                                // Where plus FirstOrDefault returns the first row
                                                // whose label equals SequenceNumber, or null. For
                                                // example, SequenceNumber 2 on rows labelled 1, 2
                                                // and 3 picks the second row, and SequenceNumber 4
                                                // picks none.
                                                var currentEngineMapping = motorEngineViewModel
                                                    .MotorPropulsionMainEngineList
                                                    .Where(x => x.LabelCount == setupEntity.SequenceNumber)
                                                    .FirstOrDefault();

                                                if (currentEngineMapping != null)
                                                {
                                                    // Only ComponentId is filled. Any other component
                                                    // details have to be resolved elsewhere from this
                                                    // id.
                                                    currentEngineMapping.Component = new SearchComponentsResponse
                                                    {
                                                        ComponentId = setupEntity.SetupAnswer,
                                                    };
                                                }
                                            }
                                        }
                                    }
                                }
                                break;
                            // With more than one engine, the row is chosen by index SequenceNumber
                            // - 1. For example, SequenceNumber 2 selects the second engine at
                            // index 1. With one engine, index 0 is always used and SequenceNumber
                            // is ignored.
                            case EngineLogBookSetup.NoOfCylinders:
                                // The cylinder count is also limited to motor propulsion. The null
                                // check and the as cast skip it for any other view model.
                                if (SelectedPropulsionViewModel != null)
                                {
                                    var motorEngineViewModel = SelectedPropulsionViewModel as MotorEngineViewModel;

                                    if (motorEngineViewModel != null)
                                    {
                                        // SequenceNumber must lie in 1..MainEngineCount, otherwise
                                        // the indexer throws ArgumentOutOfRangeException.
                                        if (motorEngineViewModel.MainEngineCount > 1)
                                        {
                                            // CylinderCount and the number of rows built below
                                            // both come from the same answer, so they agree. An
                                            // answer of 0 sets the count to 0 and leaves an empty
                                            // collection.
                                            motorEngineViewModel.MotorPropulsionMainEngineList[(setupEntity.SequenceNumber - 1)].CylinderCount = int.Parse(setupEntity.SetupAnswer);
                                            // Replacing the collection discards any cylinder
                                            // mappings loaded earlier for this engine, so
                                            // NoOfCylinders has to precede MappingOfCylinder.
                                            motorEngineViewModel.MotorPropulsionMainEngineList[(setupEntity.SequenceNumber - 1)].CylinderMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();

                                            // SetupAnswer is parsed again on every iteration. A
                                            // count of 6 gives placeholder rows labelled 1..6.
                                            for (int i = 0; i < int.Parse(setupEntity.SetupAnswer); i++)
                                            {
                                                // Each placeholder carries only its label and the
                                                // "Cylinder" caption. MappingOfCylinder adds the
                                                // component later and finds the row by this label.
                                                motorEngineViewModel.MotorPropulsionMainEngineList[(setupEntity.SequenceNumber - 1)].CylinderMappingCollection.Add(new ComponentDetailViewModel(NavigationContext, (i + 1), "Cylinder"));
                                            }
                                        }
                                        else
                                        {
                                            // Index 0 assumes the list holds at least one engine.
                                            // With MainEngineCount 0 the list may be null or empty
                                            // and this line throws.
                                            motorEngineViewModel.MotorPropulsionMainEngineList[0].CylinderCount = int.Parse(setupEntity.SetupAnswer);
                                            // The single-engine branch also replaces the
                                            // collection, so cylinder mappings loaded before this
                                            // entry are lost for the engine at index 0.
                                            motorEngineViewModel.MotorPropulsionMainEngineList[0].CylinderMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();

                                            for (int i = 0; i < int.Parse(setupEntity.SetupAnswer); i++)
                                            {
                                                // The single-engine rows use the same labelling,
                                                // from 1 up to the parsed answer.
                                                motorEngineViewModel.MotorPropulsionMainEngineList[0].CylinderMappingCollection.Add(new ComponentDetailViewModel(NavigationContext, (i + 1), "Cylinder"));
                                            }
                                        }
                                    }
                                }
                                break;
                            // Same pattern as NoOfCylinders. SequenceNumber picks the engine only
                            // when there is more than one engine, and the air cooler collection is
                            // rebuilt from scratch.
                            case EngineLogBookSetup.NoOfAirCooler:
                                // Air cooler counts are motor-only like the cylinder count, and
                                // other propulsion types skip them.
                                if (SelectedPropulsionViewModel != null)
                                {
                                    var motorEngineViewModel = SelectedPropulsionViewModel as MotorEngineViewModel;

                                    if (motorEngineViewModel != null)
                                    {
                                        if (motorEngineViewModel.MainEngineCount > 1)
                                        {
                                            // For example, with MainEngineCount 2, SequenceNumber
                                            // 2 and an answer of 3, index 1 gets AirCoolersCount 3
                                            // and air cooler rows labelled 1, 2 and 3.
                                            motorEngineViewModel.MotorPropulsionMainEngineList[(setupEntity.SequenceNumber - 1)].AirCoolersCount = int.Parse(setupEntity.SetupAnswer);
                                            motorEngineViewModel.MotorPropulsionMainEngineList[(setupEntity.SequenceNumber - 1)].AirCoolersMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();

                                            for (int i = 0; i < int.Parse(setupEntity.SetupAnswer); i++)
                                            {
                                                // Rows get the "Air Cooler" caption and labels that
                                                // MappingOfAirCooler later matches against
                                                // CylinderCounter.
                                                motorEngineViewModel.MotorPropulsionMainEngineList[(setupEntity.SequenceNumber - 1)].AirCoolersMappingCollection.Add(new ComponentDetailViewModel(NavigationContext, (i + 1), "Air Cooler"));
                                            }
                                        }
                                        else
                                        {
                                            // A fresh collection is built for index 0 even when an
                                            // older one exists, so on this path the air cooler
                                            // rows match the latest count.
                                            motorEngineViewModel.MotorPropulsionMainEngineList[0].AirCoolersCount = int.Parse(setupEntity.SetupAnswer);
                                            motorEngineViewModel.MotorPropulsionMainEngineList[0].AirCoolersMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();

                                            for (int i = 0; i < int.Parse(setupEntity.SetupAnswer); i++)
                                            {
                                                motorEngineViewModel.MotorPropulsionMainEngineList[0].AirCoolersMappingCollection.Add(new ComponentDetailViewModel(NavigationContext, (i + 1), "Air Cooler"));
                                            }
                                        }
                                    }
                                }
                                break;
                            // Same pattern as NoOfCylinders, applied to the turbocharger rows of
                            // the chosen engine.
                            case EngineLogBookSetup.NoOfTurboCharger:
                                // The turbocharger count uses the same motor-only guard as the
                                // other count entries.
                                if (SelectedPropulsionViewModel != null)
                                {
                                    var motorEngineViewModel = SelectedPropulsionViewModel as MotorEngineViewModel;

                                    if (motorEngineViewModel != null)
                                    {
                                        if (motorEngineViewModel.MainEngineCount > 1)
                                        {
                                            // For example, with two engines, SequenceNumber 1 and
                                            // an answer of 2, index 0 gets TurboChargersCount 2
                                            // and rows labelled 1 and 2.
                                            motorEngineViewModel.MotorPropulsionMainEngineList[(setupEntity.SequenceNumber - 1)].TurboChargersCount = int.Parse(setupEntity.SetupAnswer);
                                            motorEngineViewModel.MotorPropulsionMainEngineList[(setupEntity.SequenceNumber - 1)].TurboChargerMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();

                                            for (int i = 0; i < int.Parse(setupEntity.SetupAnswer); i++)
                                            {
                                                // Rows get the "Turbo Charger" caption.
                                                // MappingOfTurboCharger later writes component ids
                                                // into them by label.
                                                motorEngineViewModel.MotorPropulsionMainEngineList[(setupEntity.SequenceNumber - 1)].TurboChargerMappingCollection.Add(new ComponentDetailViewModel(NavigationContext, (i + 1), "Turbo Charger"));
                                            }
                                        }
                                        else
                                        {
                                            // On the single-engine path the rows go onto the first
                                            // engine, and SequenceNumber plays no part.
                                            motorEngineViewModel.MotorPropulsionMainEngineList[0].TurboChargersCount = int.Parse(setupEntity.SetupAnswer);
                                            motorEngineViewModel.MotorPropulsionMainEngineList[0].TurboChargerMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();

                                            for (int i = 0; i < int.Parse(setupEntity.SetupAnswer); i++)
                                            {
                                                motorEngineViewModel.MotorPropulsionMainEngineList[0].TurboChargerMappingCollection.Add(new ComponentDetailViewModel(NavigationContext, (i + 1), "Turbo Charger"));
                                            }
                                        }
                                    }
                                }
                                break;
                            // Two keys apply here. SequenceNumber selects the engine by
                            // LabelCount, and CylinderCounter selects the cylinder row within it.
                            case EngineLogBookSetup.MappingOfCylinder:
                                // Cylinder mappings use the motor-only guard as well, so they are
                                // ignored for other propulsion types.
                                if (SelectedPropulsionViewModel != null)
                                {
                                    var motorEngineViewModel = SelectedPropulsionViewModel as MotorEngineViewModel;

                                    if (motorEngineViewModel != null)
                                    {
                                        // The count test only decides whether to search. The
                                        // engine itself is then found by label, not by
                                        // SequenceNumber - 1 as in the count entries.
                                        if (motorEngineViewModel.MainEngineCount > 0)
                                        {
                                            if (motorEngineViewModel.MotorPropulsionMainEngineList.Any())
                                            {
                                                // Because the lookup uses LabelCount, it finds the
                                                // right engine even if list positions and labels
                                                // ever disagree.
                                                var currentEngineMapping = motorEngineViewModel
                                                    .MotorPropulsionMainEngineList
                                                    .Where(x => x.LabelCount == setupEntity.SequenceNumber)
                                                    .FirstOrDefault();

                                                if (currentEngineMapping != null)
                                                {
                                                    // An entry without CylinderCounter is ignored,
                                                    // because it cannot be placed on a cylinder.
                                                    if (setupEntity.CylinderCounter.HasValue)
                                                    {
                                                        // CylinderCounter picks the cylinder within the
                                                        // engine by label. For example, counter 4 on rows
                                                        // labelled 1..6 selects the fourth row.
                                                        var currentCylinderMapping = currentEngineMapping
                                                            .CylinderMappingCollection
                                                            .Where(x => x.LabelCount == setupEntity.CylinderCounter.Value)
                                                            .FirstOrDefault();

                                                        // The usual path, when NoOfCylinders already created
                                                        // placeholder rows.
                                                        if (currentCylinderMapping != null)
                                                        {
                                                            // A new response object replaces the row's whole
                                                            // component and holds only the id taken from
                                                            // SetupAnswer.
                                                            currentCylinderMapping.ComponentDetail = new SearchComponentsResponse
                                                            {
                                                                ComponentId = setupEntity.SetupAnswer,
                                                            };
                                                        }
                                                        else
                                                        {
                                                            // Fallback when no placeholder row carries this
                                                            // label, for example when no NoOfCylinders entry
                                                            // preceded this one.
                                                            var currentComponentViewModel = new ComponentDetailViewModel(NavigationContext, setupEntity.CylinderCounter.Value, "Cylinder")
                                                            {
                                                                ComponentDetail = new SearchComponentsResponse
                                                                {
                                                                    ComponentId = setupEntity.SetupAnswer,
                                                                }
                                                            };
                                                            // Inserts at position CylinderCounter - 1.
                                                            // List.Insert accepts only indexes 0..Count, so this
                                                            // succeeds only when the rows before that position
                                                            // already exist. For example, counter 3 needs at
                                                            // least 2 rows.
                                                            currentEngineMapping.CylinderMappingCollection.Insert(setupEntity.CylinderCounter.Value - 1, currentComponentViewModel);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                break;
                            // Same two-key lookup as MappingOfCylinder, applied to the air cooler
                            // rows. CylinderCounter is the air cooler number here.
                            case EngineLogBookSetup.MappingOfAirCooler:
                                // Air cooler mappings use the same motor-only guard as the other
                                // mapping entries.
                                if (SelectedPropulsionViewModel != null)
                                {
                                    var motorEngineViewModel = SelectedPropulsionViewModel as MotorEngineViewModel;

                                    if (motorEngineViewModel != null)
                                    {
                                        // The search rule is the same as in MappingOfCylinder: the
                                        // engine is found by label first, then the row by
                                        // CylinderCounter.
                                        if (motorEngineViewModel.MainEngineCount > 0)
                                        {
                                            if (motorEngineViewModel.MotorPropulsionMainEngineList.Any())
                                            {
                                                // Engine rows are matched on LabelCount against
                                                // SequenceNumber, which gives null when no engine
                                                // has that label.
                                                var currentEngineMapping = motorEngineViewModel
                                                    .MotorPropulsionMainEngineList
                                                    .Where(x => x.LabelCount == setupEntity.SequenceNumber)
                                                    .FirstOrDefault();

                                                if (currentEngineMapping != null)
                                                {
                                                    if (setupEntity.CylinderCounter.HasValue)
                                                    {
                                                        // The variable name says cylinder, but this lookup
                                                        // runs over AirCoolersMappingCollection.
                                                        var currentCylinderMapping = currentEngineMapping
                                                            .AirCoolersMappingCollection
                                                            .Where(x => x.LabelCount == setupEntity.CylinderCounter.Value)
                                                            .FirstOrDefault();

                                                        if (currentCylinderMapping != null)
                                                        {
                                                            // When a matching air cooler row exists, only its
                                                            // component reference is replaced, and its label and
                                                            // caption stay.
                                                            currentCylinderMapping.ComponentDetail = new SearchComponentsResponse
                                                            {
                                                                ComponentId = setupEntity.SetupAnswer,
                                                            };
                                                        }
                                                        else
                                                        {
                                                            // The fallback row takes the "Air Cooler" caption
                                                            // and CylinderCounter as its label, so a later entry
                                                            // with the same counter finds and updates it instead
                                                            // of inserting again.
                                                            var currentComponentViewModel = new ComponentDetailViewModel(NavigationContext, setupEntity.CylinderCounter.Value, "Air Cooler")
                                                            {
                                                                ComponentDetail = new SearchComponentsResponse
                                                                {
                                                                    ComponentId = setupEntity.SetupAnswer,
                                                                }
                                                            };
                                                            // For example, with air cooler rows labelled 1 and 2
                                                            // and a counter of 3, the row is inserted at index
                                                            // 2, after the existing ones.
                                                            currentEngineMapping.AirCoolersMappingCollection.Insert(setupEntity.CylinderCounter.Value - 1, currentComponentViewModel);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                break;
                            // Same two-key lookup as MappingOfCylinder, applied to the
                            // turbocharger rows.
                            case EngineLogBookSetup.MappingOfTurboCharger:
                                if (SelectedPropulsionViewModel != null)
                                {
                                    var motorEngineViewModel = SelectedPropulsionViewModel as MotorEngineViewModel;

                                    if (motorEngineViewModel != null)
                                    {
                                        // The turbocharger mapping uses the same lookup, engine
                                        // first and then row.
                                        if (motorEngineViewModel.MainEngineCount > 0)
                                        {
                                            if (motorEngineViewModel.MotorPropulsionMainEngineList.Any())
                                            {
                                                var currentEngineMapping = motorEngineViewModel
                                                    .MotorPropulsionMainEngineList
                                                    .Where(x => x.LabelCount == setupEntity.SequenceNumber)
                                                    .FirstOrDefault();

                                                if (currentEngineMapping != null)
                                                {
                                                    if (setupEntity.CylinderCounter.HasValue)
                                                    {
                                                        // CylinderCounter here selects a turbocharger row by
                                                        // its label.
                                                        var currentCylinderMapping = currentEngineMapping
                                                            .TurboChargerMappingCollection
                                                            .Where(x => x.LabelCount == setupEntity.CylinderCounter.Value)
                                                            .FirstOrDefault();

                                                        if (currentCylinderMapping != null)
                                                        {
                                                            // When a matching turbocharger row exists, only its
                                                            // component is replaced.
                                                            currentCylinderMapping.ComponentDetail = new SearchComponentsResponse
                                                            {
                                                                ComponentId = setupEntity.SetupAnswer,
                                                            };
                                                        }
                                                        else
                                                        {
                                                            // The fallback turbocharger row is captioned "Turbo
                                                            // Charger" and labelled with CylinderCounter.
                                                            var currentComponentViewModel = new ComponentDetailViewModel(NavigationContext, setupEntity.CylinderCounter.Value, "Turbo Charger")
                                                            {
                                                                ComponentDetail = new SearchComponentsResponse
                                                                {
                                                                    ComponentId = setupEntity.SetupAnswer,
                                                                }
                                                            };
                                                            // Inserting at CylinderCounter - 1 keeps label order
                                                            // when the earlier rows exist. For example, counter
                                                            // 1 on an empty collection lands at index 0.
                                                            currentEngineMapping.TurboChargerMappingCollection.Insert(setupEntity.CylinderCounter.Value - 1, currentComponentViewModel);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                break;
                            // "Y" is the only answer treated as true. Any other value, including
                            // null, gives false. The same rule holds for every boolean entry in
                            // this method.
                            case EngineLogBookSetup.RevolutionCounterAvailable:
                                if (SelectedPropulsionViewModel != null)
                                {
                                    // This motor-only flag is skipped when the as cast yields
                                    // null.
                                    var motorEngineViewModel = SelectedPropulsionViewModel as MotorEngineViewModel;

                                    if (motorEngineViewModel != null)
                                    {
                                        // C# string equality is ordinal and case-sensitive, so
                                        // answers such as "y" or " Y" give false.
                                        motorEngineViewModel.IsRevolutionCounterAvailable = setupEntity.SetupAnswer == "Y" ? true : false;
                                    }
                                }
                                break;
                            // Although the entry is named crankshaft tank, it sets
                            // IsCamshaftTankAvailable.
                            case EngineLogBookSetup.CrankShaftTankAvailable:
                                if (SelectedPropulsionViewModel != null)
                                {
                                    // The entry is skipped when the propulsion view model is null
                                    // or is not a MotorEngineViewModel.
                                    var motorEngineViewModel = SelectedPropulsionViewModel as MotorEngineViewModel;

                                    if (motorEngineViewModel != null)
                                    {
                                        motorEngineViewModel.IsCamshaftTankAvailable = setupEntity.SetupAnswer == "Y" ? true : false;
                                    }
                                }
                                break;
                            // The crank pin entry uses the same motor-only guard and "Y" rule as
                            // the two flags above.
                            case EngineLogBookSetup.CrankPinMotoringOnBoardAvailable:
                                if (SelectedPropulsionViewModel != null)
                                {
                                    var motorEngineViewModel = SelectedPropulsionViewModel as MotorEngineViewModel;

                                    if (motorEngineViewModel != null)
                                    {
                                        // This entry writes
                                        // IsSelectedCrankpinBearingMotoringOnboardAvailable, so
                                        // searching for the entry name alone will not find the
                                        // property it sets.
                                        motorEngineViewModel.IsSelectedCrankpinBearingMotoringOnboardAvailable = setupEntity.SetupAnswer == "Y" ? true : false;
                                    }
                                }
                                break;
                            // Main bearing motoring follows the same motor-only guard and the same
                            // "Y" rule.
                            case EngineLogBookSetup.MainBearingMotoringOnBoardAvailable:
                                if (SelectedPropulsionViewModel != null)
                                {
                                    var motorEngineViewModel = SelectedPropulsionViewModel as MotorEngineViewModel;

                                    if (motorEngineViewModel != null)
                                    {
                                        motorEngineViewModel.IsMainBearingMotoringOnboardAvailable = setupEntity.SetupAnswer == "Y" ? true : false;
                                    }
                                }
                                break;
                            // Applies to any propulsion type. SetupAnswer is a TimeSlotType key
                            // value, and an unknown key throws in Enum.Parse.
                            case EngineLogBookSetup.TimeLogSlotTimeType:
                                // Only the null check guards this entry, so any propulsion view
                                // model, motor or not, takes the time slot.
                                if (SelectedPropulsionViewModel != null)
                                {
                                    // There are two conversions. The helper turns the stored key
                                    // into a name, then Enum.Parse turns that name into
                                    // TimeSlotType. The result replaces any earlier time slot on
                                    // this view model.
                                    SelectedPropulsionViewModel.SelectedTimeSlotType = (TimeSlotType)Enum.Parse(typeof(TimeSlotType),
                                        EnumsHelper.GetEnumItemFromKeyValue(typeof(TimeSlotType), setupEntity.SetupAnswer));
                                }
                                break;
                            // Unlike the motor-only entries, gear box settings apply to every
                            // propulsion view model.
                            case EngineLogBookSetup.GearBoxAvailable:
                                if (SelectedPropulsionViewModel != null)
                                {
                                    // Only the exact answer "Y" turns the gear box on. This is a
                                    // separate member from IsGearBoxEnable, which
                                    // OverallPropulsionType set.
                                    SelectedPropulsionViewModel.IsGearBoxAvailable = setupEntity.SetupAnswer == "Y" ? true : false;
                                }
                                break;
                            // The gear box count is stored only, and no gear box rows are built
                            // from it.
                            case EngineLogBookSetup.NoOfGearBoxCount:
                                if (SelectedPropulsionViewModel != null)
                                {
                                    // An answer of "2" sets GearBoxCount to 2. An empty or
                                    // non-numeric answer makes int.Parse throw.
                                    SelectedPropulsionViewModel.GearBoxCount = int.Parse(setupEntity.SetupAnswer);
                                }
                                break;
                            // "F" maps to FPP. Any other answer, including null, maps to CPP.
                            case EngineLogBookSetup.PropellerType:
                                // The propeller type is skipped when no propulsion view model
                                // exists, unlike NoOfPropeller, which has no such check.
                                if (SelectedPropulsionViewModel != null)
                                {
                                    // The comparison is case-sensitive, so "f" gives CPP.
                                    SelectedPropulsionViewModel.SelectedPropellerType = setupEntity.SetupAnswer == "F" ? PropellerType.FPP : PropellerType.CPP;

                                    // Choosing FPP clears the pitch rows, so PropellerType has to
                                    // precede NoOfPropeller, Pitch and PropellerMapping. Choosing
                                    // CPP leaves any existing collection unchanged.
                                    if (SelectedPropulsionViewModel.SelectedPropellerType == PropellerType.FPP)
                                    {
                                        // The new collection starts empty. NoOfPropeller later
                                        // fills it with labelled rows.
                                        SelectedPropulsionViewModel.PropellerPitchCollection = new SpecialisedObservableCollection<PropellerDataViewModel>(NavigationContext);
                                    }
                                }
                                break;
                            // There is no null check here, so this entry requires an earlier
                            // OverallPropulsionType entry or a NullReferenceException follows.
                            case EngineLogBookSetup.NoOfPropeller:
                                // PropellerCount is set first because the loop below reads it back
                                // as its bound. For example, an answer of 2 builds rows labelled 1
                                // and 2.
                                SelectedPropulsionViewModel.PropellerCount = int.Parse(setupEntity.SetupAnswer);

                                // Pitch rows are built only for FPP. For CPP the count is stored
                                // but PropellerPitchCollection is not built.
                                if (SelectedPropulsionViewModel.SelectedPropellerType == PropellerType.FPP)
                                {
                                    // Replacing the collection discards pitches and component ids
                                    // from earlier Pitch or PropellerMapping entries.
                                    SelectedPropulsionViewModel.PropellerPitchCollection = new SpecialisedObservableCollection<PropellerDataViewModel>(NavigationContext);

                                    // Rows are labelled 1..PropellerCount for matching by
                                    // SequenceNumber in the Pitch and PropellerMapping entries.
                                    for (int i = 0; i < SelectedPropulsionViewModel.PropellerCount; i++)
                                    {
                                        // The third argument is null here. PropellerMapping passes
                                        // a component response in that position when it creates a
                                        // row itself, so these rows start without a component.
                                        SelectedPropulsionViewModel.PropellerPitchCollection.Add(new PropellerDataViewModel(NavigationContext, (i + 1), null));
                                    }
                                }
                                break;
                            // Requires SelectedPropulsionViewModel and, for FPP, a non-null
                            // PropellerPitchCollection. Neither is checked here.
                            case EngineLogBookSetup.Pitch:
                                // The pitch is ignored unless the propeller type is FPP.
                                if (SelectedPropulsionViewModel.SelectedPropellerType == PropellerType.FPP)
                                {
                                    // With no rows yet, a row is created from this entry. Insert
                                    // into an empty collection accepts only index 0, so with more
                                    // than one propeller this works only for SequenceNumber 1.
                                    if (!SelectedPropulsionViewModel.PropellerPitchCollection.Any())
                                    {
                                        // PropellerCount picks the position. Above one, the row
                                        // goes at SequenceNumber - 1 with SequenceNumber as its
                                        // label; otherwise it goes at index 0 with label 1.
                                        if (SelectedPropulsionViewModel.PropellerCount > 1)
                                        {
                                            // The object initializer parses the pitch before
                                            // Insert runs, so an unparsable answer throws before
                                            // the collection changes. decimal.Parse follows the
                                            // current culture's number format.
                                            SelectedPropulsionViewModel.PropellerPitchCollection.Insert((setupEntity.SequenceNumber - 1), new PropellerDataViewModel(NavigationContext, setupEntity.SequenceNumber, null)
                                            {
                                                Pitch = decimal.Parse(setupEntity.SetupAnswer)
                                            });
                                        }
                                        else
                                        {
                                            // With a single propeller, the row is labelled 1
                                            // whatever SequenceNumber holds.
                                            SelectedPropulsionViewModel.PropellerPitchCollection.Insert(0, new PropellerDataViewModel(NavigationContext, 1, null)
                                            {
                                                Pitch = decimal.Parse(setupEntity.SetupAnswer)
                                            });
                                        }
                                    }
                                    else
                                    {
                                        // The normal path: NoOfPropeller created the rows, and the
                                        // pitch goes onto the row whose label matches
                                        // SequenceNumber.
                                        var currentPitchMapping = SelectedPropulsionViewModel
                                                    .PropellerPitchCollection
                                                    .Where(x => x.LabelCount == setupEntity.SequenceNumber)
                                                    .FirstOrDefault();

                                        // If no row carries the label, the pitch is dropped
                                        // without error.
                                        if (currentPitchMapping != null)
                                        {
                                            currentPitchMapping.Pitch = decimal.Parse(setupEntity.SetupAnswer);
                                        }
                                    }
                                }
                                break;
                            // Mirrors the Pitch entry. The component id is matched to an existing
                            // row by label, or a row is created when none exist.
                            case EngineLogBookSetup.PropellerMapping:
                                // The propeller mapping applies to FPP only, so for CPP the
                                // component id is dropped.
                                if (SelectedPropulsionViewModel.SelectedPropellerType == PropellerType.FPP)
                                {
                                    if (SelectedPropulsionViewModel.PropellerPitchCollection.Any())
                                    {
                                        // The row is found by label, as in Pitch. Its pitch stays
                                        // as it is and only the component changes.
                                        var currentComponentMapping = SelectedPropulsionViewModel
                                                    .PropellerPitchCollection
                                                    .Where(x => x.LabelCount == setupEntity.SequenceNumber)
                                                    .FirstOrDefault();

                                        if (currentComponentMapping != null)
                                        {
                                            currentComponentMapping.Component = new SearchComponentsResponse
                                            {
                                                ComponentId = setupEntity.SetupAnswer,
                                            };
                                        }
                                    }
                                    else
                                    {
                                        // Creating a row here leaves Pitch unset. A later Pitch
                                        // entry for the same label then updates that row instead
                                        // of inserting another.
                                        if (SelectedPropulsionViewModel.PropellerCount > 1)
                                        {
                                            // For example, PropellerCount 3 and SequenceNumber 1
                                            // insert a row labelled 1 at index 0 that carries the
                                            // component id.
                                            SelectedPropulsionViewModel.PropellerPitchCollection.Insert((setupEntity.SequenceNumber - 1), new PropellerDataViewModel(NavigationContext, setupEntity.SequenceNumber, new SearchComponentsResponse
                                            {
                                                ComponentId = setupEntity.SetupAnswer,
                                            }));
                                        }
                                        else
                                        {
                                            // With one propeller, label 1 and index 0 are used
                                            // whatever SequenceNumber holds.
                                            SelectedPropulsionViewModel.PropellerPitchCollection.Insert(0, new PropellerDataViewModel(NavigationContext, 1, new SearchComponentsResponse
                                            {
                                                ComponentId = setupEntity.SetupAnswer,
                                            }));
                                        }
                                    }
                                }
                                break;
                            // Applies to any propulsion type, subject only to the null check.
                            case EngineLogBookSetup.TorsionMeterAvailable:
                                // The torsion meter flag uses the "Y" rule.
                                if (SelectedPropulsionViewModel != null)
                                {
                                    SelectedPropulsionViewModel.IsTorsionMeterAvailable = setupEntity.SetupAnswer == "Y" ? true : false;
                                }
                                break;
                            case EngineLogBookSetup.NoOfTorsionMeter:
                                // The torsion meter count is stored only, and no rows are built
                                // from it.
                                if (SelectedPropulsionViewModel != null)
                                {
                                    SelectedPropulsionViewModel.TorsionMeterCount = int.Parse(setupEntity.SetupAnswer);
                                }
                                break;
                            // There is no null check, so this requires an earlier
                            // OverallPropulsionType entry.
                            case EngineLogBookSetup.IsThrusterAvailable:
                                SelectedPropulsionViewModel.IsThrusterAvailable = setupEntity.SetupAnswer == "Y" ? true : false;
                                break;
                            // Rebuilds the thruster rows labelled 1..count and discards any
                            // thruster types or mappings applied before this entry. A count of
                            // zero leaves an empty collection.
                            case EngineLogBookSetup.NoOfThruster:
                                // ThrusterCount is set first because the loop reads it back as its
                                // bound. For example, an answer of 2 builds thruster rows labelled
                                // 1 and 2.
                                SelectedPropulsionViewModel.ThrusterCount = int.Parse(setupEntity.SetupAnswer);
                                SelectedPropulsionViewModel.SelectedThrusterTypeCollection = new SpecialisedObservableCollection<ThrusterDataViewModel>(NavigationContext);

                                for (int i = 0; i < SelectedPropulsionViewModel.ThrusterCount; i++)
                                {
                                    // Each row starts with a null component, the position that
                                    // ThrusterMapping fills when it creates a row itself.
                                    SelectedPropulsionViewModel.SelectedThrusterTypeCollection.Add(new ThrusterDataViewModel(NavigationContext, (i + 1), null));
                                }
                                break;
                            // The null checks let thruster entries be skipped when no NoOfThruster
                            // entry came first. When the collection exists but is empty, a row is
                            // created from this entry.
                            case EngineLogBookSetup.Thruster:
                                // The collection check keeps the Any call below from running on a
                                // null collection. NoOfThruster is the entry in this method that
                                // creates the collection.
                                if ((SelectedPropulsionViewModel != null) && (SelectedPropulsionViewModel.SelectedThrusterTypeCollection != null))
                                {
                                    if (!SelectedPropulsionViewModel.SelectedThrusterTypeCollection.Any())
                                    {
                                        // Insert at SequenceNumber - 1 succeeds on the empty
                                        // collection only for SequenceNumber 1.
                                        if (SelectedPropulsionViewModel.ThrusterCount > 1)
                                        {
                                            // The object initializer converts the thruster type
                                            // key before Insert runs, so an unknown key throws
                                            // before any row is added.
                                            SelectedPropulsionViewModel.SelectedThrusterTypeCollection.Insert((setupEntity.SequenceNumber - 1),
                                                new ThrusterDataViewModel(NavigationContext, setupEntity.SequenceNumber, null)
                                                {
                                                    SelectedThrusterType = (ThrusterType)Enum.Parse(typeof(ThrusterType),
                                                        EnumsHelper.GetEnumItemFromKeyValue(typeof(ThrusterType), setupEntity.SetupAnswer))
                                                });
                                        }
                                        else
                                        {
                                            // With a single thruster, the row is labelled 1 and
                                            // placed at index 0.
                                            SelectedPropulsionViewModel.SelectedThrusterTypeCollection.Insert(0,
                                                new ThrusterDataViewModel(NavigationContext, 1, null)
                                                {
                                                    SelectedThrusterType = (ThrusterType)Enum.Parse(typeof(ThrusterType),
                                                        EnumsHelper.GetEnumItemFromKeyValue(typeof(ThrusterType), setupEntity.SetupAnswer))
                                                });
                                        }
                                    }
                                    else
                                    {
                                        // Rows from NoOfThruster are matched by label. Only the
                                        // thruster type changes, and any component set by
                                        // ThrusterMapping stays on the row.
                                        var currentThrusterMapping = SelectedPropulsionViewModel
                                                    .SelectedThrusterTypeCollection
                                                    .Where(x => x.LabelCount == setupEntity.SequenceNumber)
                                                    .FirstOrDefault();

                                        if (currentThrusterMapping != null)
                                        {
                                            currentThrusterMapping.SelectedThrusterType = (ThrusterType)Enum.Parse(typeof(ThrusterType),
                                                        EnumsHelper.GetEnumItemFromKeyValue(typeof(ThrusterType), setupEntity.SetupAnswer));
                                        }
                                    }
                                }
                                break;
                            // A mapping may arrive before or after the thruster type for the same
                            // label. It updates the matching row when one exists and creates the
                            // first row otherwise.
                            case EngineLogBookSetup.ThrusterMapping:
                                // The same null guards as in the Thruster entry apply here.
                                if ((SelectedPropulsionViewModel != null) && (SelectedPropulsionViewModel.SelectedThrusterTypeCollection != null))
                                {
                                    if (SelectedPropulsionViewModel.SelectedThrusterTypeCollection.Any())
                                    {
                                        var currentThrusterMapping = SelectedPropulsionViewModel
                                                    .SelectedThrusterTypeCollection
                                                    .Where(x => x.LabelCount == setupEntity.SequenceNumber)
                                                    .FirstOrDefault();

                                        if (currentThrusterMapping != null)
                                        {
                                            // Only the component is replaced. A
                                            // SelectedThrusterType set earlier by a Thruster entry
                                            // stays on the row.
                                            currentThrusterMapping.Component = new SearchComponentsResponse
                                            {
                                                ComponentId = setupEntity.SetupAnswer,
                                            };
                                        }
                                    }
                                    else
                                    {
                                        // On an empty collection the first mapping creates the
                                        // row: at SequenceNumber - 1 when more than one thruster
                                        // is counted, otherwise at index 0 with label 1.
                                        if (SelectedPropulsionViewModel.ThrusterCount > 1)
                                        {
                                            SelectedPropulsionViewModel.SelectedThrusterTypeCollection.Insert((setupEntity.SequenceNumber - 1), new ThrusterDataViewModel(NavigationContext, setupEntity.SequenceNumber, new SearchComponentsResponse
                                            {
                                                ComponentId = setupEntity.SetupAnswer,
                                            }));
                                        }
                                        else
                                        {
                                            SelectedPropulsionViewModel.SelectedThrusterTypeCollection.Insert(0, new ThrusterDataViewModel(NavigationContext, 1, new SearchComponentsResponse
                                            {
                                                ComponentId = setupEntity.SetupAnswer,
                                            }));
                                        }
                                    }
                                }
                                break;
                            // There is no null check on SelectedPropulsionViewModel in the flow
                            // meter entries.
                            case EngineLogBookSetup.IsFlowMeterAvailable:
                                // This flag belongs to the propulsion view model. The generator
                                // and boiler flow meter flags are separate members set further
                                // down.
                                SelectedPropulsionViewModel.IsFlowMeterAvailable = setupEntity.SetupAnswer == "Y" ? true : false;
                                break;
                            // The common flow meter flag uses the "Y" rule and has no null check.
                            case EngineLogBookSetup.CommonFlowMeter:
                                SelectedPropulsionViewModel.IsCommonFlowMeterAvailable = setupEntity.SetupAnswer == "Y" ? true : false;
                                break;
                            case EngineLogBookSetup.NoOfFlowMeter:
                                // The flow meter count is stored only, and no flow meter rows are
                                // built.
                                SelectedPropulsionViewModel.FlowMeterCount = int.Parse(setupEntity.SetupAnswer);
                                break;
                            // Writes the backing field and raises the notification by hand. Any
                            // logic in the IsDieselGeneratorAvailable setter is bypassed during
                            // load.
                            case EngineLogBookSetup.IsDGEAvailable:
                                _isDieselGeneratorAvailable = setupEntity.SetupAnswer == "Y" ? true : false;
                                // The expression form of RaisePropertyChanged takes the property
                                // name from the lambda, so bindings to IsDieselGeneratorAvailable
                                // refresh even though the setter did not run.
                                RaisePropertyChanged(() => this.IsDieselGeneratorAvailable);
                                break;
                            case EngineLogBookSetup.NoOfDGEngines:
                                // Also set through the backing field, so setter side effects on
                                // GeneratorCount do not run. The change notification is raised
                                // explicitly instead.
                                _generatorCount = int.Parse(setupEntity.SetupAnswer);
                                // The notification is raised before GeneratorList is replaced on
                                // the next line.
                                RaisePropertyChanged(() => this.GeneratorCount);
                                // The list is replaced even when the count is zero, which leaves
                                // an empty list and discards all earlier generator data.
                                GeneratorList = new SpecialisedObservableCollection<GeneratorDataViewModel>(NavigationContext);

                                // For example, a count of 3 inserts rows at indexes 0, 1 and 2,
                                // labelled 1, 2 and 3.
                                if (_generatorCount > 0)
                                {
                                    for (int i = 0; i < _generatorCount; i++)
                                    {
                                        // Each generator starts with SpeedType.RPM until a
                                        // SelectionOfRPMAndkW entry overrides it. Its label is i +
                                        // 1.
                                        GeneratorList.Insert(i, new GeneratorDataViewModel(NavigationContext, SpeedType.RPM, (i + 1), null, new List<ComponentDetailViewModel>(), new List<ComponentDetailViewModel>(), new List<ComponentDetailViewModel>()));
                                    }
                                }
                                break;
                            // Generators are matched through CylinderDetail.LabelCount, not by
                            // list position. Rows whose CylinderDetail is null are skipped.
                            case EngineLogBookSetup.DieselGeneratorMappingView:
                                // The backing field is tested here, not the GeneratorCount
                                // property.
                                if (_generatorCount > 0)
                                {
                                    // Assumes GeneratorList is non-null whenever _generatorCount
                                    // is positive, which holds once NoOfDGEngines has run.
                                    if (GeneratorList.Any())
                                    {
                                        // The CylinderDetail null test runs first, so LabelCount
                                        // is read only on rows that have one.
                                        var currentDieselEngine = GeneratorList
                                            .Where(x => x.CylinderDetail != null && x.CylinderDetail.LabelCount == setupEntity.SequenceNumber)
                                            .FirstOrDefault();

                                        if (currentDieselEngine != null)
                                        {
                                            // Only the component id is stored, on the generator's
                                            // CylinderDetail.
                                            currentDieselEngine.CylinderDetail.Component = new SearchComponentsResponse
                                            {
                                                ComponentId = setupEntity.SetupAnswer,
                                            };
                                        }
                                    }
                                }
                                break;
                            // With more than one generator, SequenceNumber - 1 is the list index.
                            // For example, SequenceNumber 3 selects index 2. With one generator,
                            // index 0 is always used.
                            case EngineLogBookSetup.SelectionOfRPMAndkW:
                                // Both checks guard the indexers below, so an empty or missing
                                // list skips the speed type.
                                if ((GeneratorList != null) && (GeneratorList.Any()))
                                {
                                    // The count from the backing field decides between indexing by
                                    // SequenceNumber and using the first row.
                                    if (_generatorCount > 1)
                                    {
                                        // SequenceNumber outside 1..GeneratorList.Count throws
                                        // ArgumentOutOfRangeException.
                                        GeneratorList[setupEntity.SequenceNumber - 1].SelectedGeneratorSpeedType =
                                            (SpeedType)Enum.Parse(typeof(SpeedType), EnumsHelper.GetEnumItemFromKeyValue(typeof(SpeedType), setupEntity.SetupAnswer));
                                    }
                                    else
                                    {
                                        // With one generator, the speed type goes to the first row
                                        // whatever SequenceNumber holds, and it replaces the RPM
                                        // value that NoOfDGEngines set.
                                        GeneratorList[0].SelectedGeneratorSpeedType =
                                            (SpeedType)Enum.Parse(typeof(SpeedType), EnumsHelper.GetEnumItemFromKeyValue(typeof(SpeedType), setupEntity.SetupAnswer));
                                    }
                                }
                                break;
                            // Rebuilds the cylinder rows of the chosen generator, so this entry
                            // has to precede DieselGeneratorCyliderMapping for that generator. It
                            // assumes CylinderDetail is non-null.
                            case EngineLogBookSetup.NoOfDGECyliners:
                                // The guards and index rule are the same as in
                                // SelectionOfRPMAndkW.
                                if ((GeneratorList != null) && (GeneratorList.Any()))
                                {
                                    if (_generatorCount > 1)
                                    {
                                        // For example, with three generators, SequenceNumber 2 and
                                        // an answer of 6, CylinderCount 6 is set on the
                                        // CylinderDetail at index 1.
                                        GeneratorList[setupEntity.SequenceNumber - 1].CylinderDetail.CylinderCount = int.Parse(setupEntity.SetupAnswer);

                                        GeneratorList[setupEntity.SequenceNumber - 1].CylinderDetail.CylinderMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();

                                        // Rows are labelled 1 up to the answer with the "Cylinder"
                                        // caption, and DieselGeneratorCyliderMapping later matches
                                        // them through CylinderCounter.
                                        for (int i = 0; i < int.Parse(setupEntity.SetupAnswer); i++)
                                        {
                                            GeneratorList[setupEntity.SequenceNumber - 1].CylinderDetail.CylinderMappingCollection.Add(new ComponentDetailViewModel(NavigationContext, (i + 1), "Cylinder"));
                                        }
                                    }
                                    else
                                    {
                                        // On the single-generator path, the first row's
                                        // CylinderDetail takes the count and the rebuilt rows.
                                        GeneratorList[0].CylinderDetail.CylinderCount = int.Parse(setupEntity.SetupAnswer);
                                        GeneratorList[0].CylinderDetail.CylinderMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();

                                        for (int i = 0; i < int.Parse(setupEntity.SetupAnswer); i++)
                                        {
                                            GeneratorList[0].CylinderDetail.CylinderMappingCollection.Add(new ComponentDetailViewModel(NavigationContext, (i + 1), "Cylinder"));
                                        }
                                    }
                                }
                                break;
                            // Same index rule as NoOfDGECyliners, applied to the generator's air
                            // cooler rows.
                            case EngineLogBookSetup.NoOfDGEAirCooler:
                                // The generator air cooler count is guarded like the cylinder
                                // count.
                                if ((GeneratorList != null) && (GeneratorList.Any()))
                                {
                                    if (_generatorCount > 1)
                                    {
                                        // Sets the count on the chosen generator's CylinderDetail
                                        // and replaces its air cooler rows, which discards earlier
                                        // air cooler mappings for that generator.
                                        GeneratorList[setupEntity.SequenceNumber - 1].CylinderDetail.AirCoolersCount = int.Parse(setupEntity.SetupAnswer);
                                        GeneratorList[setupEntity.SequenceNumber - 1].CylinderDetail.AirCoolersMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();

                                        for (int i = 0; i < int.Parse(setupEntity.SetupAnswer); i++)
                                        {
                                            // Labels 1 up to the answer let
                                            // DieselGeneratorAirCoolarMapping find each row
                                            // through CylinderCounter.
                                            GeneratorList[setupEntity.SequenceNumber - 1].CylinderDetail.AirCoolersMappingCollection.Add(new ComponentDetailViewModel(NavigationContext, (i + 1), "Air Cooler"));
                                        }
                                    }
                                    else
                                    {
                                        // With one generator, index 0 takes the air cooler count
                                        // and rows.
                                        GeneratorList[0].CylinderDetail.AirCoolersCount = int.Parse(setupEntity.SetupAnswer);
                                        GeneratorList[0].CylinderDetail.AirCoolersMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();

                                        for (int i = 0; i < int.Parse(setupEntity.SetupAnswer); i++)
                                        {
                                            GeneratorList[0].CylinderDetail.AirCoolersMappingCollection.Add(new ComponentDetailViewModel(NavigationContext, (i + 1), "Air Cooler"));
                                        }
                                    }
                                }
                                break;
                            // Same index rule as NoOfDGECyliners, applied to the generator's
                            // turbocharger rows.
                            case EngineLogBookSetup.NoOfDGETurboCharger:
                                // The generator turbocharger count is guarded like the cylinder
                                // count.
                                if ((GeneratorList != null) && (GeneratorList.Any()))
                                {
                                    if (_generatorCount > 1)
                                    {
                                        // For example, with three generators, SequenceNumber 3 and
                                        // an answer of 2, index 2 gets turbocharger rows labelled
                                        // 1 and 2.
                                        GeneratorList[setupEntity.SequenceNumber - 1].CylinderDetail.TurboChargersCount = int.Parse(setupEntity.SetupAnswer);
                                        GeneratorList[setupEntity.SequenceNumber - 1].CylinderDetail.TurboChargerMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();

                                        for (int i = 0; i < int.Parse(setupEntity.SetupAnswer); i++)
                                        {
                                            GeneratorList[setupEntity.SequenceNumber - 1].CylinderDetail.TurboChargerMappingCollection.Add(new ComponentDetailViewModel(NavigationContext, (i + 1), "Turbo Charger"));
                                        }
                                    }
                                    else
                                    {
                                        // On the single-generator path, the first row takes the
                                        // turbocharger count and rows.
                                        GeneratorList[0].CylinderDetail.TurboChargersCount = int.Parse(setupEntity.SetupAnswer);
                                        GeneratorList[0].CylinderDetail.TurboChargerMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();

                                        for (int i = 0; i < int.Parse(setupEntity.SetupAnswer); i++)
                                        {
                                            GeneratorList[0].CylinderDetail.TurboChargerMappingCollection.Add(new ComponentDetailViewModel(NavigationContext, (i + 1), "Turbo Charger"));
                                        }
                                    }
                                }
                                break;
                            // Only generators whose cylinder collection already has rows are
                            // candidates. A mapping for a generator with no NoOfDGECyliners entry
                            // is dropped, and the insert fallback below does not run for it.
                            case EngineLogBookSetup.DieselGeneratorCyliderMapping:
                                if ((GeneratorList != null) && (GeneratorList.Any()))
                                {
                                    // The && operators short-circuit, so Any runs only on rows
                                    // whose CylinderDetail is set. The generator is then matched
                                    // on CylinderDetail.LabelCount, not on its list position.
                                    var currentDGE = GeneratorList
                                        .Where(x => x.CylinderDetail != null && x.CylinderDetail.CylinderMappingCollection.Any() && x.CylinderDetail.LabelCount == setupEntity.SequenceNumber)
                                        .FirstOrDefault();

                                    if (currentDGE != null)
                                    {
                                        // Without CylinderCounter the entry cannot be placed on a
                                        // cylinder, so it is dropped.
                                        if (setupEntity.CylinderCounter.HasValue)
                                        {
                                            // CylinderCounter picks the generator's cylinder row
                                            // by label.
                                            var currentCylinderMapping = currentDGE.CylinderDetail.CylinderMappingCollection
                                                .Where(x => x.LabelCount == setupEntity.CylinderCounter.Value)
                                                .FirstOrDefault();

                                            if (currentCylinderMapping != null)
                                            {
                                                // When a matching row exists, only its component id
                                                // is replaced.
                                                currentCylinderMapping.ComponentDetail = new SearchComponentsResponse
                                                {
                                                    ComponentId = setupEntity.SetupAnswer,
                                                };
                                            }
                                            else
                                            {
                                                // This fallback row, labelled with CylinderCounter
                                                // and captioned "Cylinder", is reached only when the
                                                // collection has rows but none with this label,
                                                // because the candidate filter above required at
                                                // least one row.
                                                var currentComponentViewModel = new ComponentDetailViewModel(NavigationContext, setupEntity.CylinderCounter.Value, "Cylinder")
                                                {
                                                    ComponentDetail = new SearchComponentsResponse
                                                    {
                                                        ComponentId = setupEntity.SetupAnswer,
                                                    }
                                                };
                                                // Inserts at CylinderCounter - 1. This succeeds only
                                                // for an index from 0 to the current row count.
                                                currentDGE.CylinderDetail.CylinderMappingCollection.Insert(setupEntity.CylinderCounter.Value - 1, currentComponentViewModel);
                                            }
                                        }
                                    }
                                }
                                break;
                            // Same as the cylinder mapping, but candidates are generators with at
                            // least one air cooler row.
                            case EngineLogBookSetup.DieselGeneratorAirCoolarMapping:
                                if ((GeneratorList != null) && (GeneratorList.Any()))
                                {
                                    // Candidates need a CylinderDetail and at least one air cooler
                                    // row, and they are matched on CylinderDetail.LabelCount.
                                    var currentDGE = GeneratorList
                                        .Where(x => x.CylinderDetail != null && x.CylinderDetail.AirCoolersMappingCollection.Any() && x.CylinderDetail.LabelCount == setupEntity.SequenceNumber)
                                        .FirstOrDefault();

                                    if (currentDGE != null)
                                    {
                                        if (setupEntity.CylinderCounter.HasValue)
                                        {
                                            // CylinderCounter holds the air cooler number in this
                                            // lookup.
                                            var currentCylinderMapping = currentDGE.CylinderDetail.AirCoolersMappingCollection
                                                .Where(x => x.LabelCount == setupEntity.CylinderCounter.Value)
                                                .FirstOrDefault();

                                            if (currentCylinderMapping != null)
                                            {
                                                currentCylinderMapping.ComponentDetail = new SearchComponentsResponse
                                                {
                                                    ComponentId = setupEntity.SetupAnswer,
                                                };
                                            }
                                            else
                                            {
                                                // This fallback air cooler row is reached only when
                                                // the collection has rows but none with this label.
                                                var currentComponentViewModel = new ComponentDetailViewModel(NavigationContext, setupEntity.CylinderCounter.Value, "Air Cooler")
                                                {
                                                    ComponentDetail = new SearchComponentsResponse
                                                    {
                                                        ComponentId = setupEntity.SetupAnswer,
                                                    }
                                                };
                                                // For example, with rows labelled 1 and 2 and a
                                                // counter of 3, the row is inserted at index 2.
                                                currentDGE.CylinderDetail.AirCoolersMappingCollection.Insert(setupEntity.CylinderCounter.Value - 1, currentComponentViewModel);
                                            }
                                        }
                                    }
                                }
                                break;
                            // Same as the cylinder mapping, but candidates are generators with at
                            // least one turbocharger row.
                            case EngineLogBookSetup.DieselGeneratorTurboChargerMapping:
                                if ((GeneratorList != null) && (GeneratorList.Any()))
                                {
                                    // Candidates need at least one turbocharger row, so generators
                                    // without a NoOfDGETurboCharger entry are passed over.
                                    var currentDGE = GeneratorList
                                        .Where(x => x.CylinderDetail != null && x.CylinderDetail.TurboChargerMappingCollection.Any() && x.CylinderDetail.LabelCount == setupEntity.SequenceNumber)
                                        .FirstOrDefault();

                                    if (currentDGE != null)
                                    {
                                        if (setupEntity.CylinderCounter.HasValue)
                                        {
                                            // CylinderCounter holds the turbocharger number here.
                                            var currentCylinderMapping = currentDGE.CylinderDetail.TurboChargerMappingCollection
                                                .Where(x => x.LabelCount == setupEntity.CylinderCounter.Value)
                                                .FirstOrDefault();

                                            if (currentCylinderMapping != null)
                                            {
                                                currentCylinderMapping.ComponentDetail = new SearchComponentsResponse
                                                {
                                                    ComponentId = setupEntity.SetupAnswer,
                                                };
                                            }
                                            else
                                            {
                                                // The fallback turbocharger row follows the same
                                                // insert rule as the cylinder mapping.
                                                var currentComponentViewModel = new ComponentDetailViewModel(NavigationContext, setupEntity.CylinderCounter.Value, "Turbo Charger")
                                                {
                                                    ComponentDetail = new SearchComponentsResponse
                                                    {
                                                        ComponentId = setupEntity.SetupAnswer,
                                                    }
                                                };
                                                currentDGE.CylinderDetail.TurboChargerMappingCollection.Insert(setupEntity.CylinderCounter.Value - 1, currentComponentViewModel);
                                            }
                                        }
                                    }
                                }
                                break;
                            case EngineLogBookSetup.TurboAvailable:
                                // IsTurboAvailable is assigned through its member, unlike the
                                // diesel generator flag above, which writes a backing field.
                                IsTurboAvailable = setupEntity.SetupAnswer == "Y" ? true : false;
                                break;
                            // With a count of zero or less, the old
                            // TurboAlternatorMappingCollection is kept rather than cleared. The
                            // shaft generator and boiler counts below clear theirs
                            // unconditionally.
                            case EngineLogBookSetup.NoOfTurboGenerator:
                                // The count is stored even when it is zero or negative.
                                TurboAlternatorCount = int.Parse(setupEntity.SetupAnswer);

                                if (TurboAlternatorCount > 0)
                                {
                                    // A positive count replaces the collection. For example, an
                                    // answer of 2 gives rows labelled 1 and 2, captioned "Turbo
                                    // Alternator".
                                    TurboAlternatorMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();

                                    for (int i = 0; i < TurboAlternatorCount; i++)
                                    {
                                        TurboAlternatorMappingCollection.Add(new ComponentDetailViewModel(NavigationContext, (i + 1), "Turbo Alternator"));
                                    }
                                }
                                break;
                            // The row is found by SequenceNumber. CylinderCounter must be present
                            // but is not used to locate the row.
                            case EngineLogBookSetup.TurboAlternatorMapping:
                                // Turbo alternator mappings are dropped while the collection is
                                // null.
                                if (TurboAlternatorMappingCollection != null)
                                {
                                    // SequenceNumber is matched against the row label. For
                                    // example, SequenceNumber 2 finds the row labelled 2.
                                    var currentTurboMapping = TurboAlternatorMappingCollection
                                        .Where(x => x.LabelCount == setupEntity.SequenceNumber)
                                        .FirstOrDefault();

                                    if (setupEntity.CylinderCounter.HasValue)
                                    {
                                        if (currentTurboMapping != null)
                                        {
                                            currentTurboMapping.ComponentDetail = new SearchComponentsResponse
                                            {
                                                ComponentId = setupEntity.SetupAnswer,
                                            };
                                        }
                                    }
                                }
                                break;

                            case EngineLogBookSetup.ShaftGeneratorAvailable:
                                // The shaft generator flag uses the "Y" rule.
                                IsShaftGeneratorAvailable = setupEntity.SetupAnswer == "Y" ? true : false;
                                break;
                            // Rebuilds rows labelled 1..count, so ShaftGeneratorMapping entries
                            // have to follow this one.
                            case EngineLogBookSetup.NoOfShaftGenerator:
                                ShaftGeneratorCount = int.Parse(setupEntity.SetupAnswer);
                                ShaftGeneratorMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();

                                for (int i = 0; i < ShaftGeneratorCount; i++)
                                {
                                    // For example, an answer of 3 gives rows labelled 1, 2 and 3,
                                    // captioned "Shaft Generator".
                                    ShaftGeneratorMappingCollection.Add(new ComponentDetailViewModel(NavigationContext, (i + 1), "Shaft Generator"));
                                }
                                break;
                            // Same rule as the turbo alternator mapping: SequenceNumber finds the
                            // row, and an entry without CylinderCounter is ignored.
                            case EngineLogBookSetup.ShaftGeneratorMapping:
                                // Shaft generator mappings are dropped while the collection is
                                // null, and rows whose label differs from SequenceNumber are left
                                // as they are.
                                if (ShaftGeneratorMappingCollection != null)
                                {
                                    var currentTurboMapping = ShaftGeneratorMappingCollection
                                        .Where(x => x.LabelCount == setupEntity.SequenceNumber)
                                        .FirstOrDefault();

                                    if (setupEntity.CylinderCounter.HasValue)
                                    {
                                        if (currentTurboMapping != null)
                                        {
                                            // Only the component id from SetupAnswer is stored on
                                            // the matched row.
                                            currentTurboMapping.ComponentDetail = new SearchComponentsResponse
                                            {
                                                ComponentId = setupEntity.SetupAnswer,
                                            };
                                        }
                                    }
                                }

                                break;
                            case EngineLogBookSetup.IsGeneratorFlowMeterAvailable:
                                // The generator flow meter flags use the "Y" rule and the
                                // generator flow meter count uses int.Parse. No rows are built for
                                // any of them.
                                IsGeneratorFlowMeterAvailable = setupEntity.SetupAnswer == "Y" ? true : false;
                                break;
                            case EngineLogBookSetup.GeneratorCommonFlowMeter:
                                IsGeneratorCommonFlowMeterAvailable = setupEntity.SetupAnswer == "Y" ? true : false;
                                break;
                            case EngineLogBookSetup.GeneratorFlowMeterCount:
                                GeneratorFlowMeterCount = int.Parse(setupEntity.SetupAnswer);
                                break;
                            case EngineLogBookSetup.IsBoilerOnboard:
                                // The boiler onboard flag uses the "Y" rule.
                                IsBoilerOnboard = setupEntity.SetupAnswer == "Y" ? true : false;
                                break;
                            // Each equipment count below rebuilds its own mapping rows labelled
                            // 1..count. This discards earlier mappings and leaves an empty
                            // collection for zero.
                            case EngineLogBookSetup.AuxiliaryBoilersCount:
                                AuxiliaryBoilersCount = int.Parse(setupEntity.SetupAnswer);
                                AuxBoilerMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();

                                for (int i = 0; i < AuxiliaryBoilersCount; i++)
                                {
                                    // For example, an answer of 2 gives aux boiler rows labelled 1
                                    // and 2 for AuxBoilerMapping to fill.
                                    AuxBoilerMappingCollection.Add(new ComponentDetailViewModel(NavigationContext, (i + 1), "Aux Boiler"));
                                }
                                break;
                            // Mappings apply only to rows that already exist. There is no insert
                            // fallback for this or the other single-level equipment collections
                            // below.
                            case EngineLogBookSetup.AuxBoilerMapping:
                                if (AuxBoilerMappingCollection != null)
                                {
                                    // SequenceNumber selects the boiler row by label, and
                                    // CylinderCounter is only tested for presence below.
                                    var currentAuxBoilerMapping = AuxBoilerMappingCollection
                                        .Where(x => x.LabelCount == setupEntity.SequenceNumber)
                                        .FirstOrDefault();

                                    if (setupEntity.CylinderCounter.HasValue)
                                    {
                                        if (currentAuxBoilerMapping != null)
                                        {
                                            currentAuxBoilerMapping.ComponentDetail = new SearchComponentsResponse
                                            {
                                                ComponentId = setupEntity.SetupAnswer,
                                            };
                                        }
                                    }
                                }
                                break;
                            case EngineLogBookSetup.IsBoilerFlowMeterAvailable:
                                // The boiler flow meter flags use the "Y" rule and the count uses
                                // int.Parse. No rows are built for them.
                                IsBoilerFlowMeterAvailable = setupEntity.SetupAnswer == "Y" ? true : false;
                                break;
                            case EngineLogBookSetup.BoilerCommonFlowMeter:
                                IsBoilerCommonFlowMeterAvailable = setupEntity.SetupAnswer == "Y" ? true : false;
                                break;
                            case EngineLogBookSetup.BoilerFlowMeterCount:
                                BoilerFlowMeterCount = int.Parse(setupEntity.SetupAnswer);
                                break;
                            case EngineLogBookSetup.IsThermalBoilerAvailable:
                                // The thermal boiler flag uses the "Y" rule.
                                IsThermalBoilerAvailable = setupEntity.SetupAnswer == "Y" ? true : false;
                                break;
                            case EngineLogBookSetup.ThermalBoilerCount:
                                // The count is stored first and then the rows are rebuilt, so
                                // earlier thermal boiler mappings are discarded.
                                ThermalBoilerCount = int.Parse(setupEntity.SetupAnswer);
                                ThermalBoilerMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();

                                for (int i = 0; i < ThermalBoilerCount; i++)
                                {
                                    // Rows are labelled 1..count and captioned "Thermal Boiler".
                                    ThermalBoilerMappingCollection.Add(new ComponentDetailViewModel(NavigationContext, (i + 1), "Thermal Boiler"));
                                }
                                break;
                            case EngineLogBookSetup.ThermalBoilerMapping:
                                if (ThermalBoilerMappingCollection != null)
                                {
                                    // The row is found by SequenceNumber, and the write happens
                                    // only when CylinderCounter is present.
                                    var currentThermalBoilerMapping = ThermalBoilerMappingCollection
                                        .Where(x => x.LabelCount == setupEntity.SequenceNumber)
                                        .FirstOrDefault();

                                    if (setupEntity.CylinderCounter.HasValue)
                                    {
                                        if (currentThermalBoilerMapping != null)
                                        {
                                            currentThermalBoilerMapping.ComponentDetail = new SearchComponentsResponse
                                            {
                                                ComponentId = setupEntity.SetupAnswer,
                                            };
                                        }
                                    }
                                }
                                break;
                            case EngineLogBookSetup.BallastPumpsCount:
                                // The ballast pump count is stored only, and no rows are built.
                                BallastPumpsCount = int.Parse(setupEntity.SetupAnswer);
                                break;
                            // SetupAnswer is a VesselTypeGroup key value. An unknown key makes
                            // Enum.Parse throw.
                            case EngineLogBookSetup.SelectVesselType:
                                // A two-step conversion from the key value to VesselTypeGroup,
                                // which replaces any earlier vessel type.
                                SelectedVesselType = (VesselTypeGroup)Enum.Parse(typeof(VesselTypeGroup),
                                    EnumsHelper.GetEnumItemFromKeyValue(typeof(VesselTypeGroup), setupEntity.SetupAnswer));
                                break;
                            case EngineLogBookSetup.IsVesselGeared:
                                // The geared flag uses the "Y" rule.
                                IsVesselGeared = setupEntity.SetupAnswer == "Y" ? true : false;
                                break;
                            case EngineLogBookSetup.CranesCount:
                                // The crane count is stored only.
                                CranesCount = int.Parse(setupEntity.SetupAnswer);
                                break;
                            // This count only stores a number. The mapped air compressors come
                            // from MainCompressorCount instead.
                            case EngineLogBookSetup.CompressorCount:
                                CompressorCount = int.Parse(setupEntity.SetupAnswer);
                                break;
                            case EngineLogBookSetup.CargoPumpsCount:
                                // The cargo pump count here and the stripping pump count below are
                                // stored only.
                                CargoPumpsCount = int.Parse(setupEntity.SetupAnswer);
                                break;
                            case EngineLogBookSetup.StrippingPumpsCount:
                                StrippingPumpsCount = int.Parse(setupEntity.SetupAnswer);
                                break;
                            case EngineLogBookSetup.IsFWGFitted:
                                // The FWG fitted flag uses the "Y" rule.
                                IsFWGFitted = setupEntity.SetupAnswer == "Y" ? true : false;
                                break;
                            case EngineLogBookSetup.FWGPlantCount:
                                // The count is stored, and then the FWG rows are rebuilt from it.
                                FWGPlantCount = int.Parse(setupEntity.SetupAnswer);
                                FWGMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();

                                for (int i = 0; i < FWGPlantCount; i++)
                                {
                                    // Rows are labelled 1..count with the "FWG" caption.
                                    FWGMappingCollection.Add(new ComponentDetailViewModel(NavigationContext, (i + 1), "FWG"));
                                }
                                break;
                            // Same rule as the other equipment mappings: SequenceNumber finds the
                            // row, and CylinderCounter must be present but is unused.
                            case EngineLogBookSetup.FWGMapping:
                                if (FWGMappingCollection != null)
                                {
                                    var currentFWGMapping = FWGMappingCollection
                                        .Where(x => x.LabelCount == setupEntity.SequenceNumber)
                                        .FirstOrDefault();

                                    if (setupEntity.CylinderCounter.HasValue)
                                    {
                                        if (currentFWGMapping != null)
                                        {
                                            currentFWGMapping.ComponentDetail = new SearchComponentsResponse
                                            {
                                                ComponentId = setupEntity.SetupAnswer,
                                            };
                                        }
                                    }
                                }
                                break;
                            case EngineLogBookSetup.IsFWGCommonFlowMeterFitted:
                                // The common flow meter flag and the flow meter count for FWG are
                                // stored without rows.
                                IsFWGCommonFlowMeterFitted = setupEntity.SetupAnswer == "Y" ? true : false;
                                break;
                            case EngineLogBookSetup.FWGFlowMeterCount:
                                FWGFlowMeterCount = int.Parse(setupEntity.SetupAnswer);
                                break;
                            case EngineLogBookSetup.IsROFitted:
                                // The RO fitted flag uses the "Y" rule.
                                IsROFitted = setupEntity.SetupAnswer == "Y" ? true : false;
                                break;
                            case EngineLogBookSetup.ROPlantCount:
                                // The RO count replaces the RO mapping rows, which are labelled
                                // 1..count.
                                ROPlantCount = int.Parse(setupEntity.SetupAnswer);
                                ROMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();

                                for (int i = 0; i < ROPlantCount; i++)
                                {
                                    ROMappingCollection.Add(new ComponentDetailViewModel(NavigationContext, (i + 1), "RO"));
                                }
                                break;
                            case EngineLogBookSetup.ROMapping:
                                if (ROMappingCollection != null)
                                {
                                    // The row is found by SequenceNumber and written only when
                                    // CylinderCounter is present.
                                    var currentROMapping = ROMappingCollection
                                        .Where(x => x.LabelCount == setupEntity.SequenceNumber)
                                        .FirstOrDefault();

                                    if (setupEntity.CylinderCounter.HasValue)
                                    {
                                        if (currentROMapping != null)
                                        {
                                            currentROMapping.ComponentDetail = new SearchComponentsResponse
                                            {
                                                ComponentId = setupEntity.SetupAnswer,
                                            };
                                        }
                                    }
                                }
                                break;
                            case EngineLogBookSetup.IsROCommonFlowMeterFitted:
                                // The RO flow meter flag and count are stored without rows.
                                IsROCommonFlowMeterFitted = setupEntity.SetupAnswer == "Y" ? true : false;
                                break;
                            case EngineLogBookSetup.ROFlowMeterCount:
                                ROFlowMeterCount = int.Parse(setupEntity.SetupAnswer);
                                break;
                            case EngineLogBookSetup.FuelPurifiersCount:
                                // Fuel purifier rows are rebuilt from this count with the "FO
                                // Purifier" caption.
                                FuelPurifiersCount = int.Parse(setupEntity.SetupAnswer);
                                FuelPurifierMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();

                                for (int i = 0; i < FuelPurifiersCount; i++)
                                {
                                    FuelPurifierMappingCollection.Add(new ComponentDetailViewModel(NavigationContext, (i + 1), "FO Purifier"));
                                }
                                break;
                            case EngineLogBookSetup.FuelPurifiersMapping:
                                if (FuelPurifierMappingCollection != null)
                                {
                                    // Same single-level lookup: the label must equal
                                    // SequenceNumber, and the write happens only with
                                    // CylinderCounter.
                                    var currentFuelPurifierMapping = FuelPurifierMappingCollection
                                        .Where(x => x.LabelCount == setupEntity.SequenceNumber)
                                        .FirstOrDefault();

                                    if (setupEntity.CylinderCounter.HasValue)
                                    {
                                        if (currentFuelPurifierMapping != null)
                                        {
                                            currentFuelPurifierMapping.ComponentDetail = new SearchComponentsResponse
                                            {
                                                ComponentId = setupEntity.SetupAnswer,
                                            };
                                        }
                                    }
                                }
                                break;
                            case EngineLogBookSetup.LubOilPurifiersCount:
                                // Lub oil purifier rows are rebuilt from this count with the "LO
                                // Purifier" caption.
                                LubOilPurifiersCount = int.Parse(setupEntity.SetupAnswer);
                                LubPurifierMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();

                                for (int i = 0; i < LubOilPurifiersCount; i++)
                                {
                                    LubPurifierMappingCollection.Add(new ComponentDetailViewModel(NavigationContext, (i + 1), "LO Purifier"));
                                }
                                break;
                            case EngineLogBookSetup.LubOilPurifiersMapping:
                                if (LubPurifierMappingCollection != null)
                                {
                                    // The row is found by SequenceNumber and written only when
                                    // CylinderCounter is present.
                                    var currentLubPurifierMapping = LubPurifierMappingCollection
                                        .Where(x => x.LabelCount == setupEntity.SequenceNumber)
                                        .FirstOrDefault();

                                    if (setupEntity.CylinderCounter.HasValue)
                                    {
                                        if (currentLubPurifierMapping != null)
                                        {
                                            currentLubPurifierMapping.ComponentDetail = new SearchComponentsResponse
                                            {
                                                ComponentId = setupEntity.SetupAnswer,
                                            };
                                        }
                                    }
                                }
                                break;
                            case EngineLogBookSetup.DieselOilPurifiersCount:
                                // Diesel oil purifier rows are rebuilt from this count with the
                                // "DO Purifier" caption.
                                DieselOilPurifiersCount = int.Parse(setupEntity.SetupAnswer);
                                DieselPurifierMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();

                                for (int i = 0; i < DieselOilPurifiersCount; i++)
                                {
                                    DieselPurifierMappingCollection.Add(new ComponentDetailViewModel(NavigationContext, (i + 1), "DO Purifier"));
                                }
                                break;
                            case EngineLogBookSetup.DieselOilPurifiersMapping:
                                if (DieselPurifierMappingCollection != null)
                                {
                                    // The row is found by SequenceNumber and written only when
                                    // CylinderCounter is present.
                                    var currentDieselPurifierMapping = DieselPurifierMappingCollection
                                        .Where(x => x.LabelCount == setupEntity.SequenceNumber)
                                        .FirstOrDefault();

                                    if (setupEntity.CylinderCounter.HasValue)
                                    {
                                        if (currentDieselPurifierMapping != null)
                                        {
                                            currentDieselPurifierMapping.ComponentDetail = new SearchComponentsResponse
                                            {
                                                ComponentId = setupEntity.SetupAnswer,
                                            };
                                        }
                                    }
                                }
                                break;
                            case EngineLogBookSetup.IsMainCompressorAvailable:
                                // The main compressor flag uses the "Y" rule.
                                IsMainCompressorAvailable = setupEntity.SetupAnswer == "Y" ? true : false;
                                break;
                            case EngineLogBookSetup.MainCompressorCount:
                                // Builds the "Air Compressor" rows. For example, an answer of 2
                                // gives labels 1 and 2.
                                MainCompressorCount = int.Parse(setupEntity.SetupAnswer);
                                MainCompressorMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();

                                for (int i = 0; i < MainCompressorCount; i++)
                                {
                                    MainCompressorMappingCollection.Add(new ComponentDetailViewModel(NavigationContext, (i + 1), "Air Compressor"));
                                }
                                break;
                            case EngineLogBookSetup.MainCompressorMapping:
                                if (MainCompressorMappingCollection != null)
                                {
                                    // The compressor row is found by SequenceNumber and written
                                    // only when CylinderCounter is present.
                                    var currentAirCompressorMapping = MainCompressorMappingCollection
                                        .Where(x => x.LabelCount == setupEntity.SequenceNumber)
                                        .FirstOrDefault();

                                    if (setupEntity.CylinderCounter.HasValue)
                                    {
                                        if (currentAirCompressorMapping != null)
                                        {
                                            currentAirCompressorMapping.ComponentDetail = new SearchComponentsResponse
                                            {
                                                ComponentId = setupEntity.SetupAnswer,
                                            };
                                        }
                                    }
                                }
                                break;
                            case EngineLogBookSetup.IsRefCompressorAvailable:
                                // The ref compressor flag uses the "Y" rule.
                                IsRefCompressorAvailable = setupEntity.SetupAnswer == "Y" ? true : false;
                                break;
                            case EngineLogBookSetup.RefCompressorCount:
                                // Ref compressor rows are rebuilt from this count, labelled
                                // 1..count.
                                RefCompressorCount = int.Parse(setupEntity.SetupAnswer);
                                RefCompressorMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();

                                for (int i = 0; i < RefCompressorCount; i++)
                                {
                                    RefCompressorMappingCollection.Add(new ComponentDetailViewModel(NavigationContext, (i + 1), "Ref Compressor"));
                                }
                                break;
                            case EngineLogBookSetup.RefCompressorMapping:
                                if (RefCompressorMappingCollection != null)
                                {
                                    // The ref compressor row is found by SequenceNumber and
                                    // written only when CylinderCounter is present.
                                    var currentRefCompressorMapping = RefCompressorMappingCollection
                                        .Where(x => x.LabelCount == setupEntity.SequenceNumber)
                                        .FirstOrDefault();

                                    if (setupEntity.CylinderCounter.HasValue)
                                    {
                                        if (currentRefCompressorMapping != null)
                                        {
                                            currentRefCompressorMapping.ComponentDetail = new SearchComponentsResponse
                                            {
                                                ComponentId = setupEntity.SetupAnswer,
                                            };
                                        }
                                    }
                                }
                                break;
                            case EngineLogBookSetup.IsRefCompartmentAvailable:
                                // The ref compartment flag uses the "Y" rule.
                                IsRefCompartmentAvailable = setupEntity.SetupAnswer == "Y" ? true : false;
                                break;
                            // Builds two parallel lists with the same labels 1..count.
                            // RefCompartments holds the names and RefCompartmentMappingCollection
                            // holds the components.
                            case EngineLogBookSetup.RefCompartmentCount:
                                // The count drives both loops below, so the name list and the
                                // component list have the same length.
                                RefCompartmentCount = int.Parse(setupEntity.SetupAnswer);
                                RefCompartments = new SpecialisedObservableCollection<TankDataViewModel>();

                                for (int i = 0; i < RefCompartmentCount; i++)
                                {
                                    // Every compartment starts with the same placeholder name
                                    // until a RefCompartmentName entry overwrites it.
                                    RefCompartments.Add(new TankDataViewModel(NavigationContext, false, "Name of Comaprtment", (i + 1)));
                                }

                                // The component list is rebuilt separately. RefCompartmentMapping
                                // writes here, while RefCompartmentName writes to RefCompartments.
                                RefCompartmentMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();

                                for (int i = 0; i < RefCompartmentCount; i++)
                                {
                                    RefCompartmentMappingCollection.Add(new ComponentDetailViewModel(NavigationContext, (i + 1), "Ref Compartment"));
                                }
                                break;
                            // With more than one compartment, SequenceNumber - 1 indexes the list.
                            // A single compartment always uses index 0.
                            case EngineLogBookSetup.RefCompartmentName:
                                // Names that arrive while the list is null or empty, as before
                                // RefCompartmentCount, are dropped.
                                if ((RefCompartments != null) && (RefCompartments.Any()))
                                {
                                    if (RefCompartmentCount > 1)
                                    {
                                        // SequenceNumber outside 1..count throws
                                        // ArgumentOutOfRangeException.
                                        RefCompartments[setupEntity.SequenceNumber - 1].TankName = setupEntity.SetupAnswer;
                                    }
                                    else
                                    {
                                        // A single compartment takes the name whatever
                                        // SequenceNumber holds.
                                        RefCompartments[0].TankName = setupEntity.SetupAnswer;
                                    }
                                }
                                break;
                            case EngineLogBookSetup.RefCompartmentMapping:
                                if (RefCompartmentMappingCollection != null)
                                {
                                    // Compartment component rows are found by label, unlike
                                    // compartment names, which are found by index.
                                    var currentRefCompartmentMapping = RefCompartmentMappingCollection
                                        .Where(x => x.LabelCount == setupEntity.SequenceNumber)
                                        .FirstOrDefault();

                                    if (setupEntity.CylinderCounter.HasValue)
                                    {
                                        if (currentRefCompartmentMapping != null)
                                        {
                                            currentRefCompartmentMapping.ComponentDetail = new SearchComponentsResponse
                                            {
                                                ComponentId = setupEntity.SetupAnswer,
                                            };
                                        }
                                    }
                                }
                                break;
                            case EngineLogBookSetup.IsAirConditionAvailable:
                                // The air condition flag uses the "Y" rule.
                                IsAirConditionAvailable = setupEntity.SetupAnswer == "Y" ? true : false;
                                break;
                            case EngineLogBookSetup.AirConditionCount:
                                // Builds "AC Compressor" rows labelled 1..count.
                                AirConditionCount = int.Parse(setupEntity.SetupAnswer);
                                AirConditionMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();

                                for (int i = 0; i < AirConditionCount; i++)
                                {
                                    AirConditionMappingCollection.Add(new ComponentDetailViewModel(NavigationContext, (i + 1), "AC Compressor"));
                                }
                                break;
                            case EngineLogBookSetup.AirConditionMapping:
                                if (AirConditionMappingCollection != null)
                                {
                                    // The row is found by SequenceNumber and written only when
                                    // CylinderCounter is present.
                                    var currentACMapping = AirConditionMappingCollection
                                        .Where(x => x.LabelCount == setupEntity.SequenceNumber)
                                        .FirstOrDefault();

                                    if (setupEntity.CylinderCounter.HasValue)
                                    {
                                        if (currentACMapping != null)
                                        {
                                            currentACMapping.ComponentDetail = new SearchComponentsResponse
                                            {
                                                ComponentId = setupEntity.SetupAnswer,
                                            };
                                        }
                                    }
                                }
                                break;
                            case EngineLogBookSetup.IsAccomodationBlowerAvailable:
                                // The accomodation blower flag uses the "Y" rule.
                                IsAccomodationBlowerAvailable = setupEntity.SetupAnswer == "Y" ? true : false;
                                break;
                            case EngineLogBookSetup.AccomodationBlowerCount:
                                // Builds "Accomodation Blower" rows labelled 1..count.
                                AccomodationBlowerCount = int.Parse(setupEntity.SetupAnswer);
                                AccomodationBlowerMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();

                                for (int i = 0; i < AccomodationBlowerCount; i++)
                                {
                                    AccomodationBlowerMappingCollection.Add(new ComponentDetailViewModel(NavigationContext, (i + 1), "Accomodation Blower"));
                                }
                                break;
                            case EngineLogBookSetup.AccomodationBlowerMapping:
                                if (AccomodationBlowerMappingCollection != null)
                                {
                                    // The row is found by SequenceNumber and written only when
                                    // CylinderCounter is present.
                                    var currentAccomodationBlowerMapping = AccomodationBlowerMappingCollection
                                        .Where(x => x.LabelCount == setupEntity.SequenceNumber)
                                        .FirstOrDefault();

                                    if (setupEntity.CylinderCounter.HasValue)
                                    {
                                        if (currentAccomodationBlowerMapping != null)
                                        {
                                            currentAccomodationBlowerMapping.ComponentDetail = new SearchComponentsResponse
                                            {
                                                ComponentId = setupEntity.SetupAnswer,
                                            };
                                        }
                                    }
                                }
                                break;
                            // These entries are recognised but change nothing on this screen.
                            case EngineLogBookSetup.IsNoOfBallastPumps:
                                break;
                            case EngineLogBookSetup.IsClockSetAutomtically:
                                break;
                            // The tank counts from here on are stored only. No rows are built for
                            // them.
                            case EngineLogBookSetup.NoOfMECamShaftLubOilSumpTank:
                                // Each answer goes through int.Parse, so a non-numeric tank count
                                // throws like the other counts.
                                MECamShaftLubOilSumpTankCount = int.Parse(setupEntity.SetupAnswer);
                                break;
                            case EngineLogBookSetup.NoOfMEExpansionTank:
                                MEExpansionTankCount = int.Parse(setupEntity.SetupAnswer);
                                break;
                            case EngineLogBookSetup.NoOfDGExpansionTank:
                                DGExpansionTankCount = int.Parse(setupEntity.SetupAnswer);
                                break;
                            case EngineLogBookSetup.NoOfFOSettlingTank:
                                FuelOilSettlingTankCount = int.Parse(setupEntity.SetupAnswer);
                                break;
                            case EngineLogBookSetup.NoOfFOServiceTank:
                                FuelOilServiceTankCount = int.Parse(setupEntity.SetupAnswer);
                                break;
                            case EngineLogBookSetup.NoOfFreshWaterTank:
                                // NoOfFreshWaterTank writes FVCoolingTanksCount, so the entry name
                                // and the property name differ.
                                FVCoolingTanksCount = int.Parse(setupEntity.SetupAnswer);
                                break;
                            case EngineLogBookSetup.NoOfSternTube:
                                // NoOfSternTube writes SternTubeDrainTanksCount.
                                SternTubeDrainTanksCount = int.Parse(setupEntity.SetupAnswer);
                                break;
                            case EngineLogBookSetup.NoOfTCDrainTanksCount:
                                TCDrainTanksCount = int.Parse(setupEntity.SetupAnswer);
                                break;
                            // Water tanks start with a null name and labels 1..count. The false
                            // flag separates them from the Marpol tanks, which pass true.
                            case EngineLogBookSetup.FWTankCount:
                                FWTankCount = int.Parse(setupEntity.SetupAnswer);
                                // Replacing WaterTankList discards names set by earlier FWTankName
                                // entries.
                                WaterTankList = new SpecialisedObservableCollection<TankDataViewModel>();
                                for (int i = 0; i < FWTankCount; i++)
                                {
                                    // For example, an answer of 3 gives three unnamed tanks
                                    // labelled 1, 2 and 3.
                                    WaterTankList.Add(new TankDataViewModel(NavigationContext, false, null, (i + 1)));
                                }
                                break;
                            // Same index rule as RefCompartmentName. Names arriving before
                            // FWTankCount are dropped, because the list is null or empty.
                            case EngineLogBookSetup.FWTankName:
                                if ((WaterTankList != null) && (WaterTankList.Any()))
                                {
                                    if (FWTankCount > 1)
                                    {
                                        // With more than one tank, SequenceNumber 2 names index 1.
                                        // This assumes SequenceNumber lies in 1..list count.
                                        WaterTankList[setupEntity.SequenceNumber - 1].TankName = setupEntity.SetupAnswer;
                                    }
                                    else
                                    {
                                        // A single tank takes the name whatever SequenceNumber
                                        // holds.
                                        WaterTankList[0].TankName = setupEntity.SetupAnswer;
                                    }
                                }
                                break;
                            // Rebuilding this list discards names set by earlier MarpolTankName
                            // entries.
                            case EngineLogBookSetup.MarpolTankCount:
                                MarpolTankCount = int.Parse(setupEntity.SetupAnswer);
                                MarpolTankList = new SpecialisedObservableCollection<TankDataViewModel>();
                                for (int i = 0; i < MarpolTankCount; i++)
                                {
                                    // Marpol tanks pass true where water tanks pass false, and
                                    // they use the same null name and labels 1..count.
                                    MarpolTankList.Add(new TankDataViewModel(NavigationContext, true, null, (i + 1)));
                                }
                                break;
                            // With more than one tank, SequenceNumber - 1 is the index. A single
                            // tank always uses index 0.
                            case EngineLogBookSetup.MarpolTankName:
                                if ((MarpolTankList != null) && (MarpolTankList.Any()))
                                {
                                    if (MarpolTankCount > 1)
                                    {
                                        // SequenceNumber 3 names index 2. This assumes
                                        // SequenceNumber lies in 1..list count.
                                        MarpolTankList[setupEntity.SequenceNumber - 1].TankName = setupEntity.SetupAnswer;
                                    }
                                    else
                                    {
                                        // With one tank, index 0 takes the name whatever
                                        // SequenceNumber holds.
                                        MarpolTankList[0].TankName = setupEntity.SetupAnswer;
                                    }
                                }
                                break;
                        }
                    }
                }
            }
        }
    }
}
