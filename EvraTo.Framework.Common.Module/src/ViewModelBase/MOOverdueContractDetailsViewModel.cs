/*
 * Wraps an MOOverdueContractDetails entity so one overdue contract row can be bound and edited:
 * crew identity and names, vessel, rank, contract and extension lengths with their units, dates,
 * agreement and lock flags. Each entity-backed property reads and writes Entity directly, calls
 * AddConditionalIsDirty only when the stored value changes, and raises notification on every
 * assignment while an entity exists. Three display strings are kept separately in private fields.
 * SetDetails builds them from the entity-backed properties: a full name and two "length unit"
 * labels. Both constructors call OnInitialised after the base has the entity.
 */
using System;
using Telerik.Windows.Controls;
using GalaSoft.MvvmLight.Command;
using System.Linq.Expressions;
using System.Windows;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class MOOverdueContractDetailsViewModel : BaseEntityWrapper<MOOverdueContractDetails>
    {
        #region Properties

        /// <summary>
        /// To access "MO.OverdueContractDetails.CrewId" property
        /// </summary>
        public String CrewId
        {
            // With no entity, this and every other reference-type or nullable property here
            // returns null.
            get { return Entity != null ? Entity.CrewId : null; }
            set
            {
                // Assignments made without an entity are dropped silently, and no notification is
                // raised.
                if (Entity != null)
                {
                    // For strings, Object.Equals compares content and is case-sensitive, so a
                    // change in case alone counts as a change.
                    if (!Object.Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }
        /// <summary>
        /// To access "MO.OverdueContractDetails.VesselId" property
        /// </summary>
        public String VesselId
        {
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        /// <summary>
        /// To access "MO.OverdueContractDetails.VesName" property
        /// </summary>
        public String VesName
        {
            get { return Entity != null ? Entity.VesName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesName, value))
                    {
                        Entity.VesName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesName);
                }
            }
        }
        /// <summary>
        /// To access "MO.OverdueContractDetails.CrewPCN" property
        /// </summary>
        public String CrewPCN
        {
            get { return Entity != null ? Entity.CrewPCN : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CrewPCN, value))
                    {
                        Entity.CrewPCN = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPCN);
                }
            }
        }
        /// <summary>
        /// To access "MO.OverdueContractDetails.FirstName" property
        /// </summary>
        public String FirstName
        {
            get { return Entity != null ? Entity.FirstName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FirstName, value))
                    {
                        Entity.FirstName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FirstName);
                }
            }
        }
        /// <summary>
        /// To access "MO.OverdueContractDetails.MiddleName" property
        /// </summary>
        public String MiddleName
        {
            get { return Entity != null ? Entity.MiddleName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.MiddleName, value))
                    {
                        Entity.MiddleName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MiddleName);
                }
            }
        }
        /// <summary>
        /// To access "MO.OverdueContractDetails.LastName" property
        /// </summary>
        public String LastName
        {
            get { return Entity != null ? Entity.LastName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LastName, value))
                    {
                        Entity.LastName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastName);
                }
            }
        }
        /// <summary>
        /// To access "MO.OverdueContractDetails.RankDescription" property
        /// </summary>
        public String RankDescription
        {
            get { return Entity != null ? Entity.RankDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }
        /// <summary>
        /// To access "MO.OverdueContractDetails.ServiceExtension" property
        /// </summary>
        public Int32? ServiceExtension
        {
            // Stays nullable, so an unset extension reaches SetDetails as null and is shown as "0"
            // rather than a number with a unit.
            get { return Entity != null ? Entity.ServiceExtension : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ServiceExtension, value))
                    {
                        Entity.ServiceExtension = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ServiceExtension);
                }
            }
        }
        /// <summary>
        /// To access "MO.OverdueContractDetails.ServiceExtensionUnit" property
        /// </summary>
        public String ServiceExtensionUnit
        {
            get { return Entity != null ? Entity.ServiceExtensionUnit : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ServiceExtensionUnit, value))
                    {
                        Entity.ServiceExtensionUnit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ServiceExtensionUnit);
                }
            }
        }
        /// <summary>
        /// To access "MO.OverdueContractDetails.ServiceEndDate" property
        /// </summary>
        public DateTime? ServiceEndDate
        {
            // Object.Equals on DateTime compares ticks only, so a value that differs only in Kind
            // counts as unchanged and does not call AddConditionalIsDirty.
            get { return Entity != null ? Entity.ServiceEndDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ServiceEndDate, value))
                    {
                        Entity.ServiceEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ServiceEndDate);
                }
            }
        }
        /// <summary>
        /// To access "MO.OverdueContractDetails.OverdueDays" property
        /// </summary>
        public Int32? OverdueDays
        {
            get { return Entity != null ? Entity.OverdueDays : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OverdueDays, value))
                    {
                        Entity.OverdueDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OverdueDays);
                }
            }
        }
        /// <summary>
        /// To access "MO.OverdueContractDetails.ContractLength" property
        /// </summary>
        public Int32? ContractLength
        {
            get { return Entity != null ? Entity.ContractLength : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ContractLength, value))
                    {
                        Entity.ContractLength = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContractLength);
                }
            }
        }
        /// <summary>
        /// To access "MO.OverdueContractDetails.ContractLengthUnit" property
        /// </summary>
        public String ContractLengthUnit
        {
            get { return Entity != null ? Entity.ContractLengthUnit : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ContractLengthUnit, value))
                    {
                        Entity.ContractLengthUnit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContractLengthUnit);
                }
            }
        }
        /// <summary>
        /// To access "MO.OverdueContractDetails.ReasonDescription" property
        /// </summary>
        public String ReasonDescription
        {
            get { return Entity != null ? Entity.ReasonDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ReasonDescription, value))
                    {
                        Entity.ReasonDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReasonDescription);
                }
            }
        }
        /// <summary>
        /// To access "MO.OverdueContractDetails.IsAgreed" property
        /// </summary>
        public Boolean? IsAgreed
        {
            // Three-state value: null, false and true are each distinct, so changing from null to
            // false counts as a change.
            get { return Entity != null ? Entity.IsAgreed : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsAgreed, value))
                    {
                        Entity.IsAgreed = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsAgreed);
                }
            }
        }
        /// <summary>
        /// To access "MO.OverdueContractDetails.ValidTillDate" property
        /// </summary>
        public DateTime? ValidTillDate
        {
            get { return Entity != null ? Entity.ValidTillDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ValidTillDate, value))
                    {
                        Entity.ValidTillDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ValidTillDate);
                }
            }
        }
        /// <summary>
        /// To access "MO.OverdueContractDetails.IsCrewLock" property
        /// </summary>
        public Boolean IsCrewLock
        {
            // Non-nullable, so a missing entity reads as false, the same as an unlocked entity.
            get { return Entity != null ? Entity.IsCrewLock : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsCrewLock, value))
                    {
                        Entity.IsCrewLock = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCrewLock);
                }
            }
        }
        /// <summary>
        /// To access "MO.OverdueContractDetails.IsExtensionAuthorization" property
        /// </summary>
        public Boolean IsExtensionAuthorization
        {
            get { return Entity != null ? Entity.IsExtensionAuthorization : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsExtensionAuthorization, value))
                    {
                        Entity.IsExtensionAuthorization = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsExtensionAuthorization);
                }
            }
        }
        #endregion

        #region View Data Properties

        /// <summary>
        /// Display-only backing fields. They are filled through their properties, never written to
        /// Entity, and not refreshed by the entity-backed setters. For example, changing LastName
        /// leaves CrewFullName as it was.
        /// </summary>
        private string _crewFullName;

        private string _extensionLengthMerge;

        private string _contractLengthMerge;
       #endregion

        /// <summary>
        /// Creates a new empty MOOverdueContractDetails and passes the three flags to the base
        /// unchanged before initialisation runs.
        /// </summary>
        public MOOverdueContractDetailsViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new MOOverdueContractDetails(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Wraps an existing entity with the base's default options before initialisation runs.
        /// </summary>
        public MOOverdueContractDetailsViewModel(MOOverdueContractDetails entity, INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }
        
        /// <summary>
        /// Rebuilds all three display strings from the current entity-backed values. Each
        /// assignment goes through a property setter, so each one raises its own notification. With
        /// no entity, every input is null, which gives an empty name and "0" for both lengths.
        /// </summary>
        private void SetDetails()
        {
            // A null, empty or whitespace LastName gives an empty name, whatever the other parts
            // are. Otherwise LastName "Last", FirstName "First" and a null MiddleName give "Last,
            // First " with a trailing space.
            CrewFullName = string.IsNullOrWhiteSpace(LastName) ? string.Empty : $"{LastName}, {FirstName} {MiddleName}";
            // The check is HasValue, not non-zero. A length of 6 with unit "Months" gives "6
            // Months", a length of 0 gives "0 Months", and a null length gives a bare "0" with no
            // unit.
            ContractLengthMerge = ContractLength.HasValue ? $"{ContractLength.Value} {ContractLengthUnit}":"0";
            // Built the same way as the contract length: a null extension gives "0", and a null
            // unit leaves a trailing space after the number.
            ExtensionLengthMerge = ServiceExtension.HasValue ? $"{ServiceExtension.Value} {ServiceExtensionUnit}" : "0";
        }

        public string CrewFullName
        {
            get { return _crewFullName; }
            // Only stores the value and notifies. It does not compare values or call
            // AddConditionalIsDirty, so display fields never affect the wrapper's dirty tracking.
            set
            {
                _crewFullName = value;
                RaisePropertyChanged(() => CrewFullName);
            }
        }

        public string ExtensionLengthMerge
        {
            // Same as CrewFullName: assigning only raises notification and never marks the
            // wrapper.
            get { return _extensionLengthMerge; }
            set
            {
                _extensionLengthMerge = value;
                RaisePropertyChanged(() => ExtensionLengthMerge);
            }
        }

        public string ContractLengthMerge
        {
            // Same as CrewFullName: assigning only raises notification and never marks the
            // wrapper.
            get { return _contractLengthMerge; }
            set
            {
                _contractLengthMerge = value;
                RaisePropertyChanged(() => ContractLengthMerge);
            }
        }
    }
}
