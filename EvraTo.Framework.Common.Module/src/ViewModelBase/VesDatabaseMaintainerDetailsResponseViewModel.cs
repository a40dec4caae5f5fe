/*
 * Wraps one VesDatabaseMaintainerDetailsResponse entity and exposes its fields as bindable
 * properties. Each property reads from `Entity`, writes back to it, calls AddConditionalIsDirty
 * only when the value really changes, and raises a change notification on every write. When
 * `Entity` is null, getters return null (or 0 for the two plain int properties) and setters do
 * nothing, not even notify. The class also registers a required-value rule for LinkedServerId and
 * looks up named values in a private configuration list. Cleanup empties the reference-vessel list
 * before handing off to the base cleanup.
 */
#region References
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Contracts.Custom.VesselDatabaseMaintainer;
using EvraTo.Framework.Common.Model.PMSBuilder;
using EvraTo.Framework.Common.ViewModel;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public class VesDatabaseMaintainerDetailsResponseViewModel : BaseEntityWrapper<VesDatabaseMaintainerDetailsResponse>
	{
		#region Local Variables		
		/// <summary>
		/// Read only by GetDBConfiguration; while it is null, every lookup throws instead of
		/// returning a value.
		/// </summary>
		private List<VesselDatabaseConfigurationResponse> _databaseConfiguration;
		private bool _isSelected;
		private bool _isSelectionEnabled;
		/// <summary>
		/// Owned here and released in Cleanup; the null check there means running Cleanup twice is
		/// harmless.
		/// </summary>
		private List<Lookup> _pmsReferenceVessels;

		#endregion Local Variables

		#region Validations
		/// <summary>
		/// Registers one rule with the base wrapper, keyed to LinkedServerId through the
		/// expression. The rule returns an error text for a failing value and null for a passing
		/// one.
		/// </summary>
		private void AddValidations()
		{
			base.AddPropertyValidation(() => this.LinkedServerId, () =>
			 {
				 // IsNullOrWhiteSpace treats null, "" and "   " alike, so a value of only spaces
				 // fails the same way a missing one does.
				 if (string.IsNullOrWhiteSpace(this.LinkedServerId))
				 {
					 return "Linked Server cannot be blank.";
				 }
				 return null;

			 });

		}
		#endregion
		#region Methods

		/// <summary>
		/// Throws the argument exception of a configuration name the list doesn't hold.
		/// </summary>
		private static void ThrowArgumentExecption(string paramName, string message)
		{
			throw new ArgumentException(message, paramName);
		}

		/// <summary>
		/// Returns the ConfigurationValue of the entry whose ConfigurationName equals `source`, or
		/// throws ArgumentException. The exception's parameter name is the searched name itself,
		/// and its message reads like "X is not present in Database Configuration."
		/// </summary>
		public string GetDBConfiguration(string source)
		{
			// Both the null-list case and the no-match case take the throwing branch. The string
			// == here is ordinal and case-sensitive, so "Path" does not match an entry named
			// "path". A null `source` matches an entry whose name is null.
			if (_databaseConfiguration == null || !_databaseConfiguration.Any(c => c.ConfigurationName == source))
			{
				// This helper always throws, but the compiler cannot see that. Control reaches the
				// return below only when the check above passed.
				ThrowArgumentExecption(source, source + " is not present in Database Configuration.");
			}

			// After the Any check, FirstOrDefault is sure to find an entry, so the member access
			// cannot meet a null result. With duplicate names the first wins. For example, entries
			// ("Db","a") then ("Db","b") return "a" for "Db".
			return _databaseConfiguration.FirstOrDefault(c => c.ConfigurationName == source).ConfigurationValue;
		}

		#endregion Methods

		#region Dispose

		/// <summary>
		/// Empties and drops the reference-vessel list before the base cleanup runs, so the wrapper
		/// no longer holds those items afterwards.
		/// </summary>
		public override void Cleanup()
		{
			if (_pmsReferenceVessels != null)
			{
				// Clear runs before the field is set to null. Any other holder of the same list
				// instance sees it emptied too, not just this wrapper.
				_pmsReferenceVessels.Clear();
				_pmsReferenceVessels = null;
			}

			base.Cleanup();

		}
		#endregion Dispose

		#region Entity Wrapper Properties
		/// <summary>
		/// Every wrapper property below follows this pattern. If the value is unchanged, the dirty
		/// call is skipped but the notification is still raised. If `Entity` is null, the
		/// assignment is silently dropped.
		/// </summary>
		public string VesselId
		{
			get { return this.Entity != null ? this.Entity.VesselId : null; }
			set
			{
				if (this.Entity != null)
				{
					// object.Equals(null, null) is true, so setting null over null does not mark
					// the wrapper dirty.
					if (!object.Equals(this.Entity.VesselId, value))
					{
						this.Entity.VesselId = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.VesselId);
				}
			}
		}

		public string VtgId
		{
			get { return this.Entity != null ? this.Entity.VtgId : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.VtgId, value))
					{
						this.Entity.VtgId = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.VtgId);
				}
			}
		}

		public string VesselName
		{
			get { return this.Entity != null ? this.Entity.VesselName : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.VesselName, value))
					{
						this.Entity.VesselName = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.VesselName);
				}
			}
		}

		public string Type
		{
			get { return this.Entity != null ? this.Entity.Type : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.Type, value))
					{
						this.Entity.Type = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.Type);
				}
			}
		}

		public string IMO
		{
			get { return this.Entity != null ? this.Entity.IMO : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.IMO, value))
					{
						this.Entity.IMO = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.IMO);
				}
			}
		}

		public string Flag
		{
			get { return this.Entity != null ? this.Entity.Flag : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.Flag, value))
					{
						this.Entity.Flag = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.Flag);
				}
			}
		}

		public string NatId
		{
			get { return this.Entity != null ? this.Entity.NatId : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.NatId, value))
					{
						this.Entity.NatId = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.NatId);
				}
			}
		}

		public string CallSign
		{
			get { return this.Entity != null ? this.Entity.CallSign : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.CallSign, value))
					{
						this.Entity.CallSign = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.CallSign);
				}
			}
		}

		public string Client
		{
			get { return this.Entity != null ? this.Entity.Client : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.Client, value))
					{
						this.Entity.Client = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.Client);
				}
			}
		}

		public string ManagementType
		{
			get { return this.Entity != null ? this.Entity.ManagementType : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.ManagementType, value))
					{
						this.Entity.ManagementType = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.ManagementType);
				}
			}
		}

		public string WelnerenId
		{
			get { return this.Entity != null ? this.Entity.WelnerenId : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.WelnerenId, value))
					{
						this.Entity.WelnerenId = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.WelnerenId);
				}
			}
		}

		/// <summary>
		/// Nullable dates are compared with object.Equals on the boxed values. Two DateTime values
		/// with the same ticks count as equal even if their Kind differs, so such a write is
		/// neither stored nor marked dirty.
		/// </summary>
		public DateTime? ManagementStartDate
		{
			get { return this.Entity != null ? this.Entity.ManagementStartDate : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.ManagementStartDate, value))
					{
						this.Entity.ManagementStartDate = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.ManagementStartDate);
				}
			}
		}

		public DateTime? ManagementEstimatedStartDate
		{
			get { return this.Entity != null ? this.Entity.ManagementEstimatedStartDate : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.ManagementEstimatedStartDate, value))
					{
						this.Entity.ManagementEstimatedStartDate = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.ManagementEstimatedStartDate);
				}
			}
		}

		public DateTime? ManagementEstimatedEndDate
		{
			get { return this.Entity != null ? this.Entity.ManagementEstimatedEndDate : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.ManagementEstimatedEndDate, value))
					{
						this.Entity.ManagementEstimatedEndDate = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.ManagementEstimatedEndDate);
				}
			}
		}

		/// <summary>
		/// The nullable float compares by value after boxing. Writing 5f over 5f is a no-op apart
		/// from the notification.
		/// </summary>
		public float? Tonnage
		{
			get { return this.Entity != null ? this.Entity.Tonnage : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.Tonnage, value))
					{
						this.Entity.Tonnage = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.Tonnage);
				}
			}
		}

		/// <summary>
		/// Typed int?, unlike NewDeadWeight below, which is decimal?. The two are separate entity
		/// fields, and setting one never touches the other.
		/// </summary>
		public int? DeadWeight
		{
			get { return this.Entity != null ? this.Entity.DeadWeight : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.DeadWeight, value))
					{
						this.Entity.DeadWeight = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.DeadWeight);
				}
			}
		}

		/// <summary>
		/// Decimal equality ignores scale: 1.0m equals 1.00m. Writing 1.00m over 1.0m therefore
		/// keeps the old stored value and does not mark the wrapper dirty.
		/// </summary>
		public decimal? NewDeadWeight
		{
			get { return this.Entity != null ? this.Entity.NewDeadWeight : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.NewDeadWeight, value))
					{
						this.Entity.NewDeadWeight = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.NewDeadWeight);
				}
			}
		}

		public string Size
		{
			get { return this.Entity != null ? this.Entity.Size : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.Size, value))
					{
						this.Entity.Size = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.Size);
				}
			}
		}

		public string VesselStatus
		{
			get { return this.Entity != null ? this.Entity.VesselStatus : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.VesselStatus, value))
					{
						this.Entity.VesselStatus = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.VesselStatus);
				}
			}
		}

		public string VesselLocationCode
		{
			get { return this.Entity != null ? this.Entity.VesselLocationCode : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.VesselLocationCode, value))
					{
						this.Entity.VesselLocationCode = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.VesselLocationCode);
				}
			}
		}

		public string RegisteredOwner
		{
			get { return this.Entity != null ? this.Entity.RegisteredOwner : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.RegisteredOwner, value))
					{
						this.Entity.RegisteredOwner = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.RegisteredOwner);
				}
			}
		}

		public string PrimaryClassSociety
		{
			get { return this.Entity != null ? this.Entity.PrimaryClassSociety : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.PrimaryClassSociety, value))
					{
						this.Entity.PrimaryClassSociety = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.PrimaryClassSociety);
				}
			}
		}

		public string GroupEffectiveClient
		{
			get { return this.Entity != null ? this.Entity.GroupEffectiveClient : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.GroupEffectiveClient, value))
					{
						this.Entity.GroupEffectiveClient = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.GroupEffectiveClient);
				}
			}
		}

		/// <summary>
		/// A plain int, so with no `Entity` the getter yields 0. A bound view cannot tell a real 0
		/// from a missing entity.
		/// </summary>
		public int OnBoardCrewCount
		{
			get { return this.Entity != null ? this.Entity.OnBoardCrewCount : 0; }
			set
			{
				if (this.Entity != null)
				{
					// Both sides are boxed ints, and object.Equals compares their values.
					// Assigning 3 over 3 changes nothing except raising the notification.
					if (!object.Equals(this.Entity.OnBoardCrewCount, value))
					{
						this.Entity.OnBoardCrewCount = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.OnBoardCrewCount);
				}
			}
		}

		public string CurrentFleetManager
		{
			get { return this.Entity != null ? this.Entity.CurrentFleetManager : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.CurrentFleetManager, value))
					{
						this.Entity.CurrentFleetManager = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.CurrentFleetManager);
				}
			}
		}

		public string PrimaryAccountContact
		{
			get { return this.Entity != null ? this.Entity.PrimaryAccountContact : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.PrimaryAccountContact, value))
					{
						this.Entity.PrimaryAccountContact = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.PrimaryAccountContact);
				}
			}
		}

		/// <summary>
		/// Same 0 fallback as OnBoardCrewCount when `Entity` is null.
		/// </summary>
		public int ManagementTypeSequence
		{
			get { return this.Entity != null ? this.Entity.ManagementTypeSequence : 0; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.ManagementTypeSequence, value))
					{
						this.Entity.ManagementTypeSequence = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.ManagementTypeSequence);
				}
			}
		}

		public string TechnicalOffice
		{
			get { return this.Entity != null ? this.Entity.TechnicalOffice : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.TechnicalOffice, value))
					{
						this.Entity.TechnicalOffice = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.TechnicalOffice);
				}
			}
		}

		public DateTime? LeftManagementDate
		{
			get { return this.Entity != null ? this.Entity.LeftManagementDate : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.LeftManagementDate, value))
					{
						this.Entity.LeftManagementDate = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.LeftManagementDate);
				}
			}
		}

		public string FleetName
		{
			get { return this.Entity != null ? this.Entity.FleetName : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.FleetName, value))
					{
						this.Entity.FleetName = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.FleetName);
				}
			}
		}

		public string TechnicalSuperintendant
		{
			get { return this.Entity != null ? this.Entity.TechnicalSuperintendant : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.TechnicalSuperintendant, value))
					{
						this.Entity.TechnicalSuperintendant = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.TechnicalSuperintendant);
				}
			}
		}

		/// <summary>
		/// SsVersionId and SsVersion below are independent entity fields. Neither setter updates
		/// the other, so a caller changing one must set the other itself if both must agree.
		/// </summary>
		public string SsVersionId
		{
			get { return this.Entity != null ? this.Entity.SsVersionId : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.SsVersionId, value))
					{
						this.Entity.SsVersionId = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.SsVersionId);
				}
			}
		}

		public string SsVersion
		{
			get { return this.Entity != null ? this.Entity.SsVersion : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.SsVersion, value))
					{
						this.Entity.SsVersion = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.SsVersion);
				}
			}
		}

		/// <summary>
		/// This is the property checked by the rule in AddValidations. Writing null or whitespace
		/// here is accepted and stored; the rule only reports the error text for it.
		/// </summary>
		public string LinkedServerId
		{
			get { return this.Entity != null ? this.Entity.LinkedServerId : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(this.Entity.LinkedServerId, value))
					{
						this.Entity.LinkedServerId = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.LinkedServerId);
				}
			}
		}

		/// <summary>
		/// Stored separately from LinkedServerId, and the validation rule checks only
		/// LinkedServerId, so this value may be blank without an error.
		/// </summary>
		public string LinkedServer
		{
			get { return this.Entity != null ? this.Entity.LinkedServer : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.LinkedServer, value))
					{
						this.Entity.LinkedServer = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.LinkedServer);
				}
			}
		}

		/// <summary>
		/// Like the Ss pair, DatabaseTypeId and DatabaseType are set one at a time with no link
		/// between them.
		/// </summary>
		public string DatabaseTypeId
		{
			get { return this.Entity != null ? this.Entity.DatabaseTypeId : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.DatabaseTypeId, value))
					{
						this.Entity.DatabaseTypeId = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.DatabaseTypeId);
				}
			}
		}

		public string DatabaseType
		{
			get { return this.Entity != null ? this.Entity.DatabaseType : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.DatabaseType, value))
					{
						this.Entity.DatabaseType = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.DatabaseType);
				}
			}
		}

		/// <summary>
		/// ClientId and ClientDetails below are separate fields. Replacing ClientDetails does not
		/// change ClientId, and the reverse also holds.
		/// </summary>
		public string ClientId
		{
			get { return this.Entity != null ? this.Entity.ClientId : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.ClientId, value))
					{
						this.Entity.ClientId = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.ClientId);
				}
			}
		}

		/// <summary>
		/// The only non-primitive property here. object.Equals falls back to reference identity
		/// unless VesDbCompanyDetailsResponse overrides Equals. In that case a new but identical
		/// instance counts as a change and marks the wrapper dirty.
		/// </summary>
		public VesDbCompanyDetailsResponse ClientDetails
		{
			get { return this.Entity != null ? this.Entity.ClientDetails : null; }
			set
			{
				if (this.Entity != null)
				{
					// Changes made inside the current ClientDetails object go through neither this
					// setter nor the dirty call. Only replacing the whole reference is seen here.
					if (!object.Equals(this.Entity.ClientDetails, value))
					{
						this.Entity.ClientDetails = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => this.ClientDetails);
				}
			}
		}


		#endregion Entity Wrapper Properties		
	}
}
