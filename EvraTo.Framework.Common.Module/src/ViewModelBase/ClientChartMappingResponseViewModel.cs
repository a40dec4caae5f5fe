/*
 * Wraps a ClientChartMappingResponse so its eight string fields can be bound and edited. Each
 * property reads straight from the wrapped entity and returns null while there is none. Each
 * setter writes through to the entity, asks the base wrapper to mark the row dirty only when the
 * value actually differs, and raises PropertyChanged on every assignment. The class adds no
 * constructor, validation, lookups or equality of its own, so all state lives in the entity and
 * the base wrapper.
 */
using GalaSoft.MvvmLight;
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Unlike the chart-map link row, this wrapper has no parent callback and no duplicate
    /// checking. Edits here only change the entity and the base dirty state.
    /// </summary>
    public class ClientChartMappingResponseViewModel : BaseEntityWrapper<ClientChartMappingResponse>
    {
        #region Properties

        #region ClientId
        /// <summary>
        /// All eight properties share one pattern. With a null Entity the setter does nothing, not
        /// even a notification. The comparison uses object.Equals, so null and the empty string
        /// count as different values: setting "" over null marks the row dirty.
        /// </summary>
        public string ClientId
        {
            get { return this.Entity == null ? null : this.Entity.ClientId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.ClientId, value))
                    {
                        this.Entity.ClientId = value;
                        this.AddConditionalIsDirty();
                    }
                    // Raised even when the value is unchanged, so bindings refresh on every
                    // assignment while the dirty flag stays as it was.
                    RaisePropertyChanged(() => this.ClientId);
                }
            }
        }
        #endregion

        #region LkdId
        /// <summary>
        /// LkdId is a plain editable string here. Nothing in this class compares or validates rows
        /// by it.
        /// </summary>
        public string LkdId
        {
            get { return this.Entity == null ? null : this.Entity.LkdId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.LkdId, value))
                    {
                        this.Entity.LkdId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LkdId);
                }
            }
        }
        #endregion

        #region AccountNumber
        public string AccountNumber
        {
            get { return this.Entity == null ? null : this.Entity.AccountNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.AccountNumber, value))
                    {
                        this.Entity.AccountNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AccountNumber);
                }
            }
        }
        #endregion

        #region ClientDescription
        public string ClientDescription
        {
            get { return this.Entity == null ? null : this.Entity.ClientDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.ClientDescription, value))
                    {
                        this.Entity.ClientDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ClientDescription);
                }
            }
        }
        #endregion

        #region AccountFrom
        /// <summary>
        /// AccountFrom and FromDescription are separate properties with separate notifications. No
        /// composed display value combines them, so a view must bind both.
        /// </summary>
        public string AccountFrom
        {
            get { return this.Entity == null ? null : this.Entity.AccountFrom; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.AccountFrom, value))
                    {
                        this.Entity.AccountFrom = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AccountFrom);
                }
            }
        }
        #endregion

        #region FromDescription
        public string FromDescription
        {
            get { return this.Entity == null ? null : this.Entity.FromDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.FromDescription, value))
                    {
                        this.Entity.FromDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FromDescription);
                }
            }
        }
        #endregion

        #region AccountTo
        /// <summary>
        /// AccountTo and ToDescription are set independently. Changing one neither updates nor
        /// notifies the other.
        /// </summary>
        public string AccountTo
        {
            get { return this.Entity == null ? null : this.Entity.AccountTo; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.AccountTo, value))
                    {
                        this.Entity.AccountTo = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AccountTo);
                }
            }
        }
        #endregion

        #region ToDescription
        public string ToDescription
        {
            get { return this.Entity == null ? null : this.Entity.ToDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.ToDescription, value))
                    {
                        this.Entity.ToDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ToDescription);
                }
            }
        }
        #endregion

        #endregion
    }
}
