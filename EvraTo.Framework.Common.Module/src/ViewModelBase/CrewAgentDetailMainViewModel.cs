using GalaSoft.MvvmLight.Command;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Helpers;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Crew agent detail view model.
    /// </summary>
    public class CrewAgentDetailMainViewModel : BaseEntityWrapper<CrewAgentDetailMain>
    {
        #region Public Methods
        /// <summary>
        /// Gets or sets the agent detail id.
        /// </summary>
        /// <value>
        /// The agent detail id.
        /// </value>
        public string AgentDetailId
        {
            get
            {
                return Entity == null ? default(string) : Entity.AgentDetailId;
            }
            set
            {

                // Writes are ignored while no entity is loaded.
                if (Entity != null)
                {
                    // The entity is marked dirty only on a real change. The notification is always
                    // raised, which also refreshes CanSave through RaiseSaveChange.
                    if (!object.Equals(Entity.AgentDetailId, value))
                    {
                        Entity.AgentDetailId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AgentDetailId);
                }
            }
        }
        /// <summary>
        /// Gets or sets the company id.
        /// </summary>
        /// <value>
        /// The company id.
        /// </value>
        public string CompanyId
        {
            get
            {
                return Entity == null ? default(string) : Entity.CompanyId;
            }
            set
            {

                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyId, value))
                    {
                        Entity.CompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyId);
                }
            }
        }
        /// <summary>
        /// Gets or sets the emergency contact number.
        /// </summary>
        /// <value>
        /// The emergency contact number.
        /// </value>
        public string EmergencyContactNumber
        {
            get
            {
                return Entity == null ? default(string) : Entity.EmergencyContactNumber;
            }
            set
            {

                if (Entity != null)
                {
                    if (!object.Equals(Entity.EmergencyContactNumber, value))
                    {
                        Entity.EmergencyContactNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EmergencyContactNumber);
                }
            }
        }
        /// <summary>
        /// Gets or sets the emergency contact person.
        /// </summary>
        /// <value>
        /// The emergency contact person.
        /// </value>
        public string EmergencyContactPerson
        {
            get
            {
                return Entity == null ? default(string) : Entity.EmergencyContactPerson;
            }
            set
            {

                if (Entity != null)
                {
                    if (!object.Equals(Entity.EmergencyContactPerson, value))
                    {
                        Entity.EmergencyContactPerson = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EmergencyContactPerson);
                }
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is cancelled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is cancelled; otherwise, <c>false</c>.
        /// </value>
        public bool IsCancelled
        {
            get
            {
                return Entity == null ? default(bool) : Entity.IsCancelled;
            }
            set
            {

                if (Entity != null)
                {
                    // Only a real change of the cancel flag marks the record dirty.
                    if (!object.Equals(Entity.IsCancelled, value))
                    {
                        Entity.IsCancelled = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCancelled);
                }
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="ViewModelBase.CrewAgentDetailMainViewModel"/> class.
        /// </summary>
        /// <param name="context">Context.</param>
        /// <param name="isStartMarkingDirty">If set to <c>true</c> is start marking dirty.</param>
        public CrewAgentDetailMainViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CrewAgentDetailMain(), context, true, isStartMarkingDirty, true)
        {
            // Validation rules and the dirty handler are wired here, once, at construction.
            OnInitialised();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Executes the event after initialise
        /// </summary>
        private void OnInitialised()
        {
            // The rules are registered before the handler is attached, so setting up the rules
            // does not trigger save-state refreshes.
            CreateValidationRules();

            //Dirty flag event attached post initialisation.
            PropertyChanged += RaiseSaveChange;
        }
        /// <summary>
        /// Equals the specified crew VM.
        /// </summary>
        /// <param name="vm">Crew VM.</param>
        public bool Equals(CrewAgentDetailMainViewModel vm)
        {
            // Identity is based only on AgentDetailId, so two unsaved agents with null ids are
            // treated as equal. A null vm throws.
            return object.Equals(vm.AgentDetailId, AgentDetailId);
        }
        /// <summary>
        /// Execute event to Create the validation rules.
        /// </summary>
        private void CreateValidationRules()
        {
            //Emergency Contact Person
            AddPropertyValidation(() => EmergencyContactPerson, () =>
            {
                string errorMessage = string.Empty;
                // Whitespace-only text counts as blank, the same as null or empty.
                if (string.IsNullOrWhiteSpace(EmergencyContactPerson))
                {
                    errorMessage = "Emergency contact person name cannot be blank.";
                }
                return errorMessage;
            });
            AddPropertyValidation(() => EmergencyContactNumber, () =>
            {
                string errorMessage = string.Empty;
                if (string.IsNullOrWhiteSpace(EmergencyContactNumber))
                {
                    errorMessage = "Emergency contact number cannot be blank.";
                }
                return errorMessage;
            });
        }
        /// <summary>
        /// Event raised raise save change.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="eventArgs">Event arguments.</param>
        private void RaiseSaveChange(object sender, PropertyChangedEventArgs eventArgs)
        {
            // The save button is re-queried after every property change, because CanSave depends
            // on the context's dirty flag.
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
        }
        /// <summary>
        /// Can save.
        /// </summary>
        /// <returns><c>true</c>, if save was caned, <c>false</c> otherwise.</returns>
        public override bool CanSave()
        {
            // Without a navigation context, saving is never allowed.
            return NavigationContext != null && NavigationContext.IsDirty;
        }
        #endregion
        #region data Methods
        /// <summary>
        /// Executes the save.
        /// </summary>
        /// <returns>The save.</returns>
        /// <param name="entity">Entity.</param>
        protected override async Task<UpdateResponse<CrewAgentDetailMain>> ExecuteSave(CrewAgentDetailMain entity, System.Threading.CancellationToken token)
        {
            bool result = false;
            AddIsBusy();
            try
            {
                // Only a true result from the service counts as a successful save.
                result = await VMService.DataService.CrewingDataserviceAPI.SaveCrewAgentDetail(entity,token);
            }
            catch (OperationCanceledException ex)
            {
                //Request has been cancelled by user, continue execution.  
            }
            finally
            {
                // The busy count is always released, even when the save throws or is cancelled.
                RemoveIsBusy();
            }
            if (result)
            {
                // On success the response carries this view model's current Entity.
                return new UpdateResponse<CrewAgentDetailMain>() { Result = Entity };
            }
            return null;
        }
        #endregion
    }
}
