/*
 * Binding wrapper over a CompanyBankDetail entity, exposing its bank details, validation status,
 * identifiers, default-bank marker and deleted flag. Setters follow one pattern: they are ignored
 * without an entity. Otherwise the entity is written and AddConditionalIsDirty is called only for
 * a changed value, with notification raised either way. IsIbanValid is derived from the nested
 * bank detail on each read.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	using System;
	using System.Linq.Expressions;

	using EvraTo.Contracts.DtoClasses;
	using CompanyBankDetailTypes = EvraTo.Contracts.DtoClasses.CompanyBankDetailTypes;
	using EvraTo.Framework.Common.ViewModel;
	public class CompanyBankDetailViewModel : BaseEntityWrapper<CompanyBankDetail>
	{
		public CompanyBankDetailTypes.BankDetail BankDetail
		{
			get { return (Entity != null) ? Entity.BankDetail : null; }
			set
			{
				if (Entity != null)
				{
					// BankDetail is a nested object, and Object.Equals compares it by its own
					// Equals override if any, else by reference. Assigning a different instance is
					// therefore a change unless that override says otherwise.
					if (!Object.Equals(Entity.BankDetail, value))
					{
						Entity.BankDetail = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => BankDetail);
				}
			}
		}

		public short? CmbValidateStatus
		{
			get { return (Entity != null) ? Entity.CmbValidateStatus : null; }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.CmbValidateStatus, value))
					{
						Entity.CmbValidateStatus = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CmbValidateStatus);
				}
			}
		}

		public string CompanyBankDetailId
		{
			get { return (Entity != null) ? Entity.CompanyBankDetailId : null; }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.CompanyBankDetailId, value))
					{
						Entity.CompanyBankDetailId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CompanyBankDetailId);
				}
			}
		}

		public string CompanyId
		{
			get { return (Entity != null) ? Entity.CompanyId : null; }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.CompanyId, value))
					{
						Entity.CompanyId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CompanyId);
				}
			}
		}

		public string CompType
		{
			get { return (Entity != null) ? Entity.CompType : null; }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.CompType, value))
					{
						Entity.CompType = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CompType);
				}
			}
		}

		public byte DefaultBank
		{
			// Returns 0 without an entity, the same as an entity whose DefaultBank is 0, so
			// callers cannot tell the two apart from this property.
			get { return (Entity != null) ? Entity.DefaultBank : (byte)0; }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.DefaultBank, value))
					{
						Entity.DefaultBank = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => DefaultBank);
				}
			}
		}

		public bool? IsDeleted
		{
			// Nullable flag with three distinct states, so switching between null and false counts
			// as a change and marks the entity.
			get { return (Entity != null) ? Entity.IsDeleted : null; }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.IsDeleted, value))
					{
						Entity.IsDeleted = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsDeleted);
				}
			}
		}

		/// <summary>
		/// True only when a bank detail exists and its Iban has non-whitespace text. The IBAN's
		/// format is not checked, so any non-blank string passes.
		/// </summary>
		public bool IsIbanValid => BankDetail != null && !string.IsNullOrWhiteSpace(BankDetail.Iban);

		private Purchasing.CompanyBankDetailGroupData _bankGroup;
	}
}
