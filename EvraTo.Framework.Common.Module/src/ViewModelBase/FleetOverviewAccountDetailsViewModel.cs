/*
 * Wraps a FleetOverviewAccountDetails entity for data binding and exposes its transaction, amount,
 * currency, crew-name, rank and department fields as properties. Each setter writes to the entity,
 * calls AddConditionalIsDirty only when the new value differs, and then raises PropertyChanged.
 * With no Entity the setter does nothing and the getter returns null. Unlike
 * CurrentlyOnboardCrewDetailViewModel, it declares no constructor, callbacks or derived display
 * name, so the crew name parts stay separate.
 */
using EvraTo.Contracts.Custom.CrewOnBoard;
using System;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public class FleetOverviewAccountDetailsViewModel : BaseEntityWrapper<FleetOverviewAccountDetails>
	{

		/// <summary>
		/// PropertyChanged is raised even when the assignment leaves the value unchanged, so bound
		/// views refresh on every set while Entity exists.
		/// </summary>
		public string ObaId
		{
			get { return Entity?.ObaId; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.ObaId, value))
					{
						Entity.ObaId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => ObaId);

				}
			}
		}

		public string OahId
		{
			get { return Entity?.OahId; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.OahId, value))
					{
						Entity.OahId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => OahId);

				}
			}
		}

		/// <summary>
		/// DateTime.Equals compares ticks only. Replacing a value with one that has the same ticks
		/// but a different Kind is therefore treated as no change, and the entity keeps the old
		/// Kind.
		/// </summary>
		public DateTime? TransactionDate
		{
			get { return Entity?.TransactionDate; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.TransactionDate, value))
					{
						Entity.TransactionDate = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => TransactionDate);

				}
			}
		}

		public string TransactionType
		{
			get { return Entity?.TransactionType; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.TransactionType, value))
					{
						Entity.TransactionType = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => TransactionType);

				}
			}
		}

		public string TransactionTypeName
		{
			get { return Entity?.TransactionTypeName; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.TransactionTypeName, value))
					{
						Entity.TransactionTypeName = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => TransactionTypeName);

				}
			}
		}

		public string AccountCurrency
		{
			get { return Entity?.AccountCurrency; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.AccountCurrency, value))
					{
						Entity.AccountCurrency = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => AccountCurrency);

				}
			}
		}

		public string FuntionalCurrency
		{
			get { return Entity?.FuntionalCurrency; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.FuntionalCurrency, value))
					{
						Entity.FuntionalCurrency = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => FuntionalCurrency);

				}
			}
		}

		/// <summary>
		/// Boxed decimals compare by numeric value, not scale. Setting 1.00 when the entity holds
		/// 1.0 counts as equal, so no dirty mark is added and the entity keeps 1.0, though
		/// PropertyChanged still fires. Replacing a value with null, or null with a value, does
		/// count as a change.
		/// </summary>
		public decimal? AccountAmount
		{
			get { return Entity?.AccountAmount; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.AccountAmount, value))
					{
						Entity.AccountAmount = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => AccountAmount);

				}
			}
		}

		/// <summary>
		/// FunctionalAmount uses the same value comparison as AccountAmount. Nothing here keeps it
		/// consistent with AccountAmount or with the two currencies; each one is set independently.
		/// </summary>
		public decimal? FunctionalAmount
		{
			get { return Entity?.FunctionalAmount; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.FunctionalAmount, value))
					{
						Entity.FunctionalAmount = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => FunctionalAmount);

				}
			}
		}

		public string Notes
		{
			get { return Entity?.Notes; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.Notes, value))
					{
						Entity.Notes = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => Notes);

				}
			}
		}

		/// <summary>
		/// The three name parts are stored and dirty-tracked separately, and changing one of them
		/// raises a notification only for that property.
		/// </summary>
		public string CrewFirstName
		{
			get { return Entity?.CrewFirstName; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.CrewFirstName, value))
					{
						Entity.CrewFirstName = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => CrewFirstName);

				}
			}
		}

		public string CrewMiddleName
		{
			get { return Entity?.CrewMiddleName; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.CrewMiddleName, value))
					{
						Entity.CrewMiddleName = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => CrewMiddleName);

				}
			}
		}

		public string CrewLastName
		{
			get { return Entity?.CrewLastName; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.CrewLastName, value))
					{
						Entity.CrewLastName = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => CrewLastName);

				}
			}
		}

		public string RankShortCode
		{
			get { return Entity?.RankShortCode; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.RankShortCode, value))
					{
						Entity.RankShortCode = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => RankShortCode);

				}
			}
		}

		public string RankDescription
		{
			get { return Entity?.RankDescription; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.RankDescription, value))
					{
						Entity.RankDescription = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => RankDescription);

				}
			}
		}

		public string DepartmentDescription
		{
			get { return Entity?.DepartmentDescription; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.DepartmentDescription, value))
					{
						Entity.DepartmentDescription = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => DepartmentDescription);

				}
			}
		}

		/// <summary>
		/// This is the last property in the shared pattern. A new entity field needs its own
		/// property written the same way before this wrapper exposes it or tracks it as dirty.
		/// </summary>
		public string DepartmentShortCode
		{
			get { return Entity?.DepartmentShortCode; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.DepartmentShortCode, value))
					{
						Entity.DepartmentShortCode = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => DepartmentShortCode);

				}
			}
		}
	}
}
