/*
 * Wraps a CrewListVesselSummary entity as bindable properties and derives display values from its
 * fields. Each property reads through to the wrapped entity. When no entity is present, reads
 * return null, or false for plain bools, and writes do nothing. A setter marks the wrapper dirty
 * only when the stored value actually changes, but it raises change notification whenever an
 * entity exists. A payment card status colour is stored in a field rather than computed on read.
 * OnInitialised recomputes it at construction, when the entity is replaced, and whenever
 * PaymentCardProviderType or PaymentCardProviderEndDate is set. The remaining read-only properties
 * classify or format the build date, tonnage, training system count and payment card state each
 * time they are read.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public partial class CrewListVesselSummaryViewModel : BaseEntityWrapper<CrewListVesselSummary>
	{
		// Fields...
		private KPI _paymentCardForegroundColor;

		#region Properties

		/// <summary>
		/// Every entity-backed property below follows this pattern. Reads yield null (or false for
		/// a plain bool) when Entity is null. Writes with no entity are silently dropped and raise
		/// no notification.
		/// </summary>
		public string VesselId
		{ get { return this.Entity != null ? this.Entity.VesselId : null; }
			set
			{
				if (this.Entity != null)
				{
					// object.Equals copes with null on either side, so setting null over null, or
					// "A" over "A", is treated as no change.
					if (!object.Equals(this.Entity.VesselId, value))
					{
						this.Entity.VesselId = value;
						// Dirty marking happens only inside the equality guard. Re-assigning the
						// value already stored leaves the dirty state exactly as it was.
						AddConditionalIsDirty();
					}
					// This notification sits outside the equality guard. Bindings are therefore
					// refreshed on every assignment while an entity exists, even when the value is
					// unchanged.
					RaisePropertyChanged(() => VesselId);
				}
			}
		}
		public string VesselName
		{ get { return this.Entity != null ? this.Entity.VesselName : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.VesselName, value))
					{
						this.Entity.VesselName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VesselName);
				}
			}
		}
		public string InternationalMaritimeOrganizationNumber
		{ get { return this.Entity != null ? this.Entity.InternationalMaritimeOrganizationNumber : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.InternationalMaritimeOrganizationNumber, value))
					{
						this.Entity.InternationalMaritimeOrganizationNumber = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => InternationalMaritimeOrganizationNumber);
				}
			}
		}
		public string VesselType
		{ get { return this.Entity != null ? this.Entity.VesselType : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.VesselType, value))
					{
						this.Entity.VesselType = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VesselType);
				}
			}
		}
		public string VesselTypeId
		{ get { return this.Entity != null ? this.Entity.VesselTypeId : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.VesselTypeId, value))
					{
						this.Entity.VesselTypeId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VesselTypeId);
				}
			}
		}
		public string CountryId
		{ get { return this.Entity != null ? this.Entity.CountryId : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.CountryId, value))
					{
						this.Entity.CountryId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CountryId);
				}
			}
		}
		public string CountryName
		{ get { return this.Entity != null ? this.Entity.CountryName : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.CountryName, value))
					{
						this.Entity.CountryName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CountryName);
				}
			}
		}
		/// <summary>
		/// Boxed decimals compare by numeric value, so assigning 10.0m over a stored 10m counts as
		/// no change and does not mark dirty. VesselDeadWeightTonnageInt is derived from this
		/// value.
		/// </summary>
		public decimal? VesselDeadWeightTonnage
		{ get { return this.Entity != null ? this.Entity.VesselDeadWeightTonnage : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.VesselDeadWeightTonnage, value))
					{
						this.Entity.VesselDeadWeightTonnage = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VesselDeadWeightTonnage);
				}
			}
		}
		/// <summary>
		/// Boxed floats compare with float.Equals, under which NaN equals NaN. Writing NaN over NaN
		/// therefore counts as no change.
		/// </summary>
		public float? GrossTon
		{ get { return this.Entity != null ? this.Entity.GrossTon : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.GrossTon, value))
					{
						this.Entity.GrossTon = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => GrossTon);
				}
			}
		}
		public string ManagementOfficeType
		{ get { return this.Entity != null ? this.Entity.ManagementOfficeType : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.ManagementOfficeType, value))
					{
						this.Entity.ManagementOfficeType = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ManagementOfficeType);
				}
			}
		}
		/// <summary>
		/// DateTime equality compares ticks only, so two values with the same ticks but a different
		/// DateTimeKind count as unchanged and do not mark dirty.
		/// </summary>
		public DateTime? ManagementStartDate
		{ get { return this.Entity != null ? this.Entity.ManagementStartDate : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.ManagementStartDate, value))
					{
						this.Entity.ManagementStartDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ManagementStartDate);
				}
			}
		}
		public int? NumberOfCrewOnBoard
		{ get { return this.Entity != null ? this.Entity.NumberOfCrewOnBoard : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.NumberOfCrewOnBoard, value))
					{
						this.Entity.NumberOfCrewOnBoard = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => NumberOfCrewOnBoard);
				}
			}
		}
		/// <summary>
		/// Holds a full DateTime, not just a year. BuiltYear uses only its year, and GetVesselAge
		/// also reads its month and day.
		/// </summary>
		public DateTime? VesselBuildYear
		{ get { return this.Entity != null ? this.Entity.VesselBuildYear : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.VesselBuildYear, value))
					{
						this.Entity.VesselBuildYear = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VesselBuildYear);
				}
			}
		}
		public string FleetPersonnelManager
		{ get { return this.Entity != null ? this.Entity.FleetPersonnelManager : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.FleetPersonnelManager, value))
					{
						this.Entity.FleetPersonnelManager = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => FleetPersonnelManager);
				}
			}
		}
		public string TechnicalOfficeName
		{ get { return this.Entity != null ? this.Entity.TechnicalOfficeName : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.TechnicalOfficeName, value))
					{
						this.Entity.TechnicalOfficeName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => TechnicalOfficeName);
				}
			}
		}
		public string CrewingOfficeName
		{ get { return this.Entity != null ? this.Entity.CrewingOfficeName : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.CrewingOfficeName, value))
					{
						this.Entity.CrewingOfficeName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CrewingOfficeName);
				}
			}
		}
		public string VesselClientName
		{ get { return this.Entity != null ? this.Entity.VesselClientName : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.VesselClientName, value))
					{
						this.Entity.VesselClientName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VesselClientName);
				}
			}
		}
		public string VesselClientId
		{ get { return this.Entity != null ? this.Entity.VesselClientId : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.VesselClientId, value))
					{
						this.Entity.VesselClientId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VesselClientId);
				}
			}
		}
		public string WageGroupTypeId
		{ get { return this.Entity != null ? this.Entity.WageGroupTypeId : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.WageGroupTypeId, value))
					{
						this.Entity.WageGroupTypeId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => WageGroupTypeId);
				}
			}
		}
		public string ECDISModel
		{ get { return this.Entity != null ? this.Entity.ECDISModel : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.ECDISModel, value))
					{
						this.Entity.ECDISModel = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ECDISModel);
				}
			}
		}
		public string ConfigurationType
		{ get { return this.Entity != null ? this.Entity.ConfigurationType : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.ConfigurationType, value))
					{
						this.Entity.ConfigurationType = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ConfigurationType);
				}
			}
		}
		public string PlanningCellDesc
		{ get { return this.Entity != null ? this.Entity.PlanningCellDesc : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.PlanningCellDesc, value))
					{
						this.Entity.PlanningCellDesc = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => PlanningCellDesc);
				}
			}
		}
		public string PlanningFleetDesc
		{ get { return this.Entity != null ? this.Entity.PlanningFleetDesc : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.PlanningFleetDesc, value))
					{
						this.Entity.PlanningFleetDesc = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => PlanningFleetDesc);
				}
			}
		}
		public string VesselOfficialNumber
		{ get { return this.Entity != null ? this.Entity.VesselOfficialNumber : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.VesselOfficialNumber, value))
					{
						this.Entity.VesselOfficialNumber = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VesselOfficialNumber);
				}
			}
		}
		public string PortOfRegistry
		{ get { return this.Entity != null ? this.Entity.PortOfRegistry : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.PortOfRegistry, value))
					{
						this.Entity.PortOfRegistry = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => PortOfRegistry);
				}
			}
		}
		/// <summary>
		/// A missing entity reads as false here, which bindings cannot tell apart from an entity
		/// whose flag is false.
		/// </summary>
		public bool IsForwardPlanningApplicable
		{ get { return this.Entity != null ? this.Entity.IsForwardPlanningApplicable : false; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.IsForwardPlanningApplicable, value))
					{
						this.Entity.IsForwardPlanningApplicable = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsForwardPlanningApplicable);
				}
			}
		}
		public bool IsOptimiserEnabled
		{ get { return this.Entity != null ? this.Entity.IsOptimiserEnabled : false; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.IsOptimiserEnabled, value))
					{
						this.Entity.IsOptimiserEnabled = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsOptimiserEnabled);
				}
			}
		}
		public bool HasActiveWageScales
		{ get { return this.Entity != null ? this.Entity.HasActiveWageScales : false; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.HasActiveWageScales, value))
					{
						this.Entity.HasActiveWageScales = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => HasActiveWageScales);
				}
			}
		}
		public string VesselWageGroupId
		{ get { return this.Entity != null ? this.Entity.VesselWageGroupId : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.VesselWageGroupId, value))
					{
						this.Entity.VesselWageGroupId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VesselWageGroupId);
				}
			}
		}
		public string VesselGroupType
		{ get { return this.Entity != null ? this.Entity.VesselGroupType : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.VesselGroupType, value))
					{
						this.Entity.VesselGroupType = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VesselGroupType);
				}
			}
		}
		public float? VesLoa
		{ get { return this.Entity != null ? this.Entity.VesLoa : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.VesLoa, value))
					{
						this.Entity.VesLoa = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VesLoa);
				}
			}
		}
		public string EngineMaker
		{ get { return this.Entity != null ? this.Entity.EngineMaker : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.EngineMaker, value))
					{
						this.Entity.EngineMaker = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => EngineMaker);
				}
			}
		}
		public string EngineType
		{ get { return this.Entity != null ? this.Entity.EngineType : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.EngineType, value))
					{
						this.Entity.EngineType = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => EngineType);
				}
			}
		}
		public string FleetManager
		{ get { return this.Entity != null ? this.Entity.FleetManager : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.FleetManager, value))
					{
						this.Entity.FleetManager = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => FleetManager);
				}
			}
		}
		public string VesselFleetDesc
		{ get { return this.Entity != null ? this.Entity.VesselFleetDesc : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.VesselFleetDesc, value))
					{
						this.Entity.VesselFleetDesc = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VesselFleetDesc);
				}
			}
		}
		/// <summary>
		/// Unlike the plain bool properties, this nullable flag reads null when there is no entity,
		/// keeping that case distinct from false.
		/// </summary>
		public bool? IsPOEAPrintingEnable
		{ get { return this.Entity != null ? this.Entity.IsPOEAPrintingEnable : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.IsPOEAPrintingEnable, value))
					{
						this.Entity.IsPOEAPrintingEnable = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsPOEAPrintingEnable);
				}
			}
		}
		public int? VesselLSACrewCount
		{ get { return this.Entity != null ? this.Entity.VesselLSACrewCount : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.VesselLSACrewCount, value))
					{
						this.Entity.VesselLSACrewCount = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VesselLSACrewCount);
				}
			}
		}
		public bool? IsFly2cEnable
		{ get { return this.Entity != null ? this.Entity.IsFly2cEnable : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.IsFly2cEnable, value))
					{
						this.Entity.IsFly2cEnable = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsFly2cEnable);
				}
			}
		}
		public bool? CanExportToKronos
		{ get { return this.Entity != null ? this.Entity.CanExportToKronos : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.CanExportToKronos, value))
					{
						this.Entity.CanExportToKronos = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CanExportToKronos);
				}
			}
		}
		public bool? IsCrewChangeForOffice
		{ get { return this.Entity != null ? this.Entity.IsCrewChangeForOffice : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.IsCrewChangeForOffice, value))
					{
						this.Entity.IsCrewChangeForOffice = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsCrewChangeForOffice);
				}
			}
		}
		/// <summary>
		/// MultipleTrainingSystem and NoTrainingSystem are computed from this value on each read.
		/// The setter raises change notification for TrainingSystemsCount alone.
		/// </summary>
		public int? TrainingSystemsCount
		{ get { return this.Entity != null ? this.Entity.TrainingSystemsCount : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.TrainingSystemsCount, value))
					{
						this.Entity.TrainingSystemsCount = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => TrainingSystemsCount);
				}
			}
		}
		public string TrainingSystemAbbr
		{ get { return this.Entity != null ? this.Entity.TrainingSystemAbbr : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.TrainingSystemAbbr, value))
					{
						this.Entity.TrainingSystemAbbr = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => TrainingSystemAbbr);
				}
			}
		}
		public string TrainingSystemDesc
		{ get { return this.Entity != null ? this.Entity.TrainingSystemDesc : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.TrainingSystemDesc, value))
					{
						this.Entity.TrainingSystemDesc = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => TrainingSystemDesc);
				}
			}
		}
		public bool ShowCBA
		{ get { return this.Entity != null ? this.Entity.ShowCBA : false; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.ShowCBA, value))
					{
						this.Entity.ShowCBA = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ShowCBA);
				}
			}
		}
		public bool CanUserAccessWageScalePersonalisation
		{ get { return this.Entity != null ? this.Entity.CanUserAccessWageScalePersonalisation : false; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.CanUserAccessWageScalePersonalisation, value))
					{
						this.Entity.CanUserAccessWageScalePersonalisation = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CanUserAccessWageScalePersonalisation);
				}
			}
		}
		public string VesselInvoiceTypeId
		{ get { return this.Entity != null ? this.Entity.VesselInvoiceTypeId : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.VesselInvoiceTypeId, value))
					{
						this.Entity.VesselInvoiceTypeId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VesselInvoiceTypeId);
				}
			}
		}
		public string VesselInvoiceType
		{ get { return this.Entity != null ? this.Entity.VesselInvoiceType : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.VesselInvoiceType, value))
					{
						this.Entity.VesselInvoiceType = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VesselInvoiceType);
				}
			}
		}
		public int? VesselBudgetCount
		{ get { return this.Entity != null ? this.Entity.VesselBudgetCount : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.VesselBudgetCount, value))
					{
						this.Entity.VesselBudgetCount = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VesselBudgetCount);
				}
			}
		}
		public string SupplierDescription
		{ get { return this.Entity != null ? this.Entity.SupplierDescription : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.SupplierDescription, value))
					{
						this.Entity.SupplierDescription = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => SupplierDescription);
				}
			}
		}
		public DateTime? SupplierStartDate
		{ get { return this.Entity != null ? this.Entity.SupplierStartDate : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.SupplierStartDate, value))
					{
						this.Entity.SupplierStartDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => SupplierStartDate);
				}
			}
		}
		public DateTime? SupplierEndDate
		{ get { return this.Entity != null ? this.Entity.SupplierEndDate : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.SupplierEndDate, value))
					{
						this.Entity.SupplierEndDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => SupplierEndDate);
				}
			}
		}
		public string CoyId
		{ get { return this.Entity != null ? this.Entity.CoyId : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.CoyId, value))
					{
						this.Entity.CoyId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CoyId);
				}
			}
		}
		/// <summary>
		/// IsPaymentCardVisible and IsPaymentCardExpired depend on this value. This setter raises
		/// their change and recomputes the payment card colour.
		/// </summary>
		public string PaymentCardProviderType
		{ get { return this.Entity != null ? this.Entity.PaymentCardProviderType : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.PaymentCardProviderType, value))
					{
						this.Entity.PaymentCardProviderType = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => PaymentCardProviderType);
					// Runs after this property's own notification and outside the equality guard.
					// Any assignment made while an entity exists therefore re-raises
					// IsPaymentCardVisible and IsPaymentCardExpired and recomputes the colour.
					// With no entity, nothing is recomputed.
					OnInitialised();
				}
			}
		}
		public DateTime? PaymentCardProviderStartDate
		{ get { return this.Entity != null ? this.Entity.PaymentCardProviderStartDate : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.PaymentCardProviderStartDate, value))
					{
						this.Entity.PaymentCardProviderStartDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => PaymentCardProviderStartDate);
				}
			}
		}
		/// <summary>
		/// IsPaymentCardExpired and the payment card colour depend on this value. Changing it here
		/// updates both of them.
		/// </summary>
		public DateTime? PaymentCardProviderEndDate
		{ get { return this.Entity != null ? this.Entity.PaymentCardProviderEndDate : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.PaymentCardProviderEndDate, value))
					{
						this.Entity.PaymentCardProviderEndDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => PaymentCardProviderEndDate);
					// As with the provider type, the recompute runs on every assignment while an
					// entity exists, because both the expiry test and the 90-day colour threshold
					// read this end date.
					OnInitialised();
				}
			}
		}
		public DateTime? BudgetYear
		{ get { return this.Entity != null ? this.Entity.BudgetYear : null; }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.BudgetYear, value))
					{
						this.Entity.BudgetYear = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => BudgetYear);
				}
			}
		}

		#endregion
			
		/// <summary>
		/// Starts from a freshly constructed, empty CrewListVesselSummary. isStartMarkingDirty is
		/// passed straight to the base constructor along with three fixed true flags.
		/// </summary>
		public CrewListVesselSummaryViewModel(INavigationContext context, bool isStartMarkingDirty)
					: base(new CrewListVesselSummary(), context, true, isStartMarkingDirty, true)
		{
			// Computes the colour once for the new empty entity. If its end date is unset and its
			// provider type is blank, the card is neither visible nor expired and the colour
			// starts as Good.
			OnInitialised();
		}

		/// <summary>
		/// A newly loaded vessel recomputes the payment card colour.
		/// </summary>
		protected override void OnEntityChanged()
		{
			// Without this call, the stored colour and the two payment card flags would keep
			// describing the previously wrapped entity until one of the payment card setters ran.
			OnInitialised();
		}

		/// <summary>
		/// The colour is worked out here, at construction time and again whenever the entity,
		/// PaymentCardProviderType or PaymentCardProviderEndDate changes, together with changes
		/// for IsPaymentCardVisible and IsPaymentCardExpired.
		/// </summary>
		private void OnInitialised()
		{
			// The flags are computed on read, so raising them is enough to refresh bindings. The
			// colour is a stored value and must be assigned explicitly below.
			RaisePropertyChanged(() => IsPaymentCardVisible);
			RaisePropertyChanged(() => IsPaymentCardExpired);
			// Local midnight 90 days ahead. It uses Today, so the threshold ignores time of day,
			// while IsPaymentCardExpired compares against Now.
			var dtNow = DateTime.Today.AddDays(90);

			// With an end date of yesterday and a provider set, the card is expired and the colour
			// is Attention. With an end date 40 days ahead it is OK, because the date is not
			// beyond the threshold. With 120 days ahead or no end date at all, it is Good. An end
			// date exactly on the threshold is not greater than it and gives OK. With no provider
			// type and a past end date, the card is not expired, so the result is OK rather than
			// Attention.
			PaymentCardForegroundColor = IsPaymentCardExpired
			                             	? KPI.Attention
			                             	: !PaymentCardProviderEndDate.HasValue || PaymentCardProviderEndDate > dtNow ? KPI.Good : KPI.OK;
		}

		/// <summary>
		/// Zero stands for both a missing tonnage and a missing entity, so the two cases are
		/// indistinguishable here.
		/// </summary>
		public int VesselDeadWeightTonnageInt
		{
			get
			{
				// The explicit decimal-to-int cast truncates toward zero, so 1234.9 becomes 1234.
				// A value outside the int range throws OverflowException on read.
				return VesselDeadWeightTonnage.HasValue ? (int) VesselDeadWeightTonnage.Value : 0;
			}
		}

		public bool HasBuiltYear
		{
			get
			{
				// False both when the date is unset and when no entity is wrapped.
				return VesselBuildYear.HasValue;
			}
		}

		public string BuiltYear
		{
			get
			{
				// Formats the year with the current culture, for example a build date in 1998
				// gives "1998". A missing date gives an empty string, not null.
				return VesselBuildYear.HasValue ? VesselBuildYear.Value.ToString("yyyy") : string.Empty;
			}
		}

		public bool MultipleTrainingSystem
		{
			get
			{
				// A null count is treated as 0. A count of 1 gives false here and false for
				// NoTrainingSystem, while 3 gives true.
				return TrainingSystemsCount.GetValueOrDefault() > 1;
			}
		}

		public bool NoTrainingSystem
		{
			get
			{
				// Null counts as zero, so a missing count reports no training system. A negative
				// count makes both this and MultipleTrainingSystem false.
				return TrainingSystemsCount.GetValueOrDefault() == 0;
			}
		}

		public bool IsPaymentCardVisible
		{
			get
			{
				// Whitespace-only counts as absent, so a provider type of "  " leaves the card
				// hidden and, through IsPaymentCardExpired, never expired.
				return !string.IsNullOrWhiteSpace(PaymentCardProviderType);
			}
		}

		public bool IsPaymentCardExpired
		{
			get
			{
				// Compares against Now including time of day. An end date of today at midnight is
				// already expired at any later time today. A hidden card is never reported as
				// expired, whatever its end date.
				return IsPaymentCardVisible && PaymentCardProviderEndDate.HasValue && PaymentCardProviderEndDate.Value <
				       DateTime.Now;
			}
		}

		/// <summary>
		/// Computes whole years elapsed since VesselBuildYear, returned as text, or an empty string
		/// when the date is unset. It starts from the plain difference in years and subtracts one
		/// unless this year's anniversary has been reached.
		/// </summary>
		private string GetVesselAge()
		{
			// Assumes the anniversary has not been reached yet. The checks below clear the
			// modifier once the current month and day have reached the build month and day.
			int modifier = -1;

			// A later month in the current year means the anniversary has passed. For example, a
			// build month of 6 and a current month of 9 leave the year difference as it is.
			if (VesselBuildYear.HasValue && DateTime.Now.Month > VesselBuildYear.Value.Month)
			{
				modifier = 0;
			}
			else if (VesselBuildYear.HasValue && DateTime.Now.Month == VesselBuildYear.Value.Month)
			{
				//code to check the day. 
				if (DateTime.Now.Day >= VesselBuildYear.Value.Day)
				{
					// In the build month itself, the anniversary counts as reached from the build
					// day onward. With a build day of 15, day 15 gives a full year and day 14 does
					// not.
					modifier = 0;
				}

			}

			// Stays 0 when the date is unset. The result is then discarded by the final check, so
			// the -1 modifier never reaches the output.
			int yearsBetween = 0;
			if (VesselBuildYear.HasValue)
			{
				yearsBetween = DateTime.Now.Year - VesselBuildYear.Value.Year;
			}

			// Worked example: a build date ten years back in month 6, day 15 gives 10 - 1 = 9
			// while the current month is 3, and 10 + 0 = 10 from month 6, day 15 onward.
			int vesselAge = yearsBetween + modifier;

			// Formats the number with the current culture's default integer formatting.
			return VesselBuildYear.HasValue ? vesselAge.ToString() : string.Empty;
		}

        /// <summary>
        /// Written by OnInitialised after each recompute. The value is not derived on read, so it
        /// changes only when OnInitialised runs.
        /// </summary>
        public KPI PaymentCardForegroundColor
        {
            get { return _paymentCardForegroundColor; }
            // Raises change notification unconditionally, even when the same KPI is assigned
            // again, so every OnInitialised run refreshes the colour binding.
            set
            {
                _paymentCardForegroundColor = value;
                RaisePropertyChanged(() => PaymentCardForegroundColor);
            }
        }
	}
}
