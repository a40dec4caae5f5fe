/*
 * Wraps a HotelDefectAttributeDetail entity as a bindable view model exposing six string fields.
 * Each getter returns the entity's value, or null when there is no entity. Each setter does
 * nothing without an entity. Otherwise it runs a Changing hook that may rewrite the value, writes
 * the value and marks dirty only when it differs, runs a Changed hook, and raises PropertyChanged
 * in every case. The constructor supplies a fresh entity, then calls OnCreated and OnInitialised.
 */
using System;
using EvraTo.Framework.Common.Model.Marine.HDM;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using HotelDefectAttributeDetail = EvraTo.Contracts.Custom.HotelDefectManager.HotelDefectAttributeDetail;

namespace EvraTo.Framework.Common.Module.ViewModel.HotelDefectManager
{
    public partial class HotelDefectAttributeDetailViewModel : BaseEntityWrapper<HotelDefectAttributeDetail>
    {     
        #region Properties

        #region HdaId
        
        /// <summary>
        /// Gets or sets the HDA Id
        /// </summary>
        public  string HdaId
        {
            get
            {
                // default(string) is null, so bindings see null while Entity is unset.
                return Entity != null ? Entity.HdaId : default(System.String);
            }
            set
            {
                // Without an entity the assignment is dropped and no notification is raised.
                if (Entity != null)
                {
                    // The hook receives the value by reference, so an implementation can alter it
                    // before the comparison and the write.
                    OnHdaIdChanging(ref value);

                    // object.Equals treats two nulls as equal and compares strings by value, so
                    // reassigning the same text counts as no change.
                    if (!object.Equals(Entity.HdaId, value))
                    {
                        Entity.HdaId = value;
                        // Dirty marking runs only on a real change and comes before the Changed
                        // hook.
                        AddConditionalIsDirty();
                        OnHdaIdChanged();
                    }
                    // Raised even when the value was equal, so listeners hear every set made while
                    // an entity exists.
                    RaisePropertyChanged(() => HdaId);
                }
            }
        }

        #endregion

        #region LookupCode
        

        /// <summary>
        /// Gets or sets the Lookupcode
        /// </summary>
        public  string LookupCode
        {
            get
            {
                return Entity != null ? Entity.LookupCode : default(System.String);
            }
            set
            {
                if (Entity != null)
                {
                    OnLookupCodeChanging(ref value);

                    // Example: with LookupCode holding "X", setting "X" skips the write, the dirty
                    // mark and OnLookupCodeChanged, yet still raises PropertyChanged.
                    if (!object.Equals(Entity.LookupCode, value))
                    {
                        Entity.LookupCode = value;
                        AddConditionalIsDirty();
                        OnLookupCodeChanged();
                    }
                    RaisePropertyChanged(() => LookupCode);
                }
            }
        }

        #endregion

        #region AttributeName
        

        /// <summary>
        /// Gets or sets the Attribute Name
        /// </summary>
        public  string AttributeName
        {
            // AttributeName and the properties after it repeat the HdaId sequence of guard, hook,
            // compare, write, dirty mark, Changed hook and notify.
            get
            {
                return Entity != null ? Entity.AttributeName : default(System.String);
            }
            set
            {
                if (Entity != null)
                {
                    OnAttributeNameChanging(ref value);

                    if (!object.Equals(Entity.AttributeName, value))
                    {
                        Entity.AttributeName = value;
                        AddConditionalIsDirty();
                        OnAttributeNameChanged();
                    }
                    // The notification names the property through an expression, so renaming
                    // AttributeName keeps the raised name in step.
                    RaisePropertyChanged(() => AttributeName);
                }
            }
        }

        #endregion

        #region AttributeShortCode
        

        /// <summary>
        /// Gets or sets the Attribute Short Code
        /// </summary>
        public  string AttributeShortCode
        {
            get
            {
                return Entity != null ? Entity.AttributeShortCode : default(System.String);
            }
            set
            {
                if (Entity != null)
                {
                    OnAttributeShortCodeChanging(ref value);

                    if (!object.Equals(Entity.AttributeShortCode, value))
                    {
                        Entity.AttributeShortCode = value;
                        AddConditionalIsDirty();
                        OnAttributeShortCodeChanged();
                    }
                    RaisePropertyChanged(() => AttributeShortCode);
                }
            }
        }

        #endregion

        #region Description
        

        /// <summary>
        /// Gets or sets the Description
        /// </summary>
        public  string Description
        {
            get
            {
                // Description can hold null like every other field here. The getter passes it
                // through unchanged.
                return Entity != null ? Entity.Description : default(System.String);
            }
            set
            {
                if (Entity != null)
                {
                    OnDescriptionChanging(ref value);

                    if (!object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                        OnDescriptionChanged();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }

        #endregion

        #region AttributeDetail
        

        /// <summary>
        /// Gets or sets the Attribute Detail
        /// </summary>
        public  string AttributeDetail
        {
            get
            {
                return Entity != null ? Entity.AttributeDetail : default(System.String);
            }
            set
            {
                if (Entity != null)
                {
                    OnAttributeDetailChanging(ref value);

                    if (!object.Equals(Entity.AttributeDetail, value))
                    {
                        Entity.AttributeDetail = value;
                        AddConditionalIsDirty();
                        OnAttributeDetailChanged();
                    }
                    RaisePropertyChanged(() => AttributeDetail);
                }
            }
        }


        #endregion

        #endregion

        /// <summary>
        /// A new, empty entity is created here, so Entity is non-null after construction and the
        /// setters take effect. isStartMarkingDirty is passed through to the base alongside three
        /// fixed true flags.
        /// </summary>
        public HotelDefectAttributeDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new HotelDefectAttributeDetail(), context, true, isStartMarkingDirty,true)
        {
            // OnCreated runs before OnInitialised, and both run after the base constructor has
            // finished.
            OnCreated();
            OnInitialised();
        }


        /// <summary>
        /// These are partial hooks. Under C# rules, any hook left without an implementing
        /// declaration is removed along with its calls, so the setters then skip it.
        /// </summary>
        partial void OnHdaIdChanging(ref string value);
        partial void OnHdaIdChanged();
        partial void OnLookupCodeChanging(ref string value);
        partial void OnLookupCodeChanged();
        partial void OnAttributeNameChanging(ref string value);
        partial void OnAttributeNameChanged();
        partial void OnAttributeShortCodeChanging(ref string value);
        partial void OnAttributeShortCodeChanged();
        partial void OnDescriptionChanging(ref string value);
        partial void OnDescriptionChanged();
        partial void OnAttributeDetailChanging(ref string value);
        partial void OnAttributeDetailChanged();
    }
}
