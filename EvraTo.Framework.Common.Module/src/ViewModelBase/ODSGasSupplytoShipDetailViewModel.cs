/*
 * Wraps an ODSGasSupplytoShipDetail entity for editing. Each entity field is exposed as a property
 * whose getter returns the type's default (null, 0 or false) when no Entity is present. Its setter
 * writes through to the Entity only on a real change, marking the wrapper dirty, and raises a
 * change notification whenever an Entity exists. Two fields drive cascades: a new VivId clears the
 * part-dependent fields through their own setters, and a new OdsGasTypeId cleans up the
 * serial-number detail models, while the public VivIdChange and GasTypeChange callbacks let
 * outside code react. Two lists of serial-number view models are held on the wrapper rather than
 * on the Entity, and each constructor ends by registering the part-name validation rules.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ODSGasSupplytoShipDetailViewModel : BaseEntityWrapper<ODSGasSupplytoShipDetail>
    {
        /// <summary>
        /// Changing VivId clears the values that depend on the selected part; see OnVivIdChanged.
        /// </summary>
        public string VivId
        {
            // With no Entity this returns null and the setter ignores the value entirely, so an
            // assignment made before an Entity exists is dropped, not kept for later.
            get { return Entity != null ? Entity.VivId : null; }
            set
            {
                if (Entity != null)
                {
                    // Setting the current VivId again skips the cascade, so re-selecting the same
                    // part keeps the maker reference, drawing position, gas type and substance
                    // already entered; only the notification fires.
                    if (!Object.Equals(Entity.VivId, value))
                    {
                        Entity.VivId = value;
                        // Dirty marking happens before the cascade, and the cascade's own setters
                        // may also mark dirty; the VivId notification is raised last, after the
                        // dependent fields have been cleared.
                        AddConditionalIsDirty();
                        OnVivIdChanged();
                    }

                    RaisePropertyChanged(() => VivId);
                }
            }
        }

        public string RodId
        {
            get { return Entity != null ? Entity.RodId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RodId, value))
                    {
                        Entity.RodId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RodId);
                }
            }
        }

        /// <summary>
        /// Both validation rules read this value, and the VivId cascade does not clear it, so a new
        /// part selection keeps whatever part name was last set.
        /// </summary>
        public string PartName
        {
            get { return Entity != null ? Entity.PartName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PartName, value))
                    {
                        Entity.PartName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PartName);
                }
            }
        }

        public string MakerReferenceNumber
        {
            get { return Entity != null ? Entity.MakerReferenceNumber : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.MakerReferenceNumber, value))
                    {
                        Entity.MakerReferenceNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MakerReferenceNumber);
                }
            }
        }

        public string DrawingPosition
        {
            get { return Entity != null ? Entity.DrawingPosition : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DrawingPosition, value))
                    {
                        Entity.DrawingPosition = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DrawingPosition);
                }
            }
        }

        public string OdsGasTypeId
        {
            get { return Entity != null ? Entity.OdsGasTypeId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OdsGasTypeId, value))
                    {
                        Entity.OdsGasTypeId = value;
                        AddConditionalIsDirty();
                        // Runs only on a real change, so re-selecting the same gas type keeps the
                        // serial-number models.
                        OnOdsGasTypeIdChanged();
                    }

                    RaisePropertyChanged(() => OdsGasTypeId);
                }
            }
        }

        public string OdsGasType
        {
            get { return Entity != null ? Entity.OdsGasType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OdsGasType, value))
                    {
                        Entity.OdsGasType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OdsGasType);
                }
            }
        }

        public string SubstanceName
        {
            get { return Entity != null ? Entity.SubstanceName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SubstanceName, value))
                    {
                        Entity.SubstanceName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SubstanceName);
                }
            }
        }

        public int TotalBottleDrumCount
        {
            // Non-nullable, so a missing Entity reads as a count of zero.
            get { return Entity != null ? Entity.TotalBottleDrumCount : 0; }
            set
            {
                if (Entity != null)
                {
                    // Compared as boxed ints; no range check is made here, so any int, including a
                    // negative one, is stored as given.
                    if (!Object.Equals(Entity.TotalBottleDrumCount, value))
                    {
                        Entity.TotalBottleDrumCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TotalBottleDrumCount);
                }
            }
        }

        public decimal? TotalMass
        {
            get { return Entity != null ? Entity.TotalMass : null; }
            set
            {
                if (Entity != null)
                {
                    // Decimal equality compares numeric value, so changing 2.5 to 2.50 is not an
                    // edit: the Entity keeps 2.5 and the dirty state is unchanged, though the
                    // notification still fires.
                    if (!Object.Equals(Entity.TotalMass, value))
                    {
                        Entity.TotalMass = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TotalMass);
                }
            }
        }

        public SearchSparePartResponse SparePartDetail
        {
            get { return Entity != null ? Entity.SparePartDetail : null; }
            set
            {
                if (Entity != null)
                {
                    // A reference type compared with Object.Equals, so whether a different
                    // instance with the same contents counts as a change depends on
                    // SearchSparePartResponse's own Equals; without an override only the same
                    // instance counts as equal.
                    if (!Object.Equals(Entity.SparePartDetail, value))
                    {
                        Entity.SparePartDetail = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SparePartDetail);
                }
            }
        }

        public int? QuantityReceived
        {
            get { return Entity != null ? Entity.QuantityReceived : null; }
            set
            {
                if (Entity != null)
                {
                    // Null and 0 are different values here, so changing a received quantity of 0
                    // to null marks the wrapper dirty.
                    if (!Object.Equals(Entity.QuantityReceived, value))
                    {
                        Entity.QuantityReceived = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => QuantityReceived);
                }
            }
        }

        public string SsnId
        {
            get { return Entity != null ? Entity.SsnId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SsnId, value))
                    {
                        Entity.SsnId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SsnId);
                }
            }
        }

        public decimal? Mass
        {
            get { return Entity != null ? Entity.Mass : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Mass, value))
                    {
                        Entity.Mass = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Mass);
                }
            }
        }

        /// <summary>
        /// Stored on the entity like any other edit, so toggling it marks the wrapper dirty.
        /// </summary>
        public bool IsDeleted
        {
            get { return Entity != null ? Entity.IsDeleted : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        public bool IsNewEntity
        {
            get { return Entity != null ? Entity.IsNewEntity : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsNewEntity, value))
                    {
                        Entity.IsNewEntity = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsNewEntity);
                }
            }
        }

        public string LfdId
        {
            get { return Entity != null ? Entity.LfdId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LfdId, value))
                    {
                        Entity.LfdId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LfdId);
                }
            }
        }

        /// <summary>
        /// Optional callback run after VivId changes and the dependent fields are cleared; null
        /// means no listener.
        /// </summary>
        public Action VivIdChange;
        /// <summary>
        /// OnVivIdChanged
        /// </summary>
        private void OnVivIdChanged()
        {
            // Clearing goes through the properties so each cleared field raises its own
            // notification and may mark dirty. OdsGasTypeId is cleared through its setter, so when
            // it held a value this also runs OnOdsGasTypeIdChanged and GasTypeChange before
            // VivIdChange.
            MakerReferenceNumber = null;
            DrawingPosition = null;
            OdsGasType = null;
            // Cleared after OdsGasType and before SubstanceName, so when GasTypeChange runs,
            // OdsGasType already reads null while SubstanceName still holds its old value.
            OdsGasTypeId = null;
            SubstanceName = null;
            if (VivIdChange != null)
            {
                // Runs after all five fields read null and any gas-type cleanup has finished, but
                // before the VivId setter raises its own notification.
                VivIdChange();
            }
        }

        /// <summary>
        /// Optional callback for a real OdsGasTypeId change, whether made directly or by the VivId
        /// cascade; as a plain public field, assigning with = replaces any earlier listener.
        /// </summary>
        public Action GasTypeChange;
        /// <summary>
        /// OnOdsGasTypeIdChanged
        /// </summary>
        private void OnOdsGasTypeIdChanged()
        {
            // The listener runs before the serial-number models are cleaned up, so it can still
            // read them.
            if (GasTypeChange != null)
            {
                GasTypeChange();
            }
            // The list exists only once assigned from outside and is set back to null after each
            // cleanup, so a second gas-type change in a row finds nothing to clean.
            if (PartSerialNumberDetailModel != null)
            {
                // Each model is cleaned up before the list is emptied and then dropped, so a later
                // read sees null rather than an empty list.
                if (PartSerialNumberDetailModel.Any())
                    PartSerialNumberDetailModel.ForEach(x => x.Cleanup());
                // Emptied before the property is nulled, so code still holding a reference to the
                // old list sees it empty.
                PartSerialNumberDetailModel.Clear();
                // Assigning through the property raises its notification, so bindings see the list
                // removed; SerialNumberListForDocuments is left as it is.
                PartSerialNumberDetailModel = null;
            }
        }

        /// <summary>
        /// Both lists live only on the wrapper, not on the Entity, so they start out null and
        /// replacing them never marks the wrapper dirty.
        /// </summary>
        private List<ODSGasPartSerialNumberDetailViewModel> _serialNumberListForDocuments;
        private List<ODSGasPartSerialNumberDetailViewModel> _partSerialNumberDetailModel;

        /// <summary>
        /// Every constructor calls this after the base constructor has run, so the rules are
        /// registered for the entity passed in or the one created.
        /// </summary>
        private void OnInitialised()
        {
            CreateValidations();
        }

        private void CreateValidations()
        {
            // The VivId rule tests PartName, not VivId, so a part selection reports an error
            // whenever no part name is present.
            AddPropertyValidation(() => VivId, () => string.IsNullOrWhiteSpace(PartName) ? "Part name cannot be blank." : string.Empty);
            // Whitespace counts as blank: a part name of spaces yields the message, while a
            // non-blank name yields an empty string.
            AddPropertyValidation(() => PartName, () => string.IsNullOrWhiteSpace(PartName) ? "Part name cannot be blank." : string.Empty);

        }

        public List<ODSGasPartSerialNumberDetailViewModel> PartSerialNumberDetailModel
        {
            get { return _partSerialNumberDetailModel; }
            // No equality check: assigning the same list again still raises the notification, and
            // nothing is marked dirty.
            set
            {
                _partSerialNumberDetailModel = value;
                RaisePropertyChanged(() => PartSerialNumberDetailModel);
            }
        }
        public List<ODSGasPartSerialNumberDetailViewModel> SerialNumberListForDocuments
        {
            get { return _serialNumberListForDocuments; }
            set
            {
                _serialNumberListForDocuments = value;
                RaisePropertyChanged(() => SerialNumberListForDocuments);
            }
        }

        /// <summary>
        /// Wraps a freshly created ODSGasSupplytoShipDetail, so every getter has an Entity to read;
        /// isStartMarkingDirty is forwarded to the base together with the fixed arguments.
        /// </summary>
        public ODSGasSupplytoShipDetailViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new ODSGasSupplytoShipDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Forwards only the entity and context, so the base's defaults apply to the remaining
        /// options; validations are registered as in the other constructors.
        /// </summary>
        public ODSGasSupplytoShipDetailViewModel(ODSGasSupplytoShipDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        /// <summary>
        /// isNew goes only to the base; this constructor does not write the entity's IsNewEntity
        /// flag.
        /// </summary>
        public ODSGasSupplytoShipDetailViewModel(ODSGasSupplytoShipDetail entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isNew)
            : base(entity, context, isNew)
        {
            OnInitialised();
        }
    }
}
