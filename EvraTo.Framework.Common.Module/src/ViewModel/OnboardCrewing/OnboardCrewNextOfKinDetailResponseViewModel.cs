/*
 * Wraps one next-of-kin detail record so a UI can bind to and edit it, with one property per
 * record field that reads from and writes to the wrapped Entity. Each record-backed setter follows
 * the same path. It does nothing if there is no Entity and lets a Changing hook adjust the
 * incoming value by reference. Only when that value differs does it write it to the Entity and
 * call AddConditionalIsDirty and a Changed hook, and then it raises a property-change
 * notification. CrewId is the exception, kept in a field of the view model rather than in the
 * Entity. The constructor supplies a fresh empty record, then runs OnCreated before OnInitialised.
 */
using System;
using System.Linq.Expressions;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Marine.OnboardCrewing;
using System.Diagnostics.CodeAnalysis;

namespace EvraTo.Framework.Common.Module.ViewModel.OnboardCrewing
{
	public partial class OnboardCrewNextOfKinDetailResponseViewModel : BaseEntityWrapper<OnboardCrewNextOfKinDetailResponse>
	{
		/// <summary>
		/// Backing store for CrewId, held on the view model and not copied into the wrapped record,
		/// so changing it never goes through AddConditionalIsDirty or touches Entity.
		/// </summary>
		private string _crewId;
		/// <summary>
		/// Set receives the field by reference plus a lambda naming the property for notification;
		/// unlike the record-backed properties below, this setter works even when Entity is null.
		/// </summary>
		public string CrewId { get { return _crewId; } set { Set(() => CrewId, ref _crewId, value); } }

		/// <summary>
		/// NokId is the pattern every record-backed property in this class repeats, so the notes
		/// here apply to each of them; only the type and the Entity member differ.
		/// </summary>
		public string NokId
		{
			// With no Entity the getter returns the type's default instead of throwing: null for
			// strings, false for bool, 0 for int and decimal, DateTime.MinValue for DateTime.
			get { return Entity != null ? Entity.NokId : default; }
			set
			{
				// A write made while Entity is null is dropped silently: the value is lost,
				// AddConditionalIsDirty is not called and no notification is raised.
				if (Entity != null)
				{
					// The Changing hook runs before the comparison and gets the value by ref, so
					// whatever it leaves in value is what is compared and stored; a partial method
					// with no implementing declaration does nothing and the value passes through
					// unchanged.
					OnNokIdChanging(ref value);
					// object.Equals accepts null on either side and compares string contents
					// ordinally, so null and "" count as different and replacing null with "" is
					// treated as a change, while assigning "Smith" over an equal "Smith" is not.
					if (!object.Equals(Entity.NokId, value))
					{
						Entity.NokId = value;
						// AddConditionalIsDirty and the Changed hook sit inside the comparison, so
						// re-assigning the value already held, as a two-way binding may do, calls
						// neither of them.
						AddConditionalIsDirty();
						OnNokIdChanged();
					}
					// The notification is outside the comparison and fires even when nothing was
					// stored, so a bound control still refreshes when the Changing hook rewrote
					// the input to the value already held.
					RaisePropertyChanged(() => NokId);
				}
			}
		}

		public string NokName
		{
			get { return Entity != null ? Entity.NokName : default; }
			set
			{
				if (Entity != null)
				{
					OnNokNameChanging(ref value);
					if (!object.Equals(Entity.NokName, value))
					{
						Entity.NokName = value;
						AddConditionalIsDirty();
						OnNokNameChanged();
					}
					RaisePropertyChanged(() => NokName);
				}
			}
		}

		public string NokSurname
		{
			get { return Entity != null ? Entity.NokSurname : default; }
			set
			{
				if (Entity != null)
				{
					OnNokSurnameChanging(ref value);
					if (!object.Equals(Entity.NokSurname, value))
					{
						Entity.NokSurname = value;
						AddConditionalIsDirty();
						OnNokSurnameChanged();
					}
					RaisePropertyChanged(() => NokSurname);
				}
			}
		}

		public string NokMiddlenames
		{
			get { return Entity != null ? Entity.NokMiddlenames : default; }
			set
			{
				if (Entity != null)
				{
					OnNokMiddlenamesChanging(ref value);
					if (!object.Equals(Entity.NokMiddlenames, value))
					{
						Entity.NokMiddlenames = value;
						AddConditionalIsDirty();
						OnNokMiddlenamesChanged();
					}
					RaisePropertyChanged(() => NokMiddlenames);
				}
			}
		}

