/*
 * Bindable properties, navigators and constructors for a vessel office service record. The backing
 * fields, the company lookup and OnInitialised are in the other part of this class. The two
 * constructors that take a context call OnInitialised once the base constructor has run, so the
 * lookup and the copied office type values are ready when construction ends. Every Changing and
 * Changed hook here is empty, so each setter stores the incoming value unchanged, and only the
 * base dirty tracking and notifications react. The parameterless constructor skips all of that
 * setup.
 */
using GalaSoft.MvvmLight;
using System;

using System.Collections.Generic;

using Telerik.Windows.Data;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
using EvraTo.DataServices.ShipSure.DAL.FactoryClasses;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Vessel
{
	/// <summary>
	/// Wraps a VesselOfficeServiceEntity for binding. Each setter does nothing while Entity is
	/// null. Otherwise it runs the Changing hook, which may replace the value by ref, before
	/// comparing. It writes and marks dirty only when the value differs, but raises PropertyChanged
	/// even when nothing changed.
	/// </summary>
	public partial class VesselOfficeServiceEntityViewModel : BaseEntityWrapper<VesselOfficeServiceEntity>
    {

		public string CmpId
		{
			// Reads as null while there is no entity, so a binding to a default-constructed
			// wrapper shows nothing instead of throwing.
			get { return Entity == null ? null : Entity.CmpId; }
			// CmpId is also written by the company lookup callback, so the duplicate check sees
			// this value.
			set { if(Entity != null) { OnCmpIdChanging(ref value); if(!Object.Equals(Entity.CmpId, value)) { Entity.CmpId = value; AddIsDirty(); OnCmpIdChanged(); } RaisePropertyChanged(() => CmpId); } }                                
		}
		public string WelnerenId
		{
			get { return Entity == null ? null : Entity.WelnerenId; }
			set { if(Entity != null) { OnWelnerenIdChanging(ref value); if(!Object.Equals(Entity.WelnerenId, value)) { Entity.WelnerenId = value; AddIsDirty(); OnWelnerenIdChanged(); } RaisePropertyChanged(() => WelnerenId); } }                                
		}
		public string VosId
		{
			get { return Entity == null ? null : Entity.VosId; }
			set { if(Entity != null) { OnVosIdChanging(ref value); if(!Object.Equals(Entity.VosId, value)) { Entity.VosId = value; AddIsDirty(); OnVosIdChanged(); } RaisePropertyChanged(() => VosId); } }                                
		}
		public string VosUpdatedBy
		{
			get { return Entity == null ? null : Entity.VosUpdatedBy; }
			set { if(Entity != null) { OnVosUpdatedByChanging(ref value); if(!Object.Equals(Entity.VosUpdatedBy, value)) { Entity.VosUpdatedBy = value; AddIsDirty(); OnVosUpdatedByChanged(); } RaisePropertyChanged(() => VosUpdatedBy); } }                                
		}
		public string VotId
		{
			get { return Entity == null ? null : Entity.VotId; }
			set { if(Entity != null) { OnVotIdChanging(ref value); if(!Object.Equals(Entity.VotId, value)) { Entity.VotId = value; AddIsDirty(); OnVotIdChanged(); } RaisePropertyChanged(() => VotId); } }                                
		}

		#region Navigator Properties

		/// <summary>
		/// Nothing in this setter touches CmpId or the company lookup, and OnCompanyChanged is
		/// empty, so the company id and the navigator can drift apart when only one is assigned.
		/// </summary>
		public CompanyEntity Company
		{
			get { return Entity == null ? null : Entity.Company; }
			set { if(Entity != null) { OnCompanyChanging(ref value); if(!Object.Equals(Entity.Company, value)) {	Entity.Company = value; AddIsDirty(); OnCompanyChanged(); } RaisePropertyChanged(() => Company); } }
		}
		public VesselManagementDetailEntity VesselManagementDetail
		{
			get { return Entity == null ? null : Entity.VesselManagementDetail; }
			set { if(Entity != null) { OnVesselManagementDetailChanging(ref value); if(!Object.Equals(Entity.VesselManagementDetail, value)) {	Entity.VesselManagementDetail = value; AddIsDirty(); OnVesselManagementDetailChanged(); } RaisePropertyChanged(() => VesselManagementDetail); } }
		}
		public VesselOfficeTypeEntity VesselOfficeType
		{
			get { return Entity == null ? null : Entity.VesselOfficeType; }
			set { if(Entity != null) { OnVesselOfficeTypeChanging(ref value); if(!Object.Equals(Entity.VesselOfficeType, value)) {	Entity.VesselOfficeType = value; AddIsDirty(); OnVesselOfficeTypeChanged(); } RaisePropertyChanged(() => VesselOfficeType); } }
		}
		#endregion

		#region Special
		/// <summary>
		/// Reads false when there is no entity. A real change goes through AddIsDirty just like the
		/// data fields, even though this is a flag rather than record data.
		/// </summary>
		public bool ByPassAutoAuditing
		{
			get { return Entity == null ? false : Entity.ByPassAutoAuditing; }
			set { if(Entity != null) { OnByPassAutoAuditingChanging(ref value); if(!Object.Equals(Entity.ByPassAutoAuditing, value)) { Entity.ByPassAutoAuditing = value; AddIsDirty(); OnByPassAutoAuditingChanged(); } RaisePropertyChanged(() => ByPassAutoAuditing); } }
		}

		#endregion
		#region Custom Properties

		/// <summary>
		/// ServiceName and IsPrimary are copied from VesselOfficeType in OnInitialised. Assigning
		/// VesselOfficeType through this class does not refresh them.
		/// </summary>
		public string ServiceName { get { return _serviceName; } set { Set(() => ServiceName, ref _serviceName, value); } }
		/// <summary>
		/// Nullable because the value is read through a null-conditional on VesselOfficeType, so it
		/// is null when no office type is loaded.
		/// </summary>
		public bool? IsPrimary { get { return _isPrimary; } set { Set(() => IsPrimary, ref _isPrimary, value); } }
		/// <summary>
		/// Assigned through Set rather than through the entity, so the lookup is screen state and
		/// is not stored on the record.
		/// </summary>
		public CompanyLookupControlViewModel CompanyLookup { get { return _companyLookup; } set { Set(() => CompanyLookup, ref _companyLookup, value); } }
		/// <summary>
		/// Captured once in OnInitialised. Later CmpId edits, including those from the lookup, do
		/// not update it.
		/// </summary>
		public string SelectedCompanyId
		{
			// There is no setter; the value is written only to the backing field in OnInitialised.
			get { return _selectedCompanyId; }
		}
		#endregion


		/// <summary>
		/// Wraps an existing entity. The first flag passed to the base is false here and true in
		/// the constructor that creates a new entity.
		/// </summary>
		public VesselOfficeServiceEntityViewModel(VesselOfficeServiceEntity entity, INavigationContext context) : base(entity, context, false, true)
		{
			// OnInitialised reads Entity.CmpId with no null check, so the entity must be set by
			// this point.
			this.OnInitialised();
		}

		/// <summary>
		/// Creates a fresh entity and runs OnCreated before OnInitialised.
		/// </summary>
		public VesselOfficeServiceEntityViewModel(INavigationContext context) : base(new VesselOfficeServiceEntity(), context, true, true)
		{
			// OnCreated is empty here, so nothing is put on the new entity before OnInitialised
			// reads it.
			this.OnCreated();
			this.OnInitialised();
		}

		/// <summary>
		/// Runs neither OnCreated nor OnInitialised, so CompanyLookup stays null until assigned.
		/// </summary>
		public VesselOfficeServiceEntityViewModel() { }

		public void OnCreated()
		{
		}

		/// <summary>
		/// A Changing hook receives the value by ref, so whatever it leaves in value is what the
		/// setter compares and stores.
		/// </summary>
		public void OnCmpIdChanging(ref string value)
		{
		}
		public void OnCmpIdChanged()
		{
		}
		/// <summary>
		/// These Rowguid hooks, like the VosDeleted, VosPrimary and VosUpdatedOn hooks below, are
		/// called from setters in the other part of this class.
		/// </summary>
		public void OnRowguidChanging(ref System.Guid value)
		{
		}
		public void OnRowguidChanged()
		{
		}
		public void OnWelnerenIdChanging(ref string value)
		{
		}
		public void OnWelnerenIdChanged()
		{
		}
		public void OnVosDeletedChanging(ref System.Nullable<bool> value)
		{
		}
		public void OnVosDeletedChanged()
		{
		}
		public void OnVosIdChanging(ref string value)
		{
		}
		public void OnVosIdChanged()
		{
		}
		public void OnVosPrimaryChanging(ref System.Nullable<int> value)
		{
		}
		public void OnVosPrimaryChanged()
		{
		}
		public void OnVosUpdatedByChanging(ref string value)
		{
		}
		public void OnVosUpdatedByChanged()
		{
		}
		public void OnVosUpdatedOnChanging(ref System.DateTime value)
		{
		}
		public void OnVosUpdatedOnChanged()
		{
		}
		public void OnVotIdChanging(ref string value)
		{
		}
		public void OnVotIdChanged()
		{
		}
		
		#region Navigators Events
		/// <summary>
		/// Navigator hooks run in the same order as the scalar ones: Changing runs before the
		/// compare, and Changed runs only after a real change.
		/// </summary>
		public void OnCompanyChanging(ref CompanyEntity value)
		{
		}
		public void OnCompanyChanged() { }
		public void OnVesselManagementDetailChanging(ref VesselManagementDetailEntity value)
		{
		}
		public void OnVesselManagementDetailChanged() { }
		public void OnVesselOfficeTypeChanging(ref VesselOfficeTypeEntity value)
		{
			
		}
		public void OnVesselOfficeTypeChanged() { }
		
		#endregion

		#region Special Events
		/// <summary>
		/// Both hooks are empty, so setting the flag has no side effect beyond the dirty mark and
		/// the notification.
		/// </summary>
		public void OnByPassAutoAuditingChanging(ref bool value)
		{
		}
		public void OnByPassAutoAuditingChanged() { }

		#endregion
    }
} 
