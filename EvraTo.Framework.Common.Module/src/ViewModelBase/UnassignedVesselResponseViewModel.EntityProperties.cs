namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using EvraTo.DataServices.Shared.Contracts.Vessel;

    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// Entity wrapper class for UnassignedVesselResponse.
    /// </summary>		
    public partial class UnassignedVesselResponseViewModel : BaseEntityWrapper<UnassignedVesselResponse>
    {

        #region Model properties

        /// <summary>
        /// Sets and gets the VesselName property. Setting this property will mark the entity as dirty.
        /// </summary>
        public string VesselName
        {
            // Null when no entity is wrapped, the same as a name that was never filled in.
            get	{ return Entity == null ? default(string) : Entity.VesselName; }
            set
            {
                // Writes with no entity are lost and no change notice is raised.
                if (Entity != null)
                {
                    // Ordinal, case-sensitive comparison: "abc" replacing "ABC" is an edit, and so
                    // is an empty string replacing null.
                    if(!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }

                    // Raised even when the value was equal, so bound controls re-read on every
                    // write once an entity is wrapped.
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }


        /// <summary>
        /// Sets and gets the AuxiliaryCode property. Setting this property will mark the entity as dirty.
        /// </summary>
        public string AuxiliaryCode
        {
            get	{ return Entity == null ? default(string) : Entity.AuxiliaryCode; }
            set
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.AuxiliaryCode, value))
                    {
                        Entity.AuxiliaryCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AuxiliaryCode);
                }
            }
        }


        /// <summary>
        /// Sets and gets the OfficeTypeId property. Setting this property will mark the entity as dirty.
        /// </summary>
        public string OfficeTypeId
        {
            get	{ return Entity == null ? default(string) : Entity.OfficeTypeId; }
            set
            {
                if (Entity != null)
                {
                    // The id and its description are separate fields, so changing OfficeTypeId
                    // leaves OfficeTypeDescription as it was.
                    if(!object.Equals(Entity.OfficeTypeId, value))
                    {
                        Entity.OfficeTypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OfficeTypeId);
                }
            }
        }


        /// <summary>
        /// Sets and gets the OfficeTypeDescription property. Setting this property will mark the entity as dirty.
        /// </summary>
        public string OfficeTypeDescription
        {
            get	{ return Entity == null ? default(string) : Entity.OfficeTypeDescription; }
            set
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.OfficeTypeDescription, value))
                    {
                        Entity.OfficeTypeDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OfficeTypeDescription);
                }
            }
        }


        /// <summary>
        /// Sets and gets the VesselManagementDetailId property. Setting this property will mark the entity as dirty.
        /// </summary>
        public string VesselManagementDetailId
        {
            get	{ return Entity == null ? default(string) : Entity.VesselManagementDetailId; }
            set
            {
                if (Entity != null)
                {
                    // Compared as ordinal strings, so ids that differ only in case count as
                    // different.
                    if(!object.Equals(Entity.VesselManagementDetailId, value))
                    {
                        Entity.VesselManagementDetailId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselManagementDetailId);
                }
            }
        }


        #endregion

        #region ctors

        /// <summary>
        /// Initializes a new instance of the UnassignedVesselResponseViewModel class.
        /// </summary>
        public UnassignedVesselResponseViewModel(UnassignedVesselResponse entity, INavigationContext context)
            : this(entity, context, true)
        { }

        /// <summary>
        /// Initializes a new instance of the UnassignedVesselResponseViewModel class.
        /// </summary>
        public UnassignedVesselResponseViewModel(UnassignedVesselResponse entity, INavigationContext context, bool isStartMarkingDirty) 
            : base(entity, context, false, isStartMarkingDirty, true)
		{
        }

        /// <summary>
        /// Initializes a new instance of the UnassignedVesselResponseViewModel class.
        /// </summary>
        public UnassignedVesselResponseViewModel(INavigationContext context)
            : this(context, true)
        { }

        /// <summary>
        /// Initializes a new instance of the UnassignedVesselResponseViewModel class.
        /// </summary>
        public UnassignedVesselResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new UnassignedVesselResponse(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Default constructor, used by the IoC.
        /// </summary>
        public UnassignedVesselResponseViewModel() { }

        #endregion

    }

}
