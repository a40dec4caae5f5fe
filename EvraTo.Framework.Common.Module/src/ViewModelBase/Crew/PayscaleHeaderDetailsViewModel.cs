/*
 * Wraps a PayscaleHeaderDetails entity for binding, forwarding StartDate to it, marking the
 * wrapper dirty when the value changes and raising change notification. Both constructors hand the
 * entity to the base wrapper, call OnInitialised, and forward every IsDirtyChanged event on the
 * navigation context to the caller's raiseCommandChange callback. CreateValidationRules registers
 * blank-value checks for Code, Description, StartDate and CurrecnyId.
 */
using GalaSoft.MvvmLight;
using System;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Module.ViewModelBase.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Crew
{
    /// <summary>
    /// ViewModel class representing Payscale header details.
    /// </summary>
    public partial class PayscaleHeaderDetailsViewModel : BaseEntityWrapper<PayscaleHeaderDetails>
    {
        /// <summary>
        /// Start Date.
        /// </summary>
        public System.Nullable<System.DateTime> StartDate
        {
            get
            {
                // With no wrapped entity the getter yields null.
                return Entity == null ? default(System.Nullable<System.DateTime>) : Entity.StartDate;
            }
            set
            {
                // With no entity, a set is dropped and no change notification is raised.
                if (Entity != null)
                {
                    // object.Equals compares the boxed nullable values, so assigning the same
                    // date, or null over null, skips AddConditionalIsDirty, while
                    // RaisePropertyChanged below still fires.
                    if (!object.Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StartDate);
                }
            }
        }

        /// <summary>
        /// Wraps an existing entity; the third base argument is false here, unlike the new-entity
        /// constructor.
        /// </summary>
        public PayscaleHeaderDetailsViewModel(PayscaleHeaderDetails entity, INavigationContext context, bool isStartMarkingDirty, Action raiseCommandChange) : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
            NavigationContext.IsDirtyChanged 
                += (sender, args) => raiseCommandChange();
        }

        /// <summary>
        /// Builds a fresh PayscaleHeaderDetails and passes true as the third base argument.
        /// </summary>
        public PayscaleHeaderDetailsViewModel(INavigationContext context, bool isStartMarkingDirty, Action raiseCommandChange) : base(new PayscaleHeaderDetails(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
            NavigationContext.IsDirtyChanged
                += (sender, args) => raiseCommandChange();
        }

        private void CreateValidationRules()
        {
            // Code validation
            AddPropertyValidation(() => Code, () => string.IsNullOrWhiteSpace(Code) ?
                                                    "Code cannot be blank." : null);

            // Description validation
            AddPropertyValidation(() => Description, () => string.IsNullOrWhiteSpace(Description) ?
                                                    "Description cannot be blank." : null);

            // Start Date validation
            AddPropertyValidation(() => StartDate, () => StartDate == null ?
                  "Start date cannot be blank." : null);

            // Each rule returns a message when invalid and null when the value passes.
            AddPropertyValidation(() => CurrecnyId, () => string.IsNullOrWhiteSpace(CurrecnyId) ?
                   "Currency cannot be blank." : null);
        }
    }
}
