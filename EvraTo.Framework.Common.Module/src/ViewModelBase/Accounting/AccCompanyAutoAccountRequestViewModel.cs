/*
 * Wraps an AccCompanyAutoAccountRequest so its CoyId and InterCompanyAccount can be bound and
 * edited through the view model. Writes go straight to the entity. AddConditionalIsDirty runs only
 * when the stored value actually changes, and a property notification follows any write made while
 * an entity is present. Callers either pass an existing request, with false as the third base
 * argument, or let the context-only constructors build an empty one with true.
 */
using Sdcontracts;
using System;
using System.Windows;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Contracts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.MetaFields;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting 
{
    public class AccCompanyAutoAccountRequestViewModel: BaseEntityWrapper<AccCompanyAutoAccountRequest> {

        public string CoyId
        {
            get { return (Entity != null) ? Entity.CoyId : null; }
            set {
                    if (Entity != null) {
                        if (!Object.Equals(Entity.CoyId, value)) {
                            Entity.CoyId = value;
        						// Skipped when the new value equals the current one, e.g. writing
        						// "A" over "A" leaves the dirty handling untouched.
        						AddConditionalIsDirty();
                        }
                        // Sent even for an unchanged value, but never when Entity is null.
                        RaisePropertyChanged(() => CoyId);
                    }
            }
        }

        public string InterCompanyAccount
        {
            get { return (Entity != null) ? Entity.InterCompanyAccount : null; }
            set {
                    if (Entity != null) {
                        if (!Object.Equals(Entity.InterCompanyAccount, value)) {
                            Entity.InterCompanyAccount = value;
        						AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(() => InterCompanyAccount);
                    }
            }
        }
        /// <summary>
        /// Forwards with isStartMarkingDirty set to true.
        /// </summary>
        public AccCompanyAutoAccountRequestViewModel(AccCompanyAutoAccountRequest entity, INavigationContext context) : this(entity, context,true) {
        }
        public AccCompanyAutoAccountRequestViewModel(AccCompanyAutoAccountRequest entity, INavigationContext context,bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true) {
        }
        

        public AccCompanyAutoAccountRequestViewModel(INavigationContext context) : this(context,true) {
        }

        /// <summary>
        /// Creates the request itself, so the wrapper never starts without an entity on this path.
        /// </summary>
        public AccCompanyAutoAccountRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new AccCompanyAutoAccountRequest(),  context, true, isStartMarkingDirty, true) {
        }
        /// <summary>
        /// Passes no entity, so reads return null until one is wrapped.
        /// </summary>
        public AccCompanyAutoAccountRequestViewModel() {
        }
    }
}