		/// <summary>
		/// NokDob is a non-nullable DateTime, so an unset date reads back as DateTime.MinValue
		/// (0001-01-01) whether or not Entity exists.
		/// </summary>
		public DateTime NokDob
		{
			get { return Entity != null ? Entity.NokDob : default; }
			set
			{
				if (Entity != null)
				{
					OnNokDobChanging(ref value);
					// Boxed DateTime equality compares ticks only, so a value with the same ticks
					// but a different Kind counts as unchanged and is not written to the Entity.
					if (!object.Equals(Entity.NokDob, value))
					{
						Entity.NokDob = value;
						AddConditionalIsDirty();
						OnNokDobChanged();
					}
					RaisePropertyChanged(() => NokDob);
				}
			}
		}

		public string NokGender
		{
			get { return Entity != null ? Entity.NokGender : default; }
			set
			{
				if (Entity != null)
				{
					OnNokGenderChanging(ref value);
					if (!object.Equals(Entity.NokGender, value))
					{
						Entity.NokGender = value;
						AddConditionalIsDirty();
						OnNokGenderChanged();
					}
					RaisePropertyChanged(() => NokGender);
				}
			}
		}

		/// <summary>
		/// For the bool properties the comparison is a plain true/false check against the current
		/// value, so toggling false to true and back to false calls AddConditionalIsDirty on both
		/// steps; the final state is never compared with the value first loaded.
		/// </summary>
		public bool NokPrimary
		{
			get { return Entity != null ? Entity.NokPrimary : default; }
			set
			{
				if (Entity != null)
				{
					OnNokPrimaryChanging(ref value);
					if (!object.Equals(Entity.NokPrimary, value))
					{
						Entity.NokPrimary = value;
						AddConditionalIsDirty();
						OnNokPrimaryChanged();
					}
					RaisePropertyChanged(() => NokPrimary);
				}
			}
		}

		public bool NokBeneficiary
		{
			get { return Entity != null ? Entity.NokBeneficiary : default; }
			set
			{
				if (Entity != null)
				{
					OnNokBeneficiaryChanging(ref value);
					if (!object.Equals(Entity.NokBeneficiary, value))
					{
						Entity.NokBeneficiary = value;
						AddConditionalIsDirty();
						OnNokBeneficiaryChanged();
					}
					RaisePropertyChanged(() => NokBeneficiary);
				}
			}
		}

		public bool NokDependant
		{
			get { return Entity != null ? Entity.NokDependant : default; }
			set
			{
				if (Entity != null)
				{
					OnNokDependantChanging(ref value);
					if (!object.Equals(Entity.NokDependant, value))
					{
						Entity.NokDependant = value;
						AddConditionalIsDirty();
						OnNokDependantChanged();
					}
					RaisePropertyChanged(() => NokDependant);
				}
			}
		}

		public string NokPhoneCode
		{
			get { return Entity != null ? Entity.NokPhoneCode : default; }
			set
			{
				if (Entity != null)
				{
					OnNokPhoneCodeChanging(ref value);
					if (!object.Equals(Entity.NokPhoneCode, value))
					{
						Entity.NokPhoneCode = value;
						AddConditionalIsDirty();
						OnNokPhoneCodeChanged();
					}
					RaisePropertyChanged(() => NokPhoneCode);
				}
			}
		}

		public string NokCityBirth
		{
			get { return Entity != null ? Entity.NokCityBirth : default; }
			set
			{
				if (Entity != null)
				{
					OnNokCityBirthChanging(ref value);
					if (!object.Equals(Entity.NokCityBirth, value))
					{
						Entity.NokCityBirth = value;
						AddConditionalIsDirty();
						OnNokCityBirthChanged();
					}
					RaisePropertyChanged(() => NokCityBirth);
				}
			}
		}

		/// <summary>
		/// The setter applies no range check to this decimal; the Changing hook is the only point
		/// in this path that can adjust the value before it is compared and stored.
		/// </summary>
		public decimal NokCompensationPercent
		{
			get { return Entity != null ? Entity.NokCompensationPercent : default; }
			set
			{
				if (Entity != null)
				{
					OnNokCompensationPercentChanging(ref value);
					// Decimal equality ignores scale, so setting 12.50m over a stored 12.5m counts
					// as unchanged: the Entity keeps 12.5m and AddConditionalIsDirty is not
					// called, yet the notification below still fires.
					if (!object.Equals(Entity.NokCompensationPercent, value))
					{
						Entity.NokCompensationPercent = value;
						AddConditionalIsDirty();
						OnNokCompensationPercentChanged();
					}
					RaisePropertyChanged(() => NokCompensationPercent);
				}
			}
		}

