/*
 * Wraps an IncoTermsDetailSearchResponse so bound views read and write its identifier, code, name,
 * description and active flag through change-notifying properties. Every getter returns null, or
 * false for IsActive, while no entity is wrapped. Every setter writes only through a non-null
 * entity. It calls AddConditionalIsDirty only when the stored value actually differs, but raises
 * the change notification on every assignment while an entity exists.
 */
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.Framework.Common.Module.ViewModelBase;
using System;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class IncoTermsDetailSearchResponseViewModel : BaseEntityWrapper<IncoTermsDetailSearchResponse>
    {
        #region properties
        /// <summary>
        /// With a null Entity the setter drops the value and raises no notification, so a binding
        /// keeps showing null.
        /// </summary>
        public string ItsId
        {
            get { return this.Entity == null ? null : this.Entity.ItsId; }
            set
            {
                if (this.Entity != null)
                {
                    // Object.Equals treats two nulls as equal, so assigning null over null does
                    // not call AddConditionalIsDirty.
                    if (!Object.Equals(this.Entity.ItsId, value))
                    {
                        this.Entity.ItsId = value;
                        this.AddConditionalIsDirty();
                    }
                    // Raised even when the value did not change, so bound controls re-read the
                    // property after every assignment.
                    this.RaisePropertyChanged(() => this.ItsId);
                }
            }
        }
        public string Code
        {
            get { return this.Entity == null ? null : this.Entity.Code; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Code, value))
                    {
                        this.Entity.Code = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Code);
                }
            }
        }
        public string Name
        {
            get { return this.Entity == null ? null : this.Entity.Name; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Name, value))
                    {
                        this.Entity.Name = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Name);
                }
            }
        }
        public string Description
        {
            get { return this.Entity == null ? null : this.Entity.Description; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Description, value))
                    {
                        this.Entity.Description = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Description);
                }
            }
        }
        public bool IsActive
        {
            // A missing entity reads as false, which a view cannot tell apart from an inactive
            // record.
            get { return this.Entity == null ? false : this.Entity.IsActive; }
            set
            {
                if (this.Entity != null)
                {
                    // The bool is boxed for Object.Equals, so the comparison is by value:
                    // assigning true over true skips AddConditionalIsDirty.
                    if (!Object.Equals(this.Entity.IsActive, value))
                    {
                        this.Entity.IsActive = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsActive);
                }
            }
        }
        #endregion properties
    }
}
