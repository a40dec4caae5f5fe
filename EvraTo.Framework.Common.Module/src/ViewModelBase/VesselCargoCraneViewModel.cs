/*
 * Wraps a VesselCargoCrane entity for editing. Each property forwards to the entity, calls
 * AddConditionalIsDirty only when the value actually changes, and raises a change notification
 * whenever an entity is present. The safe working load is edited as one masked text of the form
 * "ddd/ddd" but stored as two decimals, crane and grab. The SafeWorkingLoad getter rebuilds
 * zero-padded text from those decimals, while SeperateSafeWorkingLoad splits the stored raw text
 * back into them. Every constructor registers the crane-name and safe-working-load validators, and
 * BindLookups wires three lookup controls whose callbacks copy a description and identifier into
 * the entity, which Cleanup releases before the base cleanup.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselCargoCraneViewModel : BaseEntityWrapper<VesselCargoCrane>
    {
        /// <summary>
        /// Backing field for DesignerLookup: null until BindLookups runs, and set back to null by
        /// Cleanup.
        /// </summary>
        private DesignerLookupControlViewModel _designerLookup;
        /// <summary>
        /// Backing field for IsDuplicate; the value is set from outside this class and is not
        /// stored on the entity.
        /// </summary>
        private bool _isDuplicate;
        private MakerLookupControlViewModel _makerLookup;
        /// <summary>
        /// Raw masked text last assigned through SafeWorkingLoad; SeperateSafeWorkingLoad parses
        /// this field, never the getter's rebuilt text.
        /// </summary>
        private string _safeWorkingLoad;

        /// <summary>
        /// Records whether the last split produced at least one parsed number.
        /// </summary>
        private bool _hasValuesSet = false;

        /// <summary>
        /// Value of the masked input box when nothing has been typed: three crane positions, a
        /// slash, three grab positions. The validator and the split logic both compare against it.
        /// </summary>
        private string _emptyMaskedInput = "___/___";
        /// <summary>
        /// Backing field for TypeLookup, whose selection fills Model and PptId.
        /// </summary>
        private ModelLookupControlViewModel _typeLookup;

        public decimal? SafeWorkingLoadPerCrane
        {
            // Null when no entity is wrapped, so the display and validation treat it as blank.
            get => Entity?.SafeWorkingLoadPerCrane;
            set
            {
                // With no wrapped entity the assignment is dropped and no notification is raised;
                // every entity-backed property below follows the same pattern.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SafeWorkingLoadPerCrane, value))
                    {
                        Entity.SafeWorkingLoadPerCrane = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value is unchanged, so bound controls resync with the
                    // entity.
                    RaisePropertyChanged(() => SafeWorkingLoadPerCrane);
                }
            }
        }
        /// <summary>
        /// Grab half of the safe working load; it behaves like SafeWorkingLoadPerCrane and reads
        /// null when no entity is wrapped.
        /// </summary>
        public decimal? SafeWorkingLoadPerGrab
        {
            get => Entity?.SafeWorkingLoadPerGrab;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SafeWorkingLoadPerGrab, value))
                    {
                        Entity.SafeWorkingLoadPerGrab = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SafeWorkingLoadPerGrab);
                }
            }
        }
        #region Behaviours

        /// <summary>
        /// Reads false when no entity is wrapped.
        /// </summary>
        public bool IsDeleted
        {
            get { return Entity != null ? Entity.IsDeleted : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsDeleted);
                }
            }
        }

        public string VccId
        {
            get { return Entity != null ? Entity.VccId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VccId, value))
                    {
                        Entity.VccId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VccId);
                }
            }
        }

        public string VesId
        {
            get { return Entity != null ? Entity.VesId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesId);
                }
            }
        }

        public string VchIdDischargeHold1
        {
            get { return Entity != null ? Entity.VchIdDischargeHold1 : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VchIdDischargeHold1, value))
                    {
                        Entity.VchIdDischargeHold1 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VchIdDischargeHold1);
                }
            }
        }

        public string VchIdDischargeHold2
        {
            get { return Entity != null ? Entity.VchIdDischargeHold2 : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VchIdDischargeHold2, value))
                    {
                        Entity.VchIdDischargeHold2 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VchIdDischargeHold2);
                }
            }
        }

        /// <summary>
        /// Wraps an existing entity with dirty tracking started from the outset.
        /// </summary>
        public VesselCargoCraneViewModel(VesselCargoCrane entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps an existing entity as not new and passes isStartMarkingDirty to the base;
        /// validators are registered only after the base constructor has stored the entity.
        /// </summary>
        public VesselCargoCraneViewModel(VesselCargoCrane entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Creates a new blank crane with dirty tracking started.
        /// </summary>
        public VesselCargoCraneViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Builds a fresh VesselCargoCrane marked as new, so instances made this way always have an
        /// entity to write to.
        /// </summary>
        public VesselCargoCraneViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselCargoCrane(), context, isNew: true, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Shown as "5/2.5" with no padding, and empty when the crane value is missing even if grab
        /// is set.
        /// </summary>
        public string SafeWorkingLoadToDisplay
        {
            get
            {
                // Grab is formatted even when null, which leaves the right side empty, e.g. crane
                // 5 with grab null gives "5/". The "0.#" format keeps at most one decimal, so 2.56
                // shows as "2.6".
                if (SafeWorkingLoadPerCrane.HasValue)
                    return String.Format("{0:0.#}", SafeWorkingLoadPerCrane) + "/" + String.Format("{0:0.#}", SafeWorkingLoadPerGrab);
                else
                    return string.Empty;
            }
        }
        #endregion
        #region Auto Properties

        /// <summary>
        /// The getter rebuilds the masked text from the two decimals, so the stored
        /// _safeWorkingLoad is only used as input to the split.
        /// </summary>
        public string SafeWorkingLoad
        {
            get
            {
                // Both values set: each side is padded to three characters, e.g. crane 12 and grab
                // 5 give "012/005".
                if (SafeWorkingLoadPerCrane != null && SafeWorkingLoadPerGrab != null)
                {

                    return PrefixZeros(SafeWorkingLoadPerCrane) + "/" + PrefixZeros(SafeWorkingLoadPerGrab);
                }
                else if (SafeWorkingLoadPerCrane == null && SafeWorkingLoadPerGrab == null)
                {
                    // Both values null gives an empty string rather than the mask, which the
                    // validator's blank check then catches.
                    return string.Empty;
                }
                else if (SafeWorkingLoadPerCrane == null)
                {
                    // Only one side is set: the missing side becomes "000", e.g. grab 12 gives
                    // "000/012".
                    return PrefixZeros(null) + "/" + PrefixZeros(SafeWorkingLoadPerGrab);
                }
                else
                {
                    // Crane set alone, e.g. crane 40 gives "040/000".
                    return PrefixZeros(SafeWorkingLoadPerCrane) + "/" + PrefixZeros(null);
                }
            }
            set
            {
                // Set returns false for an unchanged value, so re-entering the same text does not
                // re-split.
                if (Set(() => SafeWorkingLoad, ref _safeWorkingLoad, value))
                {
                    // Partial hook that runs only when the stored text actually changed.
                    OnSafeWorkingLoadChanged();
                }
            }
        }
        #endregion


        #region Command Implementations

        #endregion

        #region Helpers


        /// <summary>
        /// Each selection callback copies the chosen entity's Description and Identifier into a
        /// pair of entity-backed properties. A null selection or a null entity clears both, because
        /// the null-conditional chain yields null.
        /// </summary>
        public void BindLookups()
        {
            DesignerLookup = new DesignerLookupControlViewModel(NavigationContext, null, (selectedItem) =>
            {
                Designer = selectedItem?.Entity?.Description;
                EdtId = selectedItem?.Entity?.Identifier;
            });
            MakerLookup = new MakerLookupControlViewModel(NavigationContext, (selectedItem) =>
            {
                MakerName = selectedItem?.Entity?.Description;
                CmpId = selectedItem?.Entity?.Identifier;
            });
            TypeLookup = new ModelLookupControlViewModel(NavigationContext, null, (selectedItem) =>
            {
                Model = selectedItem?.Entity?.Description;
                PptId = selectedItem?.Entity?.Identifier;
            });

        }

        /// <summary>
        /// Called from every constructor chain exactly once, because the chained constructors have
        /// empty bodies.
        /// </summary>
        private void OnInitialised()
        {
            CreateValidations();
        }

        /// <summary>
        /// Each validator returns an empty string for valid input and a message otherwise.
        /// </summary>
        private void CreateValidations()
        {
            // Blank is checked before duplicate, so an empty name reports only the blank message.
            AddPropertyValidation(() => CraneName, () => string.IsNullOrWhiteSpace(CraneName) ? "Crane name cannot be blank" : IsDuplicate ? "Crane name already exists" : string.Empty);
            // Checks run in a fixed order and stop at the first failure: blank text, missing
            // crane, missing grab, then range. Because the getter pads a lone value with zeros,
            // grab 12 with no crane reads as "000/012", passes the blank check and reports
            // "Crane(s) cannot be blank".
            AddPropertyValidation(() => SafeWorkingLoad, () =>
            {
                int min = 1;
                int max = 999;
                int minGrab = 1;
                int maxGrab = 100;

                var valid = string.Empty;

                // An untouched mask counts as blank, the same as an empty string.
                if (!string.IsNullOrWhiteSpace(SafeWorkingLoad) && !SafeWorkingLoad.Equals(_emptyMaskedInput))
                {
                    if (SafeWorkingLoadPerCrane != null)
                    {
                        if (SafeWorkingLoadPerGrab != null)
                        {

                            // Both bounds are inclusive: crane 1..999, grab 1..100.
                            if (SafeWorkingLoadPerCrane >= min && SafeWorkingLoadPerCrane <= max && SafeWorkingLoadPerGrab >= minGrab && SafeWorkingLoadPerGrab <= maxGrab)
                            {
                                valid = string.Empty;
                            }
                            else
                            {
                                // One message covers both ranges. For example, crane 1000 with
                                // grab 50 lands here, as do crane 10 with grab 0 and crane 0.5
                                // with grab 5.
                                valid = "Crane should be between 1 to 999 and Grab should be between 1 to 100.";
                            }
                        }
                        else
                        {
                            valid = "Grab cannot be blank";
                        }

                    }
                    else
                    {
                        valid = "Crane(s) cannot be blank";
                    }
                }
                else
                {
                    valid = "SWL per Crane/Grab cannot be blank.";
                }

                return valid;
            }
            );
        }

        /// <summary>
        /// Writes the two decimals through their properties, so each write marks the wrapper dirty
        /// when the value changes and raises its notification.
        /// </summary>
        private void SeperateSafeWorkingLoad()
        {
            // Clear both values for blank text or an untouched mask. Otherwise the else branch
            // splits the text.
            if (string.IsNullOrWhiteSpace(_safeWorkingLoad) || _safeWorkingLoad.Equals(_emptyMaskedInput))
            {
                SafeWorkingLoadPerCrane = null;
                SafeWorkingLoadPerGrab = null;
            }
            else
            {
                string crane = "";
                string grab = "";
                bool slash = false;
                bool validGrab;
                bool validCrane;
                bool emptyCrane = false;
                bool emptyGrab = false;

                if (!_safeWorkingLoad.Equals(_emptyMaskedInput))
                {

                    // Mask placeholders and spaces are dropped. Digits before the slash go to
                    // crane, and digits after it go to grab; e.g. "12_/5__" gives crane "12" and
                    // grab "5".
                    for (int i = 0; i < _safeWorkingLoad.Length; i++)
                    {
                        if (_safeWorkingLoad[i].Equals('_') || _safeWorkingLoad[i].Equals(' '))
                        {

                        }
                        else if (_safeWorkingLoad[i].Equals('/'))
                        {
                            // A second slash changes nothing; every character after the first
                            // slash still goes to grab.
                            slash = true;
                        }
                        else
                        {
                            if (!slash)
                            {
                                // Any other character is kept, including a decimal point. In a
                                // culture that uses a point as its decimal separator, "2.5/..."
                                // yields crane 2.5; a letter makes TryParse fail for that side.
                                crane = crane + _safeWorkingLoad[i].ToString();
                            }
                            else
                            {
                                grab = grab + _safeWorkingLoad[i].ToString();
                            }
                        }
                    }
                }

                // TryParse fails on an empty part, which leaves the previous value in place unless
                // the emptiness check below clears it.
                validCrane = decimal.TryParse(crane, out decimal safeValCrane);
                validGrab = decimal.TryParse(grab, out decimal safeValGrab);

                // The position checks assume the full seven-character mask "ddd/ddd". Other
                // lengths skip them.
                if (_safeWorkingLoad.Length == 7 && !_safeWorkingLoad.Equals(_emptyMaskedInput))
                {
                    // Example "12_/___": crane "12" parses to 12, grab "" fails to parse, and
                    // IsEmpty(4) is true, so crane ends as 12 and grab as null.
                    emptyCrane = IsEmpty(0, _safeWorkingLoad);
                    emptyGrab = IsEmpty(4, _safeWorkingLoad);
                }

                if (validGrab)
                {
                    // Grab is written before crane, and each write raises its own notification.
                    SafeWorkingLoadPerGrab = safeValGrab;
                }
                if (validCrane)
                {
                    SafeWorkingLoadPerCrane = safeValCrane;
                }
                // Applied after the parsed values so that a side made only of placeholders ends as
                // null.
                if (emptyCrane)
                {
                    SafeWorkingLoadPerCrane = null;
                }
                if (emptyGrab)
                    SafeWorkingLoadPerGrab = null;

                // Reset on every split to record whether anything was parsed.
                _hasValuesSet = validCrane || validGrab;
            }
        }

        /// <summary>
        /// Checks the three characters from start to start + 2 inclusive. The caller must ensure
        /// source is at least start + 3 long.
        /// </summary>
        private bool IsEmpty(int start, string source)
        {
            // size is the last index checked, inclusive; e.g. start 4 checks indexes 4, 5 and 6,
            // and start 0 checks 0, 1 and 2.
            int size = start + 2;
            for (int i = start; i <= size; i++)
            {
                if (source[i].Equals(' '))
                {
                }
                else if (source[i].Equals('_'))
                {
                }
                else
                {
                    return false;
                }
            }
            // Reached only when all three characters are spaces or underscores.
            return true;
        }
        /// <summary>
        /// Left-pads to three characters with zeros, e.g. 5 gives "005" and 2.5 gives "2.5". Null
        /// formats as empty, giving "000". Longer text is returned unpadded.
        /// </summary>
        private string PrefixZeros(decimal? source)
        {
            var inputString = string.Format("{0:0.#}", source);
            // The count is used only when the text is shorter than three; e.g. "5" needs 2 zeros,
            // giving "005".
            int prefixes = 3 - inputString.Length;
            if (inputString.Length < 3)
            {
                inputString = "";
                for (int i = 0; i < prefixes; i++)
                {
                    inputString = inputString + "0";
                }
                // The value is formatted a second time and appended after the zeros.
                inputString = inputString + String.Format("{0:0.#}", source);
            }
            return inputString;

        }
        #endregion
        public override void Cleanup()
        {
            // Each lookup is cleaned up and released so the closures passed in BindLookups no
            // longer reach this instance.
            if (MakerLookup != null)
            {
                MakerLookup.Cleanup();
                MakerLookup = null;
            }
            if (DesignerLookup != null)
            {
                DesignerLookup.Cleanup();
                DesignerLookup = null;
            }
            if (TypeLookup != null)
            {
                TypeLookup.Cleanup();
                TypeLookup = null;
            }

            // Base cleanup runs last, after all three lookups are released.
            base.Cleanup();
        }
        partial void OnSafeWorkingLoadChanged();

        /// <summary>
        /// The setter always raises a notification, even when the same instance is assigned again;
        /// the other two lookup properties behave the same way.
        /// </summary>
        public DesignerLookupControlViewModel DesignerLookup
        {
            get { return _designerLookup; }
            set
            {
                _designerLookup = value;
                RaisePropertyChanged(() => DesignerLookup);
            }
        }

        /// <summary>
        /// Not stored on the entity and never marks the wrapper dirty; the crane-name validator
        /// reads it.
        /// </summary>
        public bool IsDuplicate
        {
            get { return _isDuplicate; }
            set
            {
                _isDuplicate = value;
                RaisePropertyChanged(() => IsDuplicate);
            }
        }

        public MakerLookupControlViewModel MakerLookup
        {
            get { return _makerLookup; }
            set
            {
                _makerLookup = value;
                RaisePropertyChanged(() => MakerLookup);
            }
        }

        public ModelLookupControlViewModel TypeLookup
        {
            get { return _typeLookup; }
            set
            {
                _typeLookup = value;
                RaisePropertyChanged(() => TypeLookup);
            }
        }

        /// <summary>
        /// Validated as non-blank first, then against IsDuplicate.
        /// </summary>
        public string CraneName
        {
            get { return Entity != null ? Entity.CraneName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CraneName, value))
                    {
                        Entity.CraneName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CraneName);
                }
            }
        }

        /// <summary>
        /// Filled by the maker lookup callback together with CmpId.
        /// </summary>
        public string MakerName
        {
            get { return Entity != null ? Entity.MakerName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MakerName, value))
                    {
                        Entity.MakerName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MakerName);
                }
            }
        }

        public string CmpId
        {
            get { return Entity != null ? Entity.CmpId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CmpId, value))
                    {
                        Entity.CmpId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CmpId);
                }
            }
        }

        /// <summary>
        /// Filled by the type lookup callback together with PptId.
        /// </summary>
        public string Model
        {
            get { return Entity != null ? Entity.Model : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Model, value))
                    {
                        Entity.Model = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Model);
                }
            }
        }

        /// <summary>
        /// Filled by the designer lookup callback together with EdtId.
        /// </summary>
        public string Designer
        {
            get { return Entity != null ? Entity.Designer : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Designer, value))
                    {
                        Entity.Designer = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Designer);
                }
            }
        }

        public string EdtId
        {
            get { return Entity != null ? Entity.EdtId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EdtId, value))
                    {
                        Entity.EdtId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EdtId);
                }
            }
        }

        public string PptId
        {
            get { return Entity != null ? Entity.PptId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PptId, value))
                    {
                        Entity.PptId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PptId);
                }
            }
        }
    }
}
