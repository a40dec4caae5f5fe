/*
 * Wraps a new VesselApplicableFuelDetailsResponse in a bindable view model whose seven properties
 * read and write straight through to the entity. Every setter follows the same order. A Changing
 * hook may rewrite the incoming value, and the result is compared with the entity. On a real
 * change the value is written, AddConditionalIsDirty is called and a Changed hook runs.
 * PropertyChanged is raised either way. While Entity is null, getters return null and setters do
 * nothing at all, not even notify.
 */
using System;
using Telerik.Windows.Data;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Voyage
{
    public partial class VesselApplicableFuelDetailsResponseViewModel : BaseEntityWrapper<VesselApplicableFuelDetailsResponse>
    {
        #region Constructors
        /// <summary>
        /// The entity is always a fresh, empty response object. Only isStartMarkingDirty comes from
        /// the caller; the other two base flags are fixed to true.
        /// </summary>
        public VesselApplicableFuelDetailsResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselApplicableFuelDetailsResponse(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated is invoked before OnInitialised, so anything a partial OnCreated sets up
            // is in place when OnInitialised runs.
            this.OnCreated();
            OnInitialised();
        }
        #endregion

        #region Properties


        public string VesselId
        {
            get
            {
                // Reads as null rather than throwing when no entity is wrapped; the other string
                // getters behave the same way.
                return Entity == null ? null : Entity.VesselId;
            }
            set
            {
                if (Entity != null)
                {
                    // The hook receives the value by reference, so an implementation can normalise
                    // it, and the comparison and write below see the rewritten value.
                    OnVesselIdChanging(ref value);
                    // Object.Equals treats two nulls as equal and compares strings by content, so
                    // assigning the same text again neither marks the model dirty nor fires
                    // OnVesselIdChanged.
                    if (!Object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                        OnVesselIdChanged();
                    }
                    // Raised outside the equality check, so listeners are notified on every
                    // assignment to a non-null entity, including repeats of the current value.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string VlkId
        {
            get
            {
                return Entity == null ? null : Entity.VlkId;
            }
            set
            {
                if (Entity != null)
                {
                    OnVlkIdChanging(ref value);
                    // Same sequence as VesselId: hook, equality check, write, dirty marking,
                    // Changed hook, then notification.
                    if (!Object.Equals(Entity.VlkId, value))
                    {
                        Entity.VlkId = value;
                        AddConditionalIsDirty();
                        OnVlkIdChanged();
                    }
                    RaisePropertyChanged(() => VlkId);
                }
            }
        }

        public string PlkId
        {
            get
            {
                return Entity == null ? null : Entity.PlkId;
            }
            set
            {
                if (Entity != null)
                {
                    OnPlkIdChanging(ref value);
                    if (!Object.Equals(Entity.PlkId, value))
                    {
                        Entity.PlkId = value;
                        AddConditionalIsDirty();
                        OnPlkIdChanged();
                    }
                    RaisePropertyChanged(() => PlkId);
                }
            }
        }

        public string VlkLookupCode
        {
            get
            {
                return Entity == null ? null : Entity.VlkLookupCode;
            }
            set
            {
                if (Entity != null)
                {
                    OnVlkLookupCodeChanging(ref value);
                    if (!Object.Equals(Entity.VlkLookupCode, value))
                    {
                        Entity.VlkLookupCode = value;
                        AddConditionalIsDirty();
                        OnVlkLookupCodeChanged();

                    }
                    RaisePropertyChanged(() => VlkLookupCode);
                }
            }
        }

        public string PlkName
        {
            get
            {
                return Entity == null ? null : Entity.PlkName;
            }
            set
            {
                if (Entity != null)
                {
                    OnPlkNameChanging(ref value);
                    if (!Object.Equals(Entity.PlkName, value))
                    {
                        Entity.PlkName = value;

                        AddConditionalIsDirty();
                        OnPlkNameChanged();

                    }
                    RaisePropertyChanged(() => PlkName);
                }
            }
        }
        public string PlkDescription
        {
            get
            {
                return Entity == null ? null : Entity.PlkDescription;
            }
            set
            {
                if (Entity != null)
                {
                    OnPlkDescriptionChanging(ref value);
                    if (!Object.Equals(Entity.PlkDescription, value))
                    {
                        Entity.PlkDescription = value;
                        AddConditionalIsDirty();
                        OnPlkDescriptionChanged();
                    }
                    RaisePropertyChanged(() => PlkDescription);
                }
            }
        }
        public int? PlkSortIndex
        {
            get
            {
                // default(int?) is null, so a missing entity reads as no sort index rather than as
                // 0.
                return Entity == null ? default(int?) : Entity.PlkSortIndex;
            }
            set
            {
                if (Entity != null)
                {
                    OnPlkSortIndexChanging(ref value);
                    // Both sides box to an int or to null, so 5 against 5 or null against null
                    // counts as unchanged, while null against 0 counts as a change.
                    if (!Object.Equals(Entity.PlkSortIndex, value))
                    {
                        Entity.PlkSortIndex = value;
                        AddConditionalIsDirty();
                        OnPlkSortIndexChanged();
                    }
                    RaisePropertyChanged(() => PlkSortIndex);
                }
            }
        }

        #endregion
        /// <summary>
        /// Declarations only. By language rule, a partial method with no implementing part
        /// elsewhere in the class is removed together with its calls, so an unhooked setter does
        /// only the write, dirty marking and notification.
        /// </summary>
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnVlkIdChanging(ref string value);
        partial void OnVlkIdChanged();
        partial void OnPlkIdChanging(ref string value);
        partial void OnPlkIdChanged();
        partial void OnVlkLookupCodeChanging(ref string value);
        partial void OnVlkLookupCodeChanged();
        partial void OnPlkNameChanging(ref string value);
        partial void OnPlkNameChanged();
        partial void OnPlkDescriptionChanging(ref string value);
        partial void OnPlkDescriptionChanged();
        partial void OnPlkSortIndexChanging(ref int? value);
        partial void OnPlkSortIndexChanged();
    }
}
