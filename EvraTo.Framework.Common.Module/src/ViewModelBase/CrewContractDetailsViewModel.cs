/*
 * Wraps one CrewContractDetails entity as a bindable view model for a crew contract screen. Each
 * wrapper property reads straight from Entity. On a real change it writes back, asks the base to
 * mark the object dirty, and then raises PropertyChanged. A few setters also run hooks in between:
 * one calls SigningCompanyIdChanged subscribers, and others broadcast the new start date, end date
 * or pay basis type through the MVVM Light messenger, tagged with the NavigationContext ID. The
 * constructor fills a handful of display-only fields once and registers the single validation
 * rule. ExecuteSave, the override of the base save step, copies a subset of the entity into a
 * ContractDetails object for the crewing data service, and Cleanup detaches
 * SigningCompanyIdChanged subscribers before the base cleans up.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewContractDetailsViewModel : BaseEntityWrapper<CrewContractDetails>
    {
        /// <summary>
        /// A public delegate field rather than an event, so any holder can invoke or overwrite it.
        /// It is raised only when SigningCompanyId actually changes, and it is cleared in Cleanup.
        /// </summary>
        public EventHandler<CrewContractDetailsViewModel> SigningCompanyIdChanged;

        #region Setters & Getters

        /// <summary>
        /// Plain field-backed property with no Entity storage and no change notification, so it is
        /// not marked dirty and ExecuteSave does not send it. Assignments made after construction
        /// reach a bound view only if the view reads the value again, since nothing here raises
        /// PropertyChanged.
        /// </summary>
        private string _contractDuration;
        public string ContractDuration
        {
            get { return this._contractDuration; }
            set { this._contractDuration = value; }
        }

        /// <summary>
        /// Held only in this view model. It is not stored in Entity, never marked dirty, raises no
        /// PropertyChanged and is not part of the ContractDetails that ExecuteSave builds.
        /// </summary>
        private string _owningCompanyAddress;
        public string OwningCompanyAddress
        {
            get { return _owningCompanyAddress; }
            set { _owningCompanyAddress = value; }
        }

        /// <summary>
        /// Holds the status key or Id string exactly as OnInitialised produced it. No lookup to
        /// display text happens in this class, and assigning it raises no PropertyChanged.
        /// </summary>
        private string _contractStatusToDisplay;
        public string ContractStatusToDisplay
        {
            get { return this._contractStatusToDisplay; }
            set { this._contractStatusToDisplay = value; }
        }
        private string _contractAttachedFileName;
        /// <summary>
        /// Filled in OnInitialised from EttDescription and the extension of FileName. FileName
        /// itself is left untouched, and like the other plain fields this one has no notification.
        /// </summary>
        public string ContractAttachedFileName
        {
            get { return this._contractAttachedFileName; }
            set { _contractAttachedFileName = value; }
        }


        /// <summary>
        /// Every wrapper setter follows the same rule. The entity is updated and marked dirty only
        /// when the value differs, but PropertyChanged is raised on every assignment, including
        /// same-value ones.
        /// </summary>
        public DateTime? JoiningDate
        {
            // The null-conditional access makes every nullable wrapper return null while there is
            // no Entity, so a bound control shows an empty value rather than throwing.
            get { return Entity?.JoiningDate; }
            set
            {
                // With no Entity the assignment is dropped entirely. Nothing is stored, nothing is
                // marked dirty and no PropertyChanged is raised, so a bound control keeps whatever
                // it last displayed.
                if (Entity != null)
                {
                    // The static object.Equals boxes both sides. For DateTime? two nulls are
                    // equal, and two dates with the same ticks are equal even if their Kind
                    // differs, so changing only Kind, for example from Local to Utc, is neither
                    // stored nor marked dirty.
                    if (Equals(Entity.JoiningDate, value) != true)
                    {
                        Entity.JoiningDate = value;
                        // Reached only on a real change. The dirty request happens before
                        // PropertyChanged, so handlers of that notification run after the base has
                        // been told about the change.
                        AddConditionalIsDirty();
                    }
                    // The expression form takes the property name from a lambda that is checked at
                    // build time, so renaming the property keeps the notification name in step.
                    RaisePropertyChanged(() => this.JoiningDate);
                }
            }
        }

        /// <summary>
        /// Sent by ExecuteSave as LineupId. Its null check there also decides whether PortId and
        /// AgentId are sent for contracts whose status is not Cancelled, Rejected or Resigned.
        /// </summary>
        public string LineupId
        {
            get { return Entity?.LineupId; }
            set
            {
                if (Entity != null)
                {
                    // String comparison here is ordinal and case-sensitive, and null differs from
                    // empty. Example: setting "" over a null LineupId stores "" and marks dirty.
                    // ExecuteSave then sees a non-null lineup and sends PortId and AgendId as null
                    // unless the status is Cancelled, Rejected or Resigned.
                    if (Equals(Entity.LineupId, value) != true)
                    {
                        Entity.LineupId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LineupId);
                }
            }
        }

        /// <summary>
        /// ExecuteSave copies no value from this name into ContractDetails. Only LineupId goes to
        /// the service.
        /// </summary>
        public string LineupName
        {
            get { return Entity?.LineupName; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.LineupName, value) != true)
                    {
                        Entity.LineupName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LineupName);
                }
            }
        }

        /// <summary>
        /// Sent by ExecuteSave under the service field name AgendId, and only when the status is
        /// Cancelled, Rejected or Resigned, or when LineupId is null. A contract with a lineup in
        /// any other status sends AgendId as null, while the same contract with LineupId null sends
        /// its AgentId.
        /// </summary>
        public string AgentId
        {
            get { return Entity?.AgentId; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.AgentId, value) != true)
                    {
                        Entity.AgentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AgentId);
                }
            }
        }

        /// <summary>
        /// Display text only. ExecuteSave does not read it, and setting it does not change AgentId.
        /// </summary>
        public string AgentName
        {
            get { return Entity?.AgentName; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.AgentName, value) != true)
                    {
                        Entity.AgentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AgentName);
                }
            }
        }

        /// <summary>
        /// Sent by ExecuteSave under the service field name Notes, read from its entity argument.
        /// </summary>
        public string ContractNote
        {
            get { return Entity?.ContractNote; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.ContractNote, value) != true)
                    {
                        Entity.ContractNote = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ContractNote);
                }
            }
        }

        /// <summary>
        /// Sent under the same name. The OwningCompany text below and the OwningCompanyAddress
        /// field are not sent, and changing the Id here does not update either of them.
        /// </summary>
        public string OwningCompanyId
        {
            get { return Entity?.OwningCompanyId; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.OwningCompanyId, value) != true)
                    {
                        Entity.OwningCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OwningCompanyId);
                }
            }
        }

        public string OwningCompany
        {
            get { return Entity?.OwningCompany; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.OwningCompany, value) != true)
                    {
                        Entity.OwningCompany = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OwningCompany);
                }
            }
        }

        /// <summary>
        /// Sent as RegisteredOwnerId. The RegisteredOwner text below is stored on Entity only.
        /// </summary>
        public string RegisteredOwnerId
        {
            get { return Entity?.RegisteredOwnerId; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.RegisteredOwnerId, value) != true)
                    {
                        Entity.RegisteredOwnerId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RegisteredOwnerId);
                }
            }
        }

        public string RegisteredOwner
        {
            get { return Entity?.RegisteredOwner; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.RegisteredOwner, value) != true)
                    {
                        Entity.RegisteredOwner = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RegisteredOwner);
                }
            }
        }

        

        /// <summary>
        /// Sent under a different service field name, MLCCompanyId, so searching the mapping for
        /// MLCOwnerId will not find it.
        /// </summary>
        public string MLCOwnerId
        {
            get { return Entity?.MLCOwnerId; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.MLCOwnerId, value) != true)
                    {
                        Entity.MLCOwnerId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MLCOwnerId);
                }
            }
        }


        public string MLCOwner
        {
            get { return Entity?.MLCOwner; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.MLCOwner, value) != true)
                    {
                        Entity.MLCOwner = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MLCOwner);
                }
            }
        }

        /// <summary>
        /// One of the company Ids that ExecuteSave sends under the same name. The PrincipalCompany
        /// text below is not sent.
        /// </summary>
        public string PrincipalCompanyId
        {
            get { return Entity?.PrincipalCompanyId; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.PrincipalCompanyId, value) != true)
                    {
                        Entity.PrincipalCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PrincipalCompanyId);
                }
            }
        }

        public string PrincipalCompany
        {
            get { return Entity?.PrincipalCompany; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.PrincipalCompany, value) != true)
                    {
                        Entity.PrincipalCompany = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PrincipalCompany);
                }
            }
        }


        /// <summary>
        /// The only setter that raises SigningCompanyIdChanged. It fires after the dirty mark and
        /// before PropertyChanged, and only on a real change.
        /// </summary>
        public string SigningCompanyId
        {
            get { return Entity?.SigningCompanyId; }
            set
            {
                if (Entity != null)
                {
                    // Subscribers are called only inside this branch, so re-assigning the same Id,
                    // for example from a refreshed list, does not call them again.
                    if (Equals(Entity.SigningCompanyId, value) != true)
                    {
                        Entity.SigningCompanyId = value;
                        AddConditionalIsDirty();
                        // Handlers run synchronously and read the new SigningCompanyId from this
                        // view model. If one throws, the exception leaves the setter, Entity keeps
                        // the new value and the dirty request, and PropertyChanged for
                        // SigningCompanyId is skipped.
                        OnSigningCompanyIdChanged();
                    }
                    RaisePropertyChanged(() => this.SigningCompanyId);
                }
            }
        }

        /// <summary>
        /// This text name is not linked to SigningCompanyId: changing one never updates the other,
        /// and only the Id is sent by ExecuteSave.
        /// </summary>
        public string SigningCompany
        {
            get { return Entity?.SigningCompany; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.SigningCompany, value) != true)
                    {
                        Entity.SigningCompany = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SigningCompany);
                }
            }
        }


        /// <summary>
        /// Sent as SigningManagerId. The manager name and email below are stored on Entity only.
        /// </summary>
        public string SigningManagerId
        {
            get { return Entity?.SigningManagerId; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.SigningManagerId, value) != true)
                    {
                        Entity.SigningManagerId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SigningManagerId);
                }
            }
        }

        public string SigningManager
        {
            get { return Entity?.SigningManager; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.SigningManager, value) != true)
                    {
                        Entity.SigningManager = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SigningManager);
                }
            }
        }

        /// <summary>
        /// Stored on Entity only. No format check is registered for it, because CreateValidations
        /// adds a rule for PayBasisContractTypeId alone.
        /// </summary>
        public string SigningManagerEmail
        {
            get { return Entity?.SigningManagerEmail; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.SigningManagerEmail, value) != true)
                    {
                        Entity.SigningManagerEmail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SigningManagerEmail);
                }
            }
        }

        /// <summary>
        /// Sent by ExecuteSave as ServiceContractTypeId. No validation rule is attached, so a null
        /// or empty value is passed to the service as it is.
        /// </summary>
        public string ContractTypeId
        {
            get { return Entity?.ContractTypeId; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.ContractTypeId, value) != true)
                    {
                        Entity.ContractTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ContractTypeId);
                }
            }
        }

        public string ContractType
        {
            get { return Entity?.ContractType; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.ContractType, value) != true)
                    {
                        Entity.ContractType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ContractType);
                }
            }
        }

        /// <summary>
        /// Changing the length or its units runs the matching change hook. ContractDuration is not
        /// recomputed here.
        /// </summary>
        public int? ContractLength
        {
            get { return Entity?.ContractLength; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.ContractLength, value) != true)
                    {
                        Entity.ContractLength = value;
                        AddConditionalIsDirty();
                        // Partial method hook that runs after the dirty request and before
                        // PropertyChanged. If no body is declared for it anywhere in the class, C#
                        // rules drop the call and the setter behaves like the plain ones.
                        OnContractLengthChanged();
                    }
                    RaisePropertyChanged(() => this.ContractLength);
                }
            }
        }

        /// <summary>
        /// Sent under the singular service field name ContractLengthUnit.
        /// </summary>
        public string ContractLengthUnits
        {
            get { return Entity?.ContractLengthUnits; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.ContractLengthUnits, value) != true)
                    {
                        Entity.ContractLengthUnits = value;
                        AddConditionalIsDirty();
                        // The units string is passed through unchanged, so "Months" and "months"
                        // count as different values and each switch between them runs this hook.
                        OnContractLengthUnitsChanged();
                    }
                    RaisePropertyChanged(() => this.ContractLengthUnits);
                }
            }
        }

        /// <summary>
        /// Sent unchanged as EngagementPlace.
        /// </summary>
        public string EngagementPlace
        {
            get { return Entity?.EngagementPlace; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.EngagementPlace, value) != true)
                    {
                        Entity.EngagementPlace = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EngagementPlace);
                }
            }
        }

        /// <summary>
        /// Sent as WageStart with whatever time part and Kind the entity holds. No date truncation
        /// happens here.
        /// </summary>
        public DateTime? WageStart
        {
            get { return Entity?.WageStart; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.WageStart, value) != true)
                    {
                        Entity.WageStart = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.WageStart);
                }
            }
        }

        /// <summary>
        /// Sent by ExecuteSave under the service field name LastSeniority, so the names on the two
        /// sides do not match. NextSeniorityDate is a separate field and is not sent.
        /// </summary>
        public DateTime? NextSeniority
        {
            get { return Entity?.NextSeniority; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.NextSeniority, value) != true)
                    {
                        Entity.NextSeniority = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.NextSeniority);
                }
            }
        }

        /// <summary>
        /// Read in OnInitialised for the display status, and in ExecuteSave both as
        /// ContractStatusId and to choose the PortId and AgendId rule. That choice uses exact
        /// string equality against EnumsHelper keys, so a status that differs only in case does not
        /// count as Cancelled, Rejected or Resigned.
        /// </summary>
        public string ContractStatusId
        {
            get { return Entity?.ContractStatusId; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.ContractStatusId, value) != true)
                    {
                        Entity.ContractStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ContractStatusId);
                }
            }
        }

        public string ContractStatus
        {
            get { return Entity?.ContractStatus; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.ContractStatus, value) != true)
                    {
                        Entity.ContractStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ContractStatus);
                }
            }
        }

        /// <summary>
        /// Sent by ExecuteSave under the service field name PayscaleItemId.
        /// </summary>
        public string PayScaleWageId
        {
            get { return Entity?.PayScaleWageId; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.PayScaleWageId, value) != true)
                    {
                        Entity.PayScaleWageId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PayScaleWageId);
                }
            }
        }

        /// <summary>
        /// For bool? the comparison treats null and false as different values, so clearing a stored
        /// false to null marks dirty and stores null.
        /// </summary>
        public bool? IsWageScalePersonal
        {
            get { return Entity?.IsWageScalePersonal; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.IsWageScalePersonal, value) != true)
                    {
                        Entity.IsWageScalePersonal = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsWageScalePersonal);
                }
            }
        }

        public string WageScaleHeaderDescription
        {
            get { return Entity?.WageScaleHeaderDescription; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.WageScaleHeaderDescription, value) != true)
                    {
                        Entity.WageScaleHeaderDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.WageScaleHeaderDescription);
                }
            }
        }

        /// <summary>
        /// Sent by ExecuteSave under the service field name PayrollContractId. The description and
        /// ConditionOfServiceType fields are stored on Entity only.
        /// </summary>
        public string ConditionOfServiceId
        {
            get { return Entity?.ConditionOfServiceId; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.ConditionOfServiceId, value) != true)
                    {
                        Entity.ConditionOfServiceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ConditionOfServiceId);
                }
            }
        }


        public string ConditionOfServiceDescription
        {
            get { return Entity?.ConditionOfServiceDescription; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.ConditionOfServiceDescription, value) != true)
                    {
                        Entity.ConditionOfServiceDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ConditionOfServiceDescription);
                }
            }
        }

        /// <summary>
        /// Stored on Entity only. ExecuteSave does not send a currency.
        /// </summary>
        public string Currency
        {
            get { return Entity?.Currency; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.Currency, value) != true)
                    {
                        Entity.Currency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Currency);
                }
            }
        }

        /// <summary>
        /// These audit fields live on Entity only. ExecuteSave sends neither LastUpdatedOn nor
        /// LastUpdatedBy, and a successful save does not refresh them because nothing is copied
        /// back from the response.
        /// </summary>
        public DateTime? LastUpdatedOn
        {
            get { return Entity?.LastUpdatedOn; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.LastUpdatedOn, value) != true)
                    {
                        Entity.LastUpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LastUpdatedOn);
                }
            }
        }

        public string LastUpdatedBy
        {
            get { return Entity?.LastUpdatedBy; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.LastUpdatedBy, value) != true)
                    {
                        Entity.LastUpdatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LastUpdatedBy);
                }
            }
        }

        /// <summary>
        /// ExecuteSave sends Version as null on every save and never reads this value.
        /// </summary>
        public int? CurrentVersion
        {
            get { return Entity?.CurrentVersion; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.CurrentVersion, value) != true)
                    {
                        Entity.CurrentVersion = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CurrentVersion);
                }
            }
        }


        /// <summary>
        /// ExecuteSave sends PortId only when the status is Cancelled, Rejected or Resigned, or
        /// when LineupId is null, and sends null otherwise. The same rule picks AgendId from
        /// AgentId. Example: status Resigned with a lineup set still sends the port.
        /// </summary>
        public string PortId
        {
            get { return Entity?.PortId; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.PortId, value) != true)
                    {
                        Entity.PortId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PortId);
                }
            }
        }

        /// <summary>
        /// Display text only. PortName and PortCountryId below are not sent; only PortId goes to
        /// the service.
        /// </summary>
        public string PortName
        {
            get { return Entity?.PortName; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.PortName, value) != true)
                    {
                        Entity.PortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PortName);
                }
            }
        }

        /// <summary>
        /// Sent by ExecuteSave as ContractDetailId. ExecuteSave makes no null check on it, so a
        /// null Id is passed to the service as it is.
        /// </summary>
        public string ContractId
        {
            get { return Entity?.ContractId; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.ContractId, value) != true)
                    {
                        Entity.ContractId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ContractId);
                }
            }
        }
        /// <summary>
        /// Sent under the same name. The EmployerCompanyName text below is stored on Entity only.
        /// </summary>
        public string EmployerCompanyId
        {
            get { return Entity?.EmployerCompanyId; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.EmployerCompanyId, value) != true)
                    {
                        Entity.EmployerCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EmployerCompanyId);
                }
            }
        }

        public string EmployerCompanyName
        {
            get { return Entity?.EmployerCompanyName; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.EmployerCompanyName, value) != true)
                    {
                        Entity.EmployerCompanyName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EmployerCompanyName);
                }
            }
        }

        

        /// <summary>
        /// Sent unchanged as RevisedContract.
        /// </summary>
        public string RevisedContract
        {
            get { return Entity?.RevisedContract; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.RevisedContract, value) != true)
                    {
                        Entity.RevisedContract = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RevisedContract);
                }
            }
        }


        public string PortCountryId
        {
            get { return Entity?.PortCountryId; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.PortCountryId, value) != true)
                    {
                        Entity.PortCountryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PortCountryId);
                }
            }
        }

        /// <summary>
        /// ServiceId, RankId and CrewId below are all sent to the service under their own names.
        /// </summary>
        public string ServiceId
        {
            get { return Entity?.ServiceId; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.ServiceId, value) != true)
                    {
                        Entity.ServiceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ServiceId);
                }
            }
        }
        public string RankId
        {
            get { return Entity?.RankId; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.RankId, value) != true)
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RankId);
                }
            }
        }
        public string CrewId
        {
            get { return Entity?.CrewId; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.CrewId, value) != true)
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CrewId);
                }
            }
        }

        public int Seniority
        {
            // Returns 0 when there is no Entity. The same applies to the other non-nullable
            // wrappers below.
            get { return Entity?.Seniority ?? default(int); }
            set
            {
                if (Entity != null)
                {
                    // Equals boxes both ints, so assigning 0 over a stored 0 is not a change.
                    if (Equals(Entity.Seniority, value) != true)
                    {
                        Entity.Seniority = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Seniority);
                }
            }
        }
        /// <summary>
        /// Stored on Entity only. The service receives RankId, not this description.
        /// </summary>
        public string RankDescription
        {
            get { return Entity?.RankDescription; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.RankDescription, value) != true)
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RankDescription);
                }
            }
        }

        public string ConditionOfServiceType
        {
            get { return Entity?.ConditionOfServiceType; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.ConditionOfServiceType, value) != true)
                    {
                        Entity.ConditionOfServiceType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ConditionOfServiceType);
                }
            }
        }

        /// <summary>
        /// The change hook broadcasts to other screens before PropertyChanged is raised.
        /// </summary>
        public DateTime? ContractStartDate
        {
            get { return Entity?.ContractStartDate; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.ContractStartDate, value) != true)
                    {
                        Entity.ContractStartDate = value;
                        AddConditionalIsDirty();
                        // The hook reads NavigationContext.ID while building its message. If
                        // NavigationContext is a null reference, it throws after the new date is
                        // already stored and the dirty request made.
                        OnContractStartDateChanged();
                    }
                    RaisePropertyChanged(() => this.ContractStartDate);
                }
            }
        }

        /// <summary>
        /// Sent under the same name. ContractTemplateDescription below is not sent.
        /// </summary>
        public string ContractTemplateId
        {
            get { return Entity?.ContractTemplateId; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.ContractTemplateId, value) != true)
                    {
                        Entity.ContractTemplateId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ContractTemplateId);
                }
            }
        }

        public string ContractTemplateDescription
        {
            get { return Entity?.ContractTemplateDescription; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.ContractTemplateDescription, value) != true)
                    {
                        Entity.ContractTemplateDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ContractTemplateDescription);
                }
            }
        }

        /// <summary>
        /// Stored on Entity only. ExecuteSave does not send an active flag.
        /// </summary>
        public bool? IsActive
        {
            get { return Entity?.IsActive; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.IsActive, value) != true)
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsActive);
                }
            }
        }


        /// <summary>
        /// Stored on Entity only and not part of the ContractDetails sent on save.
        /// </summary>
        public string CloudEntityScannedId
        {
            get { return Entity?.CloudEntityScannedId; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.CloudEntityScannedId, value) != true)
                    {
                        Entity.CloudEntityScannedId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CloudEntityScannedId);
                }
            }
        }


        /// <summary>
        /// In this class it is read only in OnInitialised, for its extension. ExecuteSave does not
        /// send it.
        /// </summary>
        public string FileName
        {
            get { return Entity?.FileName; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.FileName, value) != true)
                    {
                        Entity.FileName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FileName);
                }
            }
        }

        public int ContractUnSignedSignatureCount
        {
            // Returns 0 when there is no Entity.
            get { return Entity?.ContractUnSignedSignatureCount ?? default(int); }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.ContractUnSignedSignatureCount, value) != true)
                    {
                        Entity.ContractUnSignedSignatureCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ContractUnSignedSignatureCount);
                }
            }
        }


        /// <summary>
        /// Stored on Entity only and not sent by ExecuteSave.
        /// </summary>
        public int ServiceActiveStatusId
        {
            get { return Entity?.ServiceActiveStatusId ?? default(int); }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.ServiceActiveStatusId, value) != true)
                    {
                        Entity.ServiceActiveStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ServiceActiveStatusId);
                }
            }
        }

        /// <summary>
        /// Stored on Entity only. Unlike ContractLength, it runs no hook and is not sent.
        /// </summary>
        public int? ContractVariationDuration
        {
            get { return Entity?.ContractVariationDuration; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.ContractVariationDuration, value) != true)
                    {
                        Entity.ContractVariationDuration = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ContractVariationDuration);
                }
            }
        }

        public string ContractVariationDurationUnits
        {
            get { return Entity?.ContractVariationDurationUnits; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.ContractVariationDurationUnits, value) != true)
                    {
                        Entity.ContractVariationDurationUnits = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ContractVariationDurationUnits);
                }
            }
        }


        /// <summary>
        /// Separate from RankId. Only RankId is sent to the service.
        /// </summary>
        public string RankOnBoard
        {
            get { return Entity?.RankOnBoard; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.RankOnBoard, value) != true)
                    {
                        Entity.RankOnBoard = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RankOnBoard);
                }
            }
        }

        public string TravelPayId
        {
            get { return Entity?.TravelPayId; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.TravelPayId, value) != true)
                    {
                        Entity.TravelPayId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TravelPayId);
                }
            }
        }

        public DateTime ContractExpirationDate
        {
            // Returns DateTime.MinValue when there is no Entity, never null. Callers cannot tell a
            // missing entity from a real date this way.
            get { return Entity?.ContractExpirationDate ?? default(DateTime); }
            // Not sent by ExecuteSave, unlike ContractStartDate. The contract end date sent
            // elsewhere is also not mapped.
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.ContractExpirationDate, value) != true)
                    {
                        Entity.ContractExpirationDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ContractExpirationDate);
                }
            }
        }

        /// <summary>
        /// Stored on Entity only and not sent.
        /// </summary>
        public string PayCenterId
        {
            get { return Entity?.PayCenterId; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.PayCenterId, value) != true)
                    {
                        Entity.PayCenterId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PayCenterId);
                }
            }
        }

        /// <summary>
        /// ExecuteSave turns this into the flag IsCrewOwnerTypeSupply. The flag is true only when
        /// the value exactly equals the Supplier key from EnumsHelper; null, empty or any other
        /// value sends false.
        /// </summary>
        public string CrewOwnerSupplierType
        {
            get { return Entity?.CrewOwnerSupplierType; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.CrewOwnerSupplierType, value) != true)
                    {
                        Entity.CrewOwnerSupplierType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CrewOwnerSupplierType);
                }
            }
        }

        /// <summary>
        /// Sent unchanged as IsVesselExistInPayroll.
        /// </summary>
        public bool IsVesselExistInPayroll
        {
            get { return Entity?.IsVesselExistInPayroll ?? default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.IsVesselExistInPayroll, value) != true)
                    {
                        Entity.IsVesselExistInPayroll = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsVesselExistInPayroll);
                }
            }
        }

        /// <summary>
        /// Stored on Entity only. ExecuteSave sends no vessel.
        /// </summary>
        public string VesselId
        {
            get { return Entity?.VesselId; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.VesselId, value) != true)
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselId);
                }
            }
        }



        /// <summary>
        /// The seniority year, date and pay type fields here are stored on Entity only. Of the
        /// seniority values, ExecuteSave sends just NextSeniority, as LastSeniority.
        /// </summary>
        public int? SeniorityYear
        {
            get { return Entity?.SeniorityYear; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.SeniorityYear, value) != true)
                    {
                        Entity.SeniorityYear = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SeniorityYear);
                }
            }
        }

        public DateTime? NextSeniorityDate
        {
            get { return Entity?.NextSeniorityDate; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.NextSeniorityDate, value) != true)
                    {
                        Entity.NextSeniorityDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.NextSeniorityDate);
                }
            }
        }

        public int? NextSeniorityYear
        {
            get { return Entity?.NextSeniorityYear; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.NextSeniorityYear, value) != true)
                    {
                        Entity.NextSeniorityYear = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.NextSeniorityYear);
                }
            }
        }

        public int? SeniorityPayType
        {
            get { return Entity?.SeniorityPayType; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.SeniorityPayType, value) != true)
                    {
                        Entity.SeniorityPayType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SeniorityPayType);
                }
            }
        }

        /// <summary>
        /// Broadcast on change but not included in ContractDetails. The service receives StartDate
        /// and ContractLength with its units, not an end date.
        /// </summary>
        public DateTime? ContractEndDate
        {
            get { return Entity?.ContractEndDate; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.ContractEndDate, value) != true)
                    {
                        Entity.ContractEndDate = value;
                        AddConditionalIsDirty();
                        // Runs only inside the change branch, so assigning the same end date twice
                        // broadcasts once.
                        OnContractEndDateChanged();
                    }
                    RaisePropertyChanged(() => this.ContractEndDate);
                }
            }
        }

        /// <summary>
        /// The value required by the validation, and broadcast on change. It is unrelated to
        /// ContractTypeId, which is what ExecuteSave sends as ServiceContractTypeId.
        /// </summary>
        public string PayBasisContractTypeId
        {
            get { return Entity?.PayBasisContractTypeId; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.PayBasisContractTypeId, value) != true)
                    {
                        Entity.PayBasisContractTypeId = value;
                        AddConditionalIsDirty();
                        // Listeners receive only the Id. Receivers that read
                        // PayBasisContractTypeDescription during the broadcast see whatever it
                        // held before, unless the caller assigned the description first.
                        OnPayBasisContractTypeIdChanged();
                    }
                    RaisePropertyChanged(() => this.PayBasisContractTypeId);
                }
            }
        }
        public string PayBasisContractTypeDescription
        {
            get { return Entity?.PayBasisContractTypeDescription; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.PayBasisContractTypeDescription, value) != true)
                    {
                        Entity.PayBasisContractTypeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PayBasisContractTypeDescription);
                }
            }
        }

        /// <summary>
        /// Stored on Entity only and not sent by ExecuteSave.
        /// </summary>
        public bool? IsNextSeniorityIncrement
        {
            get { return Entity?.IsNextSeniorityIncrement; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.IsNextSeniorityIncrement, value) != true)
                    {
                        Entity.IsNextSeniorityIncrement = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsNextSeniorityIncrement);
                }
            }
        }

        /// <summary>
        /// Decimal equality compares value, not scale. Example: with 1.0 stored, assigning 1.00
        /// counts as no change, so Entity keeps 1.0 and nothing is marked dirty.
        /// </summary>
        public decimal? NextSeniorityAllowance
        {
            get { return Entity?.NextSeniorityAllowance; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.NextSeniorityAllowance, value) != true)
                    {
                        Entity.NextSeniorityAllowance = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.NextSeniorityAllowance);
                }
            }
        }

        /// <summary>
        /// Stored on Entity only. ConfirmedOnDate is not set alongside it here, so the two change
        /// independently.
        /// </summary>
        public bool IsConfirmedBySeafarer
        {
            get { return Entity?.IsConfirmedBySeafarer ?? default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.IsConfirmedBySeafarer, value) != true)
                    {
                        Entity.IsConfirmedBySeafarer = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsConfirmedBySeafarer);
                }
            }
        }

        public DateTime? ConfirmedOnDate
        {
            get { return Entity?.ConfirmedOnDate; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.ConfirmedOnDate, value) != true)
                    {
                        Entity.ConfirmedOnDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ConfirmedOnDate);
                }
            }
        }

        /// <summary>
        /// The three permanent employment fields are stored on Entity only. No check that the start
        /// date comes before the end date is made here.
        /// </summary>
        public string PermanentEmploymentCompanyDescription
        {
            get { return Entity?.PermanentEmploymentCompanyDescription; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.PermanentEmploymentCompanyDescription, value) != true)
                    {
                        Entity.PermanentEmploymentCompanyDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PermanentEmploymentCompanyDescription);
                }
            }
        }

        public DateTime? PermanentEmploymentCompanyStartDate
        {
            get { return Entity?.PermanentEmploymentCompanyStartDate; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.PermanentEmploymentCompanyStartDate, value) != true)
                    {
                        Entity.PermanentEmploymentCompanyStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PermanentEmploymentCompanyStartDate);
                }
            }
        }

        public DateTime? PermanentEmploymentCompanyEndDate
        {
            get { return Entity?.PermanentEmploymentCompanyEndDate; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.PermanentEmploymentCompanyEndDate, value) != true)
                    {
                        Entity.PermanentEmploymentCompanyEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PermanentEmploymentCompanyEndDate);
                }
            }
        }

        public bool? ExcludeSignOnOffDays
        {
            get { return Entity?.ExcludeSignOnOffDays; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.ExcludeSignOnOffDays, value) != true)
                    {
                        // The entity stores a plain value, so null is stored as false. The getter
                        // then returns false, not null.
                        Entity.ExcludeSignOnOffDays = value.GetValueOrDefault();
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ExcludeSignOnOffDays);
                }
            }
        }


        /// <summary>
        /// Stored on Entity only, with no hook and no validation. ContractLOCUnit below is an
        /// independent string.
        /// </summary>
        public int? ContractLOC
        {
            get { return Entity?.ContractLOC; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.ContractLOC, value) != true)
                    {
                        Entity.ContractLOC = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ContractLOC);
                }
            }
        }

        public string ContractLOCUnit
        {
            get { return Entity?.ContractLOCUnit; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.ContractLOCUnit, value) != true)
                    {
                        Entity.ContractLOCUnit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ContractLOCUnit);
                }
            }
        }

        /// <summary>
        /// Same pattern as ContractLOC: the period and its unit are independent values stored on
        /// Entity only.
        /// </summary>
        public int? ContractLeavePeriod
        {
            get { return Entity?.ContractLeavePeriod; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.ContractLeavePeriod, value) != true)
                    {
                        Entity.ContractLeavePeriod = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ContractLeavePeriod);
                }
            }
        }

        public string ContractLeavePeriodUnit
        {
            get { return Entity?.ContractLeavePeriodUnit; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.ContractLeavePeriodUnit, value) != true)
                    {
                        Entity.ContractLeavePeriodUnit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ContractLeavePeriodUnit);
                }
            }
        }

        /// <summary>
        /// Separate from FileName and from ContractAttachedFileName. None of the three updates
        /// another.
        /// </summary>
        public string FriendlyFileName
        {
            get { return Entity?.FriendlyFileName; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.FriendlyFileName, value) != true)
                    {
                        Entity.FriendlyFileName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FriendlyFileName);
                }
            }
        }

        /// <summary>
        /// Used in OnInitialised as the first part of ContractAttachedFileName. It is not sent by
        /// ExecuteSave.
        /// </summary>
        public string EttDescription
        {
            get { return Entity?.EttDescription; }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.EttDescription, value) != true)
                    {
                        Entity.EttDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EttDescription);
                }
            }
        }

        /// <summary>
        /// Stored on Entity only and not sent.
        /// </summary>
        public bool IsContractAttachmentOldSystem
        {
            get { return Entity?.IsContractAttachmentOldSystem ?? default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (Equals(Entity.IsContractAttachmentOldSystem, value) != true)
                    {
                        Entity.IsContractAttachmentOldSystem = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsContractAttachmentOldSystem);
                }
            }
        }

       
        #endregion


        #region Constructor

        /// <summary>
        /// The base receives a new, empty CrewContractDetails. Every wrapper property reads and
        /// writes through Entity, and all setters do nothing while Entity is null.
        /// </summary>
        public CrewContractDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewContractDetails(), context, true, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has finished, so the display fields reflect the
            // entity exactly as it stands at this point.
            OnInitialised();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Runs once, from the constructor, against the entity passed to the base. Later changes to
        /// ContractStatusId, ContractLength, ContractLengthUnits, EttDescription or FileName do not
        /// recompute the display fields set here.
        /// </summary>
        private void OnInitialised()
        {
            // A blank or whitespace status shows the Draft key. Otherwise the raw status Id is
            // shown as it is.
            if (!string.IsNullOrWhiteSpace(ContractStatusId))
            {
                // A non-blank status is shown as the Id itself, including any surrounding spaces,
                // since no trimming happens.
                ContractStatusToDisplay = ContractStatusId;
            }
            else
            {
                // Blank covers null, empty and whitespace. The Draft key comes from EnumsHelper,
                // the same helper ExecuteSave uses for its status checks.
                ContractStatusToDisplay = EnumsHelper.GetKeyValue(CrewContractStatus.Draft);
            }
            // This is the only assignment of ContractDuration in the class.
            SetContrcatDuration();
            // Validations are registered after the display fields are set. Only
            // PayBasisContractTypeId is validated here.
            CreateValidations();
            // Path.GetExtension returns null for a null FileName and an empty string for a name
            // with no extension, and concatenation treats null as empty. So for EttDescription
            // "Offer", either case gives "Offer.".
            ContractAttachedFileName = this.EttDescription + "." + Path.GetExtension(FileName);

        }

        /// <summary>
        /// The view model is passed as both sender and argument. Nothing is raised when there are
        /// no handlers.
        /// </summary>
        private void OnSigningCompanyIdChanged()
        {
            // Reads the public field directly, so if a holder overwrote it with null, the call is
            // simply skipped.
            if (SigningCompanyIdChanged != null)
            {
                // Multicast handlers run synchronously, in subscription order, on the thread that
                // ran the setter.
                SigningCompanyIdChanged(this, this);
            }
        }

        /// <summary>
        /// Broadcasts the new start date through the MVVM Light default messenger. Receivers
        /// register on the exact token string "ContractStartDateChangedToken" and read the keys
        /// "ContractStartDate" and "NavigationContext", so renaming any of these silently stops
        /// delivery. The date may be null. NavigationContext.ID is included so a receiver can
        /// ignore changes from other open screens.
        /// </summary>
        private void OnContractStartDateChanged()
        {
            // A new dictionary is built for each call, so receivers can keep the instance they get
            // without it changing later. Boxing the nullable date gives receivers either a
            // DateTime or null under the ContractStartDate key.
            var args = new Dictionary<string, object>();
            if (args.ContainsKey("ContractStartDate"))
                args["ContractStartDate"] = ContractStartDate;
            else
                args.Add("ContractStartDate", ContractStartDate);

            // The NavigationContext key holds only the ID, not the context object.
            if (args.ContainsKey("NavigationContext"))
                args["NavigationContext"] = NavigationContext.ID;
            else
                args.Add("NavigationContext", NavigationContext.ID);
            if (args != null)
            {
                // The message reaches other screens before the ContractStartDate PropertyChanged
                // notification is raised in the setter.
                Messenger.Default.Send(args, "ContractStartDateChangedToken");
            }
        }
        /// <summary>
        /// Same message shape as the start date, on token "ContractEndDateChangedToken" with key
        /// "ContractEndDate". The value may be null. It is sent only from the ContractEndDate
        /// setter, and only when the value actually changed.
        /// </summary>
        private void OnContractEndDateChanged()
        {
            // Filled from the property getter, so it holds the value just stored in Entity, boxed
            // to a DateTime or null.
            var args = new Dictionary<string, object>();
            if (args.ContainsKey("ContractEndDate"))
                args["ContractEndDate"] = ContractEndDate;
            else
                args.Add("ContractEndDate", ContractEndDate);
            // As with the start date, only NavigationContext.ID is sent, so receivers compare it
            // with their own screen's ID.
            if (args.ContainsKey("NavigationContext"))
                args["NavigationContext"] = NavigationContext.ID;
            else
                args.Add("NavigationContext", NavigationContext.ID);
            // Sent synchronously. Receivers run before the setter goes on to raise PropertyChanged
            // for ContractEndDate.
            Messenger.Default.Send(args, "ContractEndDateChangedToken");
        }
        /// <summary>
        /// The key is "PayBasisContractType", not the property name, and it carries the Id. The
        /// token is "ContractPayBasisTypeChangedToken". Receivers depend on these exact strings.
        /// </summary>
        private void OnPayBasisContractTypeIdChanged()
        {
            // The Id is read back through the property getter, so it is the value just stored. A
            // null or empty Id is broadcast too, even though the validation rule rejects it.
            var args = new Dictionary<string, object>();
            if (args.ContainsKey("PayBasisContractType"))
                args["PayBasisContractType"] = PayBasisContractTypeId;
            else
                args.Add("PayBasisContractType", PayBasisContractTypeId);

            if (args.ContainsKey("NavigationContext"))
                args["NavigationContext"] = NavigationContext.ID;
            else
                args.Add("NavigationContext", NavigationContext.ID);
            // The message type is Dictionary<string, object>. With MVVM Light, receivers must
            // register for that type, or for a base type with derived messages allowed, and for
            // the same token.
            Messenger.Default.Send(args, "ContractPayBasisTypeChangedToken");
        }
        /// <summary>
        /// Copies the wrapped contract into the data-service contract shape and saves it. Returns
        /// null both when the save fails and when the user cancels, so callers cannot tell the two
        /// apart from the result. On success it returns the wrapped Entity rather than the entity
        /// argument, and nothing from the service response is copied back.
        /// </summary>
        protected override async Task<UpdateResponse<CrewContractDetails>> ExecuteSave(CrewContractDetails entity, CancellationToken token)
        {
            //  Map BLL to DC
            var crewContractDetail = new ContractDetails()
            {
                ContractDetailId = entity.ContractId,
                OwningCompanyId = entity.OwningCompanyId,
                ContractLength = entity.ContractLength,
                ContractLengthUnit = entity.ContractLengthUnits,
                EmployerCompanyId = entity.EmployerCompanyId,
                EngagementPlace = entity.EngagementPlace,
                JoiningDate = entity.JoiningDate,
                LastSeniority = entity.NextSeniority,
                MLCCompanyId = entity.MLCOwnerId,
                Notes = entity.ContractNote,
                PrincipalCompanyId = entity.PrincipalCompanyId,
                RegisteredOwnerId = entity.RegisteredOwnerId,
                RevisedContract = entity.RevisedContract,
                SigningCompanyId = entity.SigningCompanyId,
                SigningManagerId = entity.SigningManagerId,
                StartDate = entity.ContractStartDate,
                Version = null,
                WageStart = entity.WageStart,
                ServiceContractTypeId = entity.ContractTypeId,
                CrewId = entity.CrewId,
                ContractStatusId = entity.ContractStatusId,
                LineupId = entity.LineupId,
                PayrollContractId = entity.ConditionOfServiceId,
                PortId = (entity.ContractStatusId == EnumsHelper.GetKeyValue(CrewContractStatus.Cancelled) || entity.ContractStatusId == EnumsHelper.GetKeyValue(CrewContractStatus.Rejected) || entity.ContractStatusId == EnumsHelper.GetKeyValue(CrewContractStatus.Resigned)) ? entity.PortId
                        : (entity != null && entity.LineupId == null) ? entity.PortId : null,
                AgendId = (entity.ContractStatusId == EnumsHelper.GetKeyValue(CrewContractStatus.Cancelled) || entity.ContractStatusId == EnumsHelper.GetKeyValue(CrewContractStatus.Rejected) || entity.ContractStatusId == EnumsHelper.GetKeyValue(CrewContractStatus.Resigned)) ? entity.AgentId
                        : (entity != null && entity.LineupId == null) ? entity.AgentId : null,
                PayscaleItemId = entity.PayScaleWageId,
                RankId = entity.RankId,
                ServiceId = entity.ServiceId,
                ContractTemplateId = entity.ContractTemplateId,
                IsVesselExistInPayroll = entity.IsVesselExistInPayroll,
                IsCrewOwnerTypeSupply = entity.CrewOwnerSupplierType == EnumsHelper.GetKeyValue(CrewEmploymentType.Supplier)
            };
            // Stays null if the call is cancelled. A cancellation then falls through to the null
            // return below instead of propagating OperationCanceledException.
            UpdateResponse<ContractDetails> response = null;

            // Only OperationCanceledException is caught. Any other exception from the service call
            // leaves ExecuteSave and reaches the caller.
            try
            {
                // The second argument is passed as false, and the caller's cancellation token is
                // passed through, so cancelling that token ends the save.
                response = await VMService.DataService.CrewingDataserviceAPI.SaveCrewContractDetails(crewContractDetail, false, token);
            }
            catch (OperationCanceledException)
            {
                //Cancelled by user, do nothing.
            }
            
            // Success needs both a response and OperationSuccess. A response with OperationSuccess
            // false is treated the same as a cancellation.
            if (response != null && response.OperationSuccess)
            {
                // A new response object whose Result is the wrapped Entity. No other response
                // field is set here.
                return new UpdateResponse<CrewContractDetails>() { Result = Entity };
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Built from whatever values are present at initialisation. For example, ContractLength 6
        /// and units "Months" gives "6 Months". A null length gives " Months" with a leading space,
        /// and both null gives a single space.
        /// </summary>
        private void SetContrcatDuration()
        {
            // The units string is used as given: 1 and "Months" gives "1 Months", with no
            // pluralisation or trimming.
            ContractDuration = string.Format("{0} {1}", ContractLength, ContractLengthUnits);
        }

        /// <summary>
        /// The "Contract Type" the user sees is PayBasisContractTypeId, not ContractTypeId. Null,
        /// empty or whitespace gives the error text, and string.Empty means valid.
        /// </summary>
        private void CreateValidations()
        {
            // The rule lambda reads PayBasisContractTypeId each time it runs, so it checks the
            // current value, not the one present at registration.
            AddPropertyValidation(() => PayBasisContractTypeId, () =>
            {
                // Whitespace counts as blank, so "  " fails the same way as null or empty.
                if (string.IsNullOrWhiteSpace(PayBasisContractTypeId))
                {
                    return "Contract Type cannot be blank. Please select a Contract Type.";
                }
                else
                {
                    return string.Empty;
                }
            });
        }
        #endregion


        /// <summary>
        /// Detaches every handler on SigningCompanyIdChanged before base cleanup, so subscribers
        /// stop being called and are no longer referenced by this view model.
        /// </summary>
        public override void Cleanup()
        {
            if (SigningCompanyIdChanged != null)
            {
                // GetInvocationList returns a separate array, so removing handlers from the field
                // while looping over it is allowed.
                foreach (var d in SigningCompanyIdChanged.GetInvocationList())
                {
                    // If the same handler was added twice, it appears twice in the list and is
                    // removed once for each entry.
                    SigningCompanyIdChanged -= (d as EventHandler<CrewContractDetailsViewModel>);
                }
                // Clearing the field also covers a list that changed during the loop. After this
                // the delegate field is null.
                SigningCompanyIdChanged = null;
            }

            // Base cleanup runs last, after this class has dropped its own subscribers.
            base.Cleanup();
        }

        /// <summary>
        /// Called only from the ContractLength and ContractLengthUnits setters, after the dirty
        /// request and before PropertyChanged. Under C# rules, a partial void method with no body
        /// declared anywhere in the class is removed together with every call to it.
        /// </summary>
        partial void OnContractLengthChanged();
        partial void OnContractLengthUnitsChanged();
    }


}