		public string NatDescription
		{
			get { return Entity != null ? Entity.NatDescription : default; }
			set
			{
				if (Entity != null)
				{
					OnNatDescriptionChanging(ref value);
					if (!object.Equals(Entity.NatDescription, value))
					{
						Entity.NatDescription = value;
						AddConditionalIsDirty();
						OnNatDescriptionChanged();
					}
					RaisePropertyChanged(() => NatDescription);
				}
			}
		}

		public string RelId
		{
			get { return Entity != null ? Entity.RelId : default; }
			set
			{
				if (Entity != null)
				{
					OnRelIdChanging(ref value);
					if (!object.Equals(Entity.RelId, value))
					{
						Entity.RelId = value;
						AddConditionalIsDirty();
						OnRelIdChanged();
					}
					RaisePropertyChanged(() => RelId);
				}
			}
		}

		public string AddAddLine1
		{
			get { return Entity != null ? Entity.AddAddLine1 : default; }
			set
			{
				if (Entity != null)
				{
					OnAddAddLine1Changing(ref value);
					if (!object.Equals(Entity.AddAddLine1, value))
					{
						Entity.AddAddLine1 = value;
						AddConditionalIsDirty();
						OnAddAddLine1Changed();
					}
					RaisePropertyChanged(() => AddAddLine1);
				}
			}
		}

		public string AddAddLine2
		{
			get { return Entity != null ? Entity.AddAddLine2 : default; }
			set
			{
				if (Entity != null)
				{
					OnAddAddLine2Changing(ref value);
					if (!object.Equals(Entity.AddAddLine2, value))
					{
						Entity.AddAddLine2 = value;
						AddConditionalIsDirty();
						OnAddAddLine2Changed();
					}
					RaisePropertyChanged(() => AddAddLine2);
				}
			}
		}

		public string AddAddLine3
		{
			get { return Entity != null ? Entity.AddAddLine3 : default; }
			set
			{
				if (Entity != null)
				{
					OnAddAddLine3Changing(ref value);
					if (!object.Equals(Entity.AddAddLine3, value))
					{
						Entity.AddAddLine3 = value;
						AddConditionalIsDirty();
						OnAddAddLine3Changed();
					}
					RaisePropertyChanged(() => AddAddLine3);
				}
			}
		}

		public string AddTown
		{
			get { return Entity != null ? Entity.AddTown : default; }
			set
			{
				if (Entity != null)
				{
					OnAddTownChanging(ref value);
					if (!object.Equals(Entity.AddTown, value))
					{
						Entity.AddTown = value;
						AddConditionalIsDirty();
						OnAddTownChanged();
					}
					RaisePropertyChanged(() => AddTown);
				}
			}
		}

		public string AddPostCode
		{
			get { return Entity != null ? Entity.AddPostCode : default; }
			set
			{
				if (Entity != null)
				{
					OnAddPostCodeChanging(ref value);
					if (!object.Equals(Entity.AddPostCode, value))
					{
						Entity.AddPostCode = value;
						AddConditionalIsDirty();
						OnAddPostCodeChanged();
					}
					RaisePropertyChanged(() => AddPostCode);
				}
			}
		}

		public string CntId
		{
			get { return Entity != null ? Entity.CntId : default; }
			set
			{
				if (Entity != null)
				{
					OnCntIdChanging(ref value);
					if (!object.Equals(Entity.CntId, value))
					{
						Entity.CntId = value;
						AddConditionalIsDirty();
						OnCntIdChanged();
					}
					RaisePropertyChanged(() => CntId);
				}
			}
		}

		public string CntDesc
		{
			get { return Entity != null ? Entity.CntDesc : default; }
			set
			{
				if (Entity != null)
				{
					OnCntDescChanging(ref value);
					if (!object.Equals(Entity.CntDesc, value))
					{
						Entity.CntDesc = value;
						AddConditionalIsDirty();
						OnCntDescChanged();
					}
					RaisePropertyChanged(() => CntDesc);
				}
			}
		}

