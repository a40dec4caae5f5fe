/*
 * Holds one crew union card entry: a type, a card number, and an issue and end date. Each setter
 * marks the view model dirty only when the value really changes. The full constructor writes the
 * backing fields directly, so loading existing values neither notifies nor marks the model dirty.
 * The parameterless constructor builds on NavigationContext.DesignContext(), so it can be created
 * without a caller's context.
 */
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Messaging;
using System;
using EvraTo.Framework.Common.Services.Default;
namespace EvraTo.Framework.Vessel.ViewModels.Start.Data
{
   public class CrewUnionDataViewModel : BaseViewModel
    {
        #region "Constructors"

        /// <summary>
        /// The fields are assigned instead of the properties so that initial values don't count as
        /// user edits through AddIsDirty.
        /// </summary>
        public CrewUnionDataViewModel(INavigationContext context, string type,  string cardNumber, DateTime? issueDate,  DateTime? endDate)
            : base(context)
        {
            this._type = type;
            this._cardNumber = cardNumber;
            this._issueDate = issueDate;
            this._endDate = endDate;
       }
        public CrewUnionDataViewModel(INavigationContext context)
             : base(context)
        {
            
        }
        public CrewUnionDataViewModel()
            : base(NavigationContext.DesignContext())
        {
        }
        #endregion "Constructors"

        #region Private Members

        private string _type;

        private string _cardNumber;

        private DateTime? _issueDate;

        private DateTime? _endDate;

        #endregion Private Members

        #region Public Properties

        public string Type
        {
            get { return _type; }
            set
            {
                // Set returns true only when the new value differs. Assigning the current value
                // again leaves the dirty state untouched. The other three setters follow the same
                // pattern.
                if (Set(() => Type, ref _type, value))
                {
                    AddIsDirty();
                }
            }
        }

        public string CardNumber
        {
            get { return _cardNumber; }
            set
            {
                if (Set(() => CardNumber, ref _cardNumber, value))
                {
                    AddIsDirty();
                }
            }
        }

        public DateTime? IssueDate
        {
            get { return _issueDate; }
            set
            {
                if (Set(() => IssueDate, ref _issueDate, value))
                {
                    AddIsDirty();
                }
            }
        }

        public DateTime? EndDate
        {
            get { return _endDate; }
            set
            {
                if (Set(() => EndDate, ref _endDate, value))
                {
                    AddIsDirty();
                }
            }
        }

        #endregion Public Properties
    }
}
