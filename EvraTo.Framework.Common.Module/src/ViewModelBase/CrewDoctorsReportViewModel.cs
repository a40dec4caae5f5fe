/*
 * Wraps a CrewDoctorsReport entity for binding and saving. Each property writes to the entity only
 * when it exists, marks the view model dirty on a real change and always raises PropertyChanged.
 * ExecuteSave hands the entity to the vessel hazardous-occurrence service and returns that
 * service's response unchanged.
 */
using System.Threading;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class CrewDoctorsReportViewModel : BaseEntityWrapper<CrewDoctorsReport>
    {
		#region Constructor

		/// <summary>
		/// Starts from a new, empty report; the overload below wraps an existing one and passes
		/// false as the third base argument.
		/// </summary>
		public CrewDoctorsReportViewModel(INavigationContext context, bool isStartMarkingDirty = true)
			: base(new CrewDoctorsReport(), context, true, isStartMarkingDirty)
		{
		}

		public CrewDoctorsReportViewModel(CrewDoctorsReport entity, INavigationContext context, bool isStartMarkingDirty = true)
			: base(entity, context, false, isStartMarkingDirty)
		{
		}

		#endregion

        /// <summary>
        /// Awaits the service call with the caller's cancellation token and passes true as its
        /// second argument; a failure or cancellation from the service propagates to the caller.
        /// </summary>
        protected override async System.Threading.Tasks.Task<UpdateResponse<CrewDoctorsReport>> ExecuteSave(CrewDoctorsReport entity, CancellationToken token)
        {
            UpdateResponse<CrewDoctorsReport> response = await VMService.DataService.VesselHazoccService.SaveCrewDoctorsReport(entity, true, token);

            return response;
        }

		public string VesselId
		{
			get { return this.Entity?.VesselId; }
			set
			{
				// As in every setter here, a missing entity makes the assignment a no-op with no
				// notification.
				if (this.Entity != null)
				{
					// Object.Equals treats two nulls as equal, so clearing an already empty field
					// does not mark the view model dirty.
					if (!System.Object.Equals(this.Entity.VesselId, value))
					{
						this.Entity.VesselId = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => this.VesselId);
				}
			}
		}

		public string ImrId
		{
			get { return this.Entity?.ImrId; }
			set
			{
				if (this.Entity != null)
				{
					if (!System.Object.Equals(this.Entity.ImrId, value))
					{
						this.Entity.ImrId = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => this.ImrId);
				}
			}
		}

		public string MedicalManagerId
		{
			get { return this.Entity?.MedicalManagerId; }
			set
			{
				if (this.Entity != null)
				{
					if (!System.Object.Equals(this.Entity.MedicalManagerId, value))
					{
						this.Entity.MedicalManagerId = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => this.MedicalManagerId);
				}
			}
		}

		public string DoctorName
		{
			get { return this.Entity?.DoctorName; }
			set
			{
				if (this.Entity != null)
				{
					if (!System.Object.Equals(this.Entity.DoctorName, value))
					{
						this.Entity.DoctorName = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => this.DoctorName);
				}
			}
		}

		/// <summary>
		/// Null means no value; the getter also returns null when there is no entity. Equals
		/// compares nullable ints by value, so 3 over 3 is no change.
		/// </summary>
		public int? RestrictionDays
		{
			get { return this.Entity?.RestrictionDays; }
			set
			{
				if (this.Entity != null)
				{
					if (!System.Object.Equals(this.Entity.RestrictionDays, value))
					{
						this.Entity.RestrictionDays = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => this.RestrictionDays);
				}
			}
		}

		public int? DisabilityDays
		{
			get { return this.Entity?.DisabilityDays; }
			set
			{
				if (this.Entity != null)
				{
					if (!System.Object.Equals(this.Entity.DisabilityDays, value))
					{
						this.Entity.DisabilityDays = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => this.DisabilityDays);
				}
			}
		}

		public bool HospitalisationRequired
		{
			// Returns false when there is no entity, the same as a stored false.
			get { return this.Entity?.HospitalisationRequired ?? false; }
			set
			{
				if (this.Entity != null)
				{
					if (!System.Object.Equals(this.Entity.HospitalisationRequired, value))
					{
						this.Entity.HospitalisationRequired = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => this.HospitalisationRequired);
				}
			}
		}

		public string SymptomDescription
		{
			get { return this.Entity?.SymptomDescription; }
			set
			{
				if (this.Entity != null)
				{
					if (!System.Object.Equals(this.Entity.SymptomDescription, value))
					{
						this.Entity.SymptomDescription = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => this.SymptomDescription);
				}
			}
		}

		public string DoctorAddress
		{
			get { return this.Entity?.DoctorAddress; }
			set
			{
				if (this.Entity != null)
				{
					if (!System.Object.Equals(this.Entity.DoctorAddress, value))
					{
						this.Entity.DoctorAddress = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => this.DoctorAddress);
				}
			}
		}

		public string HospitalDetail
		{
			get { return this.Entity?.HospitalDetail; }
			set
			{
				if (this.Entity != null)
				{
					if (!System.Object.Equals(this.Entity.HospitalDetail, value))
					{
						this.Entity.HospitalDetail = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => this.HospitalDetail);
				}
			}
		}
    }
}
