/*
 * Wraps a CrewDocumentTypeGroup entity for editing. Entity-backed properties read through to the
 * entity, mark the wrapper dirty only on a real change, and always raise a change notification.
 * The two-argument constructor registers a rule requiring a non-blank Description and copies
 * Sequence into DocGroupSequenceNumber; the one-argument constructor does neither. ExecuteSave
 * trims the description and passes the entity to the crewing data service.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewDocumentTypeGroupViewModel : BaseEntityWrapper<CrewDocumentTypeGroup>
    {
        /// <summary>
        /// Nullable mirror of Sequence, set only in OnInitialised and not kept in step with it
        /// afterwards.
        /// </summary>
        private int? _docGroupSequenceNumber;

        public string CrewDocumentTypeGroupId
        {
            get { return Entity != null ? Entity.CrewDocumentTypeGroupId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewDocumentTypeGroupId, value))
                    {
                        Entity.CrewDocumentTypeGroupId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CrewDocumentTypeGroupId);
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
                    if (!Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Description);
                }
            }
        }

        public bool IsCriticalQualification
        {
            get { return Entity != null ? Entity.IsCriticalQualification : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCriticalQualification, value))
                    {
                        Entity.IsCriticalQualification = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsCriticalQualification);
                }
            }
        }

        public int Sequence
        {
            get { return Entity != null ? Entity.Sequence : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Sequence, value))
                    {
                        Entity.Sequence = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Sequence);
                }
            }
        }

        public CrewDocumentTypeGroupViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty) : base(new CrewDocumentTypeGroup(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// On Intialised...
        /// </summary>
        private void OnInitialised()
        {
            //Create Validation Rules...
            this.CreateValidationRules();

            // A zero Sequence becomes null here, so Sequence 0 gives a null DocGroupSequenceNumber
            // and Sequence 4 gives 4.
            if (this.Sequence == 0)
            {
                this.DocGroupSequenceNumber = null;
            }
            else
            {
                this.DocGroupSequenceNumber = this.Sequence;
            }
        }

        /// <summary>
        /// Compare...
        /// </summary>
        public bool Equals(CrewDocumentTypeGroupViewModel vm)
        {
            // Matches by CrewDocumentTypeGroupId alone, so two wrappers with the same id are equal
            // even if their other fields differ. The argument must not be null, since its property
            // is read without a check.
            return Equals(vm.CrewDocumentTypeGroupId, this.CrewDocumentTypeGroupId);
        }

        /// <summary>
        /// Create Validation Rules...
        /// </summary>
        private void CreateValidationRules()
        {
            // Yields the message for a null, empty or whitespace-only Description, and an empty
            // message otherwise.
            this.AddPropertyValidation(() => this.Description, () =>
            {
                var message = string.Empty;
                if (string.IsNullOrWhiteSpace(this.Description))
                    message = "Group Name cannot be blank.";
                return message;
            });
        }

        /// <summary>
        /// Execute Save...
        /// </summary>
        protected override Task<UpdateResponse<CrewDocumentTypeGroup>> ExecuteSave
            (CrewDocumentTypeGroup entity, System.Threading.CancellationToken token)
        {
            // Trim runs on the entity passed in, so its Description must be non-null here.
            // Surrounding whitespace is removed before saving, so "  Deck  " is saved as "Deck".
            entity.Description = entity.Description.Trim();
            // The service task is returned without awaiting, so its result and any fault go
            // straight to the base class caller.
            var task = this.VMService.DataService.CrewingDataserviceAPI.SaveCrewDocumentTypeGroup(entity, token);
            return task;
        }

        public int? DocGroupSequenceNumber
        {
            get { return _docGroupSequenceNumber; }
            set
            {
                _docGroupSequenceNumber = value;
                RaisePropertyChanged(() => DocGroupSequenceNumber);
            }
        }

        /// <summary>
        /// This constructor passes true where the other passes isStartMarkingDirty, and it skips
        /// OnInitialised. As a result, no Description rule is registered and DocGroupSequenceNumber
        /// stays null.
        /// </summary>
        public CrewDocumentTypeGroupViewModel(INavigationContext context)
            : base(new CrewDocumentTypeGroup(), context, true, true, true)
        {
        }
    }
}