		public string CntTelexPrefix
		{
			get { return Entity != null ? Entity.CntTelexPrefix : default; }
			set
			{
				if (Entity != null)
				{
					OnCntTelexPrefixChanging(ref value);
					if (!object.Equals(Entity.CntTelexPrefix, value))
					{
						Entity.CntTelexPrefix = value;
						AddConditionalIsDirty();
						OnCntTelexPrefixChanged();
					}
					RaisePropertyChanged(() => CntTelexPrefix);
				}
			}
		}

		public string CcnId
		{
			get { return Entity != null ? Entity.CcnId : default; }
			set
			{
				if (Entity != null)
				{
					OnCcnIdChanging(ref value);
					if (!object.Equals(Entity.CcnId, value))
					{
						Entity.CcnId = value;
						AddConditionalIsDirty();
						OnCcnIdChanged();
					}
					RaisePropertyChanged(() => CcnId);
				}
			}
		}

		public bool CcnPrimary
		{
			get { return Entity != null ? Entity.CcnPrimary : default; }
			set
			{
				if (Entity != null)
				{
					OnCcnPrimaryChanging(ref value);
					if (!object.Equals(Entity.CcnPrimary, value))
					{
						Entity.CcnPrimary = value;
						AddConditionalIsDirty();
						OnCcnPrimaryChanged();
					}
					RaisePropertyChanged(() => CcnPrimary);
				}
			}
		}

		public string CcnValue
		{
			get { return Entity != null ? Entity.CcnValue : default; }
			set
			{
				if (Entity != null)
				{
					OnCcnValueChanging(ref value);
					if (!object.Equals(Entity.CcnValue, value))
					{
						Entity.CcnValue = value;
						AddConditionalIsDirty();
						OnCcnValueChanged();
					}
					RaisePropertyChanged(() => CcnValue);
				}
			}
		}

		public string CctId
		{
			get { return Entity != null ? Entity.CctId : default; }
			set
			{
				if (Entity != null)
				{
					OnCctIdChanging(ref value);
					if (!object.Equals(Entity.CctId, value))
					{
						Entity.CctId = value;
						AddConditionalIsDirty();
						OnCctIdChanged();
					}
					RaisePropertyChanged(() => CctId);
				}
			}
		}

		public string CcnNote
		{
			get { return Entity != null ? Entity.CcnNote : default; }
			set
			{
				if (Entity != null)
				{
					OnCcnNoteChanging(ref value);
					if (!object.Equals(Entity.CcnNote, value))
					{
						Entity.CcnNote = value;
						AddConditionalIsDirty();
						OnCcnNoteChanged();
					}
					RaisePropertyChanged(() => CcnNote);
				}
			}
		}

		public bool CcnActive
		{
			get { return Entity != null ? Entity.CcnActive : default; }
			set
			{
				if (Entity != null)
				{
					OnCcnActiveChanging(ref value);
					if (!object.Equals(Entity.CcnActive, value))
					{
						Entity.CcnActive = value;
						AddConditionalIsDirty();
						OnCcnActiveChanged();
					}
					RaisePropertyChanged(() => CcnActive);
				}
			}
		}

		/// <summary>
		/// The property name matches the Entity member it reads and writes, and the lambda given to
		/// RaisePropertyChanged yields that same name for notifications.
		/// </summary>
		public string RelationDiscription
		{
			get { return Entity != null ? Entity.RelationDiscription : default; }
			set
			{
				if (Entity != null)
				{
					OnRelationDiscriptionChanging(ref value);
					if (!object.Equals(Entity.RelationDiscription, value))
					{
						Entity.RelationDiscription = value;
						AddConditionalIsDirty();
						OnRelationDiscriptionChanged();
					}
					RaisePropertyChanged(() => RelationDiscription);
				}
			}
		}

		/// <summary>
		/// NoOfAttachments is handled like any other editable field: a count assigned here is
		/// stored on the Entity and goes through the same dirty call, and with no Entity it reads
		/// as 0.
		/// </summary>
		public int NoOfAttachments
		{
			get { return Entity != null ? Entity.NoOfAttachments : default; }
			set
			{
				if (Entity != null)
				{
					OnNoOfAttachmentsChanging(ref value);
					if (!object.Equals(Entity.NoOfAttachments, value))
					{
						Entity.NoOfAttachments = value;
						AddConditionalIsDirty();
						OnNoOfAttachmentsChanged();
					}
					RaisePropertyChanged(() => NoOfAttachments);
				}
			}
		}

