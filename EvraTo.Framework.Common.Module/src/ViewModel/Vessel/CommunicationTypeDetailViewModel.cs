/*
 * Wraps a CommunicationTypeDetail entity for binding, forwarding six values (CtyId, CtcId,
 * CtyName, CtySatcom, CtyType and the nullable CtyPreferredSeq) to the entity. Every setter
 * follows the same order: the partial Changing hook may replace the value, the entity is updated
 * and marked dirty only when object.Equals reports a difference, the Changed hook runs, and
 * PropertyChanged is raised in either case. ByPassAutoAuditing is the only state held on the
 * wrapper itself. Two constructors wrap a supplied entity, and a third builds a new one and also
 * calls OnCreated.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.ComponentModel.DataAnnotations;

using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.VesselDetails;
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
    public partial class CommunicationTypeDetailViewModel : BaseEntityWrapper<CommunicationTypeDetail>
    {
		 /// <summary>
		 /// Lives on the wrapper and never reaches the entity. Changing it raises PropertyChanged
		 /// but does not mark the entity dirty.
		 /// </summary>
		 private Boolean _byPassAutoAuditing;
		 public Boolean ByPassAutoAuditing {
			 get {
				 return _byPassAutoAuditing;
			 }
			 set { 
				 Set(() => this.ByPassAutoAuditing, ref _byPassAutoAuditing, value);
			 }
		 }

		public System.String CtyId {
			get {
				return Entity != null ? Entity.CtyId : default;
			}
			// A null Entity turns the setter into a no-op and makes the getter return null, which
			// is the same for every forwarded property here.
			set {
				if (Entity != null) {
				    OnCtyIdChanging(ref value);
					// object.Equals handles nulls, so null to null stores nothing, while null to
					// "A" stores the value and marks the wrapper dirty.
					if (!object.Equals(Entity.CtyId, value)) {
						Entity.CtyId = value;

                        AddConditionalIsDirty();
                        
                        OnCtyIdChanged();
					}

                    // Raised even when the value was unchanged, so bindings see the result of any
                    // rewrite by the Changing hook.
                    RaisePropertyChanged(() => CtyId);
				}
			}
		}
		public System.String CtcId {
			get {
				return Entity != null ? Entity.CtcId : default;
			}
			set {
				if (Entity != null) {
				    OnCtcIdChanging(ref value);
					if (!object.Equals(Entity.CtcId, value)) {
						Entity.CtcId = value;

                        AddConditionalIsDirty();
                        
                        OnCtcIdChanged();
					}

                    RaisePropertyChanged(() => CtcId);
				}
			}
		}
		public System.String CtyName {
			get {
				return Entity != null ? Entity.CtyName : default;
			}
			set {
				if (Entity != null) {
				    OnCtyNameChanging(ref value);
					if (!object.Equals(Entity.CtyName, value)) {
						Entity.CtyName = value;

                        AddConditionalIsDirty();
                        
                        OnCtyNameChanged();
					}

                    RaisePropertyChanged(() => CtyName);
				}
			}
		}
		public System.String CtySatcom {
			get {
				return Entity != null ? Entity.CtySatcom : default;
			}
			set {
				if (Entity != null) {
				    OnCtySatcomChanging(ref value);
					if (!object.Equals(Entity.CtySatcom, value)) {
						Entity.CtySatcom = value;

                        AddConditionalIsDirty();
                        
                        OnCtySatcomChanged();
					}

                    RaisePropertyChanged(() => CtySatcom);
				}
			}
		}
		public System.String CtyType {
			get {
				return Entity != null ? Entity.CtyType : default;
			}
			set {
				if (Entity != null) {
				    OnCtyTypeChanging(ref value);
					if (!object.Equals(Entity.CtyType, value)) {
						Entity.CtyType = value;

                        AddConditionalIsDirty();
                        
                        OnCtyTypeChanged();
					}

                    RaisePropertyChanged(() => CtyType);
				}
			}
		}
		/// <summary>
		/// Nullable, so the getter returns null rather than 0 when there is no entity.
		/// </summary>
		public System.Int32? CtyPreferredSeq {
			get {
				return Entity != null ? Entity.CtyPreferredSeq : default;
			}
			set {
				if (Entity != null) {
				    OnCtyPreferredSeqChanging(ref value);
					// Boxed nullable comparison: 3 against 3 is equal and is skipped, and null
					// against 0 is different, so 0 is stored and the wrapper is marked dirty.
					if (!object.Equals(Entity.CtyPreferredSeq, value)) {
						Entity.CtyPreferredSeq = value;

                        AddConditionalIsDirty();
                        
                        OnCtyPreferredSeqChanged();
					}

                    RaisePropertyChanged(() => CtyPreferredSeq);
				}
			}
		}



		public CommunicationTypeDetailViewModel(CommunicationTypeDetail entity, INavigationContext context)
			: this(entity, context, true)
		{
		}

		/// <summary>
		/// Wraps a supplied entity and passes false as the third base argument. The constructor
		/// that builds a fresh CommunicationTypeDetail passes true instead.
		/// </summary>
		public CommunicationTypeDetailViewModel(CommunicationTypeDetail entity, INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty, true)
		{
			OnInitialised();
		}

		/// <summary>
		/// Initializes a new instance of the CommunicationTypeDetailViewModel class.
		/// </summary>
		public CommunicationTypeDetailViewModel(INavigationContext context,bool isStartMarkingDirty)
			: base(new CommunicationTypeDetail(), context, true, isStartMarkingDirty, true)
        {
            // Runs only on the fresh-entity path, before the OnInitialised call that every
            // constructor makes.
            OnCreated();
			
			OnInitialised();
		}
        partial void OnCtyIdChanging(ref System.String value);
        partial void OnCtyIdChanged();
        partial void OnCtcIdChanging(ref System.String value);
        partial void OnCtcIdChanged();
        partial void OnCtyNameChanging(ref System.String value);
        partial void OnCtyNameChanged();
        partial void OnCtySatcomChanging(ref System.String value);
        partial void OnCtySatcomChanged();
        partial void OnCtyTypeChanging(ref System.String value);
        partial void OnCtyTypeChanged();
        partial void OnCtyPreferredSeqChanging(ref System.Int32? value);
        partial void OnCtyPreferredSeqChanged();
    }
}
