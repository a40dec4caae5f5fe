/*
 * Wraps an IncidentDetailedInc record for data binding: each public property reads through to the
 * wrapped Entity, and its setter writes back only while an Entity is present. A setter marks the
 * wrapper dirty only when the value really changed, but raises a change notification either way.
 * On initialisation the wrapper registers validators for the damage description and the two spill
 * quantities. It then builds an IncidentCommon helper from the report type, status and vessel type
 * when those are loaded, turns unset yes/no flags into false, and clears the dirty state. The
 * validators report errors only when _isFromEventDetails is set and IncidentCommon marks the
 * report as an incident. Saving is delegated to VesselHazoccService, and Cleanup drops the
 * IncidentCommon helper before the base cleanup runs.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using System.Threading.Tasks;

    using GalaSoft.MvvmLight.Command;

    using SD.LLBLGen.Pro.ORMSupportClasses;

    using EvraTo.Contracts.DtoClasses;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.DataServices.Shared.Common;

    using System.Windows;
    using System.Windows.Controls;
    using Contracts;

    using Telerik.Windows.Controls;

    using System.Threading;
    using IncidentDetailedIncTypes = EvraTo.Contracts.DtoClasses.IncidentDetailedIncTypes;

    public partial class IncidentDetailedIncViewModel : BaseEntityWrapper<IncidentDetailedInc>
    {
        #region Members

        private string _reportTitle;
        /// <summary>
        /// Backing store for IncidentCommon; it starts as null, OnInitialised assigns it only when
        /// IsValidReport holds, and Cleanup resets it to null.
        /// </summary>
        private IncidentCommon _incidentCommon;
        /// <summary>
        /// Gates all three validators: while it is false, ValidateDamageDesc,
        /// ValidateImrOilLtrsDeck and ValidateImrOilLtrsSea return an empty string whatever the
        /// field values are.
        /// </summary>
        private bool _isFromEventDetails;
        #endregion

        #region Properties

        /// <summary>
        /// Every entity-backed property below follows this shape. The getter yields null when no
        /// Entity is loaded, and the setter then ignores the value entirely and raises no
        /// notification. With an Entity, object.Equals decides whether the value changed; only then
        /// is the entity written and AddConditionalIsDirty called. PropertyChanged is raised even
        /// for an unchanged value.
        /// </summary>
        public string IncompleteTabName
        {
            get { return this.Entity?.IncompleteTabName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IncompleteTabName, value))
                    {
                        this.Entity.IncompleteTabName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IncompleteTabName);
                }
            }
        }

        public string ClassificationDescription
        {
            get { return this.Entity?.ClassificationDescription; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ClassificationDescription, value))
                    {
                        this.Entity.ClassificationDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ClassificationDescription);
                }
            }
        }

        public string ClassificationId
        {
            get { return this.Entity?.ClassificationId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ClassificationId, value))
                    {
                        this.Entity.ClassificationId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ClassificationId);
                }
            }
        }

        /// <summary>
        /// Checked by ValidateDamageDesc, which treats null, empty and whitespace-only text alike
        /// as blank, so a value such as three spaces fails the rule whenever the rule applies.
        /// </summary>
        public string DamageDesc
        {
            get { return this.Entity?.DamageDesc; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DamageDesc, value))
                    {
                        this.Entity.DamageDesc = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DamageDesc);
                }
            }
        }

        public string Depart
        {
            get { return this.Entity?.Depart; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Depart, value))
                    {
                        this.Entity.Depart = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Depart);
                }
            }
        }

        public string DutyStatus
        {
            get { return this.Entity?.DutyStatus; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DutyStatus, value))
                    {
                        this.Entity.DutyStatus = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DutyStatus);
                }
            }
        }

        public string EnvironComments
        {
            get { return this.Entity?.EnvironComments; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EnvironComments, value))
                    {
                        this.Entity.EnvironComments = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.EnvironComments);
                }
            }
        }

        public string ImmedActionTaken
        {
            get { return this.Entity?.ImmedActionTaken; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ImmedActionTaken, value))
                    {
                        this.Entity.ImmedActionTaken = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ImmedActionTaken);
                }
            }
        }

        public string ImrDamage
        {
            get { return this.Entity?.ImrDamage; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ImrDamage, value))
                    {
                        this.Entity.ImrDamage = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ImrDamage);
                }
            }
        }

        /// <summary>
        /// Nullable flag; SetRadioButtonValues replaces a null here with false during
        /// initialisation, but this setter still accepts null afterwards and stores it.
        /// </summary>
        public bool? ImrDamaged
        {
            get { return this.Entity?.ImrDamaged; }
            set
            {
                if (this.Entity != null)
                {
                    // object.Equals boxes both nullable values, so null against null counts as
                    // unchanged, while null against false counts as a change and marks the wrapper
                    // dirty.
                    if (!object.Equals(this.Entity.ImrDamaged, value))
                    {
                        this.Entity.ImrDamaged = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ImrDamaged);
                }
            }
        }

        /// <summary>
        /// Also given false in place of null by SetRadioButtonValues.
        /// </summary>
        public bool? ImrDamagedThirdParty
        {
            get { return this.Entity?.ImrDamagedThirdParty; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ImrDamagedThirdParty, value))
                    {
                        this.Entity.ImrDamagedThirdParty = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ImrDamagedThirdParty);
                }
            }
        }

        public string ImrDamagedThirdPartyDesc
        {
            get { return this.Entity?.ImrDamagedThirdPartyDesc; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ImrDamagedThirdPartyDesc, value))
                    {
                        this.Entity.ImrDamagedThirdPartyDesc = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ImrDamagedThirdPartyDesc);
                }
            }
        }

        public string ImrDeckOther
        {
            get { return this.Entity?.ImrDeckOther; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ImrDeckOther, value))
                    {
                        this.Entity.ImrDeckOther = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ImrDeckOther);
                }
            }
        }

        /// <summary>
        /// Another flag that SetRadioButtonValues turns from null into false.
        /// </summary>
        public bool? ImrDrugsFactor
        {
            get { return this.Entity?.ImrDrugsFactor; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ImrDrugsFactor, value))
                    {
                        this.Entity.ImrDrugsFactor = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ImrDrugsFactor);
                }
            }
        }

        public string ImrId
        {
            get { return this.Entity?.ImrId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ImrId, value))
                    {
                        this.Entity.ImrId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ImrId);
                }
            }
        }

        /// <summary>
        /// Spill quantity on deck; ValidateImrOilLtrsDeck rejects only null here, so null means not
        /// entered while 0 is a valid entry.
        /// </summary>
        public float? ImrOilLtrsDeck
        {
            get { return this.Entity?.ImrOilLtrsDeck; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ImrOilLtrsDeck, value))
                    {
                        this.Entity.ImrOilLtrsDeck = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ImrOilLtrsDeck);
                }
            }
        }

        /// <summary>
        /// Spill quantity to sea, checked by ValidateImrOilLtrsSea under the same null-only rule as
        /// the deck quantity.
        /// </summary>
        public float? ImrOilLtrsSea
        {
            get { return this.Entity?.ImrOilLtrsSea; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ImrOilLtrsSea, value))
                    {
                        this.Entity.ImrOilLtrsSea = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ImrOilLtrsSea);
                }
            }
        }

        public string ImrPolutionDeck
        {
            get { return this.Entity?.ImrPolutionDeck; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ImrPolutionDeck, value))
                    {
                        this.Entity.ImrPolutionDeck = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ImrPolutionDeck);
                }
            }
        }

        public string ImrPolutionSea
        {
            get { return this.Entity?.ImrPolutionSea; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ImrPolutionSea, value))
                    {
                        this.Entity.ImrPolutionSea = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ImrPolutionSea);
                }
            }
        }

        public string ImrSeaOther
        {
            get { return this.Entity?.ImrSeaOther; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ImrSeaOther, value))
                    {
                        this.Entity.ImrSeaOther = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ImrSeaOther);
                }
            }
        }

        public string ImrShipOperation
        {
            get { return this.Entity?.ImrShipOperation; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ImrShipOperation, value))
                    {
                        this.Entity.ImrShipOperation = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ImrShipOperation);
                }
            }
        }

        /// <summary>
        /// DateTime is not nullable, so with no Entity the getter returns default(DateTime),
        /// DateTime.MinValue, and a missing Entity reads the same as a real MinValue date.
        /// </summary>
        public DateTime IncDate
        {
            get { return this.Entity != null ? this.Entity.IncDate : default; }
            set
            {
                if (this.Entity != null)
                {
                    // DateTime equality compares ticks and ignores Kind, so assigning the same
                    // instant with a different Kind counts as unchanged and is not written.
                    if (!object.Equals(this.Entity.IncDate, value))
                    {
                        this.Entity.IncDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IncDate);
                }
            }
        }

        public string IncManDetIncReportsIdiId
        {
            get { return this.Entity?.IncManDetIncReportsIdiId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IncManDetIncReportsIdiId, value))
                    {
                        this.Entity.IncManDetIncReportsIdiId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IncManDetIncReportsIdiId);
                }
            }
        }

        public string IncManDetIncReportsIdiUpdatedBy
        {
            get { return this.Entity?.IncManDetIncReportsIdiUpdatedBy; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IncManDetIncReportsIdiUpdatedBy, value))
                    {
                        this.Entity.IncManDetIncReportsIdiUpdatedBy = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IncManDetIncReportsIdiUpdatedBy);
                }
            }
        }

        /// <summary>
        /// Like IncDate, this returns default(DateTime) when no Entity is loaded.
        /// </summary>
        public DateTime IncManDetIncReportsIdiUpdatedOn
        {
            get { return this.Entity != null ? this.Entity.IncManDetIncReportsIdiUpdatedOn : default; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IncManDetIncReportsIdiUpdatedOn, value))
                    {
                        this.Entity.IncManDetIncReportsIdiUpdatedOn = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IncManDetIncReportsIdiUpdatedOn);
                }
            }
        }

        public string PlaceAcc
        {
            get { return this.Entity?.PlaceAcc; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PlaceAcc, value))
                    {
                        this.Entity.PlaceAcc = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.PlaceAcc);
                }
            }
        }

        public string PlanningComments
        {
            get { return this.Entity?.PlanningComments; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PlanningComments, value))
                    {
                        this.Entity.PlanningComments = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.PlanningComments);
                }
            }
        }

        /// <summary>
        /// PortId and PortName are stored separately; setting one here does not touch the other.
        /// </summary>
        public string PortId
        {
            get { return this.Entity?.PortId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PortId, value))
                    {
                        this.Entity.PortId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.PortId);
                }
            }
        }

        public string PortName
        {
            get { return this.Entity?.PortName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PortName, value))
                    {
                        this.Entity.PortName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.PortName);
                }
            }
        }

        /// <summary>
        /// The last of the four flags that SetRadioButtonValues turns from null into false.
        /// </summary>
        public bool? ProtestNote
        {
            get { return this.Entity?.ProtestNote; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ProtestNote, value))
                    {
                        this.Entity.ProtestNote = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ProtestNote);
                }
            }
        }

        public string Rank
        {
            get { return this.Entity?.Rank; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Rank, value))
                    {
                        this.Entity.Rank = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Rank);
                }
            }
        }

        /// <summary>
        /// Another non-nullable date; it reads default(DateTime) without an Entity.
        /// </summary>
        public DateTime RepDate
        {
            get { return this.Entity != null ? this.Entity.RepDate : default; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RepDate, value))
                    {
                        this.Entity.RepDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.RepDate);
                }
            }
        }

        public string ReportedTo
        {
            get { return this.Entity?.ReportedTo; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ReportedTo, value))
                    {
                        this.Entity.ReportedTo = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ReportedTo);
                }
            }
        }

        /// <summary>
        /// Passed as the status argument when OnInitialised builds IncidentCommon; this setter does
        /// not rebuild the helper, so IncidentCommon keeps the status it was built with.
        /// </summary>
        public string ReportStatusId
        {
            get { return this.Entity?.ReportStatusId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ReportStatusId, value))
                    {
                        this.Entity.ReportStatusId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ReportStatusId);
                }
            }
        }

        /// <summary>
        /// The text IsOfType searches; matching is by substring, so any description that contains a
        /// given fragment counts as that type.
        /// </summary>
        public string ReportTypeDescription
        {
            get { return this.Entity?.ReportTypeDescription; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ReportTypeDescription, value))
                    {
                        this.Entity.ReportTypeDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ReportTypeDescription);
                }
            }
        }

        /// <summary>
        /// One of the IsValidReport conditions: a null, empty or whitespace id keeps IncidentCommon
        /// from being built. A later change here does not rebuild IncidentCommon either.
        /// </summary>
        public string ReportTypeId
        {
            get { return this.Entity?.ReportTypeId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ReportTypeId, value))
                    {
                        this.Entity.ReportTypeId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ReportTypeId);
                }
            }
        }

        public string SeverityId
        {
            get { return this.Entity?.SeverityId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SeverityId, value))
                    {
                        this.Entity.SeverityId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.SeverityId);
                }
            }
        }

        public string ShipRefNo
        {
            get { return this.Entity?.ShipRefNo; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ShipRefNo, value))
                    {
                        this.Entity.ShipRefNo = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ShipRefNo);
                }
            }
        }

        public string StatusDescription
        {
            get { return this.Entity?.StatusDescription; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.StatusDescription, value))
                    {
                        this.Entity.StatusDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.StatusDescription);
                }
            }
        }

        public string TypeAcc
        {
            get { return this.Entity?.TypeAcc; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.TypeAcc, value))
                    {
                        this.Entity.TypeAcc = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.TypeAcc);
                }
            }
        }

        public string TypeInj
        {
            get { return this.Entity?.TypeInj; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.TypeInj, value))
                    {
                        this.Entity.TypeInj = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.TypeInj);
                }
            }
        }

        public string UpdatedBy
        {
            get { return this.Entity?.UpdatedBy; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.UpdatedBy, value))
                    {
                        this.Entity.UpdatedBy = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.UpdatedBy);
                }
            }
        }

        /// <summary>
        /// Reads default(DateTime) when no Entity is loaded, like the other date properties.
        /// </summary>
        public DateTime UpdatedOn
        {
            get { return this.Entity != null ? this.Entity.UpdatedOn : default; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.UpdatedOn, value))
                    {
                        this.Entity.UpdatedOn = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.UpdatedOn);
                }
            }
        }

        public string VesEquipComments
        {
            get { return this.Entity?.VesEquipComments; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesEquipComments, value))
                    {
                        this.Entity.VesEquipComments = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VesEquipComments);
                }
            }
        }

        public string VesparticularPtrName
        {
            get { return this.Entity?.VesparticularPtrName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesparticularPtrName, value))
                    {
                        this.Entity.VesparticularPtrName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VesparticularPtrName);
                }
            }
        }

        /// <summary>
        /// A nested DTO rather than a scalar: object.Equals uses the type's own Equals, which is
        /// reference identity unless the type overrides it, so an equal but distinct instance may
        /// still count as a change. IsValidReport also requires its Vestype to be non-null.
        /// </summary>
        public IncidentDetailedIncTypes.Vessel Vessel
        {
            get { return this.Entity?.Vessel; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Vessel, value))
                    {
                        this.Entity.Vessel = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Vessel);
                }
            }
        }

        /// <summary>
        /// IsValidReport looks only at Vessel, never at this id. This setter writes only VesselId
        /// and leaves the Vessel object as it was.
        /// </summary>
        public string VesselId
        {
            get { return this.Entity?.VesselId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        public string VesselName
        {
            get { return this.Entity?.VesselName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselName, value))
                    {
                        this.Entity.VesselName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VesselName);
                }
            }
        }
        #endregion

        /// <summary>
        /// Prepares a freshly loaded report; the order matters because later steps rely on the
        /// validators and IncidentCommon being in place, and the dirty flag must be cleared only
        /// after every default has been written.
        /// </summary>
        private void OnInitialised()
        {
            this.CreateValidations();

            // IsValidReport confirms that Vessel and Vessel.Vestype are non-null, which keeps the
            // VtyDesc read below from throwing.
            if (this.IsValidReport)
            {
                // Built from the type, status and vessel type current at this moment. When the
                // report is not valid, IncidentCommon is not assigned here; while it stays null
                // the incident-only validators return no errors.
                this.IncidentCommon = new IncidentCommon(
                   this.ReportTypeId,
                   this.ReportStatusId,
                   null, Vessel.Vestype.VtyDesc);
            }


            // Writes to Entity directly rather than through the setters, so any flag it fills in
            // is not recorded through AddConditionalIsDirty.
            SetRadioButtonValues();

            // Runs last so the loaded report starts unmodified, whatever the steps above changed.
            this.ClearIsDirty();
        }


        /// <summary>
        /// Override of the base wrapper's save step. It passes the entity and cancellation token
        /// straight to VesselHazoccService.SaveIncidentDetInc and returns that UpdateResponse
        /// unchanged; no validation or status handling happens here.
        /// </summary>
        protected override async Task<UpdateResponse<IncidentDetailedInc>> ExecuteSave(
           IncidentDetailedInc entity, CancellationToken token)
        {
            return await this.VMService.DataService.VesselHazoccService.SaveIncidentDetInc(entity, token);
        }

        /// <summary>
        /// Turns each null yes/no flag into false and leaves any flag already true or false as it
        /// is. PropertyChanged is raised only for the flags it actually changed. With no Entity it
        /// does nothing.
        /// </summary>
        private void SetRadioButtonValues()
        {
            if (this.Entity != null)
            {
                if (!this.Entity.ImrDamaged.HasValue)
                {
                    this.Entity.ImrDamaged = false;
                    this.RaisePropertyChanged(() => this.ImrDamaged);
                }

                if (!this.Entity.ImrDrugsFactor.HasValue)
                {
                    this.Entity.ImrDrugsFactor = false;
                    this.RaisePropertyChanged(() => this.ImrDrugsFactor);
                }

                if (!this.Entity.ProtestNote.HasValue)
                {
                    this.Entity.ProtestNote = false;
                    this.RaisePropertyChanged(() => this.ProtestNote);
                }

                // Reads the flag through the property rather than from Entity directly; because
                // Entity is known to be non-null here, both give the same value.
                if (!this.ImrDamagedThirdParty.HasValue)
                {
                    this.Entity.ImrDamagedThirdParty = false;
                    this.RaisePropertyChanged(() => this.ImrDamagedThirdParty);
                }
            }
        }

        /// <summary>
        /// Returns true when ReportTypeDescription contains any of the given fragments, comparing
        /// case-insensitively under the current culture. For example, with the description "Near
        /// Miss Incident", IsOfType("injury", "incident") misses on the first fragment and finds
        /// "incident" at index 10, so it returns true. An empty argument list skips the loop and
        /// returns false.
        /// </summary>
        private bool IsOfType(params string[] incidentType)
        {
            bool result = false;
            for (int i = 0; i < incidentType.Length; i++)
            {
                // IndexOf returns -1 when the fragment is absent, so any index from 0 up is a
                // match. result is overwritten on each pass, which is why the loop has to break on
                // the first true.
                result = this.ReportTypeDescription.IndexOf(incidentType[i], 0, StringComparison.CurrentCultureIgnoreCase) > -1;
                if (result)
                {
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// The report's rules are the event detail rules; each applies only when its own
        /// conditions hold.
        /// </summary>
        private void CreateValidations()
        {
            this.CreateEventDetailsValidations();
        }

        /// <summary>
        /// Registers one validator per property; each validator returns either its error message or
        /// an empty string.
        /// </summary>
        private void CreateEventDetailsValidations()
        {
            this.AddPropertyValidation(() => this.ImrOilLtrsSea, this.ValidateImrOilLtrsSea);
            this.AddPropertyValidation(() => this.ImrOilLtrsDeck, this.ValidateImrOilLtrsDeck);
            this.AddPropertyValidation(() => this.DamageDesc, this.ValidateDamageDesc);
        }

        /// <summary>
        /// Yields the message only when all of these hold: _isFromEventDetails is set,
        /// IncidentCommon exists, IncidentCommon.IsIncident is true, and the text is null, empty or
        /// whitespace. Any other combination returns an empty string.
        /// </summary>
        private string ValidateDamageDesc()
        {
            if (_isFromEventDetails &&
                (this.IncidentCommon != null && this.IncidentCommon.IsIncident)
                && string.IsNullOrWhiteSpace(this.DamageDesc))
            {
                return "Damage details cannot be blank.";
            }

            return string.Empty;
        }

        /// <summary>
        /// Same gating as ValidateDamageDesc, but only null fails, so 0 litres passes, as does any
        /// other number.
        /// </summary>
        private string ValidateImrOilLtrsDeck()
        {
            if (_isFromEventDetails &&
              (this.IncidentCommon != null && this.IncidentCommon.IsIncident)
              && this.ImrOilLtrsDeck == null)
            {
                return "Spills contained on deck (ltr) cannot be blank.";
            }

            return string.Empty;
        }

        /// <summary>
        /// Mirror of the deck check, applied to ImrOilLtrsSea.
        /// </summary>
        private string ValidateImrOilLtrsSea()
        {
            if (_isFromEventDetails &&
                (this.IncidentCommon != null && this.IncidentCommon.IsIncident)
                && this.ImrOilLtrsSea == null)
            {
                return "Spills to Sea (ltr) cannot be blank.";
            }

            return string.Empty;
        }
        /// <summary>
        /// Releases the IncidentCommon helper through its property, so PropertyChanged fires with
        /// null, and then lets the base class clean up.
        /// </summary>
        public override void Cleanup()
        {
            // The null check avoids a redundant notification when no helper was ever built.
            if (this.IncidentCommon != null)
            {
                this.IncidentCommon = null;
            }


            base.Cleanup();
        }

        /// <summary>
        /// Not part of the entity: assigning it never marks the wrapper dirty. Every assignment
        /// raises PropertyChanged, even when the same instance or null is assigned again.
        /// </summary>
        public IncidentCommon IncidentCommon
        {
            get { return _incidentCommon; }
            set
            {
                _incidentCommon = value;
                RaisePropertyChanged(() => IncidentCommon);
            }
        }

        /// <summary>
        /// A report is valid once its type and its vessel with the vessel type are loaded; the
        /// incident flags are built from them.
        /// </summary>
        private bool IsValidReport
        {
            // The && chain short-circuits, so Vessel.Vestype is read only after Vessel is known to
            // be non-null; for example, a ReportTypeId of " " returns false without touching
            // Vessel.
            get { return !string.IsNullOrWhiteSpace(ReportTypeId) && Vessel != null && Vessel.Vestype != null; }
        }

    }
}
