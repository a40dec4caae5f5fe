/*
 * Exposes the fields of one OfficeMOCTaskPermit entity as bindable view-model properties for a UI.
 * The entity sits in Entity, which the base wrapper holds. Every property runs the same pattern.
 * The getter reads through to Entity, or returns null or the type default when there is no entity.
 * The setter lets a partial Changing hook adjust the incoming value, writes and marks the wrapper
 * dirty only on a real change, and then raises a property change notification. The three
 * constructors either build a fresh entity or wrap a given one, and each then runs OnCreated
 * followed by OnInitialised.
 */
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Model.Marine.OfficeMoc;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Windows;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace EvraTo.Framework.Common.Module.ViewModel.OfficeManagementOfChange
{
    ///<summary> 
    ///OfficeMOCTaskPermitViewModel
    ///</summary> 
    public partial class OfficeMOCTaskPermitViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.OfficeMoc.OfficeMOCTaskPermit>
    {
        /// <summary>
        /// Same pattern as every property below: the entity field is the only storage, and the view
        /// model keeps no copy of its own.
        /// </summary>
        public string MtpId
        {
            // With no entity attached, the getter returns null instead of throwing, so a binding
            // on an empty wrapper shows an empty value.
            get { return this.Entity != null ? this.Entity.MtpId : null; }
            set 
            {
                // A set with no entity attached is dropped silently: nothing is stored, nothing is
                // marked dirty and no notification is raised.
                if (this.Entity != null)
                {
                    // The Changing hook receives the value by reference, so an implementation can
                    // normalise or replace it. The comparison and the write that follow use the
                    // value after the hook has run.
                    this.OnMtpIdChanging(ref value);
                    // object.Equals compares by value, so assigning the string already held, say
                    // "A" over "A", skips the write, the dirty mark and the Changed hook. Null
                    // compared with null also counts as equal.
                    if (!object.Equals(this.Entity.MtpId, value))
                    {
                        this.Entity.MtpId = value;
                        // The dirty mark follows the write and comes before the Changed hook, so a
                        // hook that inspects the wrapper's state already sees the change recorded.
                        this.AddConditionalIsDirty();
                        this.OnMtpIdChanged();
                    }

                    // The notification sits outside the equality check, so it is raised on every
                    // set while an entity is attached, even when the value did not change. The
                    // lambda gives the property name without a string literal, so renaming the
                    // property keeps the notification in step.
                    this.RaisePropertyChanged(()=>MtpId);
                }
            }
        }

        public string VesId
        {
            get { return this.Entity != null ? this.Entity.VesId : null; }
            set 
            {
                if (this.Entity != null)
                {
                    this.OnVesIdChanging(ref value);
                    if (!object.Equals(this.Entity.VesId, value))
                    {
                        this.Entity.VesId = value;
                        this.AddConditionalIsDirty();
                        this.OnVesIdChanged();
                    }

                    this.RaisePropertyChanged(()=>VesId);
                }
            }
        }

        public string MtdId
        {
            get { return this.Entity != null ? this.Entity.MtdId : null; }
            set 
            {
                if (this.Entity != null)
                {
                    this.OnMtdIdChanging(ref value);
                    if (!object.Equals(this.Entity.MtdId, value))
                    {
                        this.Entity.MtdId = value;
                        this.AddConditionalIsDirty();
                        this.OnMtdIdChanged();
                    }

                    this.RaisePropertyChanged(()=>MtdId);
                }
            }
        }

        public string MoaId
        {
            get { return this.Entity != null ? this.Entity.MoaId : null; }
            set 
            {
                if (this.Entity != null)
                {
                    this.OnMoaIdChanging(ref value);
                    if (!object.Equals(this.Entity.MoaId, value))
                    {
                        this.Entity.MoaId = value;
                        this.AddConditionalIsDirty();
                        this.OnMoaIdChanged();
                    }

                    this.RaisePropertyChanged(()=>MoaId);
                }
            }
        }

        public string PermitType
        {
            get { return this.Entity != null ? this.Entity.PermitType : null; }
            set 
            {
                if (this.Entity != null)
                {
                    this.OnPermitTypeChanging(ref value);
                    if (!object.Equals(this.Entity.PermitType, value))
                    {
                        this.Entity.PermitType = value;
                        this.AddConditionalIsDirty();
                        this.OnPermitTypeChanged();
                    }

                    this.RaisePropertyChanged(()=>PermitType);
                }
            }
        }

        public string PermitNumber
        {
            get { return this.Entity != null ? this.Entity.PermitNumber : null; }
            set 
            {
                if (this.Entity != null)
                {
                    this.OnPermitNumberChanging(ref value);
                    if (!object.Equals(this.Entity.PermitNumber, value))
                    {
                        this.Entity.PermitNumber = value;
                        this.AddConditionalIsDirty();
                        this.OnPermitNumberChanged();
                    }

                    this.RaisePropertyChanged(()=>PermitNumber);
                }
            }
        }

        public string PermitDescription
        {
            get { return this.Entity != null ? this.Entity.PermitDescription : null; }
            set 
            {
                if (this.Entity != null)
                {
                    this.OnPermitDescriptionChanging(ref value);
                    if (!object.Equals(this.Entity.PermitDescription, value))
                    {
                        this.Entity.PermitDescription = value;
                        this.AddConditionalIsDirty();
                        this.OnPermitDescriptionChanged();
                    }

                    this.RaisePropertyChanged(()=>PermitDescription);
                }
            }
        }

        public DateTime RequestDate
        {
            // For this non-nullable date, an empty wrapper yields default(DateTime), which is
            // DateTime.MinValue, and not null. A bound control may show that minimum date.
            get { return this.Entity != null ? this.Entity.RequestDate : default(DateTime); }
            set 
            {
                if (this.Entity != null)
                {
                    this.OnRequestDateChanging(ref value);
                    // The DateTime values are boxed for object.Equals, and DateTime equality
                    // compares ticks only. Two values with the same ticks but a different Kind
                    // therefore count as equal, and no write happens.
                    if (!object.Equals(this.Entity.RequestDate, value))
                    {
                        this.Entity.RequestDate = value;
                        this.AddConditionalIsDirty();
                        this.OnRequestDateChanged();
                    }

                    this.RaisePropertyChanged(()=>RequestDate);
                }
            }
        }

        public DateTime? ValidFromDate
        {
            // For this nullable date, both a missing entity and an empty entity field read as
            // null, so a caller cannot tell the two cases apart from the getter alone.
            get { return this.Entity != null ? this.Entity.ValidFromDate : null; }
            set 
            {
                if (this.Entity != null)
                {
                    this.OnValidFromDateChanging(ref value);
                    if (!object.Equals(this.Entity.ValidFromDate, value))
                    {
                        this.Entity.ValidFromDate = value;
                        this.AddConditionalIsDirty();
                        this.OnValidFromDateChanged();
                    }

                    this.RaisePropertyChanged(()=>ValidFromDate);
                }
            }
        }

        public DateTime? ValidToDate
        {
            get { return this.Entity != null ? this.Entity.ValidToDate : null; }
            set 
            {
                if (this.Entity != null)
                {
                    this.OnValidToDateChanging(ref value);
                    if (!object.Equals(this.Entity.ValidToDate, value))
                    {
                        this.Entity.ValidToDate = value;
                        this.AddConditionalIsDirty();
                        this.OnValidToDateChanged();
                    }

                    this.RaisePropertyChanged(()=>ValidToDate);
                }
            }
        }

        public bool IsDeleted
        {
            // An empty wrapper reports false here, the same as an entity that is present but not
            // flagged.
            get { return this.Entity != null ? this.Entity.IsDeleted : default(bool); }
            set 
            {
                if (this.Entity != null)
                {
                    this.OnIsDeletedChanging(ref value);
                    if (!object.Equals(this.Entity.IsDeleted, value))
                    {
                        this.Entity.IsDeleted = value;
                        this.AddConditionalIsDirty();
                        this.OnIsDeletedChanged();
                    }

                    this.RaisePropertyChanged(()=>IsDeleted);
                }
            }
        }

        public Guid? RowIdentifier
        {
            get { return this.Entity != null ? this.Entity.RowIdentifier : null; }
            set 
            {
                if (this.Entity != null)
                {
                    this.OnRowIdentifierChanging(ref value);
                    // With Guid? the comparison treats null against null as equal and compares two
                    // present Guids by value. Setting the same Guid again therefore leaves the
                    // dirty state untouched.
                    if (!object.Equals(this.Entity.RowIdentifier, value))
                    {
                        this.Entity.RowIdentifier = value;
                        this.AddConditionalIsDirty();
                        this.OnRowIdentifierChanged();
                    }

                    this.RaisePropertyChanged(()=>RowIdentifier);
                }
            }
        }

        public int AttachmentCount
        {
            // An empty wrapper reports 0. A set of 3 over an existing 3 only raises the
            // notification.
            get { return this.Entity != null ? this.Entity.AttachmentCount : default(int); }
            set 
            {
                if (this.Entity != null)
                {
                    this.OnAttachmentCountChanging(ref value);
                    if (!object.Equals(this.Entity.AttachmentCount, value))
                    {
                        this.Entity.AttachmentCount = value;
                        this.AddConditionalIsDirty();
                        this.OnAttachmentCountChanged();
                    }

                    this.RaisePropertyChanged(()=>AttachmentCount);
                }
            }
        }

        public string JjdId
        {
            get { return this.Entity != null ? this.Entity.JjdId : null; }
            set 
            {
                if (this.Entity != null)
                {
                    this.OnJjdIdChanging(ref value);
                    if (!object.Equals(this.Entity.JjdId, value))
                    {
                        this.Entity.JjdId = value;
                        this.AddConditionalIsDirty();
                        this.OnJjdIdChanged();
                    }

                    this.RaisePropertyChanged(()=>JjdId);
                }
            }
        }


        /// <summary>
        /// Builds a new, empty OfficeMOCTaskPermit to wrap. It passes true as the third base
        /// argument, where the wrapping constructors pass false, and passes the caller's
        /// isStartMarkingDirty through.
        /// </summary>
        public OfficeMOCTaskPermitViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new EvraTo.Framework.Common.Model.Marine.OfficeMoc.OfficeMOCTaskPermit(), context,true,isStartMarkingDirty,true) 
        {            
            // OnCreated runs before OnInitialised, and both run only after the base constructor
            // has attached the entity, so the hooks can read Entity.
            OnCreated();
            OnInitialised();
		}

        /// <summary>
        /// Wraps an existing entity and fixes isStartMarkingDirty to true by handing on to the
        /// three-argument constructor, which then runs the two hooks once.
        /// </summary>
        public OfficeMOCTaskPermitViewModel(OfficeMOCTaskPermit entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps the given entity without building a new one. It passes false as the third base
        /// argument and the caller's choice for isStartMarkingDirty.
        /// </summary>
        public OfficeMOCTaskPermitViewModel(OfficeMOCTaskPermit entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }
		/// <summary>
		/// Partial hooks are declared in pairs for each property, a Changing hook taking the value
		/// by ref and a Changed hook taking no arguments. In C#, a call to a partial method that
		/// has no implementing declaration compiles to nothing, so the setters work whether or not
		/// a hook is supplied.
		/// </summary>
		partial void OnMtpIdChanging(ref string value);
		partial void OnMtpIdChanged();
		partial void OnVesIdChanging(ref string value);
		partial void OnVesIdChanged();
		partial void OnMtdIdChanging(ref string value);
		partial void OnMtdIdChanged();
		partial void OnMoaIdChanging(ref string value);
		partial void OnMoaIdChanged();
		partial void OnPermitTypeChanging(ref string value);
		partial void OnPermitTypeChanged();
		partial void OnPermitNumberChanging(ref string value);
		partial void OnPermitNumberChanged();
		partial void OnPermitDescriptionChanging(ref string value);
		partial void OnPermitDescriptionChanged();
		/// <summary>
		/// The Changing hooks take the same type as their property. Here it is a non-nullable
		/// DateTime, so a hook cannot set the value to null.
		/// </summary>
		partial void OnRequestDateChanging(ref DateTime value);
		partial void OnRequestDateChanged();
		partial void OnValidFromDateChanging(ref DateTime? value);
		partial void OnValidFromDateChanged();
		partial void OnValidToDateChanging(ref DateTime? value);
		partial void OnValidToDateChanged();
		partial void OnIsDeletedChanging(ref bool value);
		partial void OnIsDeletedChanged();
		partial void OnRowIdentifierChanging(ref Guid? value);
		partial void OnRowIdentifierChanged();
		partial void OnAttachmentCountChanging(ref int value);
		partial void OnAttachmentCountChanged();
		/// <summary>
		/// A Changed hook runs only after an actual write and the dirty mark, never on a set that
		/// matched the current value.
		/// </summary>
		partial void OnJjdIdChanging(ref string value);
		partial void OnJjdIdChanged();
	}
} // EOF
