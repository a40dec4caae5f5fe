/*
 * Wraps one goods receipt feedback row and uses two flags fixed at construction to decide whether
 * its rating is validated as required.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System.Windows;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class GoodReceiptsFeedbackViewModelWrapper : Common.Module.ViewModelBase.GoodReceiptsFeedbackViewModel
    {
        #region Private Members
        private bool _isRating;
        private bool _acceptUserInput;
        #endregion

        #region Public Properties
        public  bool IsRating
        {
        get { return _isRating; }
        set
            {
                Set(() => IsRating, ref _isRating, value);
            }
        }

        public bool AcceptUserInput
        {
            get { return _acceptUserInput; }
            set
            {
                Set(() => AcceptUserInput, ref _acceptUserInput, value);
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Context-only constructor: no entity is given and CreateValidation is never called, so no
        /// rating rule is attached.
        /// </summary>
        public GoodReceiptsFeedbackViewModelWrapper(INavigationContext context) : base(context)
        {

        }      

        public GoodReceiptsFeedbackViewModelWrapper(INavigationContext context, GoodReceiptsFeedback entity, bool isStartMarkingDirty, bool acceptUserInput, bool isRating) : base(entity, context, isStartMarkingDirty)
        {
            // Both flags are assigned before CreateValidation runs, because it reads them to
            // decide whether to add the rule.
            AcceptUserInput = acceptUserInput;
            IsRating = isRating;
            CreateValidation();        }
        #endregion

        #region Private methods

        /// <summary>
        /// Adds a rule only when the row accepts user input and is a rating; comment rows and
        /// read-only rows get no rule.
        /// </summary>
        private void CreateValidation()
        {
            if (AcceptUserInput)
            {
               if(IsRating)
                {
                    // For FeedbackType "Packing", a rating of null or 0 yields "Packing cannot be
                    // blank"; any other value yields an empty string, meaning no error.
                    AddPropertyValidation(() => this.OrderRating, () => this.OrderRating is null || this.OrderRating == 0 ? string.Format("{0} cannot be blank", this.FeedbackType) : string.Empty);
                }
            }
        }
        #endregion
    }
}
