/*
 * Presents a port inadequacy response for lists and forms, turning its deleted flag and workflow
 * status into a short code, a display text and a KPI colour. StatusCode is the single source for
 * the colour, and StatusDescription follows the same order of checks, so a deleted response shows
 * as deleted whatever its status. The certifier's name is built from forename, surname and rank,
 * and two entity dates are exposed with dirty tracking.
 */
#region

using System;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PortInadequacyResponseViewModel : BaseEntityWrapper<Contracts.Custom.EnvironmentalManagement.PortInadequacyResponse>
    {
        #region Methods

        public KPI StatusColorCode
        {
            get
            {
                // The colour follows the code: approved and unknown statuses show green, the three
                // in-progress statuses show a warning, and deleted shows trash.
                switch (StatusCode)
                {
                    case "A": return KPI.OKGreen;
                    case "P": return KPI.Warning;
                    case "AP": return KPI.Warning;
                    case "RO": return KPI.Warning;
                    case "D": return KPI.Trash;
                    // A status outside the four handled ones gives a null code, which also lands
                    // here and shows green.
                    default: return KPI.OKGreen;
                }
            }
        }


        public string StatusCode
        {
            #region Getter & Setter

            get
            {
                // Deletion is checked first, so it overrides any workflow status.
                if (IsDeleted)
                {
                    return "D";
                }
                else if (Status == EnvironmentalStatus.Pending)
                {
                    return "P";
                }
                else if (Status == EnvironmentalStatus.AwaitingOfficeApproval)
                {
                    return "AP";
                }
                else if (Status == EnvironmentalStatus.ReturnedtotheShipForFurtherActions)
                {
                    return "RO";
                }
                else if (Status == EnvironmentalStatus.Approved)
                {
                    return "A";
                }
                return null;
            }

            #endregion
        }


        /// <summary>
        /// Gets the form status.
        /// </summary>
        /// <value>
        /// The form status.
        /// </value>
        public string StatusDescription
        {
            #region Getter & Setter

            get
            {
                // Same order as StatusCode: deleted first, then the four workflow states,
                // otherwise null.
                if (IsDeleted)
                {
                    return "Deleted";
                }
                else if (Status == EnvironmentalStatus.Pending)
                {
                    return EnumsHelper.GetDescription(EnvironmentalStatus.Pending);
                }
                else if (Status == EnvironmentalStatus.AwaitingOfficeApproval)
                {
                    return EnumsHelper.GetDescription(EnvironmentalStatus.AwaitingOfficeApproval);
                }
                else if (Status == EnvironmentalStatus.ReturnedtotheShipForFurtherActions)
                {
                    return EnumsHelper.GetDescription(EnvironmentalStatus.ReturnedtotheShipForFurtherActions);
                }
                else if (Status == EnvironmentalStatus.Approved)
                {
                    return EnumsHelper.GetDescription(EnvironmentalStatus.Approved);
                }
                return null;
            }

            #endregion
        }

        /// <summary>
        /// Gets the name of the certified by full.
        /// </summary>
        /// <value>
        /// The name of the certified by full.
        /// </value>
        public string CertifiedByFullName
        {
            get
            {
                // Parts are joined only when present; forename "A", surname "B" and rank "C" give
                // "A B, C", while a missing forename leaves a leading space, as in " B, C", and
                // nothing at all gives an empty string.
                bool isForeName = !string.IsNullOrWhiteSpace(CrewForeName);
                bool isSurname = !string.IsNullOrWhiteSpace(CrewSurname);
                bool isDescription = !string.IsNullOrWhiteSpace(CertifiedByRankDescription);
                string value = "";
                if (isForeName)
                {
                    value = CrewForeName;
                }
                if (isSurname)
                {
                    value = value + " " + CrewSurname;
                }
                if (isDescription)
                {
                    value = value + ", " + CertifiedByRankDescription;
                }
                return value;
            }
        }

        #endregion

        #region Entity Properties

        public DateTime ArrivalDate
        {
            #region Getter & Setter

            // With no entity the date reads as DateTime's default rather than null.
            get { return Entity != null ? Entity.ArrivalDate : default(DateTime); }
            set
            {
                if (Entity != null)
                {
                    // Dirty marking happens only on a real change; the property is announced every
                    // time.
                    if (!object.Equals(Entity.ArrivalDate, value))
                    {
                        Entity.ArrivalDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ArrivalDate);
                }
            }

            #endregion
        }

        public DateTime CreatedDate
        {
            #region Getter & Setter

            get { return Entity != null ? Entity.CreatedDate : default(DateTime); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CreatedDate, value))
                    {
                        Entity.CreatedDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CreatedDate);
                }
            }

            #endregion
        }

        #endregion
    }
}
