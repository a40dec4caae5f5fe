/*
 * Wraps one vessel mapped to a project, exposing the vessel's identifying fields and its office id
 * as bindable properties over the entity. An office name is kept as a separate display value in
 * this view model. Each wrapped setter lets its changing hook rewrite the value, then writes and
 * marks dirty only when the value differs. It then runs the changed hook and raises notification
 * whenever an entity is present. Getters return null when no entity is wrapped.
 */
using System;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.ProjectList;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModel.Marine.ProjectList
{
    public partial class ProjectMappedVesselDetailViewModel : BaseEntityWrapper<ProjectMappedVesselDetail>
    {
        #region Declarations
        /// <summary>
        /// Display text kept outside the entity; setting it does not go through
        /// AddConditionalIsDirty.
        /// </summary>
        private string _officeName;
        #endregion
        #region Binding Property
        public string OfficeName
        {
            get
            {
                return _officeName;
            }
            set
            {
                this.Set(() => this.OfficeName, ref _officeName, value);
            }
        }

        #endregion
        #region Properties
        public string VesselId
        {
            // Null when no entity is wrapped, so bindings show an empty value.
            get { return Entity != null ? this.Entity.vesselId : null; }
            set
            {
                // With no entity the assignment is ignored and nothing is raised.
                if (this.Entity != null)
                {
                    // The hook may replace the incoming value before the equality check decides
                    // whether to write.
                    this.OnvesselIdChanging(ref value);

                    // Equal values, including null over null, skip the write, the dirty mark and
                    // the changed hook.
                    if (!object.Equals(this.Entity.vesselId, value))
                    {
                        this.Entity.vesselId = value;

                        this.AddConditionalIsDirty();

                        this.OnvesselIdChanged();
                    }

                    // Notification is raised even when the value was unchanged.
                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        public string VesselName
        {
            get { return Entity != null ? this.Entity.vesselName : null; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnvesselNameChanging(ref value);

                    if (!object.Equals(this.Entity.vesselName, value))
                    {
                        this.Entity.vesselName = value;

                        this.AddConditionalIsDirty();

                        this.OnvesselNameChanged();
                    }

                    this.RaisePropertyChanged(() => this.VesselName);
                }
            }
        }

        public string ImoNumber
        {
            get { return Entity != null ? this.Entity.imoNumber : null; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnimoNumberChanging(ref value);

                    if (!object.Equals(this.Entity.imoNumber, value))
                    {
                        this.Entity.imoNumber = value;

                        this.AddConditionalIsDirty();

                        this.OnimoNumberChanged();
                    }

                    this.RaisePropertyChanged(() => this.ImoNumber);
                }
            }
        }

        public string VesselType
        {
            get { return Entity != null ? this.Entity.vesselType : null; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnvesselTypeChanging(ref value);

                    if (!object.Equals(this.Entity.vesselType, value))
                    {
                        this.Entity.vesselType = value;

                        this.AddConditionalIsDirty();

                        this.OnvesselTypeChanged();
                    }

                    this.RaisePropertyChanged(() => this.VesselType);
                }
            }
        }

        public string OfficeId
        {
            // OfficeId and OfficeName are independent: changing this id does not update OfficeName
            // here.
            get { return Entity != null ? this.Entity.officeId : null; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnofficeIdChanging(ref value);

                    if (!object.Equals(this.Entity.officeId, value))
                    {
                        this.Entity.officeId = value;

                        this.AddConditionalIsDirty();

                        this.OnofficeIdChanged();
                    }

                    this.RaisePropertyChanged(() => this.OfficeId);
                }
            }
        }
        #endregion

        public ProjectMappedVesselDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new ProjectMappedVesselDetail(), context, true, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has wrapped a new empty entity, so the wrapped
            // properties start from that entity's defaults.
            this.OnCreated();
            this.OnInitialised();
        }
        /// <summary>
        /// Hook declarations for the setters; any left without an implementation are dropped
        /// together with their calls.
        /// </summary>
        partial void OnvesselIdChanging(ref string value);
        partial void OnvesselIdChanged();
        partial void OnvesselNameChanging(ref string value);
        partial void OnvesselNameChanged();
        partial void OnimoNumberChanging(ref string value);
        partial void OnimoNumberChanged();
        partial void OnvesselTypeChanging(ref string value);
        partial void OnvesselTypeChanged();
        partial void OnofficeIdChanging(ref string value);
        partial void OnofficeIdChanged();
    }
}
