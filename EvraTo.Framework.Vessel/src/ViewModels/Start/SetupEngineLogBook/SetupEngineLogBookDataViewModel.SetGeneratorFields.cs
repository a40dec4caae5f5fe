/*
 * Reconciles the power-generation answers of an engine log book setup with the view model's
 * current selections by editing the shared _entityCollection of EngineLogBookVesselSetupViewModel
 * rows in place. Sections run in a fixed order: diesel generator availability and count;
 * per-generator make/model, cylinder, turbocharger, air cooler and speed type rows with their
 * nested component rows; then the turbo alternator, shaft generator and flow meter rows. Each
 * section finds its rows by EngineLogBookSetupId, builds or sizes a working copy and compares it
 * with the selections. On a change it replaces the stored rows with that copy. Per-unit values are
 * read by position from _generatorList and from the turbo alternator and shaft generator mapping
 * collections.
 */
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.SetupEngineLogBook
{
    public partial class SetupEngineLogBookDataViewModel : BaseViewModel
    {
        /// <summary>
        /// Brings the power-generation setup answers in _entityCollection into line with the
        /// current selections. These cover the diesel generator, turbo alternator and shaft
        /// generator availability flags, their counts, per-unit detail rows and flow meter answers.
        /// Each answer is keyed by EngineLogBookSetupId. A changed record is removed and added
        /// again, so it ends up at the end of the collection. Rows that no longer apply get
        /// IsDeleted set to true and are never removed, so the caller can persist the deletion.
        /// </summary>
        public void SetGeneratorFields()
        {
            // With no collection loaded there is nothing to compare against, so the method does
            // nothing at all.
            if (_entityCollection != null)
            {
                // Shared flag for each multi-row section. It is reset before every section so one
                // section's changes do not trigger a rewrite of the next.
                bool isModified = false;
                // generatorFieldSetup holds the key of the section being worked on and is
                // reassigned at the start of each section. Every query below runs at once through
                // FirstOrDefault, ToList or Count, so each lookup sees the key assigned just
                // before it and never a later one.
                string generatorFieldSetup =
                    EnumsHelper.GetKeyValue(EngineLogBookSetup.DieselGeneratorAvailability);
                // The availability answer is a single row. If duplicates exist, only the first
                // match is read and replaced.
                var dieselGeneratorAvailabilityField =
                    _entityCollection.Where(x => x.EngineLogBookSetupId == generatorFieldSetup)
                        .FirstOrDefault();
                // FirstOrDefault returns null when _entityCollection has no row under this key,
                // which is the case before the availability question has ever been answered for
                // the vessel.
                if (dieselGeneratorAvailabilityField == null)
                {
                    // The new row is only added to the collection further down, and only if its
                    // answer differs from the selection. A fresh row's SetupAnswer is compared
                    // against "Y" or "N", so it is added whenever it does not already match.
                    dieselGeneratorAvailabilityField = new EngineLogBookVesselSetupViewModel(NavigationContext)
                    {
                        EngineLogBookSetupId = generatorFieldSetup,
                        VesselId = _vesselId,
                        SequenceNumber = 0,
                        IsDeleted = false
                    };
                }
                // Availability answers are stored as the strings "Y" and "N", not as booleans.
                string dieselGenAvailabilityFieldValue =
                    IsDieselGeneratorAvailable ? "Y" : "N";
                // When the stored answer already equals the selection, the row stays where it is
                // and _entityCollection is not touched. A repeated call with unchanged selections
                // therefore does not move this row.
                if (dieselGeneratorAvailabilityField.SetupAnswer !=
                    dieselGenAvailabilityFieldValue)
                {
                    // The answer is written to the instance first. If that instance is the stored
                    // row, the lookup just below returns the same object, so the swap removes it
                    // and appends it again with its new answer.
                    dieselGeneratorAvailabilityField.SetupAnswer = dieselGenAvailabilityFieldValue;
                    // Looks the row up again because the one in hand may be newly built. Removing
                    // the old instance and adding the updated one leaves exactly one row under
                    // this key.
                    var entityCollection =
                        _entityCollection.Where(x => x.EngineLogBookSetupId == generatorFieldSetup)
                            .FirstOrDefault();
                    // Null here means the row in hand was built above and nothing is stored under
                    // the key, so only the Add runs and the collection gains one row.
                    if (entityCollection != null)
                    {
                        _entityCollection.Remove(entityCollection);
                    }
                    // For example, switching IsDieselGeneratorAvailable from false to true turns a
                    // stored "N" into "Y", and that row moves to the end of _entityCollection.
                    _entityCollection.Add(dieselGeneratorAvailabilityField);
                }
                // The availability row above reads the IsDieselGeneratorAvailable property, while
                // this section and the later diesel sections branch on the
                // _isDieselGeneratorAvailable field.
                generatorFieldSetup =
                    EnumsHelper.GetKeyValue(EngineLogBookSetup.NumOfDieselGenerators);
                var noOfDieselGeneratorsField =
                    _entityCollection.Where(x => x.EngineLogBookSetupId == generatorFieldSetup)
                        .FirstOrDefault();
                // With no diesel generators the count row is soft-deleted, not removed. It keeps
                // its last answer.
                if (!_isDieselGeneratorAvailable)
                {
                    // When generators are off and no count row is stored, nothing is created. A
                    // row is only built when there is an answer to store.
                    if (noOfDieselGeneratorsField != null)
                    {
                        // The flag is set on the stored instance directly, with no remove-and-add,
                        // so the row keeps both its place in the collection and its earlier
                        // answer.
                        noOfDieselGeneratorsField.IsDeleted = true;
                    }
                }
                else
                {
                    if (noOfDieselGeneratorsField == null)
                    {
                        // A new count row gets SequenceNumber 0, like the other single-row
                        // answers, and only enters the collection through the Add below.
                        noOfDieselGeneratorsField = new EngineLogBookVesselSetupViewModel(NavigationContext)
                        {
                            EngineLogBookSetupId = generatorFieldSetup,
                            VesselId = _vesselId,
                            SequenceNumber = 0,
                            IsDeleted = false
                        };
                    }
                    // Clears a soft delete left by an earlier call made with generators off. This
                    // happens before the answer check, so a row that returns with the same count
                    // is only undeleted and stays where it is.
                    noOfDieselGeneratorsField.IsDeleted = false;
                    // Counts are stored as strings, so 3 becomes "3". A change is detected by
                    // string comparison.
                    if (noOfDieselGeneratorsField.SetupAnswer != _generatorCount.ToString())
                    {
                        // For example, a stored "2" and _generatorCount = 3 give "3". The stored
                        // row is then removed and appended, so exactly one row remains under the
                        // key.
                        noOfDieselGeneratorsField.SetupAnswer = _generatorCount.ToString();
                        var entityCollection =
                            _entityCollection.Where(x => x.EngineLogBookSetupId == generatorFieldSetup)
                                .FirstOrDefault();
                        if (entityCollection != null)
                        {
                            _entityCollection.Remove(entityCollection);
                        }
                        _entityCollection.Add(noOfDieselGeneratorsField);
                    }
                }

                // From here on, each diesel generator section holds one row per generator under a
                // single setup key. Position in the list stands for the generator index.
                generatorFieldSetup =
                   EnumsHelper.GetKeyValue(EngineLogBookSetup.DieselGeneratorCylinderMakeModelName);
                // ToList gives a separate list, but its items are the stored row objects
                // themselves. Setting IsDeleted or SetupAnswer on an item therefore changes
                // _entityCollection at once, even when the section never reaches its rewrite.
                var dieselGeneratorCylinderMakeModelNameField =
                    _entityCollection.Where(x => x.EngineLogBookSetupId == generatorFieldSetup)
                        .ToList();
                // The make/model rows are marked deleted here, but unlike the later sections
                // execution does not skip ahead. The sizing and copying below still run on the
                // same list.
                if (!_isDieselGeneratorAvailable)
                {
                    if (dieselGeneratorCylinderMakeModelNameField != null &&
                        dieselGeneratorCylinderMakeModelNameField.Any())
                    {
                        foreach (var dieselGenCylinderMakeModelNameField in
                            dieselGeneratorCylinderMakeModelNameField)
                        {
                            // These flags land on the stored rows immediately, because the loop
                            // walks the same objects that _entityCollection holds.
                            dieselGenCylinderMakeModelNameField.IsDeleted = true;
                        }
                    }

                }
                // When nothing is stored yet, one blank row is built per generator. For example,
                // _generatorCount = 2 gives two rows with no answer yet. Only these in-memory rows
                // exist until a change makes the collection get rewritten.
                if (dieselGeneratorCylinderMakeModelNameField == null ||
                    (dieselGeneratorCylinderMakeModelNameField != null &&
                    !dieselGeneratorCylinderMakeModelNameField.Any()))
                {
                    // The capacity is only a size hint: the list starts empty and the loop fills
                    // it. A _generatorCount of 0 leaves it empty, and a negative count makes the
                    // List constructor throw.
                    dieselGeneratorCylinderMakeModelNameField =
                        new List<EngineLogBookVesselSetupViewModel>(_generatorCount);
                    for (int count = 0; count < _generatorCount; count++)
                    {
                        // SequenceNumber is left at its default here. The copy loop below sets it
                        // from the generator's LabelCount, and that marks the section modified
                        // whenever the label differs from the default.
                        EngineLogBookVesselSetupViewModel generatorSetup =
                           new EngineLogBookVesselSetupViewModel(NavigationContext)
                           {
                               EngineLogBookSetupId = generatorFieldSetup,
                               VesselId = _vesselId,
                               IsDeleted = false
                           };
                        dieselGeneratorCylinderMakeModelNameField.Add(generatorSetup);
                    }
                }
                // Tops the list up to the generator count. The loop starts at the current row
                // count, so each Add fills the next missing index.
                if (_generatorCount > dieselGeneratorCylinderMakeModelNameField.Count)
                {
                    // For example, 2 stored rows and _generatorCount = 4 append new rows at
                    // indexes 2 and 3. This loop leaves the stored rows at 0 and 1 as they are.
                    for (int count = dieselGeneratorCylinderMakeModelNameField.Count;
                        count < _generatorCount;
                        count++)
                    {
                        EngineLogBookVesselSetupViewModel generatorSetup =
                           new EngineLogBookVesselSetupViewModel(NavigationContext)
                           {
                               EngineLogBookSetupId = generatorFieldSetup,
                               VesselId = _vesselId,
                               IsDeleted = false
                           };
                        dieselGeneratorCylinderMakeModelNameField.Add(generatorSetup);
                    }
                }
                else if (_generatorCount < dieselGeneratorCylinderMakeModelNameField.Count)
                {
                    // Surplus rows are soft-deleted from the end backwards, so the first
                    // _generatorCount rows stay active. With 4 stored rows and a count of 2,
                    // indexes 3 and 2 are marked deleted.
                    for (int count = dieselGeneratorCylinderMakeModelNameField.Count - 1;
                        count >= _generatorCount;
                        count--)
                    {
                        // Surplus rows stay in the working list, so the rewrite below stores them
                        // with IsDeleted set rather than dropping them.
                        dieselGeneratorCylinderMakeModelNameField[count].IsDeleted = true;
                    }
                }
                // Re-activates the first _generatorCount rows, which undoes soft deletes from an
                // earlier call with fewer generators. For example, 4 stored rows with indexes 2
                // and 3 deleted and a new count of 4 need no sizing, and this loop makes all four
                // active again.
                if (_isDieselGeneratorAvailable)
                {
                    for (int count = 0; count < _generatorCount; count++)
                    {
                        dieselGeneratorCylinderMakeModelNameField[count].IsDeleted = false;
                    }
                }

                // The copy loop runs over the number of non-deleted rows and uses that as an index
                // into both this list and _generatorList. It relies on active rows coming first
                // and on _generatorList holding at least that many entries.
                isModified = false;
                // The bound is evaluated again on every pass, but nothing in the loop changes
                // IsDeleted, so it stays fixed. With generators available, sizing leaves exactly
                // _generatorCount active rows at the front, so row i pairs with _generatorList[i].
                for (int count = 0; count <
                    dieselGeneratorCylinderMakeModelNameField.Count(x => !x.IsDeleted);
                    count++)
                {
                    // The component id is only copied when the generator has a selected cylinder
                    // component. Otherwise the previous answer stays.
                    if (_generatorList[count].CylinderDetail != null &&
                        _generatorList[count].CylinderDetail.Component != null
                        && dieselGeneratorCylinderMakeModelNameField[count].SetupAnswer !=
                        _generatorList[count].CylinderDetail.Component.ComponentId.ToString())
                    {
                        // The answer is the component id as text, so both the comparison and the
                        // stored value use ComponentId.ToString.
                        dieselGeneratorCylinderMakeModelNameField[count].SetupAnswer =
                           _generatorList[count].CylinderDetail.Component.ComponentId.ToString();
                        isModified = true;
                    }
                    // SequenceNumber holds the generator's LabelCount, which ties each row to the
                    // generator it describes.
                    if (dieselGeneratorCylinderMakeModelNameField[count].SequenceNumber !=
                        _generatorList[count].CylinderDetail.LabelCount)
                    {
                        // A changed label alone, with the same component, still sets isModified
                        // and therefore still forces the whole section to be rewritten.
                        dieselGeneratorCylinderMakeModelNameField[count].SequenceNumber =
                            _generatorList[count].CylinderDetail.LabelCount;
                        isModified = true;
                    }
                }
                // On any change, every stored row for this key is replaced with the working list.
                // The list also carries the soft-deleted rows and any new ones.
                if (isModified)
                {
                    // ToList materialises the matches before any Remove, so the removal loop does
                    // not enumerate _entityCollection while changing it.
                    var existingSetupCollection = _entityCollection.Where(x => x.EngineLogBookSetupId ==
                            generatorFieldSetup).ToList();
                    // Only _entityCollection shrinks during this loop. existingSetupCollection
                    // keeps its size, so every matched row is removed.
                    for (int count = 0; count < existingSetupCollection.Count(); count++)
                    {
                        _entityCollection.Remove(existingSetupCollection[count]);
                    }
                    // The working list goes back whole and in order, with soft-deleted and new
                    // rows included. The key then holds exactly the rows of the working list, and
                    // they now sit at the end of the collection.
                    _entityCollection.AddRange(dieselGeneratorCylinderMakeModelNameField);
                }
                // The next section keeps one cylinder count row per diesel generator. For each
                // generator it also keeps one component row per cylinder under the cylinder
                // section key.
                generatorFieldSetup =
                        EnumsHelper.GetKeyValue(EngineLogBookSetup
                        .NumberOfCylindersDieselGenerator);
                // The working list is a snapshot taken with ToList. Rows built below only reach
                // _entityCollection through the rewrite at the end of the section.
                var numberOfCylindersField =
                    _entityCollection.ToList().Where(x => x.EngineLogBookSetupId == generatorFieldSetup)
                        .ToList();
                // Unlike make/model, this section and the sections that follow it touch nothing
                // else when diesel generators are off. They only soft-delete what is stored.
                if (!_isDieselGeneratorAvailable)
                {
                    // When generators are off, only these count rows are marked. The nested
                    // cylinder component rows stored under the section key are not visited and
                    // keep their state.
                    if (numberOfCylindersField != null &&
                        numberOfCylindersField.Any())
                    {
                        // ForEach runs on the snapshot list, but the rows it changes are the
                        // stored objects, so the deletion shows in _entityCollection straight
                        // away.
                        numberOfCylindersField.ForEach(x => x.IsDeleted = true);
                    }

                }
                else
                {
                    // An empty result means no cylinder count has been stored for this vessel, so
                    // blank rows are built to hold one answer per generator.
                    if (numberOfCylindersField == null ||
                        (numberOfCylindersField != null &&
                        !numberOfCylindersField.Any()))
                    {
                        numberOfCylindersField =
                            new List<EngineLogBookVesselSetupViewModel>();
                        // These rows get no SetupAnswer in their initializer. They reach
                        // _entityCollection only if the copy loop below finds a difference and
                        // sets isModified.
                        for (int count = 0; count < _generatorCount; count++)
                        {
                            EngineLogBookVesselSetupViewModel generatorSetup =
                               new EngineLogBookVesselSetupViewModel(NavigationContext)
                               {
                                   EngineLogBookSetupId = generatorFieldSetup,
                                   VesselId = _vesselId,
                                   IsDeleted = false
                               };
                            numberOfCylindersField.Add(generatorSetup);
                        }
                    }
                    // After loading or building, the list is grown or trimmed so that its first
                    // _generatorCount rows stand for the generators. For example, 3 stored rows
                    // and 5 generators append rows at indexes 3 and 4.
                    if (_generatorCount > numberOfCylindersField.Count)
                    {
                        for (int count = numberOfCylindersField.Count;
                            count < _generatorCount;
                            count++)
                        {
                            EngineLogBookVesselSetupViewModel generatorSetup =
                               new EngineLogBookVesselSetupViewModel(NavigationContext)
                               {
                                   EngineLogBookSetupId = generatorFieldSetup,
                                   VesselId = _vesselId,
                                   IsDeleted = false
                               };
                            numberOfCylindersField.Add(generatorSetup);
                        }
                    }
                    else if (_generatorCount < numberOfCylindersField.Count)
                    {
                        for (int count = numberOfCylindersField.Count - 1;
                            count >= _generatorCount;
                            count--)
                        {
                            // For example, 5 stored rows and 3 generators mark indexes 4 and 3
                            // deleted. They still go back into the collection if the rewrite runs.
                            numberOfCylindersField[count].IsDeleted = true;
                        }
                    }
                    // No availability check is needed around this loop, because the whole branch
                    // only runs when diesel generators are available. Afterwards exactly
                    // _generatorCount rows are active, and they come first.
                    for (int count = 0; count < _generatorCount; count++)
                    {
                        numberOfCylindersField[count].IsDeleted = false;
                    }
                    // From here on, isModified also picks up changes in the per-generator cylinder
                    // rows inside the loop. That can force the cylinder-count rows to be rewritten
                    // as well.
                    isModified = false;
                    // Each pass handles one generator: it updates that generator's count row and
                    // then its own cylinder component rows. CylinderDetail is read here without a
                    // null check, so every generator in range must have one.
                    for (int count = 0; count <
                        numberOfCylindersField.Count(x => !x.IsDeleted);
                        count++)
                    {
                        // The cylinder count is stored as text per generator. For example, 6
                        // cylinders is stored as "6".
                        if (numberOfCylindersField[count].SetupAnswer !=
                            _generatorList[count].CylinderDetail.CylinderCount.ToString())
                        {
                            // For example, a generator with CylinderDetail.CylinderCount = 6 and a
                            // stored "8" gets "6", and isModified is set.
                            numberOfCylindersField[count].SetupAnswer =
                                _generatorList[count].CylinderDetail.CylinderCount.ToString();
                            isModified = true;
                        }

                        // Stored and new count rows alike take the generator's LabelCount. The
                        // same value is the SequenceNumber used below to find that generator's
                        // component rows.
                        if (numberOfCylindersField[count].SequenceNumber !=
                            _generatorList[count].CylinderDetail.LabelCount)
                        {
                            numberOfCylindersField[count].SequenceNumber =
                                _generatorList[count].CylinderDetail.LabelCount;
                            isModified = true;
                        }


                        // The cylinder component rows are looked up by setup key and by the
                        // generator's LabelCount, so each generator works on its own set of rows.
                        var internalSetupValue =
                            EnumsHelper.GetKeyValue(EngineLogBookSetup
                            .DieselGeneratorCylinderSectionName);
                        // The filter uses the current LabelCount and reads a snapshot taken with
                        // ToList. If a generator's label has changed since its rows were stored,
                        // those rows are not found, and fresh blank rows are built under the new
                        // label.
                        var cylinderComponentCollection = _entityCollection.ToList().Where(x => x.EngineLogBookSetupId ==
                            internalSetupValue && x.SequenceNumber == _generatorList[count].CylinderDetail.LabelCount).ToList();
                        // An empty result means this generator has no cylinder rows stored under
                        // its current label.
                        if (cylinderComponentCollection == null ||
                            (cylinderComponentCollection != null &&
                            !cylinderComponentCollection.Any()))
                        {
                            // With no stored rows, one blank row is built per cylinder of this
                            // generator.
                            cylinderComponentCollection =
                                new List<EngineLogBookVesselSetupViewModel>(_generatorList[count].CylinderDetail.CylinderCount);
                            // Blank cylinder rows get SequenceNumber right away, so once stored
                            // they are found again by this generator's LabelCount on the next
                            // call. A CylinderCount of 0 builds none.
                            for (int cylinderCount = 0; cylinderCount <
                                _generatorList[count].CylinderDetail.CylinderCount; cylinderCount++)
                            {
                                EngineLogBookVesselSetupViewModel generatorSetup =
                                   new EngineLogBookVesselSetupViewModel(NavigationContext)
                                   {
                                       EngineLogBookSetupId = internalSetupValue,
                                       SequenceNumber = _generatorList[count].CylinderDetail.LabelCount,
                                       VesselId = _vesselId,
                                       IsDeleted = false
                                   };
                                cylinderComponentCollection.Add(generatorSetup);
                            }
                        }
                        // Adds or soft-deletes cylinder rows so that the active rows match this
                        // generator's CylinderCount. Surplus rows are marked from the end.
                        if (_generatorList[count].CylinderDetail.CylinderCount >
                            cylinderComponentCollection.Count)
                        {
                            // For example, a generator going from 6 to 8 cylinders keeps rows 0 to
                            // 5 and appends rows 6 and 7.
                            for (int cylinderCount = cylinderComponentCollection.Count;
                                cylinderCount < _generatorList[count].CylinderDetail.CylinderCount;
                                cylinderCount++)
                            {
                                EngineLogBookVesselSetupViewModel generatorSetup =
                                   new EngineLogBookVesselSetupViewModel(NavigationContext)
                                   {
                                       EngineLogBookSetupId = internalSetupValue,
                                       SequenceNumber = _generatorList[count].CylinderDetail.LabelCount,
                                       VesselId = _vesselId,
                                       IsDeleted = false
                                   };
                                cylinderComponentCollection.Add(generatorSetup);
                            }
                        }
                        else if (_generatorList[count].CylinderDetail.CylinderCount <
                            cylinderComponentCollection.Count)
                        {
                            // For example, going from 8 to 6 cylinders marks rows 7 and 6 deleted.
                            // They stay in the working list and are stored as deleted if the
                            // rewrite runs.
                            for (int cylinderCount = cylinderComponentCollection.Count - 1;
                                cylinderCount >= _generatorList[count].CylinderDetail.CylinderCount;
                                cylinderCount--)
                            {
                                cylinderComponentCollection[cylinderCount].IsDeleted = true;
                            }
                        }
                        // Undoes earlier soft deletes for the first CylinderCount rows, so exactly
                        // that many rows are active and they come first.
                        for (int cylinderCount = 0; cylinderCount < _generatorList[count].CylinderDetail.CylinderCount; cylinderCount++)
                        {
                            cylinderComponentCollection[cylinderCount].IsDeleted = false;
                        }
                        // Indexes CylinderMappingCollection in step with the active rows. That
                        // collection is expected to hold at least as many entries as there are
                        // active cylinder rows.
                        for (int cylinderCount = 0; cylinderCount <
                        cylinderComponentCollection.Count(x => !x.IsDeleted);
                        cylinderCount++)
                        {
                            // Cylinder rows are only filled once a mapping exists. Without one,
                            // the rows are kept with their earlier answers.
                            if (_generatorList[count].CylinderDetail.CylinderMappingCollection.Any())
                            {
                                // A mapping without ComponentDetail skips the answer update for
                                // that cylinder, but the label checks below still run for it.
                                if (_generatorList[count].CylinderDetail.CylinderMappingCollection[cylinderCount].ComponentDetail != null &&
                            cylinderComponentCollection[cylinderCount].SetupAnswer !=
                           _generatorList[count].CylinderDetail.CylinderMappingCollection[cylinderCount].ComponentDetail.ComponentId.ToString())
                                {
                                    cylinderComponentCollection[cylinderCount].SetupAnswer =
                                       _generatorList[count].CylinderDetail.CylinderMappingCollection[cylinderCount].ComponentDetail.ComponentId.ToString();
                                    // This sets the same isModified flag the count rows use, so
                                    // one changed cylinder answer also rewrites the cylinder count
                                    // rows after the loop.
                                    isModified = true;
                                }
                                // SequenceNumber ties a cylinder row to its generator.
                                // CylinderCounter ties it to the cylinder within that generator.
                                if (cylinderComponentCollection[cylinderCount].SequenceNumber !=
                              _generatorList[count].CylinderDetail.LabelCount)
                                {
                                    cylinderComponentCollection[cylinderCount].SequenceNumber =
                                        _generatorList[count].CylinderDetail.LabelCount;
                                    isModified = true;
                                }
                                if (cylinderComponentCollection[cylinderCount].CylinderCounter !=
                            _generatorList[count].CylinderDetail.CylinderMappingCollection[cylinderCount].LabelCount)
                                {
                                    // For example, the third active cylinder row takes
                                    // CylinderMappingCollection[2].LabelCount as its
                                    // CylinderCounter.
                                    cylinderComponentCollection[cylinderCount].CylinderCounter =
                                        _generatorList[count].CylinderDetail.CylinderMappingCollection[cylinderCount].LabelCount;
                                    isModified = true;
                                }
                            }

                        }
                        // isModified is shared with the count rows, so a change here also rewrites
                        // the cylinder-count rows further down.
                        if (isModified)
                        {
                            // Replaces this generator's stored rows under the cylinder component key
                            // with its working list.
                            var existingSetupCollection = _entityCollection.Where(x => x.EngineLogBookSetupId ==
                                 internalSetupValue && x.SequenceNumber == _generatorList[count].CylinderDetail.LabelCount).ToList();
                            // isModified is not cleared between generators. Once one generator
                            // sets it, every later generator in this loop also has its rows
                            // removed and re-added, even if nothing of its own changed.
                            for (int cylinderCount = 0; cylinderCount < existingSetupCollection.Count();
                                cylinderCount++)
                            {
                                _entityCollection.Remove(existingSetupCollection[cylinderCount]);
                            }
                            // Only this generator's rows, matched by key and LabelCount, are
                            // swapped and appended at the end. Rows of other generators under the
                            // same key stay where they are until their own pass.
                            _entityCollection.AddRange(cylinderComponentCollection);
                        }
                    }
                    // Writes back the cylinder-count rows once every generator has been processed.
                    if (isModified)
                    {
                        // At this point isModified reflects a change in any count row or in any
                        // generator's cylinder rows. Either kind of change rewrites all cylinder
                        // count rows.
                        var existingSetupCollection = _entityCollection.Where(x => x.EngineLogBookSetupId ==
                                generatorFieldSetup).ToList();
                        for (int count = 0; count < existingSetupCollection.Count();
                            count++)
                        {
                            _entityCollection.Remove(existingSetupCollection[count]);
                        }
                        // The count rows go back in generator order, with soft-deleted surplus
                        // rows included.
                        _entityCollection.AddRange(numberOfCylindersField);
                    }
                }

                // The next section keeps turbocharger counts, one row per diesel generator, and
                // each generator has its own nested turbocharger component rows.
                generatorFieldSetup =
                        EnumsHelper.GetKeyValue(EngineLogBookSetup
                        .NumberOfTurboChargersDieselGenerator);
                // Turbocharger count rows follow the same pattern as cylinder count rows: one per
                // generator, with component rows kept per generator under one key.
                var noOfTurboChargerField =
                    _entityCollection.ToList().Where(x => x.EngineLogBookSetupId == generatorFieldSetup)
                        .ToList();
                if (!_isDieselGeneratorAvailable)
                {
                    // When generators are off, only the count rows are marked deleted. The nested
                    // turbocharger component rows are not visited.
                    if (noOfTurboChargerField != null &&
                        noOfTurboChargerField.Any())
                    {
                        noOfTurboChargerField.ForEach(x => x.IsDeleted = true);
                    }

                }
                else
                {
                    // With no turbocharger counts stored, blank rows are built, one per generator,
                    // and the copy loop fills them.
                    if (noOfTurboChargerField == null ||
                        (noOfTurboChargerField != null &&
                        !noOfTurboChargerField.Any()))
                    {
                        noOfTurboChargerField =
                            new List<EngineLogBookVesselSetupViewModel>();
                        for (int count = 0; count < _generatorCount; count++)
                        {
                            EngineLogBookVesselSetupViewModel generatorSetup =
                               new EngineLogBookVesselSetupViewModel(NavigationContext)
                               {
                                   EngineLogBookSetupId = generatorFieldSetup,
                                   VesselId = _vesselId,
                                   IsDeleted = false
                               };
                            noOfTurboChargerField.Add(generatorSetup);
                        }
                    }
                    // Grows the working list to _generatorCount. For example, 1 stored row and 2
                    // generators append one row at index 1.
                    if (_generatorCount > noOfTurboChargerField.Count)
                    {
                        for (int count = noOfTurboChargerField.Count;
                            count < _generatorCount;
                            count++)
                        {
                            EngineLogBookVesselSetupViewModel generatorSetup =
                               new EngineLogBookVesselSetupViewModel(NavigationContext)
                               {
                                   EngineLogBookSetupId = generatorFieldSetup,
                                   VesselId = _vesselId,
                                   IsDeleted = false
                               };
                            noOfTurboChargerField.Add(generatorSetup);
                        }
                    }
                    else if (_generatorCount < noOfTurboChargerField.Count)
                    {
                        // Surplus rows at the end are marked deleted, so the first _generatorCount
                        // rows remain the active ones.
                        for (int count = noOfTurboChargerField.Count - 1;
                            count >= _generatorCount;
                            count--)
                        {
                            noOfTurboChargerField[count].IsDeleted = true;
                        }
                    }
                    // Undeletes the rows for the current generators, so exactly _generatorCount
                    // rows are active and they come first.
                    for (int count = 0; count < _generatorCount; count++)
                    {
                        noOfTurboChargerField[count].IsDeleted = false;
                    }
                    // Reset here so that changes found in the cylinder sections do not rewrite the
                    // turbocharger rows.
                    isModified = false;
                    for (int count = 0; count <
                        noOfTurboChargerField.Count(x => !x.IsDeleted);
                        count++)
                    {
                        // For example, TurboChargersCount = 2 against a stored "1" writes "2" and
                        // sets isModified.
                        if (noOfTurboChargerField[count].SetupAnswer !=
                            _generatorList[count].CylinderDetail.TurboChargersCount.ToString())
                        {
                            noOfTurboChargerField[count].SetupAnswer =
                                _generatorList[count].CylinderDetail.TurboChargersCount.ToString();
                            isModified = true;
                        }

                        // Count rows take the generator's LabelCount, the same value used below to
                        // find its turbocharger component rows.
                        if (noOfTurboChargerField[count].SequenceNumber !=
                            _generatorList[count].CylinderDetail.LabelCount)
                        {
                            noOfTurboChargerField[count].SequenceNumber =
                                _generatorList[count].CylinderDetail.LabelCount;
                            isModified = true;
                        }


                        // Turbocharger component rows are looked up by setup key and by the
                        // generator's LabelCount, so each generator keeps its own rows.
                        var internalSetupValue =
                            EnumsHelper.GetKeyValue(EngineLogBookSetup
                            .DieselGeneratorTurboChargerSectionName);
                        // The key together with the generator's current LabelCount selects that
                        // generator's turbocharger rows from a snapshot of _entityCollection.
                        var turboChargerComponentCollection = _entityCollection.ToList().Where(x => x.EngineLogBookSetupId ==
                            internalSetupValue && x.SequenceNumber == _generatorList[count].CylinderDetail.LabelCount).ToList();
                        // An empty result means this generator has no turbocharger rows under its
                        // current label, so blank ones are built.
                        if (turboChargerComponentCollection == null ||
                            (turboChargerComponentCollection != null &&
                            !turboChargerComponentCollection.Any()))
                        {
                            // Builds one blank row per turbocharger, each already carrying the
                            // generator's LabelCount. A TurboChargersCount of 0 leaves the list
                            // empty, and the copy loop then does not run.
                            turboChargerComponentCollection =
                                new List<EngineLogBookVesselSetupViewModel>(_generatorList[count].CylinderDetail.TurboChargersCount);
                            for (int turboChargerCount = 0; turboChargerCount <
                                _generatorList[count].CylinderDetail.TurboChargersCount; turboChargerCount++)
                            {
                                EngineLogBookVesselSetupViewModel generatorSetup =
                                   new EngineLogBookVesselSetupViewModel(NavigationContext)
                                   {
                                       EngineLogBookSetupId = internalSetupValue,
                                       SequenceNumber = _generatorList[count].CylinderDetail.LabelCount,
                                       VesselId = _vesselId,
                                       IsDeleted = false
                                   };
                                turboChargerComponentCollection.Add(generatorSetup);
                            }
                        }
                        if (_generatorList[count].CylinderDetail.TurboChargersCount >
                            turboChargerComponentCollection.Count)
                        {
                            // For example, going from 1 to 3 turbochargers appends rows at indexes
                            // 1 and 2.
                            for (int turboChargerCount = turboChargerComponentCollection.Count;
                                turboChargerCount < _generatorList[count].CylinderDetail.TurboChargersCount;
                                turboChargerCount++)
                            {
                                EngineLogBookVesselSetupViewModel generatorSetup =
                                   new EngineLogBookVesselSetupViewModel(NavigationContext)
                                   {
                                       EngineLogBookSetupId = internalSetupValue,
                                       SequenceNumber = _generatorList[count].CylinderDetail.LabelCount,
                                       VesselId = _vesselId,
                                       IsDeleted = false
                                   };
                                turboChargerComponentCollection.Add(generatorSetup);
                            }
                        }
                        else if (_generatorList[count].CylinderDetail.TurboChargersCount <
                            turboChargerComponentCollection.Count)
                        {
                            // For example, going from 3 turbochargers to 1 marks rows 2 and 1
                            // deleted.
                            for (int turboChargerCount = turboChargerComponentCollection.Count - 1;
                                turboChargerCount >= _generatorList[count].CylinderDetail.TurboChargersCount;
                                turboChargerCount--)
                            {
                                turboChargerComponentCollection[turboChargerCount].IsDeleted = true;
                            }
                        }
                        // The first TurboChargersCount rows are made active, so the copy loop's
                        // bound equals TurboChargersCount.
                        for (int turboChargerCount = 0; turboChargerCount < _generatorList[count].CylinderDetail.TurboChargersCount; turboChargerCount++)
                        {
                            turboChargerComponentCollection[turboChargerCount].IsDeleted = false;
                        }
                        // Reads TurboChargerMappingCollection by index, in step with the active
                        // turbocharger rows.
                        for (int turboChargerCount = 0; turboChargerCount <
                        turboChargerComponentCollection.Count(x => !x.IsDeleted);
                        turboChargerCount++)
                        {
                            // The guard tests CylinderMappingCollection, not
                            // TurboChargerMappingCollection. Turbocharger rows are updated only
                            // when cylinder mappings exist.
                            if (_generatorList[count].CylinderDetail.CylinderMappingCollection.Any())
                            {
                                // TurboChargerMappingCollection is indexed in step with the active
                                // turbocharger rows. Whenever CylinderMappingCollection has
                                // entries, it must hold at least TurboChargersCount entries. A
                                // mapping without ComponentDetail keeps the earlier answer.
                                if (_generatorList[count].CylinderDetail.TurboChargerMappingCollection[turboChargerCount].ComponentDetail != null &&
                            turboChargerComponentCollection[turboChargerCount].SetupAnswer !=
                           _generatorList[count].CylinderDetail.TurboChargerMappingCollection[turboChargerCount].ComponentDetail.ComponentId.ToString())
                                {
                                    turboChargerComponentCollection[turboChargerCount].SetupAnswer =
                                       _generatorList[count].CylinderDetail.TurboChargerMappingCollection[turboChargerCount].ComponentDetail.ComponentId.ToString();
                                    // This shares isModified with the count rows, so a changed
                                    // turbocharger component also rewrites all turbocharger count
                                    // rows after the loop.
                                    isModified = true;
                                }
                                if (turboChargerComponentCollection[turboChargerCount].SequenceNumber !=
                              _generatorList[count].CylinderDetail.LabelCount)
                                {
                                    turboChargerComponentCollection[turboChargerCount].SequenceNumber =
                                        _generatorList[count].CylinderDetail.LabelCount;
                                    isModified = true;
                                }
                                // CylinderCounter on a turbocharger row holds the turbocharger
                                // mapping's LabelCount.
                                if (turboChargerComponentCollection[turboChargerCount].CylinderCounter !=
                            _generatorList[count].CylinderDetail
                            .TurboChargerMappingCollection[turboChargerCount].LabelCount)
                                {
                                    // For example, the second active turbocharger row takes
                                    // TurboChargerMappingCollection[1].LabelCount.
                                    turboChargerComponentCollection[turboChargerCount].CylinderCounter =
                                        _generatorList[count].CylinderDetail.TurboChargerMappingCollection[turboChargerCount].LabelCount;
                                    isModified = true;
                                }
                            }

                        }
                        if (isModified)
                        {
                            // Swaps only this generator's turbocharger rows, found by key and
                            // LabelCount. Rows of other generators under the same key are not
                            // touched here.
                            var existingSetupCollection = _entityCollection.Where(x => x.EngineLogBookSetupId ==
                                 internalSetupValue && x.SequenceNumber == _generatorList[count].CylinderDetail.LabelCount).ToList();
                            for (int turboChargerCount = 0; turboChargerCount < existingSetupCollection.Count();
                                turboChargerCount++)
                            {
                                _entityCollection.Remove(existingSetupCollection[turboChargerCount]);
                            }
                            _entityCollection.AddRange(turboChargerComponentCollection);
                        }
                    }
                    // Writes back the turbocharger count rows after all generators.
                    if (isModified)
                    {
                        // Rewrites every turbocharger count row when any count changed or any
                        // generator's turbocharger rows changed.
                        var existingSetupCollection = _entityCollection.Where(x => x.EngineLogBookSetupId ==
                                generatorFieldSetup).ToList();
                        for (int count = 0; count < existingSetupCollection.Count();
                            count++)
                        {
                            _entityCollection.Remove(existingSetupCollection[count]);
                        }
                        _entityCollection.AddRange(noOfTurboChargerField);
                    }
                }


                // The next section keeps air cooler counts per diesel generator, and each
                // generator has its own nested air cooler component rows.
                generatorFieldSetup =
                        EnumsHelper.GetKeyValue(EngineLogBookSetup
                        .NumberOfCoolersDieselGenerator);
                // Air cooler count rows follow the same pattern as turbocharger count rows.
                var noOfAirCoolersField =
                    _entityCollection.ToList().Where(x => x.EngineLogBookSetupId == generatorFieldSetup)
                        .ToList();
                if (!_isDieselGeneratorAvailable)
                {
                    // Only stored count rows are marked. When generators are off, the nested air
                    // cooler component rows are left as they are.
                    if (noOfAirCoolersField != null &&
                        noOfAirCoolersField.Any())
                    {
                        noOfAirCoolersField.ForEach(x => x.IsDeleted = true);
                    }

                }
                else
                {
                    // With no air cooler counts stored, blank rows are built, one per generator.
                    if (noOfAirCoolersField == null ||
                        (noOfAirCoolersField != null &&
                        !noOfAirCoolersField.Any()))
                    {
                        noOfAirCoolersField =
                            new List<EngineLogBookVesselSetupViewModel>();
                        for (int count = 0; count < _generatorCount; count++)
                        {
                            EngineLogBookVesselSetupViewModel generatorSetup =
                               new EngineLogBookVesselSetupViewModel(NavigationContext)
                               {
                                   EngineLogBookSetupId = generatorFieldSetup,
                                   VesselId = _vesselId,
                                   IsDeleted = false
                               };
                            noOfAirCoolersField.Add(generatorSetup);
                        }
                    }
                    // Grows the list when generators have been added. For example, 2 stored rows
                    // and 3 generators append one row at index 2.
                    if (_generatorCount > noOfAirCoolersField.Count)
                    {
                        for (int count = noOfAirCoolersField.Count;
                            count < _generatorCount;
                            count++)
                        {
                            EngineLogBookVesselSetupViewModel generatorSetup =
                               new EngineLogBookVesselSetupViewModel(NavigationContext)
                               {
                                   EngineLogBookSetupId = generatorFieldSetup,
                                   VesselId = _vesselId,
                                   IsDeleted = false
                               };
                            noOfAirCoolersField.Add(generatorSetup);
                        }
                    }
                    else if (_generatorCount < noOfAirCoolersField.Count)
                    {
                        // Rows past _generatorCount are marked deleted, working from the end.
                        for (int count = noOfAirCoolersField.Count - 1;
                            count >= _generatorCount;
                            count--)
                        {
                            noOfAirCoolersField[count].IsDeleted = true;
                        }
                    }
                    // The active rows are now the first _generatorCount, one per generator.
                    for (int count = 0; count < _generatorCount; count++)
                    {
                        noOfAirCoolersField[count].IsDeleted = false;
                    }
                    // Reset so that changes from the turbocharger section do not carry over into
                    // this one.
                    isModified = false;
                    for (int count = 0; count <
                        noOfAirCoolersField.Count(x => !x.IsDeleted);
                        count++)
                    {
                        // For example, AirCoolersCount = 2 against a stored "2" leaves the row
                        // unchanged and leaves isModified as it was.
                        if (noOfAirCoolersField[count].SetupAnswer !=
                            _generatorList[count].CylinderDetail.AirCoolersCount.ToString())
                        {
                            noOfAirCoolersField[count].SetupAnswer =
                                _generatorList[count].CylinderDetail.AirCoolersCount.ToString();
                            isModified = true;
                        }

                        if (noOfAirCoolersField[count].SequenceNumber !=
                            _generatorList[count].CylinderDetail.LabelCount)
                        {
                            noOfAirCoolersField[count].SequenceNumber =
                                _generatorList[count].CylinderDetail.LabelCount;
                            isModified = true;
                        }


                        // Air cooler component rows are looked up by setup key and by the
                        // generator's LabelCount, so each generator keeps its own rows.
                        var internalSetupValue =
                            EnumsHelper.GetKeyValue(EngineLogBookSetup
                            .DieselGeneratorAirCoolerSectionName);
                        // The key together with the generator's current LabelCount selects that
                        // generator's air cooler rows from a snapshot.
                        var airCoolerComponentCollection = _entityCollection.ToList().Where(x => x.EngineLogBookSetupId ==
                            internalSetupValue && x.SequenceNumber == _generatorList[count].CylinderDetail.LabelCount).ToList();
                        if (airCoolerComponentCollection == null ||
                            (airCoolerComponentCollection != null &&
                            !airCoolerComponentCollection.Any()))
                        {
                            // Builds one blank row per air cooler, each carrying the generator's
                            // LabelCount. An AirCoolersCount of 0 builds none.
                            airCoolerComponentCollection =
                                new List<EngineLogBookVesselSetupViewModel>(_generatorList[count].CylinderDetail.AirCoolersCount);
                            for (int turboChargerCount = 0; turboChargerCount <
                                _generatorList[count].CylinderDetail.AirCoolersCount; turboChargerCount++)
                            {
                                EngineLogBookVesselSetupViewModel generatorSetup =
                                   new EngineLogBookVesselSetupViewModel(NavigationContext)
                                   {
                                       EngineLogBookSetupId = internalSetupValue,
                                       SequenceNumber = _generatorList[count].CylinderDetail.LabelCount,
                                       VesselId = _vesselId,
                                       IsDeleted = false
                                   };
                                airCoolerComponentCollection.Add(generatorSetup);
                            }
                        }
                        if (_generatorList[count].CylinderDetail.AirCoolersCount >
                            airCoolerComponentCollection.Count)
                        {
                            // For example, going from 1 to 2 air coolers appends a row at index 1.
                            for (int turboChargerCount = airCoolerComponentCollection.Count;
                                turboChargerCount < _generatorList[count].CylinderDetail.AirCoolersCount;
                                turboChargerCount++)
                            {
                                EngineLogBookVesselSetupViewModel generatorSetup =
                                   new EngineLogBookVesselSetupViewModel(NavigationContext)
                                   {
                                       EngineLogBookSetupId = internalSetupValue,
                                       SequenceNumber = _generatorList[count].CylinderDetail.LabelCount,
                                       VesselId = _vesselId,
                                       IsDeleted = false
                                   };
                                airCoolerComponentCollection.Add(generatorSetup);
                            }
                        }
                        else if (_generatorList[count].CylinderDetail.AirCoolersCount <
                            airCoolerComponentCollection.Count)
                        {
                            // For example, going from 2 air coolers to 1 marks row 1 deleted.
                            for (int turboChargerCount = airCoolerComponentCollection.Count - 1;
                                turboChargerCount >= _generatorList[count].CylinderDetail.AirCoolersCount;
                                turboChargerCount--)
                            {
                                airCoolerComponentCollection[turboChargerCount].IsDeleted = true;
                            }
                        }
                        // Reactivates the first AirCoolersCount rows, so the copy loop below runs
                        // once per air cooler.
                        for (int turboChargerCount = 0; turboChargerCount < _generatorList[count].CylinderDetail.AirCoolersCount; turboChargerCount++)
                        {
                            airCoolerComponentCollection[turboChargerCount].IsDeleted = false;
                        }
                        // The loop variable named turboChargerCount indexes air cooler rows and
                        // AirCoolersMappingCollection here.
                        for (int turboChargerCount = 0; turboChargerCount <
                        airCoolerComponentCollection.Count(x => !x.IsDeleted);
                        turboChargerCount++)
                        {
                            // As with turbochargers, this update is gated on cylinder mappings
                            // existing.
                            if (_generatorList[count].CylinderDetail.CylinderMappingCollection.Any())
                            {
                                // AirCoolersMappingCollection is read by the same index as the
                                // active rows. Whenever CylinderMappingCollection has entries, it
                                // must hold at least AirCoolersCount entries. A mapping without
                                // ComponentDetail keeps the earlier answer.
                                if (_generatorList[count].CylinderDetail.AirCoolersMappingCollection[turboChargerCount].ComponentDetail != null &&
                            airCoolerComponentCollection[turboChargerCount].SetupAnswer !=
                           _generatorList[count].CylinderDetail.AirCoolersMappingCollection[turboChargerCount].ComponentDetail.ComponentId.ToString())
                                {
                                    airCoolerComponentCollection[turboChargerCount].SetupAnswer =
                                       _generatorList[count].CylinderDetail.AirCoolersMappingCollection[turboChargerCount].ComponentDetail.ComponentId.ToString();
                                    isModified = true;
                                }
                                if (airCoolerComponentCollection[turboChargerCount].SequenceNumber !=
                              _generatorList[count].CylinderDetail.LabelCount)
                                {
                                    airCoolerComponentCollection[turboChargerCount].SequenceNumber =
                                        _generatorList[count].CylinderDetail.LabelCount;
                                    isModified = true;
                                }
                                if (airCoolerComponentCollection[turboChargerCount].CylinderCounter !=
                            _generatorList[count].CylinderDetail
                            .AirCoolersMappingCollection[turboChargerCount].LabelCount)
                                {
                                    // CylinderCounter on an air cooler row holds the air cooler
                                    // mapping's LabelCount.
                                    airCoolerComponentCollection[turboChargerCount].CylinderCounter =
                                        _generatorList[count].CylinderDetail.AirCoolersMappingCollection[turboChargerCount].LabelCount;
                                    isModified = true;
                                }
                            }

                        }
                        if (isModified)
                        {
                            // Swaps only this generator's air cooler rows, found by key and
                            // LabelCount, and appends them at the end.
                            var existingSetupCollection = _entityCollection.Where(x => x.EngineLogBookSetupId ==
                                 internalSetupValue && x.SequenceNumber == _generatorList[count].CylinderDetail.LabelCount).ToList();
                            for (int turboChargerCount = 0; turboChargerCount < existingSetupCollection.Count();
                                turboChargerCount++)
                            {
                                _entityCollection.Remove(existingSetupCollection[turboChargerCount]);
                            }
                            _entityCollection.AddRange(airCoolerComponentCollection);
                        }
                    }
                    // Writes back the air cooler count rows after all generators.
                    if (isModified)
                    {
                        // Rewrites all air cooler count rows when any count changed or any
                        // generator's air cooler rows changed.
                        var existingSetupCollection = _entityCollection.Where(x => x.EngineLogBookSetupId ==
                                generatorFieldSetup).ToList();
                        for (int count = 0; count < existingSetupCollection.Count();
                            count++)
                        {
                            _entityCollection.Remove(existingSetupCollection[count]);
                        }
                        _entityCollection.AddRange(noOfAirCoolersField);
                    }
                }

                // The next section keeps one speed type row per diesel generator, with no nested
                // rows.
                generatorFieldSetup =
                        EnumsHelper.GetKeyValue(EngineLogBookSetup
                        .DieselGeneratorRPMType);
                // One speed type row per generator.
                var dieselGeneratorRPMTypeField =
                    _entityCollection.ToList().Where(x => x.EngineLogBookSetupId == generatorFieldSetup)
                        .ToList();
                if (!_isDieselGeneratorAvailable)
                {
                    // When generators are off, stored speed type rows are only marked deleted and
                    // keep their answers.
                    if (dieselGeneratorRPMTypeField != null &&
                        dieselGeneratorRPMTypeField.Any())
                    {
                        dieselGeneratorRPMTypeField.ForEach(x => x.IsDeleted = true);
                    }

                }
                else
                {
                    if (dieselGeneratorRPMTypeField == null ||
                        (dieselGeneratorRPMTypeField != null &&
                        !dieselGeneratorRPMTypeField.Any()))
                    {
                        // With nothing stored, blank rows are built, one per generator.
                        dieselGeneratorRPMTypeField =
                            new List<EngineLogBookVesselSetupViewModel>();
                        for (int count = 0; count < _generatorCount; count++)
                        {
                            EngineLogBookVesselSetupViewModel generatorSetup =
                               new EngineLogBookVesselSetupViewModel(NavigationContext)
                               {
                                   EngineLogBookSetupId = generatorFieldSetup,
                                   VesselId = _vesselId,
                                   IsDeleted = false
                               };
                            dieselGeneratorRPMTypeField.Add(generatorSetup);
                        }
                    }
                    // Sizes the list to the generator count. The branch below soft-deletes surplus
                    // rows from the end.
                    if (_generatorCount > dieselGeneratorRPMTypeField.Count)
                    {
                        for (int count = dieselGeneratorRPMTypeField.Count;
                            count < _generatorCount;
                            count++)
                        {
                            EngineLogBookVesselSetupViewModel generatorSetup =
                               new EngineLogBookVesselSetupViewModel(NavigationContext)
                               {
                                   EngineLogBookSetupId = generatorFieldSetup,
                                   VesselId = _vesselId,
                                   IsDeleted = false
                               };
                            dieselGeneratorRPMTypeField.Add(generatorSetup);
                        }
                    }
                    else if (_generatorCount < dieselGeneratorRPMTypeField.Count)
                    {
                        for (int count = dieselGeneratorRPMTypeField.Count - 1;
                            count >= _generatorCount;
                            count--)
                        {
                            dieselGeneratorRPMTypeField[count].IsDeleted = true;
                        }
                    }
                    // Undeletes the rows for the current generators, so exactly _generatorCount
                    // rows are active at the front.
                    for (int count = 0; count < _generatorCount; count++)
                    {
                        dieselGeneratorRPMTypeField[count].IsDeleted = false;
                    }
                    // Reset so that changes from the air cooler section do not trigger a rewrite
                    // here.
                    isModified = false;
                    for (int count = 0; count <
                        dieselGeneratorRPMTypeField.Count(x => !x.IsDeleted);
                        count++)
                    {
                        // The speed type is stored as the enum's key value, via
                        // EnumsHelper.GetKeyValue.
                        if (dieselGeneratorRPMTypeField[count].SetupAnswer !=
                            EnumsHelper.GetKeyValue(_generatorList[count].SelectedGeneratorSpeedType))
                        {
                            // The stored answer changes only when the key text of
                            // SelectedGeneratorSpeedType differs from the stored text.
                            dieselGeneratorRPMTypeField[count].SetupAnswer =
                                EnumsHelper.GetKeyValue(_generatorList[count].SelectedGeneratorSpeedType);
                            isModified = true;
                        }

                        if (dieselGeneratorRPMTypeField[count].SequenceNumber !=
                            _generatorList[count].CylinderDetail.LabelCount)
                        {
                            // SequenceNumber takes the generator's LabelCount, as it does in the
                            // other per-generator sections.
                            dieselGeneratorRPMTypeField[count].SequenceNumber =
                                _generatorList[count].CylinderDetail.LabelCount;
                            isModified = true;
                        }
                    }
                    // Rewrites all speed type rows when any one of them changed.
                    if (isModified)
                    {
                        // Replaces every speed type row with the working list when any one of them
                        // changed.
                        var existingSetupCollection = _entityCollection.Where(x => x.EngineLogBookSetupId ==
                                generatorFieldSetup).ToList();
                        for (int count = 0; count < existingSetupCollection.Count();
                            count++)
                        {
                            _entityCollection.Remove(existingSetupCollection[count]);
                        }
                        _entityCollection.AddRange(dieselGeneratorRPMTypeField);
                    }
                }

                // From here on the sections no longer depend on diesel generator availability. The
                // turbo alternator rows are driven by _isTurboAvailable and _turboAlternatorCount.
                generatorFieldSetup =
                    EnumsHelper.GetKeyValue(EngineLogBookSetup.TurboAlternatorAvailability);
                // The turbo alternator availability is a single "Y"/"N" row. It is kept even when
                // no turbo alternator is fitted.
                var turboAlternatorAvailabilityField =
                    _entityCollection.Where(x => x.EngineLogBookSetupId == generatorFieldSetup)
                        .FirstOrDefault();
                // With no turbo alternator answer stored yet, a row is built. It is only stored if
                // its answer differs below.
                if (turboAlternatorAvailabilityField == null)
                {
                    turboAlternatorAvailabilityField = new EngineLogBookVesselSetupViewModel(NavigationContext)
                    {
                        EngineLogBookSetupId = generatorFieldSetup,
                        VesselId = _vesselId,
                        SequenceNumber = 0,
                        IsDeleted = false
                    };
                }
                string turboAlternatorAvailabilityFieldValue =
                    _isTurboAvailable ? "Y" : "N";
                if (turboAlternatorAvailabilityField.SetupAnswer !=
                    turboAlternatorAvailabilityFieldValue)
                {
                    // For example, turning turbo alternators on changes a stored "N" to "Y" and
                    // moves the row to the end of the collection.
                    turboAlternatorAvailabilityField.SetupAnswer = turboAlternatorAvailabilityFieldValue;
                    var entityCollection =
                        _entityCollection.Where(x => x.EngineLogBookSetupId == generatorFieldSetup)
                            .FirstOrDefault();
                    if (entityCollection != null)
                    {
                        _entityCollection.Remove(entityCollection);
                    }
                    _entityCollection.Add(turboAlternatorAvailabilityField);
                }
                generatorFieldSetup =
                    EnumsHelper.GetKeyValue(EngineLogBookSetup.NumOfTurboAlternators);
                var noOfTurboAlternatorsField =
                    _entityCollection.Where(x => x.EngineLogBookSetupId == generatorFieldSetup)
                        .FirstOrDefault();
                // With no turbo alternator, the count row is soft-deleted.
                if (!_isTurboAvailable)
                {
                    // With turbo alternators off, an existing count row keeps its last answer but
                    // is marked deleted in place.
                    if (noOfTurboAlternatorsField != null)
                    {
                        noOfTurboAlternatorsField.IsDeleted = true;
                    }
                }
                else
                {
                    if (noOfTurboAlternatorsField == null)
                    {
                        noOfTurboAlternatorsField = new EngineLogBookVesselSetupViewModel(NavigationContext)
                        {
                            EngineLogBookSetupId = generatorFieldSetup,
                            VesselId = _vesselId,
                            SequenceNumber = 0,
                            IsDeleted = false
                        };
                    }
                    // Undoes a soft delete left by an earlier call with turbo alternators off,
                    // before the answer is compared.
                    noOfTurboAlternatorsField.IsDeleted = false;
                    if (noOfTurboAlternatorsField.SetupAnswer != _turboAlternatorCount.ToString())
                    {
                        // For example, _turboAlternatorCount = 1 against a stored "2" writes "1"
                        // and swaps the row to the end.
                        noOfTurboAlternatorsField.SetupAnswer = _turboAlternatorCount.ToString();
                        var entityCollection =
                            _entityCollection.Where(x => x.EngineLogBookSetupId == generatorFieldSetup)
                                .FirstOrDefault();
                        if (entityCollection != null)
                        {
                            _entityCollection.Remove(entityCollection);
                        }
                        _entityCollection.Add(noOfTurboAlternatorsField);
                    }
                }

                generatorFieldSetup =
                   EnumsHelper.GetKeyValue(EngineLogBookSetup.TurboAlternatorMakeModelName);
                // Collects all stored turbo alternator make/model rows in collection order.
                // Position i pairs with _turboAlternatorMappingCollection[i].
                var turboAlternatorMakeModelNameField =
                    _entityCollection.Where(x => x.EngineLogBookSetupId == generatorFieldSetup)
                        .ToList();
                // As with diesel generators, make/model rows are marked deleted but then still
                // sized and updated below.
                if (!_isTurboAvailable)
                {
                    if (turboAlternatorMakeModelNameField != null &&
                        turboAlternatorMakeModelNameField.Any())
                    {
                        foreach (var dieselGenCylinderMakeModelNameField in
                            turboAlternatorMakeModelNameField)
                        {
                            // Each stored turbo alternator make/model row is marked deleted in
                            // place, on the same objects _entityCollection holds.
                            dieselGenCylinderMakeModelNameField.IsDeleted = true;
                        }
                    }

                }
                if (turboAlternatorMakeModelNameField == null ||
                    (turboAlternatorMakeModelNameField != null &&
                    !turboAlternatorMakeModelNameField.Any()))
                {
                    // The list capacity is _turboAlternatorCount, so a count of 0 leaves the list
                    // empty and a negative count makes the List constructor throw.
                    turboAlternatorMakeModelNameField =
                        new List<EngineLogBookVesselSetupViewModel>(_turboAlternatorCount);
                    for (int count = 0; count < _turboAlternatorCount; count++)
                    {
                        EngineLogBookVesselSetupViewModel turboAlternatorSetup =
                           new EngineLogBookVesselSetupViewModel(NavigationContext)
                           {
                               EngineLogBookSetupId = generatorFieldSetup,
                               VesselId = _vesselId,
                               IsDeleted = false
                           };
                        turboAlternatorMakeModelNameField.Add(turboAlternatorSetup);
                    }
                }
                // Uses >=, unlike the other sections. When counts are equal, the loop bound is
                // zero and nothing is added.
                if (_turboAlternatorCount >= turboAlternatorMakeModelNameField.Count)
                {
                    // For example, 1 stored row and _turboAlternatorCount = 3 append rows at
                    // indexes 1 and 2.
                    for (int count = turboAlternatorMakeModelNameField.Count;
                        count < _turboAlternatorCount;
                        count++)
                    {
                        EngineLogBookVesselSetupViewModel turboAlternatorSetup =
                           new EngineLogBookVesselSetupViewModel(NavigationContext)
                           {
                               EngineLogBookSetupId = generatorFieldSetup,
                               VesselId = _vesselId,
                               IsDeleted = false
                           };
                        turboAlternatorMakeModelNameField.Add(turboAlternatorSetup);
                    }
                }
                else if (_turboAlternatorCount < turboAlternatorMakeModelNameField.Count)
                {
                    // Surplus turbo alternator rows are soft-deleted from the end.
                    for (int count = turboAlternatorMakeModelNameField.Count - 1;
                        count >= _turboAlternatorCount;
                        count--)
                    {
                        // Surplus rows remain in the working list, so the rewrite stores them as
                        // deleted.
                        turboAlternatorMakeModelNameField[count].IsDeleted = true;
                    }
                }
                // The first _turboAlternatorCount rows are made active again only when turbo
                // alternators are on.
                if (_isTurboAvailable)
                {
                    for (int count = 0; count < _turboAlternatorCount; count++)
                    {
                        turboAlternatorMakeModelNameField[count].IsDeleted = false;
                    }
                }

                isModified = false;
                // Each active row is paired by index with a mapping entry. Nothing inside the loop
                // changes IsDeleted, so the bound stays fixed.
                for (int count = 0; count <
                    turboAlternatorMakeModelNameField.Count(x => !x.IsDeleted);
                    count++)
                {
                    // Rows are filled from _turboAlternatorMappingCollection by index, but only
                    // when it has entries. It must hold at least as many entries as there are
                    // active rows.
                    if (_turboAlternatorMappingCollection.Any())
                    {
                        // A mapping without ComponentDetail leaves that row's answer unchanged.
                        // Otherwise the component id text replaces a stored answer that differs
                        // from it.
                        if (_turboAlternatorMappingCollection[count].ComponentDetail != null
                            && turboAlternatorMakeModelNameField[count].SetupAnswer !=
                            _turboAlternatorMappingCollection[count].ComponentDetail.ComponentId.ToString())
                        {
                            turboAlternatorMakeModelNameField[count].SetupAnswer =
                                _turboAlternatorMappingCollection[count].ComponentDetail.ComponentId.ToString();
                            isModified = true;
                        }
                        // For turbo alternators, SequenceNumber is the mapping's own LabelCount,
                        // not a generator label.
                        if (turboAlternatorMakeModelNameField[count].SequenceNumber !=
                            _turboAlternatorMappingCollection[count].LabelCount)
                        {
                            turboAlternatorMakeModelNameField[count].SequenceNumber =
                               _turboAlternatorMappingCollection[count].LabelCount;
                            isModified = true;
                        }
                    }

                }
                // Replaces all turbo alternator make/model rows when anything changed.
                if (isModified)
                {
                    // Swaps every turbo alternator make/model row for the working list, with
                    // soft-deleted and new rows included.
                    var existingSetupCollection = _entityCollection.Where(x => x.EngineLogBookSetupId ==
                            generatorFieldSetup).ToList();
                    for (int count = 0; count < existingSetupCollection.Count();
                        count++)
                    {
                        _entityCollection.Remove(existingSetupCollection[count]);
                    }
                    _entityCollection.AddRange(turboAlternatorMakeModelNameField);
                }

                // The shaft generator section has availability, count and make/model rows, read
                // from _isShaftGeneratorAvailable, _shaftGeneratorCount and
                // _shaftGeneratorMappingCollection.
                generatorFieldSetup =
                   EnumsHelper.GetKeyValue(EngineLogBookSetup.ShaftGeneratorAvailability);
                // The shaft generator availability row is always kept as "Y"/"N", like the other
                // availability rows.
                var shaftGeneratorAvailabilityField =
                    _entityCollection.Where(x => x.EngineLogBookSetupId == generatorFieldSetup)
                        .FirstOrDefault();
                if (shaftGeneratorAvailabilityField == null)
                {
                    shaftGeneratorAvailabilityField = new EngineLogBookVesselSetupViewModel(NavigationContext)
                    {
                        EngineLogBookSetupId = generatorFieldSetup,
                        VesselId = _vesselId,
                        SequenceNumber = 0,
                        IsDeleted = false
                    };
                }
                string shaftGenAvailabilityFieldValue =
                    _isShaftGeneratorAvailable ? "Y" : "N";
                if (shaftGeneratorAvailabilityField.SetupAnswer !=
                    shaftGenAvailabilityFieldValue)
                {
                    // For example, a stored "Y" with shaft generators now off becomes "N", and the
                    // row is moved to the end.
                    shaftGeneratorAvailabilityField.SetupAnswer = shaftGenAvailabilityFieldValue;
                    var entityCollection =
                        _entityCollection.Where(x => x.EngineLogBookSetupId == generatorFieldSetup)
                            .FirstOrDefault();
                    if (entityCollection != null)
                    {
                        _entityCollection.Remove(entityCollection);
                    }
                    _entityCollection.Add(shaftGeneratorAvailabilityField);
                }
                generatorFieldSetup =
                    EnumsHelper.GetKeyValue(EngineLogBookSetup.NumOfShaftGenerators);
                var noOfShaftGeneratorsField =
                    _entityCollection.Where(x => x.EngineLogBookSetupId == generatorFieldSetup)
                        .FirstOrDefault();
                // With no shaft generator, the count row is soft-deleted.
                if (!_isShaftGeneratorAvailable)
                {
                    // With shaft generators off, an existing count row is marked deleted in place
                    // and keeps its last answer.
                    if (noOfShaftGeneratorsField != null)
                    {
                        noOfShaftGeneratorsField.IsDeleted = true;
                    }
                }
                else
                {
                    if (noOfShaftGeneratorsField == null)
                    {
                        noOfShaftGeneratorsField = new EngineLogBookVesselSetupViewModel(NavigationContext)
                        {
                            EngineLogBookSetupId = generatorFieldSetup,
                            VesselId = _vesselId,
                            SequenceNumber = 0,
                            IsDeleted = false
                        };
                    }
                    // Reactivates a count row deleted by an earlier call, before the answers are
                    // compared.
                    noOfShaftGeneratorsField.IsDeleted = false;
                    if (noOfShaftGeneratorsField.SetupAnswer != _shaftGeneratorCount.ToString())
                    {
                        // For example, _shaftGeneratorCount = 2 against a stored "1" writes "2"
                        // and swaps the row to the end.
                        noOfShaftGeneratorsField.SetupAnswer = _shaftGeneratorCount.ToString();
                        var entityCollection =
                            _entityCollection.Where(x => x.EngineLogBookSetupId == generatorFieldSetup)
                                .FirstOrDefault();
                        if (entityCollection != null)
                        {
                            _entityCollection.Remove(entityCollection);
                        }
                        _entityCollection.Add(noOfShaftGeneratorsField);
                    }
                }

                generatorFieldSetup =
                   EnumsHelper.GetKeyValue(EngineLogBookSetup.ShaftGeneratorMakeModelName);
                // Collects all stored shaft generator make/model rows. Position i pairs with
                // _shaftGeneratorMappingCollection[i].
                var shaftGeneratorMakeModelNameField =
                    _entityCollection.Where(x => x.EngineLogBookSetupId == generatorFieldSetup)
                        .ToList();
                // Make/model rows are marked deleted when shaft generators are off. The sizing and
                // copying below still run.
                if (!_isShaftGeneratorAvailable)
                {
                    if (shaftGeneratorMakeModelNameField != null &&
                        shaftGeneratorMakeModelNameField.Any())
                    {
                        foreach (var shaftGenCylinderMakeModelNameField in
                            shaftGeneratorMakeModelNameField)
                        {
                            shaftGenCylinderMakeModelNameField.IsDeleted = true;
                        }
                    }

                }
                if (shaftGeneratorMakeModelNameField == null ||
                    (shaftGeneratorMakeModelNameField != null &&
                    !shaftGeneratorMakeModelNameField.Any()))
                {
                    // The capacity is _shaftGeneratorCount. The new rows carry no SequenceNumber
                    // until the copy loop sets the mapping's LabelCount.
                    shaftGeneratorMakeModelNameField =
                        new List<EngineLogBookVesselSetupViewModel>(_shaftGeneratorCount);
                    for (int count = 0; count < _shaftGeneratorCount; count++)
                    {
                        EngineLogBookVesselSetupViewModel shaftGeneratorSetup =
                           new EngineLogBookVesselSetupViewModel(NavigationContext)
                           {
                               EngineLogBookSetupId = generatorFieldSetup,
                               VesselId = _vesselId,
                               IsDeleted = false
                           };
                        shaftGeneratorMakeModelNameField.Add(shaftGeneratorSetup);
                    }
                }
                // Grows or trims the shaft generator rows to _shaftGeneratorCount. Surplus rows
                // are soft-deleted from the end.
                if (_shaftGeneratorCount > shaftGeneratorMakeModelNameField.Count)
                {
                    // For example, 2 stored rows and 3 shaft generators append one row at index 2.
                    for (int count = shaftGeneratorMakeModelNameField.Count;
                        count < _shaftGeneratorCount;
                        count++)
                    {
                        EngineLogBookVesselSetupViewModel shaftGeneratorSetup =
                           new EngineLogBookVesselSetupViewModel(NavigationContext)
                           {
                               EngineLogBookSetupId = generatorFieldSetup,
                               VesselId = _vesselId,
                               IsDeleted = false
                           };
                        shaftGeneratorMakeModelNameField.Add(shaftGeneratorSetup);
                    }
                }
                else if (_shaftGeneratorCount < shaftGeneratorMakeModelNameField.Count)
                {
                    for (int count = shaftGeneratorMakeModelNameField.Count - 1;
                        count >= _shaftGeneratorCount;
                        count--)
                    {
                        shaftGeneratorMakeModelNameField[count].IsDeleted = true;
                    }
                }
                // The first _shaftGeneratorCount rows are made active only when shaft generators
                // are on.
                if (_isShaftGeneratorAvailable)
                {
                    for (int count = 0; count < _shaftGeneratorCount; count++)
                    {
                        shaftGeneratorMakeModelNameField[count].IsDeleted = false;
                    }
                }

                isModified = false;
                // Whenever _shaftGeneratorMappingCollection has entries, it must hold at least as
                // many entries as there are active rows, because both are read by the same index.
                for (int count = 0; count <
                    shaftGeneratorMakeModelNameField.Count(x => !x.IsDeleted);
                    count++)
                {
                    // Copies from _shaftGeneratorMappingCollection by index when it has entries.
                    // SequenceNumber takes the mapping's LabelCount.
                    if (_shaftGeneratorMappingCollection.Any())
                    {
                        if (_shaftGeneratorMappingCollection[count].ComponentDetail != null
                            && shaftGeneratorMakeModelNameField[count].SetupAnswer !=
                            _shaftGeneratorMappingCollection[count].ComponentDetail.ComponentId.ToString())
                        {
                            shaftGeneratorMakeModelNameField[count].SetupAnswer =
                                _shaftGeneratorMappingCollection[count].ComponentDetail.ComponentId.ToString();
                            isModified = true;
                        }
                        if (shaftGeneratorMakeModelNameField[count].SequenceNumber !=
                            _shaftGeneratorMappingCollection[count].LabelCount)
                        {
                            shaftGeneratorMakeModelNameField[count].SequenceNumber =
                               _shaftGeneratorMappingCollection[count].LabelCount;
                            isModified = true;
                        }
                    }

                }
                // Replaces all shaft generator make/model rows when anything changed.
                if (isModified)
                {
                    // Replaces all stored shaft generator make/model rows with the working list.
                    var existingSetupCollection = _entityCollection.Where(x => x.EngineLogBookSetupId ==
                            generatorFieldSetup).ToList();
                    for (int count = 0; count < existingSetupCollection.Count();
                        count++)
                    {
                        _entityCollection.Remove(existingSetupCollection[count]);
                    }
                    _entityCollection.AddRange(shaftGeneratorMakeModelNameField);
                }

                // In the flow meter section, the availability, common availability and count rows
                // are all gated on _isGeneratorFlowMeterAvailable.
                generatorFieldSetup =
                   EnumsHelper.GetKeyValue(EngineLogBookSetup.GeneratorFlowMeterAvailability);
                // Unlike the other availability rows, the flow meter availability row is
                // soft-deleted when no flow meter is fitted. It is not stored as "N".
                var generatorFlowMeterAvailabilityField =
                    _entityCollection.Where(x => x.EngineLogBookSetupId == generatorFieldSetup)
                        .FirstOrDefault();
                if (!_isGeneratorFlowMeterAvailable)
                {
                    if (generatorFlowMeterAvailabilityField != null)
                    {
                        // Marked deleted in place, so the row keeps its earlier answer and its
                        // position.
                        generatorFlowMeterAvailabilityField.IsDeleted = true;
                    }
                }
                else
                {
                    if (generatorFlowMeterAvailabilityField == null)
                    {
                        // A new availability row is built only when flow meters are available.
                        generatorFlowMeterAvailabilityField = new EngineLogBookVesselSetupViewModel(NavigationContext)
                        {
                            EngineLogBookSetupId = generatorFieldSetup,
                            VesselId = _vesselId,
                            SequenceNumber = 0,
                            IsDeleted = false
                        };
                    }
                    generatorFlowMeterAvailabilityField.IsDeleted = false;
                    // This branch only runs when the flag is true, so the value here is always
                    // "Y".
                    string genFlowMeterAvailValue = _isGeneratorFlowMeterAvailable ? "Y" : "N";
                    if (generatorFlowMeterAvailabilityField.SetupAnswer != genFlowMeterAvailValue)
                    {
                        generatorFlowMeterAvailabilityField.SetupAnswer = genFlowMeterAvailValue;
                        var entityCollection =
                            _entityCollection.Where(x => x.EngineLogBookSetupId == generatorFieldSetup)
                                .FirstOrDefault();
                        if (entityCollection != null)
                        {
                            _entityCollection.Remove(entityCollection);
                        }
                        // The swap leaves exactly one availability row under the key and moves it
                        // to the end.
                        _entityCollection.Add(generatorFlowMeterAvailabilityField);
                    }
                }

                generatorFieldSetup =
                   EnumsHelper.GetKeyValue(EngineLogBookSetup.CommonGeneratorFlowMeterAvailability);
                // The common flow meter row is also gated on _isGeneratorFlowMeterAvailable. Its
                // answer comes from _isGeneratorCommonFlowMeterAvailable, so it can be "N" while
                // the row stays active.
                var commonGeneratorFlowMeterAvailabilityField =
                    _entityCollection.Where(x => x.EngineLogBookSetupId == generatorFieldSetup)
                        .FirstOrDefault();
                if (!_isGeneratorFlowMeterAvailable)
                {
                    if (commonGeneratorFlowMeterAvailabilityField != null)
                    {
                        // When flow meters are off, the common flow meter row is marked deleted
                        // whatever _isGeneratorCommonFlowMeterAvailable holds.
                        commonGeneratorFlowMeterAvailabilityField.IsDeleted = true;
                    }
                }
                else
                {
                    if (commonGeneratorFlowMeterAvailabilityField == null)
                    {
                        commonGeneratorFlowMeterAvailabilityField = new EngineLogBookVesselSetupViewModel(NavigationContext)
                        {
                            EngineLogBookSetupId = generatorFieldSetup,
                            VesselId = _vesselId,
                            SequenceNumber = 0,
                            IsDeleted = false
                        };
                    }
                    commonGeneratorFlowMeterAvailabilityField.IsDeleted = false;
                    // For example, flow meters that are available but not common give an active
                    // row with "N".
                    string commonGenFlowMeterAvailValue = _isGeneratorCommonFlowMeterAvailable ? "Y" : "N";
                    if (commonGeneratorFlowMeterAvailabilityField.SetupAnswer != commonGenFlowMeterAvailValue)
                    {
                        commonGeneratorFlowMeterAvailabilityField.SetupAnswer = commonGenFlowMeterAvailValue;
                        var entityCollection =
                            _entityCollection.Where(x => x.EngineLogBookSetupId == generatorFieldSetup)
                                .FirstOrDefault();
                        if (entityCollection != null)
                        {
                            _entityCollection.Remove(entityCollection);
                        }
                        _entityCollection.Add(commonGeneratorFlowMeterAvailabilityField);
                    }
                }

                generatorFieldSetup =
                    EnumsHelper.GetKeyValue(EngineLogBookSetup.NumOfGenFlowMeters);
                // The flow meter count row exists only while generator flow meters are available.
                // It holds _generatorFlowMeterCount as text.
                var noOfGenFlowMetersField =
                    _entityCollection.Where(x => x.EngineLogBookSetupId == generatorFieldSetup)
                        .FirstOrDefault();
                if (!_isGeneratorFlowMeterAvailable)
                {
                    if (noOfGenFlowMetersField != null)
                    {
                        // When flow meters are off, the count row is marked deleted in place and
                        // keeps its last answer.
                        noOfGenFlowMetersField.IsDeleted = true;
                    }
                }
                else
                {
                    if (noOfGenFlowMetersField == null)
                    {
                        noOfGenFlowMetersField = new EngineLogBookVesselSetupViewModel(NavigationContext)
                        {
                            EngineLogBookSetupId = generatorFieldSetup,
                            VesselId = _vesselId,
                            SequenceNumber = 0,
                            IsDeleted = false
                        };
                    }
                    // Reactivates the count row before the answers are compared.
                    noOfGenFlowMetersField.IsDeleted = false;
                    if (noOfGenFlowMetersField.SetupAnswer != _generatorFlowMeterCount.ToString())
                    {
                        // For example, _generatorFlowMeterCount = 2 against a stored "1" writes
                        // "2" and swaps the row to the end.
                        noOfGenFlowMetersField.SetupAnswer = _generatorFlowMeterCount.ToString();
                        var entityCollection =
                            _entityCollection.Where(x => x.EngineLogBookSetupId == generatorFieldSetup)
                                .FirstOrDefault();
                        if (entityCollection != null)
                        {
                            _entityCollection.Remove(entityCollection);
                        }
                        _entityCollection.Add(noOfGenFlowMetersField);
                    }
                }
            }
        }
    }
}
