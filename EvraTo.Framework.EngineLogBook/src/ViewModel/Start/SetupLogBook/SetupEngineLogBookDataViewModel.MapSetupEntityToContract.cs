/*
 * Turns the stored setup answer rows of one vessel back into the live state of the engine log book
 * setup screen. The rows are sorted once, each row's setup id is turned into an EngineLogBookSetup
 * member, and one switch writes the answer to one of two places. Propulsion, propeller and
 * thruster answers go onto SelectedPropulsionViewModel, and those cases skip the row when it is
 * null. Generator, boiler, purifier, compressor, tank and other equipment answers go onto
 * properties and collections of this view model. Count rows create numbered child lists, and
 * detail rows then find children in them by label or by position, so each detail row depends on a
 * count row read before it. Component ids are wrapped in SearchComponentsResponseViewModel
 * instances whose callbacks call back into this class's Set...Details methods.
 */
using EvraTo.Framework.EngineLogBook.ViewModel.Data;
namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.SetupLogBook
{
    using GalaSoft.MvvmLight;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using DataServices.Shared.Contracts.Common;
    using DataServices.Shared.Enumerations;
    using DataServices.Shared.Enumerations.Vessel;
    using Framework.Common.Module.ViewModelBase;
    using Framework.Common.ViewModel;
    using static Framework.EngineLogBook.ViewModel.Data.Enumerations;
    using Unity;

    public partial class SetupEngineLogBookDataViewModel : BaseViewModel
    {
        #region Methods 

        /// <summary>
        /// Rebuilds the whole setup screen from the saved answer rows in _entityCollection. Each
        /// row carries a setup id, a SequenceNumber that picks the item (1-based), an optional
        /// CylinderCounter that picks a sub-part (1-based), and a SetupAnswer string. Count rows
        /// build item lists, and later rows fill those items in, so the result depends on the order
        /// in which rows are read.
        /// </summary>
        public void MapSetupEntityToContract()
        {
            // Stays false for the whole rebuild and is set true only after the dirty state has
            // been cleared at the end. Code that checks it can tell a load in progress from a user
            // edit.
            _isInitialised = false;
            // With a null or empty collection nothing is mapped, but the dirty state is still
            // cleared and the flag is still set, so the screen opens clean with its current
            // values.
            if ((_entityCollection != null) && _entityCollection.Any())
            {
                // Rows are read so that the rows that build things come before the rows that fill
                // them in: the propulsion type, main engine count and propeller type rows first (the
                // first builds the propulsion view model, the second only when there is none yet),
                // then the other item-less rows (flags and counts), then the rows of item 1, 2, ...
                // by SequenceNumber, and the rows that name a sub-part (CylinderCounter) last; within
                // each group by setup id. A detail row read before its list exists is passed over by
                // the guards below.
                var engineRows = new[] { EnumsHelper.GetKeyValue(EngineLogBookSetup.MainEnginePropulsionType), EnumsHelper.GetKeyValue(EngineLogBookSetup.NoOfPropeller), EnumsHelper.GetKeyValue(EngineLogBookSetup.PropellerType) };
                // The sort keys apply in this order. First, rows without a CylinderCounter come
                // before rows with one. Next comes ascending SequenceNumber. Then, at equal
                // SequenceNumber, the three engineRows ids come before any other id. Last comes
                // the setup id itself. SequenceNumber is compared before the engineRows test, so a
                // row with SequenceNumber 1 is read before an engine row with SequenceNumber 2.
                // OrderBy and ThenBy are deferred and stable, so the sort runs when the foreach
                // starts. Rows equal on all four keys keep their order in _entityCollection, which
                // means the later of two such rows wins wherever a value is simply assigned.
                var vesselSetupList = _entityCollection.OrderBy(x => x.CylinderCounter.HasValue).ThenBy(x => x.SequenceNumber).ThenBy(x => !engineRows.Contains(x.EngineLogBookSetupId)).ThenBy(x => x.EngineLogBookSetupId);
                // Rows share no state except the properties and fields of this view model, such as
                // SelectedPropulsionViewModel, GeneratorList and the mapping collections. Each row
                // is handled alone, and what earlier rows left behind decides what later rows can
                // reach.
                foreach (var setupEntity in vesselSetupList)
                {
                    // A setup id with no matching enum key gives null or empty text, and that row
                    // is skipped without error.
                    var setupText = EnumsHelper.GetEnumItemFromKeyValue(typeof(EngineLogBookSetup), setupEntity.EngineLogBookSetupId);
                    if (!string.IsNullOrEmpty(setupText))
                    {
                        // The text comes from the enum's own key lookup, so it is expected to
                        // parse. Enum.Parse throws if the text is not a member name.
                        var engineLogBookSetup = (EngineLogBookSetup)Enum.Parse(typeof(EngineLogBookSetup), setupText);
                        // Each case reads SetupAnswer in the form its setup kind expects. Flags
                        // compare against "Y", counts go through int.Parse, types are enum keys
                        // that go through the key lookup and Enum.Parse, and component rows take
                        // the string as a ComponentId.
                        switch (engineLogBookSetup)
                        {
                            // Every time this case runs it replaces SelectedPropulsionViewModel
                            // with a new object. Everything earlier rows set on the previous
                            // propulsion view model is dropped with it, including an engine list
                            // built by a NoOfPropeller row that sorted ahead of this row.
                            case EngineLogBookSetup.MainEnginePropulsionType:
                                // The answer holds an EngineType key value, not a name. If the key
                                // maps to no member, the helper's result cannot be parsed and
                                // Enum.Parse throws, which ends the whole load.
                                var engineType = (EngineType)Enum.Parse(typeof(EngineType), EnumsHelper.GetEnumItemFromKeyValue(typeof(EngineType), setupEntity.SetupAnswer));
                                // The three branches differ in the view model class they build and
                                // in the flags they set. The steam branch does not write
                                // IsDieselElectricSelected, so on that path the flag keeps
                                // whatever value it had before this row.
                                switch (engineType)
                                {
                                    // Every EngineType other than DieselElectric, SteamTurbine and
                                    // GasTurbine lands here, so any such type is loaded with a
                                    // MotorEngineViewModel and the five motor callbacks.
                                    default:
                                        IsSteamPropulsionAvailable = false;
                                        // DieselElectric has its own case below, so on this path
                                        // the comparison gives false and the flag is cleared.
                                        IsDieselElectricSelected = engineType == EngineType.DieselElectric;
                                        // The five lambdas forward, in parameter order, to
                                        // SetMainEngineCommonDetails, SetPropellerDetails,
                                        // SetThrusterDetails, SetMainEngineOtherDetails and
                                        // SetMainEngineEquipmentDetails on this view model.
                                        // MotorEngineViewModel decides when to invoke them.
                                        SelectedPropulsionViewModel = new MotorEngineViewModel(NavigationContext, () => { SetMainEngineCommonDetails(); }, () => { SetPropellerDetails(); }, () => { SetThrusterDetails(); }, () => { SetMainEngineOtherDetails(); }, () => { SetMainEngineEquipmentDetails(); });
                                        // The gear box is enabled for MainAndAux and disabled for
                                        // a plain MainEngine.
                                        var gearBoxStatus = EngineType.MainEngine == engineType ? false : true;
                                        // IsGearBoxEnable is written after construction, so it
                                        // overrides any value the constructor gave it. It is true
                                        // for every type on this path except MainEngine.
                                        SelectedPropulsionViewModel.IsGearBoxEnable = gearBoxStatus;
                                        break;
                                    case EngineType.DieselElectric:
                                        IsSteamPropulsionAvailable = false;
                                        // Unlike the default branch, this branch sets the diesel
                                        // electric flag to true directly instead of deriving it
                                        // from a comparison.
                                        IsDieselElectricSelected = true;
                                        // The diesel electric and steam view models take only the
                                        // common, propeller and thruster callbacks. They have no
                                        // other-details or equipment callbacks like the motor view
                                        // model.
                                        SelectedPropulsionViewModel = new DieselElectricEngineViewModel(NavigationContext, () => { SetMainEngineCommonDetails(); }, () => { SetPropellerDetails(); }, () => { SetThrusterDetails(); });
                                        // Diesel electric propulsion always gets the gear box
                                        // enabled, whatever the later GearBox answer is.
                                        SelectedPropulsionViewModel.IsGearBoxEnable = true;
                                        break;
                                    // Steam and gas turbines are steam propulsion; every other
                                    // type is a motor, as the propulsion tab treats them.
                                    case EngineType.SteamTurbine:
                                    case EngineType.GasTurbine:
                                        // Only these two engine types make
                                        // IsSteamPropulsionAvailable true. Every other branch
                                        // clears it.
                                        IsSteamPropulsionAvailable = true;
                                        // The steam view model receives the same three callbacks
                                        // as the diesel electric one. The rows that need
                                        // MotorEngineViewModel, such as engine counts and the
                                        // bearing flags, find no match after this and are ignored.
                                        SelectedPropulsionViewModel = new SteamEngineViewModel(NavigationContext, () => { SetMainEngineCommonDetails(); }, () => { SetPropellerDetails(); }, () => { SetThrusterDetails(); });
                                        // For turbines the gear box is enabled, the same as for
                                        // diesel electric.
                                        SelectedPropulsionViewModel.IsGearBoxEnable = true;
                                        break;
                                }
                                break;
                            // Whatever its name suggests, this row's answer is the main engine
                            // count: it becomes MainEngineCount and sizes
                            // MotorPropulsionMainEngineList. Because it is one of the engineRows,
                            // it sorts ahead of the other rows that share its SequenceNumber.
                            case EngineLogBookSetup.NoOfPropeller:
                                // A MotorEngineViewModel is built only when no propulsion type row
                                // built a view model first; one built for that type is kept with
                                // its flags, such as IsGearBoxEnable.
                                if (SelectedPropulsionViewModel == null)
                                {
                                    // Built here, the view model is the motor type. A vessel with
                                    // no propulsion type row is therefore loaded as a motor
                                    // vessel, and IsGearBoxEnable is left as the constructor sets
                                    // it.
                                    SelectedPropulsionViewModel = new MotorEngineViewModel(NavigationContext, () => { SetMainEngineCommonDetails(); }, () => { SetPropellerDetails(); }, () => { SetThrusterDetails(); }, () => { SetMainEngineOtherDetails(); }, () => { SetMainEngineEquipmentDetails(); });
                                }
                                // After the block above this test always passes. The cast below is
                                // what sorts out diesel electric and steam view models, whose
                                // engine count answers are ignored.
                                if (SelectedPropulsionViewModel != null)
                                {
                                    var sview = SelectedPropulsionViewModel as MotorEngineViewModel;
                                    if (sview != null)
                                    {
                                        // int.Parse throws on an answer that is not a whole
                                        // number. With zero or a negative count no engine list is
                                        // built, and MotorPropulsionMainEngineList keeps its
                                        // previous value.
                                        sview.MainEngineCount = int.Parse(setupEntity.SetupAnswer);
                                        if (sview.MainEngineCount > 0)
                                        {
                                            // A new list object replaces any earlier one. A second
                                            // count row for the same vessel therefore discards the
                                            // engines and every detail already mapped to them.
                                            sview.MotorPropulsionMainEngineList = new MotorPropulsionMainEngineListViewModel(NavigationContext);
                                            for (int i = 0; i < sview.MainEngineCount; i++)
                                            {
                                                // Engine labels are 1-based so they match the
                                                // SequenceNumber of later rows. For example, a count
                                                // of 2 gives labels 1 and 2. The three empty lists
                                                // are placeholders that the cylinder, air cooler and
                                                // turbo charger rows replace.
                                                sview.MotorPropulsionMainEngineList.Add(new CylinderDetailViewModel(NavigationContext, true, (i + 1), null, new List<ComponentDetailViewModel>(), new List<ComponentDetailViewModel>(), new List<ComponentDetailViewModel>(), () => { SetMainEngineEquipmentDetails(); }));
                                            }
                                        }
                                    }
                                }
                                break;
                            // The answer is a component id for one whole main engine. The engine
                            // is chosen by SequenceNumber, and the id is stored as that engine's
                            // Component.
                            case EngineLogBookSetup.EngineListForMainEnginesPresent:
                                if (SelectedPropulsionViewModel != null)
                                {
                                    var sview = SelectedPropulsionViewModel as MotorEngineViewModel;
                                    if (sview != null)
                                    {
                                        // The engine list is only built when the count is above
                                        // zero, so this check guards the Any() call below against
                                        // a list that was never created here.
                                        if (sview.MainEngineCount > 0)
                                        {
                                            if (sview.MotorPropulsionMainEngineList.Any())
                                            {
                                                // The engine is found by its label, not by position,
                                                // so a SequenceNumber with no engine is ignored.
                                                var engineDetail = sview.MotorPropulsionMainEngineList.Where(x => x.LabelCount == setupEntity.SequenceNumber).FirstOrDefault();
                                                if (engineDetail != null)
                                                {
                                                    // The callback is SetMainEngineEquipmentDetails, the
                                                    // same method the engine entry was given when the
                                                    // count row built it, so both the engine and its
                                                    // component report to one place.
                                                    engineDetail.Component = new SearchComponentsResponseViewModel(NavigationContext, () => { SetMainEngineEquipmentDetails(); })
                                                    {
                                                        ComponentId = setupEntity.SetupAnswer,
                                                    };
                                                    // SetStartMarkDirty is called right after
                                                    // ComponentId is set, so it sees the loaded id.
                                                    // Every component row in this method follows the
                                                    // same two steps.
                                                    engineDetail.Component.SetStartMarkDirty();
                                                }
                                            }
                                        }
                                    }
                                }
                                break;
                            // Unlike the description rows, the three sub-part count rows find the
                            // engine by list position, SequenceNumber - 1, instead of by label.
                            // Positions and labels agree because the count row numbered the
                            // engines from 1 in order.
                            case EngineLogBookSetup.NumberOfCylinder:
                                if (SelectedPropulsionViewModel != null)
                                {
                                    var sview = SelectedPropulsionViewModel as MotorEngineViewModel;
                                    if (sview != null)
                                    {
                                        // SequenceNumber is 1-based and the list is 0-based. For
                                        // example, with 2 engines, SequenceNumber 2 passes (2 > 1)
                                        // and writes index 1, while SequenceNumber 3 is skipped.
                                        if (sview.MotorPropulsionMainEngineList.Count > (setupEntity.SequenceNumber - 1))
                                        {
                                            // A non-numeric answer throws here, before the mapping
                                            // is replaced, so the engine's earlier cylinder
                                            // entries stay in place when the load fails.
                                            sview.MotorPropulsionMainEngineList[setupEntity.SequenceNumber - 1].CylinderCount = int.Parse(setupEntity.SetupAnswer);
                                            // This replaces the collection instead of clearing it,
                                            // so any cylinder mapping built before this row is
                                            // dropped. Description rows must be read after this
                                            // row to keep their components.
                                            sview.MotorPropulsionMainEngineList[setupEntity.SequenceNumber - 1].CylinderMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();
                                            // The answer is parsed again on each loop test. A
                                            // value that passed the parse above always parses the
                                            // same way here.
                                            for (int i = 0; i < int.Parse(setupEntity.SetupAnswer); i++)
                                            {
                                                // Cylinder labels run from 1 to the count, which
                                                // matches the CylinderCounter values read by the
                                                // description rows.
                                                sview.MotorPropulsionMainEngineList[setupEntity.SequenceNumber - 1].CylinderMappingCollection.Add(new ComponentDetailViewModel(NavigationContext, (i + 1), "Cylinder", () => { SetMainEngineInternalComponentsEquipmentDetails(); }));
                                            }
                                        }
                                    }
                                }
                                break;
                            // This row holds the air cooler count for one main engine. With an
                            // answer of "2", entries labelled 1 and 2 are built, each with the
                            // text "Air Cooler".
                            case EngineLogBookSetup.NumberOfACs:
                                if (SelectedPropulsionViewModel != null)
                                {
                                    var sview = SelectedPropulsionViewModel as MotorEngineViewModel;
                                    if (sview != null)
                                    {
                                        if (sview.MotorPropulsionMainEngineList.Count > (setupEntity.SequenceNumber - 1))
                                        {
                                            // Same 1-based indexing and replacement as for
                                            // cylinders, applied to the air cooler mapping of one
                                            // engine.
                                            sview.MotorPropulsionMainEngineList[setupEntity.SequenceNumber - 1].AirCoolersCount = int.Parse(setupEntity.SetupAnswer);
                                            // The AirCoolers description rows carry a
                                            // CylinderCounter, so the sort puts them after this
                                            // row and this replacement does not drop them.
                                            sview.MotorPropulsionMainEngineList[setupEntity.SequenceNumber - 1].AirCoolersMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();
                                            for (int i = 0; i < int.Parse(setupEntity.SetupAnswer); i++)
                                            {
                                                // Each entry gets
                                                // SetMainEngineInternalComponentsEquipmentDetails as
                                                // its callback, the same as the cylinder and turbo
                                                // charger entries.
                                                sview.MotorPropulsionMainEngineList[setupEntity.SequenceNumber - 1].AirCoolersMappingCollection.Add(new ComponentDetailViewModel(NavigationContext, (i + 1), "Air Cooler", () => { SetMainEngineInternalComponentsEquipmentDetails(); }));
                                            }
                                        }
                                    }
                                }
                                break;
                            // This row holds the turbo charger count for one main engine. It has
                            // the same guards as the cylinder count row: a SequenceNumber beyond
                            // the engine list is skipped.
                            case EngineLogBookSetup.NumberOfTCs:
                                if (SelectedPropulsionViewModel != null)
                                {
                                    var sview = SelectedPropulsionViewModel as MotorEngineViewModel;
                                    if (sview != null)
                                    {
                                        if (sview.MotorPropulsionMainEngineList.Count > (setupEntity.SequenceNumber - 1))
                                        {
                                            // Same 1-based indexing and replacement as for
                                            // cylinders, applied to the turbo charger mapping of
                                            // one engine.
                                            sview.MotorPropulsionMainEngineList[setupEntity.SequenceNumber - 1].TurboChargersCount = int.Parse(setupEntity.SetupAnswer);
                                            // The TurboChargers description rows carry a
                                            // CylinderCounter and sort after this row, so the
                                            // fresh collection is filled by them afterwards
                                            // instead of being wiped over them.
                                            sview.MotorPropulsionMainEngineList[setupEntity.SequenceNumber - 1].TurboChargerMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();
                                            for (int i = 0; i < int.Parse(setupEntity.SetupAnswer); i++)
                                            {
                                                // With an answer of "1", one entry labelled 1 with
                                                // the text "Turbo Charger" is built. A description
                                                // row with CylinderCounter 1 then updates it in
                                                // place.
                                                sview.MotorPropulsionMainEngineList[setupEntity.SequenceNumber - 1].TurboChargerMappingCollection.Add(new ComponentDetailViewModel(NavigationContext, (i + 1), "Turbo Charger", () => { SetMainEngineInternalComponentsEquipmentDetails(); }));
                                            }
                                        }
                                    }
                                }
                                break;
                            // The answer is a component id for one cylinder of one engine.
                            // SequenceNumber picks the engine by its label and CylinderCounter
                            // picks the cylinder by its label.
                            case EngineLogBookSetup.Cylinders:
                                if (SelectedPropulsionViewModel != null)
                                {
                                    var sview = SelectedPropulsionViewModel as MotorEngineViewModel;
                                    if (sview != null)
                                    {
                                        // These guards match the engine component row above. With
                                        // no engines counted, or a propulsion view model that is
                                        // not the motor type, the row is passed over.
                                        if (sview.MainEngineCount > 0)
                                        {
                                            if (sview.MotorPropulsionMainEngineList.Any())
                                            {
                                                var engineDetail = sview.MotorPropulsionMainEngineList.Where(x => x.LabelCount == setupEntity.SequenceNumber).FirstOrDefault();
                                                if (engineDetail != null)
                                                {
                                                    // A description row without a CylinderCounter cannot
                                                    // name a cylinder, so it is ignored.
                                                    if (setupEntity.CylinderCounter.HasValue)
                                                    {
                                                        // This looks the cylinder up by label. An existing
                                                        // entry only has its component replaced, and its
                                                        // position stays the same.
                                                        var cylinderDetail = engineDetail.CylinderMappingCollection.Where(x => x.LabelCount == setupEntity.CylinderCounter.Value).FirstOrDefault();
                                                        // Only the first entry with the matching label is
                                                        // updated. On a normal load that is the entry the
                                                        // NumberOfCylinder row built.
                                                        if (cylinderDetail != null)
                                                        {
                                                            cylinderDetail.ComponentDetail = new SearchComponentsResponseViewModel(NavigationContext, () => { SetMainEngineInternalComponentsEquipmentDetails(); })
                                                            {
                                                                ComponentId = setupEntity.SetupAnswer,
                                                            };
                                                            cylinderDetail.ComponentDetail.SetStartMarkDirty();
                                                        }
                                                        else
                                                        {
                                                            // When no cylinder has this label, a new entry is
                                                            // built around the component so the answer is still
                                                            // kept.
                                                            cylinderDetail = new ComponentDetailViewModel(NavigationContext, setupEntity.CylinderCounter.Value, "Cylinder", () => { SetMainEngineInternalComponentsEquipmentDetails(); })
                                                            {
                                                                ComponentDetail = new SearchComponentsResponseViewModel(NavigationContext, () => { SetMainEngineInternalComponentsEquipmentDetails(); })
                                                                {
                                                                    ComponentId = setupEntity.SetupAnswer,
                                                                }
                                                            };
                                                            cylinderDetail.ComponentDetail.SetStartMarkDirty();
                                                            // The new entry is inserted only if its 1-based
                                                            // counter falls within the current list size. For
                                                            // example, with 6 cylinders, counter 4 is inserted
                                                            // at index 3 and the entries after it shift down by
                                                            // one. Counter 8 is not inserted, and the built
                                                            // entry is dropped.
                                                            if (engineDetail.CylinderMappingCollection.Count > (setupEntity.CylinderCounter.Value - 1))
                                                            {
                                                                engineDetail.CylinderMappingCollection.Insert(setupEntity.CylinderCounter.Value - 1, cylinderDetail);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                break;
                            // The answer is a component id for one air cooler. SequenceNumber
                            // picks the engine by label and CylinderCounter picks the air cooler
                            // by label.
                            case EngineLogBookSetup.AirCoolers:
                                if (SelectedPropulsionViewModel != null)
                                {
                                    var sview = SelectedPropulsionViewModel as MotorEngineViewModel;
                                    if (sview != null)
                                    {
                                        if (sview.MainEngineCount > 0)
                                        {
                                            if (sview.MotorPropulsionMainEngineList.Any())
                                            {
                                                var engineDetail = sview.MotorPropulsionMainEngineList.Where(x => x.LabelCount == setupEntity.SequenceNumber).FirstOrDefault();
                                                if (engineDetail != null)
                                                {
                                                    if (setupEntity.CylinderCounter.HasValue)
                                                    {
                                                        // The air cooler entry is looked up by its label,
                                                        // using CylinderCounter as the label.
                                                        var cylinderDetail = engineDetail.AirCoolersMappingCollection.Where(x => x.LabelCount == setupEntity.CylinderCounter.Value).FirstOrDefault();
                                                        if (cylinderDetail != null)
                                                        {
                                                            cylinderDetail.ComponentDetail = new SearchComponentsResponseViewModel(NavigationContext, () => { SetMainEngineInternalComponentsEquipmentDetails(); })
                                                            {
                                                                ComponentId = setupEntity.SetupAnswer,
                                                            };
                                                            cylinderDetail.ComponentDetail.SetStartMarkDirty();
                                                        }
                                                        else
                                                        {
                                                            // A new air cooler entry gets the text "Air Cooler"
                                                            // and
                                                            // SetMainEngineInternalComponentsEquipmentDetails,
                                                            // matching the entries that the NumberOfACs row
                                                            // builds.
                                                            cylinderDetail = new ComponentDetailViewModel(NavigationContext, setupEntity.CylinderCounter.Value, "Air Cooler", () => { SetMainEngineInternalComponentsEquipmentDetails(); })
                                                            {
                                                                ComponentDetail = new SearchComponentsResponseViewModel(NavigationContext, () => { SetMainEngineInternalComponentsEquipmentDetails(); })
                                                                {
                                                                    ComponentId = setupEntity.SetupAnswer,
                                                                }
                                                            };
                                                            cylinderDetail.ComponentDetail.SetStartMarkDirty();
                                                            // Same insertion rule as for cylinders: a 1-based
                                                            // counter beyond the current count is dropped.
                                                            if (engineDetail.AirCoolersMappingCollection.Count > (setupEntity.CylinderCounter.Value - 1))
                                                            {
                                                                engineDetail.AirCoolersMappingCollection.Insert(setupEntity.CylinderCounter.Value - 1, cylinderDetail);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                break;
                            // The answer is a component id for one turbo charger. The engine is
                            // found by the SequenceNumber label and the entry by the
                            // CylinderCounter label.
                            case EngineLogBookSetup.TurboChargers:
                                if (SelectedPropulsionViewModel != null)
                                {
                                    var sview = SelectedPropulsionViewModel as MotorEngineViewModel;
                                    if (sview != null)
                                    {
                                        if (sview.MainEngineCount > 0)
                                        {
                                            if (sview.MotorPropulsionMainEngineList.Any())
                                            {
                                                var engineDetail = sview.MotorPropulsionMainEngineList.Where(x => x.LabelCount == setupEntity.SequenceNumber).FirstOrDefault();
                                                if (engineDetail != null)
                                                {
                                                    if (setupEntity.CylinderCounter.HasValue)
                                                    {
                                                        // For example, SequenceNumber 2 with CylinderCounter
                                                        // 1 updates turbo charger 1 of the engine labelled
                                                        // 2, provided that engine's list has such an entry.
                                                        var cylinderDetail = engineDetail.TurboChargerMappingCollection.Where(x => x.LabelCount == setupEntity.CylinderCounter.Value).FirstOrDefault();
                                                        if (cylinderDetail != null)
                                                        {
                                                            cylinderDetail.ComponentDetail = new SearchComponentsResponseViewModel(NavigationContext, () => { SetMainEngineInternalComponentsEquipmentDetails(); })
                                                            {
                                                                ComponentId = setupEntity.SetupAnswer,
                                                            };
                                                            cylinderDetail.ComponentDetail.SetStartMarkDirty();
                                                        }
                                                        else
                                                        {
                                                            // A new turbo charger entry gets the text "Turbo
                                                            // Charger", the same as the entries from the
                                                            // NumberOfTCs row.
                                                            cylinderDetail = new ComponentDetailViewModel(NavigationContext, setupEntity.CylinderCounter.Value, "Turbo Charger", () => { SetMainEngineInternalComponentsEquipmentDetails(); })
                                                            {
                                                                ComponentDetail = new SearchComponentsResponseViewModel(NavigationContext, () => { SetMainEngineInternalComponentsEquipmentDetails(); })
                                                                {
                                                                    ComponentId = setupEntity.SetupAnswer,
                                                                }
                                                            };
                                                            cylinderDetail.ComponentDetail.SetStartMarkDirty();
                                                            // Same insertion rule as for cylinders: a 1-based
                                                            // counter beyond the current count is dropped.
                                                            if (engineDetail.TurboChargerMappingCollection.Count > (setupEntity.CylinderCounter.Value - 1))
                                                            {
                                                                engineDetail.TurboChargerMappingCollection.Insert(setupEntity.CylinderCounter.Value - 1, cylinderDetail);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                break;
                            // These four yes/no answers apply only when the propulsion view model
                            // is the motor type. For other types the rows are ignored.
                            case EngineLogBookSetup.RevolutionCounterAvailable:
                                if (SelectedPropulsionViewModel != null)
                                {
                                    var sview = SelectedPropulsionViewModel as MotorEngineViewModel;
                                    if (sview != null)
                                    {
                                        // Only the exact answer "Y" means yes. Any other value,
                                        // including "y" or null, sets No. The two flags are always
                                        // set as opposites, so the yes/no pair never shows both or
                                        // neither.
                                        sview.IsRevolutionCounterAvailableYes = setupEntity.SetupAnswer == "Y";
                                        sview.IsRevolutionCounterAvailableNo = setupEntity.SetupAnswer != "Y";
                                    }
                                }
                                break;

                            // This is the same paired Yes/No mapping as the revolution counter,
                            // here for the camshaft tank. An answer of "N" or an empty answer sets
                            // Yes to false and No to true.
                            case EngineLogBookSetup.CamshaftMonitoringTankAvailable:
                                if (SelectedPropulsionViewModel != null)
                                {
                                    var sview = SelectedPropulsionViewModel as MotorEngineViewModel;
                                    if (sview != null)
                                    {
                                        sview.IsCamshaftTankAvailableYes = setupEntity.SetupAnswer == "Y";
                                        sview.IsCamshaftTankAvailableNo = setupEntity.SetupAnswer != "Y";
                                    }
                                }
                                break;

                            // This is the crankpin bearing monitoring pair. It is written only on
                            // a MotorEngineViewModel, so it is lost on diesel electric and steam
                            // loads.
                            case EngineLogBookSetup.CrankpinBearingMonitoringOnBoard:
                                if (SelectedPropulsionViewModel != null)
                                {
                                    var sview = SelectedPropulsionViewModel as MotorEngineViewModel;
                                    if (sview != null)
                                    {
                                        sview.IsSelectedCrankpinBearingMonitoringOnboardAvailableYes = setupEntity.SetupAnswer == "Y";
                                        sview.IsSelectedCrankpinBearingMonitoringOnboardAvailableNo = setupEntity.SetupAnswer != "Y";
                                    }
                                }
                                break;

                            // This is the main bearing monitoring pair, with the same "Y" rule and
                            // the same motor-only restriction as the three rows above.
                            case EngineLogBookSetup.MainBearingMonitoringOnBoard:
                                if (SelectedPropulsionViewModel != null)
                                {
                                    var sview = SelectedPropulsionViewModel as MotorEngineViewModel;
                                    if (sview != null)
                                    {
                                        sview.IsMainBearingMonitoringOnboardAvailableYes = setupEntity.SetupAnswer == "Y";
                                        sview.IsMainBearingMonitoringOnboardAvailableNo = setupEntity.SetupAnswer != "Y";
                                    }
                                }
                                break;

                            // Unlike the bearing and tank flags, this row and the ones after it up
                            // to the flow meter rows work on any propulsion view model type. They
                            // set members on SelectedPropulsionViewModel without a cast.
                            case EngineLogBookSetup.TimeSlot:
                                if (SelectedPropulsionViewModel != null)
                                {
                                    // The answer is a TimeSlotType key. An unknown key makes
                                    // Enum.Parse throw, which ends the load.
                                    SelectedPropulsionViewModel.SelectedTimeSlotType = (TimeSlotType)Enum.Parse(typeof(TimeSlotType), EnumsHelper.GetEnumItemFromKeyValue(typeof(TimeSlotType), setupEntity.SetupAnswer));
                                }
                                break;
                            // The answer "Y" makes the gear box available. Any other answer makes
                            // it unavailable, and SetGearBoxAvailable is still called with false.
                            case EngineLogBookSetup.GearBox:
                                if (SelectedPropulsionViewModel != null)
                                {
                                    // The flag is set first because the call below is passed the
                                    // value just stored.
                                    SelectedPropulsionViewModel.IsGearBoxAvailable = setupEntity.SetupAnswer == "Y";
                                    SelectedPropulsionViewModel.SetGearBoxAvailable(SelectedPropulsionViewModel.IsGearBoxAvailable);
                                }
                                break;

                            // The count is stored without checking IsGearBoxAvailable, so it is
                            // kept even when the gear box answer was not "Y".
                            case EngineLogBookSetup.GearBoxCount:
                                if (SelectedPropulsionViewModel != null)
                                {
                                    // int.Parse throws on a non-numeric answer.
                                    SelectedPropulsionViewModel.GearBoxCount = int.Parse(setupEntity.SetupAnswer);
                                }
                                break;
                            // As one of the engineRows, this row is read before the other rows
                            // that share its SequenceNumber. That lets the PropellerTotalNumber
                            // row see the chosen type when deciding whether to build the pitch
                            // list.
                            case EngineLogBookSetup.PropellerType:
                                if (SelectedPropulsionViewModel != null)
                                {
                                    // Only "F" selects the fixed pitch propeller. Every other answer,
                                    // including null or empty, gives the variable pitch one.
                                    SelectedPropulsionViewModel.SelectedPropellerType = setupEntity.SetupAnswer == "F" ? PropellerType.FixedPitchPropeller : PropellerType.VariablePitchPropeller;
                                    if (SelectedPropulsionViewModel.SelectedPropellerType == PropellerType.FixedPitchPropeller)
                                    {
                                        // For FPP the pitch list is reset to empty. The PropCount
                                        // row then fills it, and pitch or make rows after that
                                        // fill in the items.
                                        SelectedPropulsionViewModel.PropellerPitchCollection = new SpecialisedObservableCollection<PropellerDataViewModel>(NavigationContext);
                                    }
                                }
                                break;
                            // This row parses the propeller count. The pitch list is rebuilt only
                            // when the type is FPP, so the type row must have been read first for
                            // this path to run.
                            case EngineLogBookSetup.PropellerTotalNumber:
                                if (SelectedPropulsionViewModel != null)
                                {
                                    SelectedPropulsionViewModel.PropellerCount = int.Parse(setupEntity.SetupAnswer);
                                    // For CPP the pitch list is left unchanged here. Pitch and
                                    // make rows then fill an empty list one item at a time in the
                                    // branches below.
                                    if (SelectedPropulsionViewModel.SelectedPropellerType == PropellerType.FixedPitchPropeller)
                                    {
                                        // Replacing the list drops any pitch or make values loaded
                                        // before this row.
                                        SelectedPropulsionViewModel.PropellerPitchCollection = new SpecialisedObservableCollection<PropellerDataViewModel>(NavigationContext);
                                        // With 2 propellers this adds items labelled 1 and 2 with
                                        // no component. The pitch and component rows for
                                        // SequenceNumber 1 and 2 then update them by label.
                                        for (var i = 0; i < SelectedPropulsionViewModel.PropellerCount; i++)
                                        {
                                            // Propeller labels are 1-based, so they match the
                                            // SequenceNumber of pitch and make rows.
                                            SelectedPropulsionViewModel.PropellerPitchCollection.Add(new PropellerDataViewModel(NavigationContext, (i + 1), null, () => { SetPropellerDetails(); }));
                                        }
                                    }
                                }
                                break;
                            // The answer is the pitch value of the propeller whose label equals
                            // SequenceNumber.
                            case EngineLogBookSetup.PropellerPhysicalPitch:
                                // A pitch row is ignored until some earlier row has created the
                                // pitch list.
                                if (SelectedPropulsionViewModel != null && SelectedPropulsionViewModel.PropellerPitchCollection != null)
                                {
                                    // The insert path is used only while the list is empty. Once
                                    // any item exists, pitch rows only update items that are
                                    // already there, by label.
                                    if (!SelectedPropulsionViewModel.PropellerPitchCollection.Any())
                                    {
                                        // SequenceNumber must not exceed the propeller count. For
                                        // example, with 2 propellers, SequenceNumber 1 and 2 pass,
                                        // and 3 is skipped.
                                        if (SelectedPropulsionViewModel.PropellerCount > (setupEntity.SequenceNumber - 1))
                                        {
                                            // decimal.Parse uses the current culture, so the
                                            // decimal separator in the stored answer has to match
                                            // it. A non-numeric answer throws.
                                            SelectedPropulsionViewModel.PropellerPitchCollection.Insert(setupEntity.SequenceNumber - 1, new PropellerDataViewModel(NavigationContext, setupEntity.SequenceNumber, null, () => { SetPropellerDetails(); }) { Pitch = decimal.Parse(setupEntity.SetupAnswer) });
                                        }
                                    }
                                    else
                                    {
                                        // On this path the propeller count is not checked. The
                                        // first item with the matching label gets the pitch, and a
                                        // label with no item leaves the list unchanged.
                                        var pDetail = SelectedPropulsionViewModel.PropellerPitchCollection.Where(x => x.LabelCount == setupEntity.SequenceNumber).FirstOrDefault();
                                        if (pDetail != null)
                                        {
                                            pDetail.Pitch = decimal.Parse(setupEntity.SetupAnswer);
                                        }
                                    }
                                }
                                break;
                            // Despite its name, this row's answer is a component id. It is stored
                            // as the propeller item's Component, not as a pitch value.
                            case EngineLogBookSetup.PropellerPitch:
                                if (SelectedPropulsionViewModel != null && SelectedPropulsionViewModel.PropellerPitchCollection != null)
                                {
                                    // When items exist, the make only updates the item with the
                                    // matching label. An item with no such label is ignored.
                                    if (SelectedPropulsionViewModel.PropellerPitchCollection.Any())
                                    {
                                        var pDetail = SelectedPropulsionViewModel.PropellerPitchCollection.Where(x => x.LabelCount == setupEntity.SequenceNumber).FirstOrDefault();
                                        if (pDetail != null)
                                        {
                                            // The component's callback is SetPropellerDetails, the
                                            // same one each propeller item receives, so component
                                            // and item changes go to one method.
                                            pDetail.Component = new SearchComponentsResponseViewModel(NavigationContext, () => { SetPropellerDetails(); })
                                            {
                                                ComponentId = setupEntity.SetupAnswer,
                                            };
                                            pDetail.Component.SetStartMarkDirty();
                                        }
                                    }
                                    else
                                    {
                                        // When the list is still empty, an item is created that
                                        // carries this make, at position SequenceNumber - 1.
                                        if (SelectedPropulsionViewModel.PropellerCount > (setupEntity.SequenceNumber - 1))
                                        {
                                            // The inserted item takes SequenceNumber as its label
                                            // and receives the component through the constructor
                                            // instead of through a property.
                                            SelectedPropulsionViewModel.PropellerPitchCollection.Insert(setupEntity.SequenceNumber - 1, new PropellerDataViewModel(NavigationContext, setupEntity.SequenceNumber, new SearchComponentsResponseViewModel(NavigationContext, () => { SetPropellerDetails(); })
                                            {
                                                ComponentId = setupEntity.SetupAnswer,
                                            }, () => { SetPropellerDetails(); }));
                                            // Every item in the list is marked, not only the one
                                            // just inserted.
                                            SelectedPropulsionViewModel.PropellerPitchCollection.ToList().ForEach(x => x.Component.SetStartMarkDirty());
                                        }
                                    }
                                }
                                break;
                            case EngineLogBookSetup.IsTorsionMeterAvailable:
                                if (SelectedPropulsionViewModel != null)
                                {
                                    // Only the exact answer "Y" makes this true.
                                    SelectedPropulsionViewModel.IsTorsionMeterAvailable = setupEntity.SetupAnswer == "Y";
                                }
                                break;
                            // The count is stored without checking IsTorsionMeterAvailable, so a
                            // count row is kept even when the torsion meter flag is false.
                            case EngineLogBookSetup.PropellerCountWithTorsion:
                                if (SelectedPropulsionViewModel != null)
                                {
                                    // int.Parse throws on a non-numeric answer.
                                    SelectedPropulsionViewModel.TorsionMeterCount = int.Parse(setupEntity.SetupAnswer);
                                }
                                break;
                            case EngineLogBookSetup.IsThrusterAvailable:
                                if (SelectedPropulsionViewModel != null)
                                {
                                    // Only the exact answer "Y" makes thrusters available. The
                                    // ThrusterCount row builds the list whatever this flag says.
                                    SelectedPropulsionViewModel.IsThrusterAvailable = setupEntity.SetupAnswer == "Y";
                                }
                                break;
                            // The count is parsed first. A non-numeric answer throws before the
                            // thruster list is touched, so the previous list survives a failed
                            // load.
                            case EngineLogBookSetup.ThrusterCount:
                                if (SelectedPropulsionViewModel != null)
                                {
                                    SelectedPropulsionViewModel.ThrusterCount = int.Parse(setupEntity.SetupAnswer);
                                    // The thruster list is always rebuilt here, even for a count
                                    // of zero. Type and make rows loaded before this row are lost.
                                    SelectedPropulsionViewModel.SelectedThrusterTypeCollection = new SpecialisedObservableCollection<ThrusterDataViewModel>(NavigationContext);
                                    // With a count of 3, items labelled 1, 2 and 3 are added with
                                    // no component, and each gets SetThrusterDetails as its
                                    // callback.
                                    for (var i = 0; i < SelectedPropulsionViewModel.ThrusterCount; i++)
                                    {
                                        // Thruster labels are 1-based, so they match the
                                        // SequenceNumber of type and make rows.
                                        SelectedPropulsionViewModel.SelectedThrusterTypeCollection.Add(new ThrusterDataViewModel(NavigationContext, (i + 1), null, () => { SetThrusterDetails(); }));
                                    }
                                }
                                break;
                            // The answer is a ThrusterType key for the thruster whose label, or
                            // position on the insert path, equals SequenceNumber.
                            case EngineLogBookSetup.ThrusterType:
                                if (SelectedPropulsionViewModel != null && SelectedPropulsionViewModel.SelectedThrusterTypeCollection != null)
                                {
                                    // The insert path is used only while the list is empty. Once
                                    // items exist, a type row only updates the item with the
                                    // matching label.
                                    if (!SelectedPropulsionViewModel.SelectedThrusterTypeCollection.Any())
                                    {
                                        // With 3 thrusters, SequenceNumber 1 to 3 pass and 4 is
                                        // skipped.
                                        if (SelectedPropulsionViewModel.ThrusterCount > (setupEntity.SequenceNumber - 1))
                                        {
                                            SelectedPropulsionViewModel.SelectedThrusterTypeCollection.Insert(setupEntity.SequenceNumber - 1, new ThrusterDataViewModel(NavigationContext, setupEntity.SequenceNumber, null, () => { SetThrusterDetails(); })
                                            {
                                                // The answer is a ThrusterType key. An unknown key
                                                // makes Enum.Parse throw.
                                                SelectedThrusterType = (ThrusterType)Enum.Parse(typeof(ThrusterType), EnumsHelper.GetEnumItemFromKeyValue(typeof(ThrusterType), setupEntity.SetupAnswer)),
                                            });
                                        }
                                    }
                                    else
                                    {
                                        // On this path the count is not checked. A type row whose
                                        // label matches no thruster is ignored.
                                        var tDetail = SelectedPropulsionViewModel.SelectedThrusterTypeCollection.Where(x => x.LabelCount == setupEntity.SequenceNumber).FirstOrDefault();
                                        if (tDetail != null)
                                        {
                                            tDetail.SelectedThrusterType = (ThrusterType)Enum.Parse(typeof(ThrusterType), EnumsHelper.GetEnumItemFromKeyValue(typeof(ThrusterType), setupEntity.SetupAnswer));
                                        }
                                    }
                                }
                                break;
                            // Despite its name, this row's answer is a component id for one
                            // thruster. It is stored as that thruster's Component.
                            case EngineLogBookSetup.ThrusterDeviceName:
                                if (SelectedPropulsionViewModel != null && SelectedPropulsionViewModel.SelectedThrusterTypeCollection != null)
                                {
                                    // This follows the same two paths as the propeller make:
                                    // update by label when items exist, otherwise insert one new
                                    // item.
                                    if (SelectedPropulsionViewModel.SelectedThrusterTypeCollection.Any())
                                    {
                                        var tDetail = SelectedPropulsionViewModel.SelectedThrusterTypeCollection.Where(x => x.LabelCount == setupEntity.SequenceNumber).FirstOrDefault();
                                        if (tDetail != null)
                                        {
                                            // The component's callback is SetThrusterDetails,
                                            // matching the callback of the thruster item itself.
                                            tDetail.Component = new SearchComponentsResponseViewModel(NavigationContext, () => { SetThrusterDetails(); })
                                            {
                                                ComponentId = setupEntity.SetupAnswer,
                                            };
                                            tDetail.Component.SetStartMarkDirty();
                                        }
                                    }
                                    else
                                    {
                                        if (SelectedPropulsionViewModel.ThrusterCount > (setupEntity.SequenceNumber - 1))
                                        {
                                            SelectedPropulsionViewModel.SelectedThrusterTypeCollection.Insert(setupEntity.SequenceNumber - 1, new ThrusterDataViewModel(NavigationContext, setupEntity.SequenceNumber, new SearchComponentsResponseViewModel(NavigationContext, () => { SetThrusterDetails(); })
                                            {
                                                ComponentId = setupEntity.SetupAnswer,
                                            }, () => { SetThrusterDetails(); }));
                                            // Every item in the list is marked, not only the one
                                            // just inserted.
                                            SelectedPropulsionViewModel.SelectedThrusterTypeCollection.ToList().ForEach(x => x.Component.SetStartMarkDirty());
                                        }
                                    }
                                }
                                break;
                            // Only the exact answer "Y" sets the main engine flow meter flag.
                            case EngineLogBookSetup.FlowMeterAvailable:
                                if (SelectedPropulsionViewModel != null)
                                {
                                    // Only the exact answer "Y" makes this true.
                                    SelectedPropulsionViewModel.IsFlowMeterAvailable = setupEntity.SetupAnswer == "Y";
                                }
                                break;
                            // Despite its name, this row's answer is a yes/no flag, stored as
                            // IsCommonFlowMeterAvailable. The count itself comes from the
                            // FlowMeterCommonCount row.
                            case EngineLogBookSetup.FlowMeterCount:
                                if (SelectedPropulsionViewModel != null)
                                {
                                    SelectedPropulsionViewModel.IsCommonFlowMeterAvailable = setupEntity.SetupAnswer == "Y";
                                }
                                break;
                            // The count is stored on the propulsion view model whatever the two
                            // flow meter flags say.
                            case EngineLogBookSetup.FlowMeterCommonCount:
                                if (SelectedPropulsionViewModel != null)
                                {
                                    // int.Parse throws on a non-numeric answer.
                                    SelectedPropulsionViewModel.FlowMeterCount = int.Parse(setupEntity.SetupAnswer);
                                }
                                break;
                            case EngineLogBookSetup.IsGeneratorAvailable:
                                // The backing field is written directly and a change notice is
                                // raised by hand. This updates the binding without running the
                                // property setter.
                                _isDieselGeneratorAvailable = setupEntity.SetupAnswer == "Y";
                                this.RaisePropertyChanged(() => IsDieselGeneratorAvailable);
                                break;
                            case EngineLogBookSetup.DGCount:
                                // The backing field is written directly and a change notice is
                                // raised by hand. This updates the binding without running the
                                // property setter.
                                _generatorCount = int.Parse(setupEntity.SetupAnswer);
                                this.RaisePropertyChanged(() => GeneratorCount);
                                // The generator list is always rebuilt, so it is never null after
                                // this row, even for a count of zero. Earlier generator rows are
                                // discarded.
                                GeneratorList = new SpecialisedObservableCollection<GeneratorDataViewModel>(NavigationContext);
                                // With a count of zero or less, the list stays empty but not null.
                                // Later generator rows then pass their null check and stop at the
                                // Any() check.
                                if (_generatorCount > 0)
                                {
                                    // Inserting at index i into a list that already holds i items
                                    // appends, so the list ends up in label order 1 to the count.
                                    for (int i = 0; i < _generatorCount; i++)
                                    {
                                        // Every generator starts as MediumSpeed. A later GenCount
                                        // row for its SequenceNumber overrides this.
                                        GeneratorList.Insert(i, new GeneratorDataViewModel(NavigationContext, SpeedType.MediumSpeed, (i + 1), null, new List<ComponentDetailViewModel>(), new List<ComponentDetailViewModel>(), new List<ComponentDetailViewModel>(), () => { SetGeneratorInternalComponentsEquipmentDetails(); }));
                                    }
                                }
                                break;
                            // The answer is a component id for one diesel generator, stored as the
                            // Component of that generator's CylinderDetail.
                            case EngineLogBookSetup.Generator_Maker_Model:
                                // The count check relies on the GeneratorCount row having been
                                // read before this row. The count row is what built GeneratorList.
                                if (_generatorCount > 0)
                                {
                                    // The list is non-empty when the count row built it with a
                                    // positive count. The check keeps a list changed by some other
                                    // path from being searched.
                                    if (GeneratorList.Any())
                                    {
                                        // Generators are matched on the label of their
                                        // CylinderDetail, which comes from the 1-based position
                                        // used when they were built.
                                        var gDetail = GeneratorList.Where(x => (x.CylinderDetail != null) && (x.CylinderDetail.LabelCount == setupEntity.SequenceNumber)).FirstOrDefault();
                                        if (gDetail != null)
                                        {
                                            // The callback is
                                            // SetGeneratorInternalComponentsEquipmentDetails, the
                                            // same one passed to the generator when the count row
                                            // built it.
                                            gDetail.CylinderDetail.Component = new SearchComponentsResponseViewModel(NavigationContext, () => { SetGeneratorInternalComponentsEquipmentDetails(); })
                                            {
                                                ComponentId = setupEntity.SetupAnswer,
                                            };
                                            gDetail.CylinderDetail.Component.SetStartMarkDirty();
                                        }
                                    }
                                }
                                break;
                            // Despite the name of this case, the answer is a SpeedType key for one
                            // generator, chosen by its 1-based SequenceNumber.
                            case EngineLogBookSetup.Diesel_Compressor_Crank_Shaft_Count:
                                if (GeneratorList != null && GeneratorList.Any())
                                {
                                    // With 2 generators, SequenceNumber 2 sets the speed type at
                                    // index 1 and SequenceNumber 3 is skipped. This replaces the
                                    // MediumSpeed start value from the count row.
                                    if (GeneratorList.Count > setupEntity.SequenceNumber - 1)
                                    {
                                        // An unknown SpeedType key makes Enum.Parse throw.
                                        GeneratorList[setupEntity.SequenceNumber - 1].SelectedGeneratorSpeedType = (SpeedType)Enum.Parse(typeof(SpeedType), EnumsHelper.GetEnumItemFromKeyValue(typeof(SpeedType), setupEntity.SetupAnswer));
                                    }
                                }
                                break;
                            // Generators are reached here by position, while the maker and
                            // description rows match by label. The two agree as long as the
                            // generator at index i carries label i + 1.
                            case EngineLogBookSetup.Number_Of_Cylinders:
                                if (GeneratorList != null && GeneratorList.Any())
                                {
                                    // With 3 generators, SequenceNumber 1 to 3 pass and 4 is
                                    // skipped.
                                    if (GeneratorList.Count > setupEntity.SequenceNumber - 1)
                                    {
                                        GeneratorList[setupEntity.SequenceNumber - 1].CylinderDetail.CylinderCount = int.Parse(setupEntity.SetupAnswer);
                                        // This replaces the cylinder mapping of that generator. DG
                                        // description rows read before this row are lost.
                                        GeneratorList[setupEntity.SequenceNumber - 1].CylinderDetail.CylinderMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();
                                        // Entries are labelled 1 to the count, with the text
                                        // "Cylinder" and
                                        // SetGeneratorInternalComponentsEquipmentDetails as
                                        // callback, so DG cylinder description rows can find them
                                        // by CylinderCounter.
                                        for (int i = 0; i < int.Parse(setupEntity.SetupAnswer); i++)
                                        {
                                            GeneratorList[setupEntity.SequenceNumber - 1].CylinderDetail.CylinderMappingCollection.Add(new ComponentDetailViewModel(NavigationContext, (i + 1), "Cylinder", () => { SetGeneratorInternalComponentsEquipmentDetails(); }));
                                        }
                                    }
                                }
                                break;
                            // This row holds the air cooler count of one generator, found by
                            // position. With an answer of "2", entries labelled 1 and 2 are built.
                            case EngineLogBookSetup.Diesel_Generator_AirCoolers:
                                if (GeneratorList != null && GeneratorList.Any())
                                {
                                    if (GeneratorList.Count > setupEntity.SequenceNumber - 1)
                                    {
                                        GeneratorList[setupEntity.SequenceNumber - 1].CylinderDetail.AirCoolersCount = int.Parse(setupEntity.SetupAnswer);
                                        // This replaces the air cooler mapping of that generator.
                                        GeneratorList[setupEntity.SequenceNumber - 1].CylinderDetail.AirCoolersMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();
                                        for (int i = 0; i < int.Parse(setupEntity.SetupAnswer); i++)
                                        {
                                            GeneratorList[setupEntity.SequenceNumber - 1].CylinderDetail.AirCoolersMappingCollection.Add(new ComponentDetailViewModel(NavigationContext, (i + 1), "Air Cooler", () => { SetGeneratorInternalComponentsEquipmentDetails(); }));
                                        }
                                    }
                                }
                                break;
                            // This row holds the turbo charger count of one generator, found by
                            // position. A count of zero leaves an empty mapping, which the turbo
                            // charger description rows then skip.
                            case EngineLogBookSetup.Diesel_Generator_TurboChargers:
                                if (GeneratorList != null && GeneratorList.Any())
                                {
                                    if (GeneratorList.Count > setupEntity.SequenceNumber - 1)
                                    {
                                        GeneratorList[setupEntity.SequenceNumber - 1].CylinderDetail.TurboChargersCount = int.Parse(setupEntity.SetupAnswer);
                                        // This replaces the turbo charger mapping of that
                                        // generator.
                                        GeneratorList[setupEntity.SequenceNumber - 1].CylinderDetail.TurboChargerMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();
                                        for (int i = 0; i < int.Parse(setupEntity.SetupAnswer); i++)
                                        {
                                            GeneratorList[setupEntity.SequenceNumber - 1].CylinderDetail.TurboChargerMappingCollection.Add(new ComponentDetailViewModel(NavigationContext, (i + 1), "Turbo Charger", () => { SetGeneratorInternalComponentsEquipmentDetails(); }));
                                        }
                                    }
                                }
                                break;
                            // The answer is a component id for one generator cylinder.
                            // SequenceNumber matches the generator's CylinderDetail label, and
                            // CylinderCounter matches the cylinder label.
                            case EngineLogBookSetup.Cylinder_Detail:
                                if (GeneratorList != null && GeneratorList.Any())
                                {
                                    // A generator whose cylinder mapping is empty is not matched,
                                    // so its description rows are ignored.
                                    var genDetail = GeneratorList.Where(x => (x.CylinderDetail != null) && x.CylinderDetail.CylinderMappingCollection.Any() && (x.CylinderDetail.LabelCount == setupEntity.SequenceNumber)).FirstOrDefault();
                                    if (genDetail != null)
                                    {
                                        if (setupEntity.CylinderCounter.HasValue)
                                        {
                                            // For example, SequenceNumber 1 with CylinderCounter 3
                                            // updates cylinder 3 of generator 1 if it exists.
                                            // Otherwise a new entry is built below.
                                            var cylinderDetail = genDetail.CylinderDetail.CylinderMappingCollection.Where(x => x.LabelCount == setupEntity.CylinderCounter.Value).FirstOrDefault();
                                            if (cylinderDetail != null)
                                            {
                                                cylinderDetail.ComponentDetail = new SearchComponentsResponseViewModel(NavigationContext, () => { SetGeneratorInternalComponentsEquipmentDetails(); })
                                                {
                                                    ComponentId = setupEntity.SetupAnswer,
                                                };
                                                cylinderDetail.ComponentDetail.SetStartMarkDirty();
                                            }
                                            else
                                            {
                                                cylinderDetail = new ComponentDetailViewModel(NavigationContext, setupEntity.CylinderCounter.Value, "Cylinder", () => { SetGeneratorInternalComponentsEquipmentDetails(); })
                                                {
                                                    ComponentDetail = new SearchComponentsResponseViewModel(NavigationContext, () => { SetGeneratorInternalComponentsEquipmentDetails(); })
                                                    {
                                                        ComponentId = setupEntity.SetupAnswer,
                                                    }
                                                };
                                                cylinderDetail.ComponentDetail.SetStartMarkDirty();
                                                // The new cylinder entry is inserted only if its
                                                // 1-based counter falls within the current size.
                                                // Otherwise it is dropped.
                                                if (genDetail.CylinderDetail.CylinderMappingCollection.Count > (setupEntity.CylinderCounter.Value - 1))
                                                {
                                                    genDetail.CylinderDetail.CylinderMappingCollection.Insert(setupEntity.CylinderCounter.Value - 1, cylinderDetail);
                                                }
                                            }
                                        }
                                    }
                                }
                                break;
                            // Despite its name, this row's answer is a component id for one
                            // generator air cooler. CylinderCounter picks the air cooler by label.
                            case EngineLogBookSetup.Diesel_Generator_EngineBore:
                                if (GeneratorList != null && GeneratorList.Any())
                                {
                                    // A generator with no air cooler entries is not matched, so
                                    // its description rows are ignored.
                                    var genDetail = GeneratorList.Where(x => (x.CylinderDetail != null) && x.CylinderDetail.AirCoolersMappingCollection.Any() && (x.CylinderDetail.LabelCount == setupEntity.SequenceNumber)).FirstOrDefault();
                                    if (genDetail != null)
                                    {
                                        if (setupEntity.CylinderCounter.HasValue)
                                        {
                                            var cylinderDetail = genDetail.CylinderDetail.AirCoolersMappingCollection.Where(x => x.LabelCount == setupEntity.CylinderCounter.Value).FirstOrDefault();
                                            if (cylinderDetail != null)
                                            {
                                                cylinderDetail.ComponentDetail = new SearchComponentsResponseViewModel(NavigationContext, () => { SetGeneratorInternalComponentsEquipmentDetails(); })
                                                {
                                                    ComponentId = setupEntity.SetupAnswer,
                                                };
                                                cylinderDetail.ComponentDetail.SetStartMarkDirty();
                                            }
                                            else
                                            {
                                                // A new entry gets the text "Air Cooler" and the
                                                // generator callback, matching the entries from the
                                                // Diesel_Generator_AirCoolers row.
                                                cylinderDetail = new ComponentDetailViewModel(NavigationContext, setupEntity.CylinderCounter.Value, "Air Cooler", () => { SetGeneratorInternalComponentsEquipmentDetails(); })
                                                {
                                                    ComponentDetail = new SearchComponentsResponseViewModel(NavigationContext, () => { SetGeneratorInternalComponentsEquipmentDetails(); })
                                                    {
                                                        ComponentId = setupEntity.SetupAnswer,
                                                    }
                                                };
                                                cylinderDetail.ComponentDetail.SetStartMarkDirty();
                                                // Same insertion rule as above: a 1-based counter
                                                // beyond the current count is dropped.
                                                if (genDetail.CylinderDetail.AirCoolersMappingCollection.Count > (setupEntity.CylinderCounter.Value - 1))
                                                {
                                                    genDetail.CylinderDetail.AirCoolersMappingCollection.Insert(setupEntity.CylinderCounter.Value - 1, cylinderDetail);
                                                }
                                            }
                                        }
                                    }
                                }
                                break;
                            // The answer is a component id for one generator turbo charger.
                            // SequenceNumber picks the generator and CylinderCounter picks the
                            // turbo charger.
                            case EngineLogBookSetup.Diesel_CompressorTurboCharger:
                                if (GeneratorList != null && GeneratorList.Any())
                                {
                                    // A generator with no turbo charger entries is not matched, so
                                    // its description rows are ignored.
                                    var genDetail = GeneratorList.Where(x => (x.CylinderDetail != null) && x.CylinderDetail.TurboChargerMappingCollection.Any() && (x.CylinderDetail.LabelCount == setupEntity.SequenceNumber)).FirstOrDefault();
                                    if (genDetail != null)
                                    {
                                        if (setupEntity.CylinderCounter.HasValue)
                                        {
                                            var cylinderDetail = genDetail.CylinderDetail.TurboChargerMappingCollection.Where(x => x.LabelCount == setupEntity.CylinderCounter.Value).FirstOrDefault();
                                            if (cylinderDetail != null)
                                            {
                                                cylinderDetail.ComponentDetail = new SearchComponentsResponseViewModel(NavigationContext, () => { SetGeneratorInternalComponentsEquipmentDetails(); })
                                                {
                                                    ComponentId = setupEntity.SetupAnswer,
                                                };
                                                cylinderDetail.ComponentDetail.SetStartMarkDirty();
                                            }
                                            else
                                            {
                                                // A new entry gets the text "Turbo Charger" and the
                                                // generator callback, the same as entries from the
                                                // Diesel_Generator_TurboChargers row.
                                                cylinderDetail = new ComponentDetailViewModel(NavigationContext, setupEntity.CylinderCounter.Value, "Turbo Charger", () => { SetGeneratorInternalComponentsEquipmentDetails(); })
                                                {
                                                    ComponentDetail = new SearchComponentsResponseViewModel(NavigationContext, () => { SetGeneratorInternalComponentsEquipmentDetails(); })
                                                    {
                                                        ComponentId = setupEntity.SetupAnswer,
                                                    }
                                                };
                                                cylinderDetail.ComponentDetail.SetStartMarkDirty();
                                                // Same insertion rule as above: a 1-based counter
                                                // beyond the current count is dropped.
                                                if (genDetail.CylinderDetail.TurboChargerMappingCollection.Count > (setupEntity.CylinderCounter.Value - 1))
                                                {
                                                    genDetail.CylinderDetail.TurboChargerMappingCollection.Insert(setupEntity.CylinderCounter.Value - 1, cylinderDetail);
                                                }
                                            }
                                        }
                                    }
                                }
                                break;
                            case EngineLogBookSetup.IsTurboAvailable:
                                // From here on the equipment rows write to this view model and do
                                // not depend on SelectedPropulsionViewModel. Only the exact answer
                                // "Y" is true.
                                IsTurboAvailable = setupEntity.SetupAnswer == "Y";
                                break;
                            case EngineLogBookSetup.TurboAlternatorCount:
                                // A negative answer is stored as the count, and the loop below
                                // then adds no entries.
                                TurboAlternatorCount = int.Parse(setupEntity.SetupAnswer);
                                // The list is always rebuilt here. Make rows read before this row
                                // are lost.
                                TurboAlternatorMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();
                                for (int i = 0; i < TurboAlternatorCount; i++)
                                {
                                    // Labels are 1-based, so they match the SequenceNumber of the
                                    // make row.
                                    TurboAlternatorMappingCollection.Add(new ComponentDetailViewModel(NavigationContext, (i + 1), "Turbo Alternator", () => { SetTurboAlternatorEquipmentDetails(); }));
                                }
                                break;
                            // Despite its name, this row fills the turbo alternator list built by
                            // the TurboAlternatorCount row. SequenceNumber picks the entry by
                            // label.
                            case EngineLogBookSetup.ShaftAlternator:
                                // A make row read before its count row finds a null list and is
                                // ignored. A label with no entry is also ignored.
                                if (TurboAlternatorMappingCollection != null)
                                {
                                    var cylinderDetail = TurboAlternatorMappingCollection.Where(x => x.LabelCount == setupEntity.SequenceNumber).FirstOrDefault();
                                    if (cylinderDetail != null)
                                    {
                                        // The component's callback is
                                        // SetTurboAlternatorEquipmentDetails, the same one each
                                        // turbo alternator entry was built with.
                                        cylinderDetail.ComponentDetail = new SearchComponentsResponseViewModel(NavigationContext, () => { SetTurboAlternatorEquipmentDetails(); })
                                        {
                                            ComponentId = setupEntity.SetupAnswer,
                                        };
                                        cylinderDetail.ComponentDetail.SetStartMarkDirty();
                                    }
                                }
                                break;
                            case EngineLogBookSetup.IsShaftGenAvailable:
                                // Only "Y" sets the shaft generator flag. The count row below
                                // builds its list whatever this flag is.
                                IsShaftGeneratorAvailable = setupEntity.SetupAnswer == "Y";
                                break;
                            case EngineLogBookSetup.ShaftGenCount:
                                // With an answer of "2", entries labelled 1 and 2 with the text
                                // "Shaft Generator" are built. ShaftGenerator rows with
                                // SequenceNumber 1 and 2 fill them.
                                ShaftGeneratorCount = int.Parse(setupEntity.SetupAnswer);
                                // The list is always rebuilt here, with 1-based labels for the
                                // make rows.
                                ShaftGeneratorMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();
                                for (int i = 0; i < ShaftGeneratorCount; i++)
                                {
                                    ShaftGeneratorMappingCollection.Add(new ComponentDetailViewModel(NavigationContext, (i + 1), "Shaft Generator", () => { SetShaftGeneratorEquipmentDetails(); }));
                                }
                                break;
                            // The answer is a component id for the shaft generator whose label
                            // equals SequenceNumber. It is ignored before the count row or for a
                            // label with no entry.
                            case EngineLogBookSetup.ShaftGenerator:
                                if (ShaftGeneratorMappingCollection != null)
                                {
                                    var cylinderDetail = ShaftGeneratorMappingCollection.Where(x => x.LabelCount == setupEntity.SequenceNumber).FirstOrDefault();
                                    if (cylinderDetail != null)
                                    {
                                        cylinderDetail.ComponentDetail = new SearchComponentsResponseViewModel(NavigationContext, () => { SetShaftGeneratorEquipmentDetails(); })
                                        {
                                            ComponentId = setupEntity.SetupAnswer,
                                        };
                                        cylinderDetail.ComponentDetail.SetStartMarkDirty();
                                    }
                                }
                                break;
                            case EngineLogBookSetup.IsGeneratorFlowMeterInstalled:
                                // This is the generator flow meter flag. Only the exact "Y" is
                                // true.
                                IsGeneratorFlowMeterAvailable = setupEntity.SetupAnswer == "Y";
                                break;
                            case EngineLogBookSetup.IsGeneratorCommonFlowMeterInstalled:
                                // This is the generator common flow meter flag. Any answer other
                                // than "Y" clears it.
                                IsGeneratorCommonFlowMeterAvailable = setupEntity.SetupAnswer == "Y";
                                break;
                            case EngineLogBookSetup.GeneratorFlowMeterCount:
                                // int.Parse throws on a non-numeric answer. The same holds for
                                // every count row below.
                                GeneratorFlowMeterCount = int.Parse(setupEntity.SetupAnswer);
                                break;
                            case EngineLogBookSetup.IsBoilerOnboard:
                                // Only "Y" marks a boiler as on board. The auxiliary boiler count
                                // row builds its list independently.
                                IsBoilerOnboard = setupEntity.SetupAnswer == "Y";
                                break;
                            case EngineLogBookSetup.AuxiliaryBoilersCount:
                                // With an answer of "1", one entry labelled 1 with the text "Aux
                                // Boiler" is built, and a BoilerUnit row with SequenceNumber 1
                                // fills it.
                                AuxiliaryBoilersCount = int.Parse(setupEntity.SetupAnswer);
                                // The list is always rebuilt here, with 1-based labels for the
                                // make rows.
                                AuxBoilerMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();
                                for (int i = 0; i < AuxiliaryBoilersCount; i++)
                                {
                                    AuxBoilerMappingCollection.Add(new ComponentDetailViewModel(NavigationContext, (i + 1), "Aux Boiler", () => { SetAuxBoilerEquipmentDetails(); }));
                                }
                                break;
                            // Despite its name, this row's answer is a component id for the
                            // auxiliary boiler whose label equals SequenceNumber.
                            case EngineLogBookSetup.BoilerUnit:
                                if (AuxBoilerMappingCollection != null)
                                {
                                    var cylinderDetail = AuxBoilerMappingCollection.Where(x => x.LabelCount == setupEntity.SequenceNumber).FirstOrDefault();
                                    if (cylinderDetail != null)
                                    {
                                        cylinderDetail.ComponentDetail = new SearchComponentsResponseViewModel(NavigationContext, () => { SetAuxBoilerEquipmentDetails(); })
                                        {
                                            ComponentId = setupEntity.SetupAnswer,
                                        };
                                        cylinderDetail.ComponentDetail.SetStartMarkDirty();
                                    }
                                }
                                break;
                            case EngineLogBookSetup.IsBoilerFlowMeterAvailable:
                                // Only "Y" sets the boiler flow meter flag.
                                IsBoilerFlowMeterAvailable = setupEntity.SetupAnswer == "Y";
                                break;
                            case EngineLogBookSetup.BoilerCommonFlowMeter:
                                // This row's answer is a yes/no flag, stored as
                                // IsBoilerCommonFlowMeterAvailable.
                                IsBoilerCommonFlowMeterAvailable = setupEntity.SetupAnswer == "Y";
                                break;
                            case EngineLogBookSetup.BoilerFlowMeter:
                                // Despite its name, this row's answer is a count, stored as
                                // BoilerFlowMeterCount.
                                BoilerFlowMeterCount = int.Parse(setupEntity.SetupAnswer);
                                break;
                            case EngineLogBookSetup.IsThermalBoilerAvailable:
                                // Only "Y" marks a thermal boiler as available.
                                IsThermalBoilerAvailable = setupEntity.SetupAnswer == "Y";
                                break;
                            case EngineLogBookSetup.ThermalBoilerCount:
                                // With an answer of "2", entries labelled 1 and 2 with the text
                                // "Thermal Boiler" are built, and each gets
                                // SetThermalBoilerEquipmentDetails as its callback.
                                ThermalBoilerCount = int.Parse(setupEntity.SetupAnswer);
                                // The list is always rebuilt here, with 1-based labels for the
                                // make rows.
                                ThermalBoilerMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();
                                for (int i = 0; i < ThermalBoilerCount; i++)
                                {
                                    ThermalBoilerMappingCollection.Add(new ComponentDetailViewModel(NavigationContext, (i + 1), "Thermal Boiler", () => { SetThermalBoilerEquipmentDetails(); }));
                                }
                                break;
                            // Despite its name, this row's answer is a component id for the
                            // thermal boiler whose label equals SequenceNumber.
                            case EngineLogBookSetup.DedicatedHeater:
                                if (ThermalBoilerMappingCollection != null)
                                {
                                    var cylinderDetail = ThermalBoilerMappingCollection.Where(x => x.LabelCount == setupEntity.SequenceNumber).FirstOrDefault();
                                    if (cylinderDetail != null)
                                    {
                                        cylinderDetail.ComponentDetail = new SearchComponentsResponseViewModel(NavigationContext, () => { SetThermalBoilerEquipmentDetails(); })
                                        {
                                            ComponentId = setupEntity.SetupAnswer,
                                        };
                                        cylinderDetail.ComponentDetail.SetStartMarkDirty();
                                    }
                                }
                                break;
                            case EngineLogBookSetup.ThermalBoilerFlowmeter:
                                // This row's answer is a yes/no flag for the thermal boiler flow
                                // meter, true only for "Y".
                                IsThermalBoilerFlowMeterAvailable = setupEntity.SetupAnswer == "Y";
                                break;
                            case EngineLogBookSetup.ThermalBoilerCommonFlowmeter:
                                // This is the thermal boiler common flow meter flag, true only for
                                // "Y".
                                IsThermalBoilerCommonFlowMeterAvailable = setupEntity.SetupAnswer == "Y";
                                break;
                            case EngineLogBookSetup.ThermalBoilerFlowmeterCount:
                                // This count is stored only. It builds no list.
                                ThermalBoilerFlowMeterCount = int.Parse(setupEntity.SetupAnswer);
                                break;
                            case EngineLogBookSetup.BallastPumpsCount:
                                // This count is stored only. A non-numeric answer throws and ends
                                // the load, leaving the rows after it unmapped.
                                BallastPumpsCount = int.Parse(setupEntity.SetupAnswer);
                                break;
                            case EngineLogBookSetup.VesselType:
                                // This uses the saved vessel type if the list has it. Otherwise it
                                // falls back to the entry matching _vesselType. It is null when
                                // neither matches or the list is null.
                                SelectedVesselType = _vesselTypeList != null ? (_vesselTypeList.Any(x => x.Identifier == setupEntity.SetupAnswer) ? _vesselTypeList.FirstOrDefault(x => x.Identifier == setupEntity.SetupAnswer) : (_vesselTypeList.Any(x => x.Identifier == _vesselType) ? _vesselTypeList.FirstOrDefault(x => x.Identifier == _vesselType) : null)) : null;
                                break;
                            case EngineLogBookSetup.IsVesselGeared:
                                // Only "Y" marks the vessel as geared.
                                IsVesselGeared = setupEntity.SetupAnswer == "Y";
                                break;
                            case EngineLogBookSetup.CraneCount:
                                // The next four counts are stored only. Each is parsed with
                                // int.Parse, so each throws on an answer that is not a whole
                                // number.
                                CranesCount = int.Parse(setupEntity.SetupAnswer);
                                break;
                            case EngineLogBookSetup.CompressorCount:
                                CompressorCount = int.Parse(setupEntity.SetupAnswer);
                                break;
                            case EngineLogBookSetup.CargoPumpCount:
                                CargoPumpsCount = int.Parse(setupEntity.SetupAnswer);
                                break;
                            case EngineLogBookSetup.StrippingPumpCount:
                                StrippingPumpsCount = int.Parse(setupEntity.SetupAnswer);
                                break;
                            case EngineLogBookSetup.FWGFitted:
                                // Only "Y" marks a fresh water generator as fitted. The plant
                                // count row below builds its list regardless.
                                IsFWGFitted = setupEntity.SetupAnswer == "Y";
                                break;
                            case EngineLogBookSetup.NoOfFWGPlant:
                                // With an answer of "2", entries labelled 1 and 2 with the text
                                // "FWG" are built, and FWGEquipmentMapping rows fill them by
                                // label.
                                FWGPlantCount = int.Parse(setupEntity.SetupAnswer);
                                // The list is always rebuilt here, with 1-based labels for the
                                // make rows.
                                FWGMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();
                                for (int i = 0; i < FWGPlantCount; i++)
                                {
                                    FWGMappingCollection.Add(new ComponentDetailViewModel(NavigationContext, (i + 1), "FWG", () => { SetFWGEquipmentDetails(); }));
                                }
                                break;
                            // The answer is a component id for the fresh water generator plant
                            // whose label equals SequenceNumber.
                            case EngineLogBookSetup.FWGEquipmentMapping:
                                if (FWGMappingCollection != null)
                                {
                                    var cylinderDetail = FWGMappingCollection.Where(x => x.LabelCount == setupEntity.SequenceNumber).FirstOrDefault();
                                    if (cylinderDetail != null)
                                    {
                                        cylinderDetail.ComponentDetail = new SearchComponentsResponseViewModel(NavigationContext, () => { SetFWGEquipmentDetails(); })
                                        {
                                            ComponentId = setupEntity.SetupAnswer,
                                        };
                                        cylinderDetail.ComponentDetail.SetStartMarkDirty();
                                    }
                                }
                                break;
                            case EngineLogBookSetup.FWGSetup1:
                                // This row's answer is a yes/no flag, stored as
                                // IsFWGCommonFlowMeterFitted.
                                IsFWGCommonFlowMeterFitted = setupEntity.SetupAnswer == "Y";
                                break;
                            case EngineLogBookSetup.FWGSetup2:
                                // This row's answer is a count, stored as FWGFlowMeterCount.
                                FWGFlowMeterCount = int.Parse(setupEntity.SetupAnswer);
                                break;
                            case EngineLogBookSetup.ROSetup1:
                                // This row's answer is a yes/no flag, stored as IsROFitted.
                                IsROFitted = setupEntity.SetupAnswer == "Y";
                                break;
                            case EngineLogBookSetup.ROSetup2:
                                // This row's answer is the RO plant count. It builds entries
                                // labelled 1 to the count with the text "RO".
                                ROPlantCount = int.Parse(setupEntity.SetupAnswer);
                                // The list is always rebuilt here, with 1-based labels for the
                                // make rows.
                                ROMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();
                                for (int i = 0; i < ROPlantCount; i++)
                                {
                                    ROMappingCollection.Add(new ComponentDetailViewModel(NavigationContext, (i + 1), "RO", () => { SetROEquipmentDetails(); }));
                                }
                                break;
                            // The answer is a component id for the RO plant whose label equals
                            // SequenceNumber. It is ignored while ROMappingCollection is null.
                            case EngineLogBookSetup.RO:
                                if (ROMappingCollection != null)
                                {
                                    var cylinderDetail = ROMappingCollection.Where(x => x.LabelCount == setupEntity.SequenceNumber).FirstOrDefault();
                                    if (cylinderDetail != null)
                                    {
                                        cylinderDetail.ComponentDetail = new SearchComponentsResponseViewModel(NavigationContext, () => { SetROEquipmentDetails(); })
                                        {
                                            ComponentId = setupEntity.SetupAnswer,
                                        };
                                        cylinderDetail.ComponentDetail.SetStartMarkDirty();
                                    }
                                }
                                break;
                            case EngineLogBookSetup.ROSetup3:
                                // This row's answer is a yes/no flag, stored as
                                // IsROCommonFlowMeterFitted.
                                IsROCommonFlowMeterFitted = setupEntity.SetupAnswer == "Y";
                                break;
                            case EngineLogBookSetup.ROSetup4:
                                // This row's answer is a count, stored as ROFlowMeterCount.
                                ROFlowMeterCount = int.Parse(setupEntity.SetupAnswer);
                                break;
                            case EngineLogBookSetup.FOPSetup:
                                // This row's answer is the fuel oil purifier count. It builds
                                // entries with the text "FO Purifier" and the callback
                                // SetFOPurifierEquipmentDetails.
                                FuelPurifiersCount = int.Parse(setupEntity.SetupAnswer);
                                // The list is always rebuilt here, with 1-based labels for the
                                // make rows.
                                FuelPurifierMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();
                                for (int i = 0; i < FuelPurifiersCount; i++)
                                {
                                    FuelPurifierMappingCollection.Add(new ComponentDetailViewModel(NavigationContext, (i + 1), "FO Purifier", () => { SetFOPurifierEquipmentDetails(); }));
                                }
                                break;
                            // The answer is a component id for the fuel oil purifier whose label
                            // equals SequenceNumber.
                            case EngineLogBookSetup.FO_PURIFIER:
                                if (FuelPurifierMappingCollection != null)
                                {
                                    var cylinderDetail = FuelPurifierMappingCollection.Where(x => x.LabelCount == setupEntity.SequenceNumber).FirstOrDefault();
                                    if (cylinderDetail != null)
                                    {
                                        cylinderDetail.ComponentDetail = new SearchComponentsResponseViewModel(NavigationContext, () => { SetFOPurifierEquipmentDetails(); })
                                        {
                                            ComponentId = setupEntity.SetupAnswer,
                                        };
                                        cylinderDetail.ComponentDetail.SetStartMarkDirty();
                                    }
                                }
                                break;
                            case EngineLogBookSetup.LOPSetup:
                                // This row's answer is the lube oil purifier count. It builds
                                // entries with the text "LO Purifier" and the callback
                                // SetLOPurifierEquipmentDetails.
                                LubOilPurifiersCount = int.Parse(setupEntity.SetupAnswer);
                                // The list is always rebuilt here, with 1-based labels for the
                                // make rows.
                                LubPurifierMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();
                                for (int i = 0; i < LubOilPurifiersCount; i++)
                                {
                                    LubPurifierMappingCollection.Add(new ComponentDetailViewModel(NavigationContext, (i + 1), "LO Purifier", () => { SetLOPurifierEquipmentDetails(); }));
                                }
                                break;
                            // The answer is a component id for the lube oil purifier whose label
                            // equals SequenceNumber.
                            case EngineLogBookSetup.LO_PURIFIER:
                                if (LubPurifierMappingCollection != null)
                                {
                                    var cylinderDetail = LubPurifierMappingCollection.Where(x => x.LabelCount == setupEntity.SequenceNumber).FirstOrDefault();
                                    if (cylinderDetail != null)
                                    {
                                        cylinderDetail.ComponentDetail = new SearchComponentsResponseViewModel(NavigationContext, () => { SetLOPurifierEquipmentDetails(); })
                                        {
                                            ComponentId = setupEntity.SetupAnswer,
                                        };
                                        cylinderDetail.ComponentDetail.SetStartMarkDirty();
                                    }
                                }
                                break;
                            case EngineLogBookSetup.DOPSetup:
                                // This row's answer is the diesel oil purifier count. It builds
                                // entries with the text "DO Purifier" and the callback
                                // SetDOPurifierEquipmentDetails.
                                DieselOilPurifiersCount = int.Parse(setupEntity.SetupAnswer);
                                // The list is always rebuilt here, with 1-based labels for the
                                // make rows.
                                DieselPurifierMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();
                                for (int i = 0; i < DieselOilPurifiersCount; i++)
                                {
                                    DieselPurifierMappingCollection.Add(new ComponentDetailViewModel(NavigationContext, (i + 1), "DO Purifier", () => { SetDOPurifierEquipmentDetails(); }));
                                }
                                break;
                            // The answer is a component id for the diesel oil purifier whose label
                            // equals SequenceNumber.
                            case EngineLogBookSetup.DieselPurifierComponentIds:
                                if (DieselPurifierMappingCollection != null)
                                {
                                    var cylinderDetail = DieselPurifierMappingCollection.Where(x => x.LabelCount == setupEntity.SequenceNumber).FirstOrDefault();
                                    if (cylinderDetail != null)
                                    {
                                        cylinderDetail.ComponentDetail = new SearchComponentsResponseViewModel(NavigationContext, () => { SetDOPurifierEquipmentDetails(); })
                                        {
                                            ComponentId = setupEntity.SetupAnswer,
                                        };
                                        cylinderDetail.ComponentDetail.SetStartMarkDirty();
                                    }
                                }
                                break;
                            case EngineLogBookSetup.MainCompressorAvailable:
                                // Only "Y" marks a main air compressor as available.
                                IsMainCompressorAvailable = setupEntity.SetupAnswer == "Y";
                                break;
                            case EngineLogBookSetup.MainCompressorCount:
                                // With an answer of "3", entries labelled 1 to 3 with the text
                                // "Air Compressor" are built, and MainAirCompressorComponentIds
                                // rows fill them.
                                MainCompressorCount = int.Parse(setupEntity.SetupAnswer);
                                // The list is always rebuilt here, with 1-based labels for the
                                // make rows.
                                MainCompressorMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();
                                for (int i = 0; i < MainCompressorCount; i++)
                                {
                                    MainCompressorMappingCollection.Add(new ComponentDetailViewModel(NavigationContext, (i + 1), "Air Compressor", () => { SetMainAirCompressorsEquipmentDetails(); }));
                                }
                                break;
                            // The answer is a component id for the main air compressor whose label
                            // equals SequenceNumber.
                            case EngineLogBookSetup.MainAirCompressorComponentIds:
                                if (MainCompressorMappingCollection != null)
                                {
                                    var cylinderDetail = MainCompressorMappingCollection.Where(x => x.LabelCount == setupEntity.SequenceNumber).FirstOrDefault();
                                    if (cylinderDetail != null)
                                    {
                                        cylinderDetail.ComponentDetail = new SearchComponentsResponseViewModel(NavigationContext, () => { SetMainAirCompressorsEquipmentDetails(); })
                                        {
                                            ComponentId = setupEntity.SetupAnswer,
                                        };
                                        cylinderDetail.ComponentDetail.SetStartMarkDirty();
                                    }
                                }
                                break;
                            case EngineLogBookSetup.RefCompressorsAvailable:
                                // Only "Y" marks refrigeration compressors as available.
                                IsRefCompressorAvailable = setupEntity.SetupAnswer == "Y";
                                break;
                            case EngineLogBookSetup.RefCompressorsCount:
                                // This row's answer is the refrigeration compressor count. It
                                // builds entries with the text "Ref Compressor" and the callback
                                // SetRefCompressorsEquipmentDetails.
                                RefCompressorCount = int.Parse(setupEntity.SetupAnswer);
                                // The list is always rebuilt here, with 1-based labels for the
                                // make rows.
                                RefCompressorMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();
                                for (int i = 0; i < RefCompressorCount; i++)
                                {
                                    RefCompressorMappingCollection.Add(new ComponentDetailViewModel(NavigationContext, (i + 1), "Ref Compressor", () => { SetRefCompressorsEquipmentDetails(); }));
                                }
                                break;
                            // The answer is a component id for the refrigeration compressor whose
                            // label equals SequenceNumber.
                            case EngineLogBookSetup.RefAirCompressorComponentIds:
                                if (RefCompressorMappingCollection != null)
                                {
                                    var cylinderDetail = RefCompressorMappingCollection.Where(x => x.LabelCount == setupEntity.SequenceNumber).FirstOrDefault();
                                    if (cylinderDetail != null)
                                    {
                                        cylinderDetail.ComponentDetail = new SearchComponentsResponseViewModel(NavigationContext, () => { SetRefCompressorsEquipmentDetails(); })
                                        {
                                            ComponentId = setupEntity.SetupAnswer,
                                        };
                                        cylinderDetail.ComponentDetail.SetStartMarkDirty();
                                    }
                                }
                                break;
                            case EngineLogBookSetup.RefCompartmentAvailable:
                                // Only "Y" marks a refrigerated compartment as available.
                                IsRefCompartmentAvailable = setupEntity.SetupAnswer == "Y";
                                break;
                            case EngineLogBookSetup.RefCompartmentCount:
                                RefCompartmentCount = int.Parse(setupEntity.SetupAnswer);
                                // Compartments are tank view models with 1-based positions. Name
                                // rows later overwrite the default name text by position.
                                RefCompartments = new SpecialisedObservableCollection<TankDataViewModel>();
                                for (int i = 0; i < RefCompartmentCount; i++)
                                {
                                    // Each compartment gets a callback that passes its change type
                                    // on to SetTanksChanges, the same as the fresh water and
                                    // MARPOL tank lists.
                                    RefCompartments.Add(new TankDataViewModel(NavigationContext, false, false, "Name of Comaprtment", (i + 1), (ChangeType) => { SetTanksChanges(ChangeType); }));
                                }
                                break;
                            // Despite its name, this row's answer is stored as a refrigerated
                            // compartment name. It replaces the default name text set by the count
                            // row.
                            case EngineLogBookSetup.Running_Hrs_of_Compressors:
                                if (RefCompartments != null && RefCompartments.Any())
                                {
                                    // The name is written only when its 1-based position is within
                                    // both the stored count and the built list. For example, with
                                    // 3 compartments, SequenceNumber 3 writes index 2.
                                    if (RefCompartmentCount > setupEntity.SequenceNumber - 1)
                                    {
                                        if (RefCompartments.Count > setupEntity.SequenceNumber - 1)
                                        {
                                            RefCompartments[setupEntity.SequenceNumber - 1].TankName = setupEntity.SetupAnswer;
                                        }
                                    }
                                }
                                break;
                            case EngineLogBookSetup.AirConditionAvail:
                                // Only "Y" marks air conditioning as available.
                                IsAirConditionAvailable = setupEntity.SetupAnswer == "Y";
                                break;
                            case EngineLogBookSetup.AirConditionCount:
                                // With an answer of "2", entries labelled 1 and 2 with the text
                                // "AC Compressor" are built, and each gets
                                // SetACCompressorsEquipmentDetails as its callback.
                                AirConditionCount = int.Parse(setupEntity.SetupAnswer);
                                // The list is always rebuilt here, with 1-based labels for the
                                // make rows.
                                AirConditionMappingCollection = new SpecialisedObservableCollection<ComponentDetailViewModel>();
                                for (int i = 0; i < AirConditionCount; i++)
                                {
                                    AirConditionMappingCollection.Add(new ComponentDetailViewModel(NavigationContext, (i + 1), "AC Compressor", () => { SetACCompressorsEquipmentDetails(); }));
                                }
                                break;
                            // Despite its name, this row's answer is a component id for the air
                            // conditioning compressor whose label equals SequenceNumber.
                            case EngineLogBookSetup.Compartment_AC_Electricity:
                                if (AirConditionMappingCollection != null)
                                {
                                    var cylinderDetail = AirConditionMappingCollection.Where(x => x.LabelCount == setupEntity.SequenceNumber).FirstOrDefault();
                                    if (cylinderDetail != null)
                                    {
                                        cylinderDetail.ComponentDetail = new SearchComponentsResponseViewModel(NavigationContext, () => { SetACCompressorsEquipmentDetails(); })
                                        {
                                            ComponentId = setupEntity.SetupAnswer,
                                        };
                                        cylinderDetail.ComponentDetail.SetStartMarkDirty();
                                    }
                                }
                                break;
                            case EngineLogBookSetup.AccomodationBlowerAvail:
                                // Only "Y" marks an accommodation blower as available.
                                IsAccomodationBlowerAvailable = setupEntity.SetupAnswer == "Y";
                                break;
                            case EngineLogBookSetup.AccomodationBlowerCount:
                                // This count is stored only. No blower list is built here.
                                AccomodationBlowerCount = int.Parse(setupEntity.SetupAnswer);
                                break;
                            // These three answers are read but not mapped to anything on this
                            // screen.
                            case EngineLogBookSetup.IsTurboChargerDrainTankAvailable:
                                break;
                            case EngineLogBookSetup.TurboChargerDrainTankCount:
                                break;
                            case EngineLogBookSetup.TurboChargerDrainTankName:
                                break;
                            case EngineLogBookSetup.ME_CAMSHAFT_SUMP_TANKS:
                                // This tank count and the ones below, up to the fresh water tanks,
                                // are stored only. Each is parsed with int.Parse and builds no
                                // list.
                                MECamShaftLubOilSumpTankCount = int.Parse(setupEntity.SetupAnswer);
                                break;
                            case EngineLogBookSetup.MEExpansionTankCount:
                                MEExpansionTankCount = int.Parse(setupEntity.SetupAnswer);
                                break;
                            case EngineLogBookSetup.DGExpansionTankCount:
                                DGExpansionTankCount = int.Parse(setupEntity.SetupAnswer);
                                break;
                            case EngineLogBookSetup.MESumpTankCount:
                                MESumpTankCount = int.Parse(setupEntity.SetupAnswer);
                                break;
                            case EngineLogBookSetup.DGSumpTankCount:
                                DGSumpTankCount = int.Parse(setupEntity.SetupAnswer);
                                break;
                            case EngineLogBookSetup.SETTLING_TANKS:
                                FuelOilSettlingTankCount = int.Parse(setupEntity.SetupAnswer);
                                break;
                            case EngineLogBookSetup.SERVICE_TANKS:
                                FuelOilServiceTankCount = int.Parse(setupEntity.SetupAnswer);
                                break;
                            case EngineLogBookSetup.FW_COOLING_WATER_TANKS:
                                FVCoolingTanksCount = int.Parse(setupEntity.SetupAnswer);
                                break;
                            case EngineLogBookSetup.STERN_TUBE_DRAIN_TANKS:
                                SternTubeDrainTanksCount = int.Parse(setupEntity.SetupAnswer);
                                break;
                            case EngineLogBookSetup.TCDrainTankCount:
                                TCDrainTanksCount = int.Parse(setupEntity.SetupAnswer);
                                break;
                            case EngineLogBookSetup.FRESH_WATER_TANKS:
                                // With an answer of "2", tanks at positions 1 and 2 are built with
                                // no name, and Cargo_Tanks rows for SequenceNumber 1 and 2 name
                                // them.
                                FWTankCount = int.Parse(setupEntity.SetupAnswer);
                                // The list is always rebuilt, so names loaded before this row are
                                // lost. Positions are 1-based.
                                WaterTankList = new SpecialisedObservableCollection<TankDataViewModel>();
                                for (int i = 0; i < FWTankCount; i++)
                                {
                                    WaterTankList.Add(new TankDataViewModel(NavigationContext, false, true, null, (i + 1), (ChangeType) => { SetTanksChanges(ChangeType); }));
                                }
                                break;
                            // Despite its name, this row's answer is stored as the name of the
                            // fresh water tank at position SequenceNumber.
                            case EngineLogBookSetup.Cargo_Tanks:
                                if (WaterTankList != null && WaterTankList.Any())
                                {
                                    // The name is written only when its 1-based position is within
                                    // both the stored count and the built list.
                                    if (FWTankCount > setupEntity.SequenceNumber - 1)
                                    {
                                        if (WaterTankList.Count > setupEntity.SequenceNumber - 1)
                                        {
                                            WaterTankList[setupEntity.SequenceNumber - 1].TankName = setupEntity.SetupAnswer;
                                        }
                                    }
                                }
                                break;
                            case EngineLogBookSetup.MARPOL_TANKS_COUNT:
                                // The MARPOL tank list is built with different flag arguments from
                                // the fresh water list but the same 1-based positions and the same
                                // SetTanksChanges callback.
                                MarpolTankCount = int.Parse(setupEntity.SetupAnswer);
                                // The list is always rebuilt, so names loaded before this row are
                                // lost. Positions are 1-based.
                                MarpolTankList = new SpecialisedObservableCollection<TankDataViewModel>();
                                for (int i = 0; i < MarpolTankCount; i++)
                                {
                                    MarpolTankList.Add(new TankDataViewModel(NavigationContext, true, false, null, (i + 1), (ChangeType) => { SetTanksChanges(ChangeType); }));
                                }
                                break;
                            // This row's answer is stored as the name of the MARPOL tank at
                            // position SequenceNumber. For example, with 3 tanks, SequenceNumber 3
                            // names index 2 and 4 is skipped.
                            case EngineLogBookSetup.Cargo_Tanks_Marpol:
                                if (MarpolTankList != null && MarpolTankList.Any())
                                {
                                    // The name is written only when its 1-based position is within
                                    // both the stored count and the built list.
                                    if (MarpolTankCount > setupEntity.SequenceNumber - 1)
                                    {
                                        if (MarpolTankList.Count > setupEntity.SequenceNumber - 1)
                                        {
                                            MarpolTankList[setupEntity.SequenceNumber - 1].TankName = setupEntity.SetupAnswer;
                                        }
                                    }
                                }
                                break;
                            // Setup ids without a case here are ignored.
                            default:
                                break;
                        }
                    }
                }
            }
            // The property assignments above can mark the screen dirty. Clearing the dirty state
            // after the loop makes a freshly loaded screen show no unsaved changes.
            if (IsDirty)
            {
                // Clearing runs only when something was marked. With an empty or null collection
                // it still clears whatever dirty state the screen had before this call.
                ClearIsDirty();
            }
            // This is set only after the dirty state has been cleared, so the screen is not
            // treated as initialised while it still shows load-time changes.
            _isInitialised = true;
        }

        #endregion
    }
}
