using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Vessel
{
    /// <summary>
    /// Represents a ViewModelBase class for TaskMappedRanks with properties that you can use to manipulate entity properties.
    /// </summary>
    public partial class TaskMappedRanksViewModel : BaseEntityWrapper<TaskMappedRanks>
    {
        /// <summary>
        /// Represents the ExternalChanges Action with in TaskMappedRanksViewModel class.
        /// </summary>
        public Action ExternalChanges;

        /// <summary>
        /// Represents the DeleteCommandChanges Action with in TaskMappedRanksViewModel class.
        /// </summary>
        public Action DeleteCommandChanges;

        /// <summary>
        /// Represents the SelectionChanged Action with in TaskMappedRanksViewModel class.
        /// </summary>
        public Action SelectionChanged;

        #region Property Fields

        /// <summary>
        /// Field for a loaded state that is kept on the view model, not on the entity.
        /// </summary>
        private bool _isLoaded;

        private bool _isSelected;

        #endregion



        #region Accessible Properties

        /// <summary>
        /// Represents the ManHours property of the entity.
        /// </summary>       
        public int? ManHours
        {
            get => Entity?.ManHours;
            set
            {
                if (Entity == null) return;
                // The hook may change the incoming hours before the equality test.
                OnManHoursChanging(ref value);
                if (!Equals(Entity.ManHours, value))
                {
                    Entity.ManHours = value;
                    AddConditionalIsDirty();
                    OnManHoursChanged();
                }
                RaisePropertyChanged(() => ManHours);
            }
        }

        /// <summary>
        /// Represents the Cost property of the entity.
        /// </summary>     
        public decimal Cost => Entity != null ? Entity.Cost : decimal.Zero;

        /// <summary>
        /// Represents the CurId property of the entity.
        /// </summary>     
        public string CurId => Entity != null ? Entity.CurId : string.Empty;
        #endregion

        #region Validations

        /// <summary>
        /// Invokes the DeleteCommandChanges action.
        /// </summary>   
        public void RaiseDeleteCommandChanges()
        {
            DeleteCommandChanges?.Invoke();
        }

        /// <summary>
        /// Invokes the SelectionChanged action.
        /// </summary>  
        private void RaiseSelectionChanged()
        {
            SelectionChanged?.Invoke();
        }
        /// <summary>
        /// A blank or non-positive hours value fails validation; for example 0 gives "Hours should
        /// be greater than 0." and null gives "Hours cannot be blank.".
        /// </summary>
        private void CreateValidationRules()
        {
            AddPropertyValidation(() => ManHours, () =>
            {
                if (ManHours == null)
                    return "Hours cannot be blank.";
                if (ManHours <= 0)
                    return "Hours should be greater than 0.";
                // An empty string means the value is valid.
                return string.Empty;
            });

        }

        #endregion

        #region Commands


        #endregion

        #region Entity Events

        /// <summary>
        /// Raise the Command changes.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            // Outside listeners are told before the base class refreshes its own commands.
            ExternalChanges?.Invoke();
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// The action fields are cleared so the view model stops holding references to outside
        /// handlers; SelectionChanged is left as it is.
        /// </summary>
        public override void Cleanup()
        {
            if (ExternalChanges != null)
            {
                ExternalChanges = null;
            }
            if (DeleteCommandChanges != null)
            {
                DeleteCommandChanges = null;
            }

            // The base cleanup runs last, after this class has released its own references.
            base.Cleanup();
        }
        #endregion
    }
}
