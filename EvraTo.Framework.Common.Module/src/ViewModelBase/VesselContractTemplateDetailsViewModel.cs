/*
 * Wraps a vessel contract template record for editing. Its properties write through to the entity,
 * mark it dirty only on real change and raise change notifications. A change to IsDefault also
 * runs an optional callback with this view model.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.DataServices.Shared.Enumerations.Common;
using Telerik.Windows.Data;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class VesselContractTemplateDetailsViewModel : BaseEntityWrapper<VesselContractTemplateDetails>
    {
        /// <summary>
        /// isStartMarkingDirty is passed on to the base class together with fixed false and true
        /// arguments.
        /// </summary>
        public VesselContractTemplateDetailsViewModel(VesselContractTemplateDetails entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Short form that passes true for isStartMarkingDirty.
        /// </summary>
        public VesselContractTemplateDetailsViewModel(VesselContractTemplateDetails entity, Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Called with this view model whenever IsDefault actually changes; when it is null, the
        /// change goes unreported.
        /// </summary>
        private Action<VesselContractTemplateDetailsViewModel> _onDefaultChanged;

        #region properties

        /// <summary>
        /// Same pattern as the other properties: no entity means a null or false result and an
        /// ignored set. Otherwise the value is stored and marked dirty only when it differs, and
        /// PropertyChanged is raised even for an unchanged value.
        /// </summary>
        public string TvmId
        {
            get { return this.Entity != null ? this.Entity.TvmId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.TvmId, value))
                    {
                        this.Entity.TvmId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.TvmId);
                }
            }
        }
        public string TemplateName
        {
            get { return this.Entity != null ? this.Entity.TemplateName : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.TemplateName, value))
                    {
                        this.Entity.TemplateName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.TemplateName);
                }
            }
        }
        public string TemplateTypeDesc
        {
            get { return this.Entity != null ? this.Entity.TemplateTypeDesc : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.TemplateTypeDesc, value))
                    {
                        this.Entity.TemplateTypeDesc = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.TemplateTypeDesc);
                }
            }
        }
        /// <summary>
        /// On a real change the steps run in order: store, mark dirty, run the callback, then
        /// notify. The callback therefore already reads the new value through this view model.
        /// Setting true over true skips the callback and only notifies.
        /// </summary>
        public bool IsDefault
        {
            get { return this.Entity != null ? this.Entity.IsDefault : false; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsDefault, value))
                    {
                        this.Entity.IsDefault = value;
                        this.AddConditionalIsDirty();
                        this.OnIsDefaultChanged();
                    }
                    this.RaisePropertyChanged(() => this.IsDefault);
                }
            }
        }
        public bool IsActive
        {
            get { return this.Entity != null ? this.Entity.IsActive : false; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsActive, value))
                    {
                        this.Entity.IsActive = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsActive);
                }
            }
        }
        public string TmpId
        {
            get { return this.Entity != null ? this.Entity.TmpId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.TmpId, value))
                    {
                        this.Entity.TmpId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.TmpId);
                }
            }
        }

        #endregion
        /// <summary>
        /// Does nothing when no callback has been assigned.
        /// </summary>
        private void OnIsDefaultChanged()
        {
            if (_onDefaultChanged != null)
                _onDefaultChanged(this);
        }
    }
}
