/*
 * Wraps a CmpcurrDetails entity so a view can bind to its CurId and CmpId, which read from and
 * write to the entity directly. Each setter passes the value through a partial Changing hook that
 * may rewrite it. It then stores the value and marks the wrapper dirty only when the value
 * differs, calls the Changed hook, and always raises PropertyChanged. CreateValidations adds a
 * blank-currency rule and RemoveValidations drops it, and _hasValidations stops either call from
 * acting twice.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.ComponentModel.DataAnnotations;

using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.Marine.VesselDetails;
using EvraTo.Framework.Common.Messaging;


namespace EvraTo.Framework.Common.Module.ViewModel.Vessel
{
    /// <summary>
    /// This class contains properties that a View can data bind to.
    /// <para>
    /// Use the <strong>mvvminpc propdp</strong> snippet to add bindable properties to this ViewModel.
    /// </para>
    /// <para>
    /// You can also use <strong>mvvminpc cmdrelay</strong> snippet for RelayCommand.
    /// </para>
    /// <para>
    /// See http://www.galasoft.ch/mvvm
    /// </para>
    /// </summary>
    public partial class CmpcurrDetailsViewModel : BaseEntityWrapper<CmpcurrDetails>
    {
        /// <summary>
        /// True while the CurId rule is registered, so repeated CreateValidations or
        /// RemoveValidations calls add or remove it only once.
        /// </summary>
        private Boolean _hasValidations;
		private Boolean _canUserUpdateDetails;
		/// <summary>
		/// Kept on the wrapper, not the entity. The CurId rule reads it each time it runs, so a
		/// blank currency counts as an error only while this is true.
		/// </summary>
		public Boolean CanUserUpdateDetails {
			 get {
				 return _canUserUpdateDetails;
			 }
			 set { 
				 Set(() => this.CanUserUpdateDetails, ref _canUserUpdateDetails, value);
			 }
		 }

		public System.String CurId {
			get {
				return Entity != null ? Entity.CurId : default;
			}
			// With no entity the setter does nothing, not even a notification, and the getter
			// returns null.
			set {
				if (Entity != null) {
				    OnCurIdChanging(ref value);
					if (!object.Equals(Entity.CurId, value)) {
						Entity.CurId = value;

                        AddConditionalIsDirty();
                        
                        OnCurIdChanged();
					}

                    // Raised even when nothing was stored, for example when the Changing hook
                    // turned the value back into the current one.
                    RaisePropertyChanged(() => CurId);
				}
			}
		}
		public System.String CmpId {
			get {
				return Entity != null ? Entity.CmpId : default;
			}
			set {
				if (Entity != null) {
				    OnCmpIdChanging(ref value);
					if (!object.Equals(Entity.CmpId, value)) {
						Entity.CmpId = value;

                        AddConditionalIsDirty();
                        
                        OnCmpIdChanged();
					}

                    RaisePropertyChanged(() => CmpId);
				}
			}
		}



		public CmpcurrDetailsViewModel(INavigationContext context)
			: this(context, true)
		{
		}

		public CmpcurrDetailsViewModel(CmpcurrDetails entity, INavigationContext context)
			: this(entity, context, true)
		{
		}

		/// <summary>
		/// Wraps an existing entity and passes false as the third base argument. The constructor
		/// that creates a new CmpcurrDetails passes true, and only that one calls OnCreated before
		/// OnInitialised.
		/// </summary>
		public CmpcurrDetailsViewModel(CmpcurrDetails entity, INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty, true)
		{
			OnInitialised();
		}

		/// <summary>
		/// Initializes a new instance of the CmpcurrDetailsViewModel class.
		/// </summary>
		public CmpcurrDetailsViewModel(INavigationContext context,bool isStartMarkingDirty)
			: base(new CmpcurrDetails(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
			
			OnInitialised();
		}


        /// <summary>
        /// Create validations.
        /// </summary>
        public void CreateValidations()
        {
            if (!_hasValidations)
            {
                AddPropertyValidation(() => CurId, delegate()
                {
                    // Example: with CanUserUpdateDetails true and CurId "  ", the message is
                    // returned. With CanUserUpdateDetails false, every CurId passes.
                    return CanUserUpdateDetails && string.IsNullOrWhiteSpace(this.CurId) ? "Currency cannot be blank." : string.Empty;
                });

                _hasValidations = true;
            }
        }



        /// <summary>
        /// Remove validations.
        /// </summary>
        public void RemoveValidations()
        {
            if (_hasValidations)
            {
                RemovePropertyValidation(() => CurId);

                _hasValidations = false;
            }
        }
        partial void OnCurIdChanging(ref System.String value);
        partial void OnCurIdChanged();
        partial void OnCmpIdChanging(ref System.String value);
        partial void OnCmpIdChanged();
    }
}
