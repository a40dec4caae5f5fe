/*
 * Exposes a ContractSupplierTypeDetails entity to binding through four forwarding properties:
 * three strings and a VesselContractSupplierDetails reference. Each setter lets a partial Changing
 * hook rewrite the value, writes it to the entity and marks the wrapper dirty only when it differs
 * from the stored one, then calls the Changed hook and raises PropertyChanged whether or not
 * anything changed. The only constructor creates a new entity, so this wrapper always starts from
 * an empty record.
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
    public partial class ContractSupplierTypeDetailsViewModel : BaseEntityWrapper<ContractSupplierTypeDetails>
    {
        /// <summary>
        /// Reads return null when Entity is null, and writes are then ignored without any
        /// notification.
        /// </summary>
        public System.String CstId {
			get {
				return Entity != null ? Entity.CstId : default;
			}
			set {
				if (Entity != null) {
				    OnCstIdChanging(ref value);
					// The comparison is done before storing, so writing the current value again
					// leaves the dirty state alone but still notifies.
					if (!object.Equals(Entity.CstId, value)) {
						Entity.CstId = value;

                        AddConditionalIsDirty();
                        
                        OnCstIdChanged();
					}

                    RaisePropertyChanged(() => CstId);
				}
			}
		}
		public System.String CstArea {
			get {
				return Entity != null ? Entity.CstArea : default;
			}
			set {
				if (Entity != null) {
				    OnCstAreaChanging(ref value);
					if (!object.Equals(Entity.CstArea, value)) {
						Entity.CstArea = value;

                        AddConditionalIsDirty();
                        
                        OnCstAreaChanged();
					}

                    RaisePropertyChanged(() => CstArea);
				}
			}
		}
		public System.String CstContractSupplierType {
			get {
				return Entity != null ? Entity.CstContractSupplierType : default;
			}
			set {
				if (Entity != null) {
				    OnCstContractSupplierTypeChanging(ref value);
					if (!object.Equals(Entity.CstContractSupplierType, value)) {
						Entity.CstContractSupplierType = value;

                        AddConditionalIsDirty();
                        
                        OnCstContractSupplierTypeChanged();
					}

                    RaisePropertyChanged(() => CstContractSupplierType);
				}
			}
		}
		/// <summary>
		/// Holds a reference to a nested object, not a copy of it. Edits made inside that object do
		/// not pass through this setter, so they do not mark this wrapper dirty.
		/// </summary>
		public VesselContractSupplierDetails VesselContractSupplier {
			get {
				return Entity != null ? Entity.VesselContractSupplier : default;
			}
			set {
				if (Entity != null) {
				    OnVesselContractSupplierChanging(ref value);
					// object.Equals is true for the same instance and otherwise defers to the
					// type's Equals, so reassigning the same object is not treated as a change.
					if (!object.Equals(Entity.VesselContractSupplier, value)) {
						Entity.VesselContractSupplier = value;

                        AddConditionalIsDirty();
                        
                        OnVesselContractSupplierChanged();
					}

                    // Notification follows even an unchanged assignment, so a binding can re-read
                    // a value that the Changing hook adjusted.
                    RaisePropertyChanged(() => VesselContractSupplier);
				}
			}
		}



		/// <summary>
		/// Initializes a new instance of the ContractSupplierTypeDetailsViewModel class.
		/// </summary>
		public ContractSupplierTypeDetailsViewModel(INavigationContext context,bool isStartMarkingDirty)
			: base(new ContractSupplierTypeDetails(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
			
			OnInitialised();
		}
        partial void OnCstIdChanging(ref System.String value);
        partial void OnCstIdChanged();
        partial void OnCstAreaChanging(ref System.String value);
        partial void OnCstAreaChanged();
        partial void OnCstContractSupplierTypeChanging(ref System.String value);
        partial void OnCstContractSupplierTypeChanged();
        partial void OnVesselContractSupplierChanging(ref VesselContractSupplierDetails value);
        partial void OnVesselContractSupplierChanged();
    }
}
