/*
 * Wraps an OBCrewExpensesSummaryResponse entity so its crew, rank, department and sign-on data can
 * be bound with change notification. Each mirrored property reads through to Entity and writes
 * back into it. The base class is told the wrapper is dirty only when a written value differs from
 * the stored one. CrewFullName is the one value kept in the wrapper itself; OnInitialised composes
 * it from the name parts, so it needs Entity to be set first. Two read-only flags derive crew
 * state from SasId and IsLeaver.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.CrewOnBoard;
using EvraTo.Contracts;
using myServer = EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class OBCrewExpensesSummaryResponseViewModel : BaseEntityWrapper<OBCrewExpensesSummaryResponse>
    {

        /// <summary>
        /// Backing store for CrewFullName, held on the wrapper rather than the entity, so it is not
        /// part of what AddConditionalIsDirty tracks.
        /// </summary>
        private string _crewFullName;


        /// <summary>
        /// Every entity-backed property below follows the same pattern: the getter falls back to
        /// the type's default when there is no Entity, and the setter silently drops the value in
        /// that case.
        /// </summary>
        public string CrewId
        {
            get
            {
                return Entity is null ? null : Entity.CrewId;
            }
            set
            {
                if (Entity is not null)
                {
                    // object.Equals treats two nulls as equal and handles a null on either side,
                    // so assigning null over null neither writes nor marks the wrapper dirty.
                    if (!object.Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        // Sits inside the inequality check so that re-assigning an identical
                        // value, as a binding refresh might, leaves the dirty state untouched.
                        base.AddConditionalIsDirty();
                    }

                    // Raised even when the value was unchanged, but only when an Entity exists;
                    // with no Entity, listeners are not notified at all.
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }


        public string FirstName
        {
            get
            {
                return Entity is null ? null : Entity.FirstName;
            }
            set
            {
                if (Entity is not null)
                {
                    if (!object.Equals(Entity.FirstName, value))
                    {
                        Entity.FirstName = value;
                        base.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FirstName);
                }
            }
        }

        public string MiddleName
        {
            get
            {
                return Entity is null ? null : Entity.MiddleName;
            }
            set
            {
                if (Entity is not null)
                {
                    if (!object.Equals(Entity.MiddleName, value))
                    {
                        Entity.MiddleName = value;
                        base.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MiddleName);
                }
            }
        }

        public string Surname
        {
            get
            {
                return Entity is null ? null : Entity.Surname;
            }
            set
            {
                if (Entity is not null)
                {
                    if (!object.Equals(Entity.Surname, value))
                    {
                        Entity.Surname = value;
                        base.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Surname);
                }
            }
        }

        public string RnkId
        {
            get
            {
                return Entity is null ? null : Entity.RnkId;
            }
            set
            {
                if (Entity is not null)
                {
                    if (!object.Equals(Entity.RnkId, value))
                    {
                        Entity.RnkId = value;
                        base.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RnkId);
                }
            }
        }


        public string RankShortCode
        {
            get
            {
                return Entity is null ? null : Entity.RankShortCode;
            }
            set
            {
                if (Entity is not null)
                {
                    if (!object.Equals(Entity.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;
                        base.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }


        public string RankDescription
        {
            get
            {
                return Entity is null ? null : Entity.RankDescription;
            }
            set
            {
                if (Entity is not null)
                {
                    if (!object.Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        base.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }


        /// <summary>
        /// Non-nullable, so the getter's fallback of 0 with no Entity cannot be told apart from a
        /// stored sequence number of 0.
        /// </summary>
        public int RankSequenceNumber
        {
            get
            {
                return Entity is null ? 0 : Entity.RankSequenceNumber;
            }
            set
            {
                if (Entity is not null)
                {
                    // The int is boxed for object.Equals, which still compares by value, so 3
                    // against 3 counts as equal and skips the dirty mark.
                    if (!object.Equals(Entity.RankSequenceNumber, value))
                    {
                        Entity.RankSequenceNumber = value;
                        base.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankSequenceNumber);
                }
            }
        }


        public string DepId
        {
            get
            {
                return Entity is null ? null : Entity.DepId;
            }
            set
            {
                if (Entity is not null)
                {
                    if (!object.Equals(Entity.DepId, value))
                    {
                        Entity.DepId = value;
                        base.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DepId);
                }
            }
        }


        public string DepartmentName
        {
            get
            {
                return Entity is null ? null : Entity.DepartmentName;
            }
            set
            {
                if (Entity is not null)
                {
                    if (!object.Equals(Entity.DepartmentName, value))
                    {
                        Entity.DepartmentName = value;
                        base.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DepartmentName);
                }
            }
        }


        public string DepartmentShortCode
        {
            get
            {
                return Entity is null ? null : Entity.DepartmentShortCode;
            }
            set
            {
                if (Entity is not null)
                {
                    if (!object.Equals(Entity.DepartmentShortCode, value))
                    {
                        Entity.DepartmentShortCode = value;
                        base.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DepartmentShortCode);
                }
            }
        }


        public int? SasId
        {
            get
            {
                return Entity is null ? null : Entity.SasId;
            }
            set
            {
                if (Entity is not null)
                {
                    // Lifted comparison on int?: null != null is false and null != 5 is true,
                    // giving the same outcome as the object.Equals checks used elsewhere.
                    if (Entity.SasId != value)
                    {
                        Entity.SasId = value;
                        base.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SasId);
                }
            }
        }


        public string SetId
        {
            get
            {
                return Entity is null ? null : Entity.SetId;
            }
            set
            {
                if (Entity is not null)
                {
                    if (!object.Equals(Entity.SetId, value))
                    {
                        Entity.SetId = value;
                        base.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SetId);
                }
            }
        }

        public DateTime? SignOnDate
        {
            get
            {
                return Entity is null ? null : Entity.SignOnDate;
            }
            set
            {
                if (Entity is not null)
                {
                    if (!object.Equals(Entity.SignOnDate, value))
                    {
                        Entity.SignOnDate = value;
                        base.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SignOnDate);
                }
            }
        }

        public DateTime? SignOffDate
        {
            get
            {
                return Entity is null ? null : Entity.SignOffDate;
            }
            set
            {
                if (Entity is not null)
                {
                    if (!object.Equals(Entity.SignOffDate, value))
                    {
                        Entity.SignOffDate = value;
                        base.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SignOffDate);
                }
            }
        }


        /// <summary>
        /// Tri-state: the flags below tell null apart from false, so assigning false here is not
        /// the same as clearing it to null.
        /// </summary>
        public bool? IsLeaver
        {
            get
            {
                return Entity is null ? null : Entity.IsLeaver;
            }
            set
            {
                if (Entity is not null)
                {
                    if (!object.Equals(Entity.IsLeaver, value))
                    {
                        Entity.IsLeaver = value;
                        base.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsLeaver);
                }
            }
        }

        /// <summary>
        /// Reads the name properties, which all return null without an Entity, so it must run after
        /// Entity is assigned or the result is built from nulls. The property setters do not call
        /// it, so later name edits leave CrewFullName as it was.
        /// </summary>
        void OnInitialised()
        {
            // A null, empty or whitespace-only Surname takes the branch without the "Surname, "
            // prefix.
            if (string.IsNullOrWhiteSpace(Surname))
            {
                // With no first name only MiddleName is used; for example FirstName blank and
                // MiddleName "Lee" gives "Lee". Interpolating a null MiddleName yields an empty
                // string, so FirstName "Ann" with no middle name gives "Ann " including the space.
                CrewFullName = string.IsNullOrWhiteSpace(FirstName) ? MiddleName : ($"{FirstName} {MiddleName}");
            }
            else
            {
                // Surname "Smith", FirstName "Ann", MiddleName "Lee" gives "Smith, Ann Lee"; with
                // FirstName blank the same inputs give "Smith, Lee".
                CrewFullName = $"{Surname}, {(string.IsNullOrWhiteSpace(FirstName) ? MiddleName : ($"{FirstName} {MiddleName}"))}";
            }

        }

        /// <summary>
        /// Computed on each read and never raised through RaisePropertyChanged, so bound views only
        /// see a new value when something else makes them re-read it.
        /// </summary>
        public bool IsSignOffDatePass
        {
            get
            {
                // True only when SasId is exactly 2 and IsLeaver is null; a null SasId or an
                // IsLeaver of false or true gives false. Entity is read directly here, unlike the
                // null-guarded getters above.
                return SasId == 2 && Entity.IsLeaver is null;
            }
        }

        /// <summary>
        /// Also derived on each read with no change notification of its own.
        /// </summary>
        public bool IsOffSigner
        {
            get
            {
                // Pattern match against true, so both null and false give false.
                return Entity.IsLeaver is true;
            }
        }



        /// <summary>
        /// Set from outside as well as by OnInitialised, so a caller can overwrite the composed
        /// name.
        /// </summary>
        public string CrewFullName
        {
            get { return _crewFullName; }
            set
            {
                _crewFullName = value;
                // Raised on every assignment, including one that repeats the current value,
                // because this setter has no equality check.
                RaisePropertyChanged(() => CrewFullName);
            }
        }
    }

}
