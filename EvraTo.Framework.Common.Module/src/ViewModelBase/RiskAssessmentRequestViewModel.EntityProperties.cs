/*
 * Holds the menu item and active flag of a request as bindable properties that write through to a
 * RiskAssessmentRequest and mark the wrapper dirty only when a value really changes. The
 * constructors do nothing beyond passing the entity, or a newly created one, to the base wrapper.
 */
using System;
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Listing filter made of a menu item, a date range and an active flag, with no validation or
    /// save logic of its own.
    /// </summary>
    public partial class RiskAssessmentRequestViewModel : BaseEntityWrapper<RiskAssessmentRequest>
    {
        #region Properties
        public UserMenuItem Item
        {
            // No Entity reads as null, the same as an unset menu item.
            get => Entity?.Item;
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares UserMenuItem by reference unless that type overrides
                    // Equals. An equal-looking copy therefore still marks the view model dirty.
                    if (!object.Equals(Entity.Item, value))
                    {
                        Entity.Item = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Item);
                }
            }
        }

        public bool ActiveStatus
        {
            // No Entity reads as false, the same as a stored false.
            get => Entity?.ActiveStatus ?? default(bool);
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ActiveStatus, value))
                    {
                        Entity.ActiveStatus = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ActiveStatus);
                }
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public RiskAssessmentRequestViewModel(RiskAssessmentRequest entity, INavigationContext context) : this(entity, context, true) { }

        public RiskAssessmentRequestViewModel(RiskAssessmentRequest entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public RiskAssessmentRequestViewModel(INavigationContext context) : this(context, true) { }

        /// <summary>
        /// The new entity starts from RiskAssessmentRequest's own initial values.
        /// </summary>
        public RiskAssessmentRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new RiskAssessmentRequest(), context, true, isStartMarkingDirty, true)
        {
        }
        /// <summary>
        /// Passes no entity to the base constructor and sets up nothing else.
        /// </summary>
        public RiskAssessmentRequestViewModel() { }
        #endregion
    }
}
