/*
 * Wraps a CrewContractLogDetail as bindable properties that read and write through Entity. A write
 * that changes a stored value marks the wrapper dirty, and a change notification is raised on any
 * write while an entity exists. The only constructor builds a fresh CrewContractLogDetail and then
 * runs OnInitialised. OnInitialised fills UpdatedBy with "System" when the status text matches the
 * Cancelled status description and no updater is recorded.
 */
using System;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class CrewContractLogDetailViewModel : BaseEntityWrapper<CrewContractLogDetail>
    {
        /// <summary>
        /// Held as plain text and compared with the Cancelled description only in OnInitialised;
        /// setting it later does not rerun that check.
        /// </summary>
        public string ContractStatus
        {
            get { return Entity != null ? Entity.ContractStatus : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ContractStatus, value))
                    {
                        Entity.ContractStatus = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ContractStatus);
                }
            }
        }

        public DateTime UpdatedOn
        {
            // new DateTime() is DateTime.MinValue, so with no entity this reads as that minimum
            // rather than as an empty value.
            get { return Entity != null ? Entity.UpdatedOn : new DateTime(); }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only, so rewriting the same instant with a
                    // different Kind is not a change and does not call AddConditionalIsDirty.
                    if (!Object.Equals(Entity.UpdatedOn, value))
                    {
                        Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UpdatedOn);
                }
            }
        }

        public string UpdatedBy
        {
            get { return Entity != null ? Entity.UpdatedBy : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.UpdatedBy, value))
                    {
                        Entity.UpdatedBy = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UpdatedBy);
                }
            }
        }

        public bool IsCancelled
        {
            // A non-nullable bool, so a missing entity reads as false, the same as a stored false.
            get { return Entity != null ? Entity.IsCancelled : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsCancelled, value))
                    {
                        Entity.IsCancelled = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsCancelled);
                }
            }
        }

        public string Remarks
        {
            get { return Entity != null ? Entity.Remarks : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Remarks, value))
                    {
                        Entity.Remarks = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Remarks);
                }
            }
        }

        public string Description
        {
            get { return Entity != null ? Entity.Description : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Description);
                }
            }
        }

        /// <summary>
        /// OldValue and NewValue are independent strings; the setters store either one without
        /// comparing it to the other.
        /// </summary>
        public string OldValue
        {
            get { return Entity != null ? Entity.OldValue : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OldValue, value))
                    {
                        Entity.OldValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OldValue);
                }
            }
        }

        public string NewValue
        {
            get { return Entity != null ? Entity.NewValue : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.NewValue, value))
                    {
                        Entity.NewValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NewValue);
                }
            }
        }

        /// <summary>
        /// Always wraps a new CrewContractLogDetail rather than an existing one and forwards
        /// isStartMarkingDirty to the base. OnInitialised runs after base construction because it
        /// reads and writes the entity through the properties.
        /// </summary>
        public CrewContractLogDetailViewModel(INavigationContext context, Boolean isStartMarkingDirty)
            : base(new CrewContractLogDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        private void OnInitialised()
        {
            // The status must equal the text EnumsHelper gives for CrewContractStatus.Cancelled,
            // which is an exact, case-sensitive string match. An UpdatedBy that is null, empty or
            // only spaces counts as missing. For example, that status with UpdatedBy set to "  "
            // becomes "System".
            if (ContractStatus == EnumsHelper.GetDescription(CrewContractStatus.Cancelled) && string.IsNullOrWhiteSpace(UpdatedBy))
            {
                // Assigned through the property setter, so this default counts as a change:
                // AddConditionalIsDirty is called and a notification is raised.
                UpdatedBy = "System";
            }
        }
    }
}