		/// <summary>
		/// isStartMarkingDirty is passed straight through to the base together with a newly
		/// created, empty OnboardCrewNextOfKinDetailResponse, so each view model starts from its
		/// own record rather than sharing one.
		/// </summary>
		public OnboardCrewNextOfKinDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new OnboardCrewNextOfKinDetailResponse(), context, true, isStartMarkingDirty, true)
		{
			// Both hooks run after the base constructor has received the new record, and OnCreated
			// always runs before OnInitialised.
			OnCreated();
			OnInitialised();
		}
		/// <summary>
		/// Each property has a Changing/Changed pair: Changing may replace the incoming value
		/// before comparison, and Changed runs only after a differing value has been stored and
		/// AddConditionalIsDirty called. These partial methods return void and may be left
		/// unimplemented, in which case calls to them, including evaluation of their arguments, are
		/// omitted.
		/// </summary>
		partial void OnNokIdChanging(ref string value);
		partial void OnNokIdChanged();
		partial void OnNokNameChanging(ref string value);
		partial void OnNokNameChanged();
		partial void OnNokSurnameChanging(ref string value);
		partial void OnNokSurnameChanged();
		partial void OnNokMiddlenamesChanging(ref string value);
		partial void OnNokMiddlenamesChanged();
		/// <summary>
		/// Because OnNokDobChanging sees the DateTime by ref before the comparison, it decides
		/// whether a time-of-day difference counts; left unimplemented, 10:00 and 00:00 on the same
		/// day compare unequal and the new value is stored.
		/// </summary>
		partial void OnNokDobChanging(ref DateTime value);
		partial void OnNokDobChanged();
		partial void OnNokGenderChanging(ref string value);
		partial void OnNokGenderChanged();
		partial void OnNokPrimaryChanging(ref bool value);
		partial void OnNokPrimaryChanged();
		partial void OnNokBeneficiaryChanging(ref bool value);
		partial void OnNokBeneficiaryChanged();
		partial void OnNokDependantChanging(ref bool value);
		partial void OnNokDependantChanged();
		partial void OnNokPhoneCodeChanging(ref string value);
		partial void OnNokPhoneCodeChanged();
		partial void OnNokCityBirthChanging(ref string value);
		partial void OnNokCityBirthChanged();
		/// <summary>
		/// This hook sees the decimal before the scale-insensitive comparison, so rounding it here,
		/// for example 12.345m to 12.35m, decides what is compared and what the Entity ends up
		/// holding.
		/// </summary>
		partial void OnNokCompensationPercentChanging(ref decimal value);
		partial void OnNokCompensationPercentChanged();
		partial void OnNatDescriptionChanging(ref string value);
		partial void OnNatDescriptionChanged();
		partial void OnRelIdChanging(ref string value);
		partial void OnRelIdChanged();
		partial void OnAddAddLine1Changing(ref string value);
		partial void OnAddAddLine1Changed();
		partial void OnAddAddLine2Changing(ref string value);
		partial void OnAddAddLine2Changed();
		partial void OnAddAddLine3Changing(ref string value);
		partial void OnAddAddLine3Changed();
		partial void OnAddTownChanging(ref string value);
		partial void OnAddTownChanged();
		partial void OnAddPostCodeChanging(ref string value);
		partial void OnAddPostCodeChanged();
		partial void OnCntIdChanging(ref string value);
		partial void OnCntIdChanged();
		partial void OnCntDescChanging(ref string value);
		partial void OnCntDescChanged();
		partial void OnCntTelexPrefixChanging(ref string value);
		partial void OnCntTelexPrefixChanged();
		partial void OnCcnIdChanging(ref string value);
		partial void OnCcnIdChanged();
		partial void OnCcnPrimaryChanging(ref bool value);
		partial void OnCcnPrimaryChanged();
		partial void OnCcnValueChanging(ref string value);
		partial void OnCcnValueChanged();
		partial void OnCctIdChanging(ref string value);
		partial void OnCctIdChanged();
		partial void OnCcnNoteChanging(ref string value);
		partial void OnCcnNoteChanged();
		partial void OnCcnActiveChanging(ref bool value);
		partial void OnCcnActiveChanged();
		partial void OnRelationDiscriptionChanging(ref string value);
		partial void OnRelationDiscriptionChanged();
		/// <summary>
		/// OnNoOfAttachmentsChanging receives the int by ref and, like every other Changing hook,
		/// runs even when the Entity already holds the same count.
		/// </summary>
		partial void OnNoOfAttachmentsChanging(ref int value);
		partial void OnNoOfAttachmentsChanged();
	}
}
