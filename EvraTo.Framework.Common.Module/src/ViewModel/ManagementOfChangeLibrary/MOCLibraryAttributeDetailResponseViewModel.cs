/*
 * Exposes the fields of an MOCLibraryAttributeDetailResponse entity as bindable properties that
 * read and write the entity directly. Each setter passes the value through a Changing hook, writes
 * it and calls AddConditionalIsDirty and a Changed hook only when it differs from the stored
 * value, and then raises a property-changed notification. The constructor creates an empty entity
 * and runs the OnCreated and OnInitialised hooks. The partial declarations at the end are the hook
 * points the setters call.
 */
using EvraTo.Framework.Common.Model.Marine.MOCLibrary;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;

namespace EvraTo.Framework.Common.Module.ViewModel.ManagementOfChangeLibrary
{
    public partial class MOCLibraryAttributeDetailResponseViewModel : BaseEntityWrapper<MOCLibraryAttributeDetailResponse>
    {
        /// <summary>
        /// Each property only reads and writes the wrapped entity; with no Entity the getter gives
        /// null or default and the setter is skipped.
        /// </summary>
        public string MsaId
        {
            get
            {
                return Entity != null ? Entity.MsaId : null;
            }
            set
            {
                if (Entity != null)
                {
                    // The Changing hook may rewrite the value before it is compared with the
                    // stored one.
                    OnMsaIdChanging(ref value);

                    // Only a real change marks the record dirty and calls the Changed hook; the
                    // notification below is raised either way.
                    if (!object.Equals(Entity.MsaId, value))
                    {
                        // The entity field is updated before AddConditionalIsDirty and
                        // OnMsaIdChanged, so both observe the new value.
                        Entity.MsaId = value;
                        AddConditionalIsDirty();
                        OnMsaIdChanged();
                    }
                    RaisePropertyChanged(() => MsaId);
                }
            }
        }

        /// <summary>
        /// Example: with VesselId null, setting null writes nothing but still raises the
        /// notification; setting "V1" writes it, marks the record dirty and calls
        /// OnVesselIdChanged.
        /// </summary>
        public string VesselId
        {
            get
            {
                return Entity != null ? Entity.VesselId : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnVesselIdChanging(ref value);

                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                        OnVesselIdChanged();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string MoaId
        {
            get
            {
                return Entity != null ? Entity.MoaId : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnMoaIdChanging(ref value);

                    // Strings compare ordinally and case-sensitively, so "x" and "X" differ, and
                    // null and "" also count as different values.
                    if (!object.Equals(Entity.MoaId, value))
                    {
                        Entity.MoaId = value;
                        AddConditionalIsDirty();
                        OnMoaIdChanged();
                    }
                    RaisePropertyChanged(() => MoaId);
                }
            }
        }

        public string SsmId
        {
            get
            {
                return Entity != null ? Entity.SsmId : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnSsmIdChanging(ref value);

                    if (!object.Equals(Entity.SsmId, value))
                    {
                        Entity.SsmId = value;
                        AddConditionalIsDirty();
                        OnSsmIdChanged();
                    }
                    RaisePropertyChanged(() => SsmId);
                }
            }
        }

        public string ReferenceId
        {
            get
            {
                return Entity != null ? Entity.ReferenceId : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnReferenceIdChanging(ref value);

                    if (!object.Equals(Entity.ReferenceId, value))
                    {
                        Entity.ReferenceId = value;
                        AddConditionalIsDirty();
                        OnReferenceIdChanged();
                    }
                    RaisePropertyChanged(() => ReferenceId);
                }
            }
        }

        /// <summary>
        /// TextValue is stored as given; its length and content are not checked in this setter.
        /// </summary>
        public string TextValue
        {
            get
            {
                return Entity != null ? Entity.TextValue : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnTextValueChanging(ref value);

                    // The Changed hook is skipped on an equal value, so OnTextValueChanged never
                    // sees a repeat of the stored text.
                    if (!object.Equals(Entity.TextValue, value))
                    {
                        Entity.TextValue = value;
                        AddConditionalIsDirty();
                        OnTextValueChanged();
                    }
                    RaisePropertyChanged(() => TextValue);
                }
            }
        }

        public bool IsDeleted
        {
            get
            {
                // Without an Entity this reads false, the default for bool, and not null.
                return Entity != null ? Entity.IsDeleted : default;
            }
            set
            {
                if (Entity != null)
                {
                    OnIsDeletedChanging(ref value);

                    // The bool is boxed for object.Equals, so false compared with false counts as
                    // unchanged and does not mark the record dirty.
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        // Setting IsDeleted only writes the flag on the entity; this setter does
                        // not remove the record or touch the other properties.
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                        OnIsDeletedChanged();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        /// <summary>
        /// Example: a Changing hook that trims " Pump " to "Pump" while "Pump" is already stored
        /// leaves the entity unchanged and not dirty, though the notification is still raised.
        /// </summary>
        public string AttributeDescription
        {
            get
            {
                return Entity != null ? Entity.AttributeDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnAttributeDescriptionChanging(ref value);

                    if (!object.Equals(Entity.AttributeDescription, value))
                    {
                        Entity.AttributeDescription = value;
                        AddConditionalIsDirty();
                        OnAttributeDescriptionChanged();
                    }
                    RaisePropertyChanged(() => AttributeDescription);
                }
            }
        }


        #region Constructors

        /// <summary>
        /// Starts from a new empty response entity; the partial OnCreated hook runs before
        /// OnInitialised.
        /// </summary>
        public MOCLibraryAttributeDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new MOCLibraryAttributeDetailResponse(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }
        #endregion
        /// <summary>
        /// A partial method without an implementing part is dropped together with every call to it,
        /// so an unfilled Changing hook leaves value as passed in.
        /// </summary>
        partial void OnMsaIdChanging(ref string value);
        partial void OnMsaIdChanged();
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnMoaIdChanging(ref string value);
        partial void OnMoaIdChanged();
        partial void OnSsmIdChanging(ref string value);
        partial void OnSsmIdChanged();
        partial void OnReferenceIdChanging(ref string value);
        partial void OnReferenceIdChanged();
        partial void OnTextValueChanging(ref string value);
        partial void OnTextValueChanged();
        /// <summary>
        /// OnIsDeletedChanging gets the bool by ref and may flip it, so a set to true can end up
        /// storing false.
        /// </summary>
        partial void OnIsDeletedChanging(ref bool value);
        partial void OnIsDeletedChanged();
        partial void OnAttributeDescriptionChanging(ref string value);
        partial void OnAttributeDescriptionChanged();
    }
}
