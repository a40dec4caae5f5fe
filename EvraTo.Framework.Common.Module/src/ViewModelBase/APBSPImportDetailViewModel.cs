/*
 * Wraps an APBSPImportDetail entity and exposes its session id, reference number and amount for
 * binding. Every getter returns null while Entity is null, and every setter does nothing then.
 * With an entity present, a setter writes the value and calls AddConditionalIsDirty only when
 * object.Equals reports a change, but raises PropertyChanged in either case. Constructors given an
 * entity pass false as the third base argument; those without one create a new entity and pass
 * true, and isStartMarkingDirty defaults to true.
 */
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.Accounts;
using System;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class APBSPImportDetailViewModel : BaseEntityWrapper<APBSPImportDetail>
    {
        #region "Standard Properties"
        public string SessionId
        {
            get { return Entity != null ? Entity.SessionId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SessionId, value))
                    {
                        Entity.SessionId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SessionId);
                }
            }
        }
        public string ReferenceNumber
        {
            get { return Entity != null ? Entity.ReferenceNumber : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReferenceNumber, value))
                    {
                        Entity.ReferenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ReferenceNumber);
                }
            }
        }
        /// <summary>
        /// Decimal equality ignores trailing zeros: setting 5.00 over a stored 5.0 leaves the
        /// entity untouched and not dirty, while setting null over 5.0 marks it dirty.
        /// </summary>
        public decimal? Amount
        {
            get { return Entity != null ? Entity.Amount : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Amount, value))
                    {
                        Entity.Amount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Amount);
                }
            }
        }
        #endregion

        #region Constructors
        public APBSPImportDetailViewModel(APBSPImportDetail entity, INavigationContext context) : this(entity, context, true) { }

        public APBSPImportDetailViewModel(APBSPImportDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true) { }

        public APBSPImportDetailViewModel(INavigationContext context) : this(context, true) { }

        public APBSPImportDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new APBSPImportDetail(), context, true, isStartMarkingDirty, true) { }

        /// <summary>
        /// The parameterless form sets up no entity here and relies on the base parameterless
        /// constructor.
        /// </summary>
        public APBSPImportDetailViewModel() { }

        #endregion
    }
}
