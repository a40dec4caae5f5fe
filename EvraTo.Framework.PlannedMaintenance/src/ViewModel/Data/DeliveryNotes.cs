/*
 * Holds a delivery note's text with the name of who last updated it and when. Each property stores
 * its value through the base class's Set.
 */
using System;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class DeliveryNotes : BaseViewModel
    {
        private string _notes;
        private string _userName;
        private DateTime _updatedOn;

        public string Notes
        {
            get { return _notes; }
            set { Set(() => Notes, ref _notes, value); }
        }

        public string UserName
        {
            get { return _userName; }
            set { Set(() => UserName, ref _userName, value); }
        }

        public DateTime UpdatedOn
        {
            get { return _updatedOn; }
            set { Set(() => UpdatedOn, ref _updatedOn, value); }
        }

        /// <summary>
        /// The parameterless constructor builds the object without a navigation context; the other
        /// passes the given context to the base class.
        /// </summary>
        public DeliveryNotes()
        {   
        }

        public DeliveryNotes(INavigationContext context) : base(context)
        {

        }
    }
}
