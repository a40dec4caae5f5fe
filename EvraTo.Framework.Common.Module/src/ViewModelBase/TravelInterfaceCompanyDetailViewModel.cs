/*
 * Wraps a company detail entity for binding and filtering. The editable properties all follow one
 * pattern: they read through Entity with a null-conditional. On set they do nothing when Entity is
 * null; otherwise they write the value, call AddConditionalIsDirty only if it differs, and raise a
 * change notification regardless. IsValidAPStatus and Recharge are derived from IsAPValid. The
 * Filtered getters turn blank text into null, so filters see a single empty value.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Windows.Controls;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class TravelInterfaceCompanyDetailViewModel : BaseEntityWrapper<TravelInterfaceCompanyDetail>
    {

		#region Property

		public string CmpId
		{
			get => Entity?.CmpId;
			// With a null Entity the assignment is dropped without any notification, so a value
			// set before an entity is attached is lost.
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.CmpId, value))
					{
						Entity.CmpId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CmpId);
				}
			}
		}


		public string CompanyName
		{
			get => Entity?.CompanyName;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.CompanyName, value))
					{
						Entity.CompanyName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CompanyName);
				}
			}
		}


		public string CompanyAddress
		{
			get => Entity?.CompanyAddress;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.CompanyAddress, value))
					{
						Entity.CompanyAddress = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CompanyAddress);
				}
			}
		}


		public string CompanyTown
		{
			get => Entity?.CompanyTown;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.CompanyTown, value))
					{
						Entity.CompanyTown = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CompanyTown);
				}
			}
		}


		public string CompanyCountry
		{
			get => Entity?.CompanyCountry;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.CompanyCountry, value))
					{
						Entity.CompanyCountry = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CompanyCountry);
				}
			}
		}


		/// <summary>
		/// CountryId and CompanyCountry are independent: setting one leaves the other unchanged,
		/// and CompanyCountryFiltered reads only CompanyCountry.
		/// </summary>
		public string CountryId
		{
			get => Entity?.CountryId;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.CountryId, value))
					{
						Entity.CountryId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CountryId);
				}
			}
		}


		public string AccountingCompanyId
		{
			get => Entity?.AccountingCompanyId;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.AccountingCompanyId, value))
					{
						Entity.AccountingCompanyId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => AccountingCompanyId);
				}
			}
		}


		public string VesselName
		{
			get => Entity?.VesselName;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.VesselName, value))
					{
						Entity.VesselName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VesselName);
				}
			}
		}


		public string CompanyAlternativeCode
		{
			get => Entity?.CompanyAlternativeCode;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.CompanyAlternativeCode, value))
					{
						Entity.CompanyAlternativeCode = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CompanyAlternativeCode);
				}
			}
		}


		/// <summary>
		/// Nullable, so null and false are distinct values here: changing null to false counts as a
		/// change and reaches AddConditionalIsDirty.
		/// </summary>
		public bool? IsAPValid
		{
			get => Entity?.IsAPValid;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.IsAPValid, value))
					{
						Entity.IsAPValid = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsAPValid);
				}
			}
		}


		public string AccountingCompanyName
		{
			get => Entity?.AccountingCompanyName;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.AccountingCompanyName, value))
					{
						Entity.AccountingCompanyName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => AccountingCompanyName);
				}
			}
		}


		public string PostCode
		{
			get => Entity?.PostCode;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.PostCode, value))
					{
						Entity.PostCode = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => PostCode);
				}
			}
		}

		#endregion
		#region Extended Property
		/// <summary>
		/// Non-nullable view of IsAPValid. Null reads as false, and writing goes through the
		/// IsAPValid setter, so dirty tracking still applies.
		/// </summary>
		public bool IsValidAPStatus
		{
			get => IsAPValid.GetValueOrDefault();
			// Only IsAPValid is announced on change. Nothing raises IsValidAPStatus or Recharge,
			// so bindings to them do not refresh on their own.
			set => IsAPValid = value;
		}

		/// <summary>
		/// 1 when IsAPValid is true, 0 for both false and null.
		/// </summary>
		public int Recharge => IsAPValid == true ? 1 : 0;
		#endregion
		#region Filter by mon
		/// <summary>
		/// Unlike the editable properties, these getters read Entity directly, so they require
		/// Entity to be set. Empty or whitespace-only values become null: "" and "   " both give
		/// null, while " A1" is returned unchanged and untrimmed.
		/// </summary>
		public string CmpIdFiltered
		{
			get
			{
				if (string.IsNullOrWhiteSpace(Entity.CmpId))
				{
					return null;
				}
				else
					return Entity.CmpId;
			}
		}

		public string CompanyNameFiltered
		{
			get
			{
				if (string.IsNullOrWhiteSpace(Entity.CompanyName))
				{
					return null;
				}
				else
					return Entity.CompanyName;
			}
		}

		public string AccountingCompanyIdFiltered
		{
			get
			{
				if (string.IsNullOrWhiteSpace(Entity.AccountingCompanyId))
				{
					return null;
				}
				else
					return Entity.AccountingCompanyId;
			}
		}

		/// <summary>
		/// Reads CompanyTown despite its name, so a city filter binds to the town value.
		/// </summary>
		public string CityFiltered
		{
			get
			{
				if (string.IsNullOrWhiteSpace(Entity.CompanyTown))
				{
					return null;
				}
				else
					return Entity.CompanyTown;
			}
		}

		public string PostCodeFiltered
		{
			get
			{
				if (string.IsNullOrWhiteSpace(Entity.PostCode))
				{
					return null;
				}
				else
					return Entity.PostCode;
			}
		}

		public string VesselNameFiltered
		{
			get
			{
				if (string.IsNullOrWhiteSpace(Entity.VesselName))
				{
					return null;
				}
				else
					return Entity.VesselName;
			}
		}

		/// <summary>
		/// Backed by CompanyAddress rather than a field named Address.
		/// </summary>
		public string AddressFiltered
		{
			get
			{
				if (string.IsNullOrWhiteSpace(Entity.CompanyAddress))
				{
					return null;
				}
				else
					return Entity.CompanyAddress;
			}
		}

		public string CompanyCountryFiltered
		{
			get
			{
				if (string.IsNullOrWhiteSpace(Entity.CompanyCountry))
				{
					return null;
				}
				else
					return Entity.CompanyCountry;
			}
		}

		public string CompanyAlternativeCodeFiltered
		{
			get
			{
				if (string.IsNullOrWhiteSpace(Entity.CompanyAlternativeCode))
				{
					return null;
				}
				else
					return Entity.CompanyAlternativeCode;
			}
		}

		#endregion
	}
}
