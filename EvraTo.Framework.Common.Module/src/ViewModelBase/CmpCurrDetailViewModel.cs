/*
 * Wraps a CmpCurrDetail entity for binding, exposing four string identifiers and one update
 * timestamp. Every setter writes through to the entity only when one exists and marks the row
 * dirty through the base wrapper only when object.Equals finds a different value. It raises
 * PropertyChanged even when nothing changed.
 */
using System;
using System.Windows.Interactivity;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class CmpCurrDetailViewModel: BaseEntityWrapper<CmpCurrDetail>
    {
        #region Properties


        #region CmcId
        /// <summary>
        /// The string properties share one pattern. They read as null while Entity is null, and a
        /// setter with no entity discards the value without raising any notification.
        /// </summary>
        public string CmcId
        {
            get { return this.Entity == null ? null : this.Entity.CmcId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.CmcId, value))
                    {
                        this.Entity.CmcId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CmcId);
                }
            }
        }
        #endregion

        #region CurId
        public string CurId
        {
            get { return this.Entity == null ? null : this.Entity.CurId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.CurId, value))
                    {
                        this.Entity.CurId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CurId);
                }
            }
        }
        #endregion

        #region CmpId
        public string CmpId
        {
            get { return this.Entity == null ? null : this.Entity.CmpId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.CmpId, value))
                    {
                        this.Entity.CmpId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CmpId);
                }
            }
        }
        #endregion

        #region CmcUpdatedOn
        /// <summary>
        /// Non-nullable timestamp. With no entity the getter returns default(DateTime), which is
        /// DateTime.MinValue, never null. The setter's object.Equals compares the boxed values by
        /// ticks only, so a value that differs from the stored one only in DateTimeKind does not
        /// mark the row dirty.
        /// </summary>
        public DateTime CmcUpdatedOn
        {
            get { return this.Entity == null ? default(DateTime) : this.Entity.CmcUpdatedOn; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.CmcUpdatedOn, value))
                    {
                        this.Entity.CmcUpdatedOn = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CmcUpdatedOn);
                }
            }
        }
        #endregion

        #region CmcUpdatedBy
        public string CmcUpdatedBy
        {
            get { return this.Entity == null ? null : this.Entity.CmcUpdatedBy; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.CmcUpdatedBy, value))
                    {
                        this.Entity.CmcUpdatedBy = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CmcUpdatedBy);
                }
            }
        }
        #endregion


        #endregion

    }
}
