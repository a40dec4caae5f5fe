/*
 * Wraps one row of certificates pending import and exposes its five fields as bindable properties.
 * They use the same pattern as the linked order row: a guard against a null entity, a write and
 * dirty mark only on a real change, and a property notification on every assignment to an existing
 * entity.
 */
using EvraTo.Framework.Common.Model.Marine.CertificateManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.CertificatesDashboard
{
	public class CertificatePendingToImportListDetailViewModel: BaseEntityWrapper<CertificatePendingToImportListDetail>
	{
		#region Model Properties
		public string CrtId 
		{
			 // While the entity is null, every getter returns null and every setter drops the
			 // value, so nothing is marked dirty or notified.
			 get { return (Entity != null) ? Entity.CrtId : null; }
			 set  
			 {
				 if(Entity != null) 
				 {
						if(!Equals(Entity.CrtId, value))
						{ 
							Entity.CrtId = value;	
							AddConditionalIsDirty();
						}
						RaisePropertyChanged(() => CrtId); 
				 } 
			 }
		}

		public string CertificateNumber 
		{
			 get { return (Entity != null) ? Entity.CertificateNumber : null; }
			 set  
			 {
				 if(Entity != null) 
				 {
						if(!Equals(Entity.CertificateNumber, value))
						{ 
							Entity.CertificateNumber = value;	
							AddConditionalIsDirty();
						}
						RaisePropertyChanged(() => CertificateNumber); 
				 } 
			 }
		}

		public string CertificateName 
		{
			 get { return (Entity != null) ? Entity.CertificateName : null; }
			 set  
			 {
				 if(Entity != null) 
				 {
						if(!Equals(Entity.CertificateName, value))
						{ 
							Entity.CertificateName = value;	
							AddConditionalIsDirty();
						}
						RaisePropertyChanged(() => CertificateName); 
				 } 
			 }
		}

		public string CertificateType 
		{
			 get { return (Entity != null) ? Entity.CertificateType : null; }
			 set  
			 {
				 if(Entity != null) 
				 {
						if(!Equals(Entity.CertificateType, value))
						{ 
							Entity.CertificateType = value;	
							AddConditionalIsDirty();
						}
						RaisePropertyChanged(() => CertificateType); 
				 } 
			 }
		}

		/// <summary>
		/// A null and a zero Validity are different values, so switching between them counts as a
		/// change and marks the wrapper dirty.
		/// </summary>
		public int? Validity 
		{
			 get { return (Entity != null) ? Entity.Validity : null; }
			 set  
			 {
				 if(Entity != null) 
				 {
						if(!Equals(Entity.Validity, value))
						{ 
							Entity.Validity = value;	
							AddConditionalIsDirty();
						}
						RaisePropertyChanged(() => Validity); 
				 } 
			 }
		}

		#endregion
	}
}
