/*
 * Wraps a vessel drill or campaign detail entity for editing. Every data property reads through to
 * the wrapped entity. A setter writes only when an entity is present, marks the wrapper dirty only
 * when the value really changes, and raises PropertyChanged either way. Some setters also
 * re-notify the derived ReferenceNumber, raise the public change events that owners subscribe to,
 * or clear the interval fields once the item becomes standing. OnInitialised gives new entities
 * defaults, builds the rank lookup whose selection callback writes the responsibility fields back,
 * and registers the field validations, most of which are waived while IsInChangeResponsibilityMode
 * is on. Cleanup detaches every subscriber and the lookup before the base cleanup runs.
 */
using GalaSoft.MvvmLight;
using System;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.DrillCampaign;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.ViewModel;
using Telerik.Windows.Documents.FormatProviders;
using System.Threading.Tasks;
using System.Threading;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class DrillCampaignVesselDetailViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.DrillCampaign.DrillCampaignVesselDetail>
    {
        /// <summary>
        /// Backing field for RankLookup. It is created in InitLookups, and Cleanup cleans it up and
        /// sets it back to null.
        /// </summary>
        private RankLookupControlViewModel _rankLookup;
        /// <summary>
        /// Raised only when the interval value really changes, including when
        /// OnVdcIsStandingChanged clears it. Cleanup removes every handler.
        /// </summary>
        public event EventHandler VdcIntervalValueChanged;
        /// <summary>
        /// Raised only when the interval type really changes, including the clear done by
        /// OnVdcIsStandingChanged. Cleanup removes every handler.
        /// </summary>
        public event EventHandler PjiIntervalTypeChanged;
        /// <summary>
        /// Raised from the DclIDGroup setter on a real change, not from the DclIdCategory setter.
        /// </summary>
        public event EventHandler CategoryChanged;
        /// <summary>
        /// Plain field held only on the wrapper. It is not stored on the entity, does not raise
        /// PropertyChanged and does not mark the wrapper dirty.
        /// </summary>
        public string VesselName;
        /// <summary>
        /// Lets the owner supply a label for a category id, and GroupLabel passes DclIdCategory in.
        /// With several handlers attached, the invocation returns only the last handler's result.
        /// </summary>
        public event Func<string, string> GroupLabelRequested;
        /// <summary>
        /// Null until VdcId has a value. Otherwise it is VdcRefNo, with a missing number read as 0,
        /// prefixed with "V\" only while DcdId is blank. For example, VdcRefNo 12 with no DcdId
        /// gives "V\12", the same with a DcdId gives "12", and a null VdcRefNo with no DcdId gives
        /// "V\0".
        /// </summary>
        public string ReferenceNumber => !string.IsNullOrWhiteSpace(this.VdcId) ? (string.IsNullOrWhiteSpace(this.DcdId) ? "V\\" : "") + this.VdcRefNo.GetValueOrDefault().ToString() : null;

        /// <summary>
        /// Null when no GroupLabelRequested handler is attached, because the null-conditional
        /// invoke then returns null.
        /// </summary>
        public string GroupLabel => this.GroupLabelRequested?.Invoke(this.DclIdCategory);

        /// <summary>
        /// Hands the entity and the caller's cancellation token to the drill and campaign service,
        /// always passing true as the second argument. The returned task is not awaited here.
        /// </summary>
        protected override Task<UpdateResponse<DrillCampaignVesselDetail>> ExecuteSave(DrillCampaignVesselDetail entity, CancellationToken token)
        {
            return VMService.DataService.VesselDrillAndCampaignServiceCoreAPI.AddEditDrillCampaignDetail(entity, true, token);
        }


        protected override string GetSuccessSaveMessage(DrillCampaignVesselDetail entity)
        {
            // In change-responsibility mode the message is fixed. Otherwise the group label is
            // formatted in, and a null label leaves an empty slot, so the text starts with a
            // space.
            return IsInChangeResponsibilityMode ? "Responsibility changed successfully." : string.Format("{0} details updated sucessfully.", GroupLabel);
        }

        /// <summary>
        /// The rank picked in the lookup becomes the rank responsible; clearing the lookup clears it.
        /// </summary>
        private void OnSelectedRankChanged(BaseScrollItem<SearchCrewRankResponse> selectedItem)
        {
            // Both the id and its description are written so they stay paired. A null item or a
            // null item entity clears both, which the responsibility rule then reports as missing.
            if (selectedItem != null && selectedItem.Entity != null)
            {
                this.RnkIDResponsibility = selectedItem.Entity.RankId;
                this.RnkIDResponsibilityDesc = selectedItem.Entity.RankDescription;
            }
            else
            {
                this.RnkIDResponsibility = null;
                this.RnkIDResponsibilityDesc = null;
            }
        }

        private void InitLookups()
        {
            // The lookup gets OnSelectedRankChanged as its callback, so a pick in the lookup flows
            // back into RnkIDResponsibility and RnkIDResponsibilityDesc.
            RankLookup = new RankLookupControlViewModel(NavigationContext, OnSelectedRankChanged);
            // Seeds the lookup with the rank already stored on the entity, built from just the id
            // and description, so an existing record opens with its rank shown.
            if (!string.IsNullOrWhiteSpace(this.RnkIDResponsibility))
            {
                RankLookup.SelectedItem = new BaseScrollItem<SearchCrewRankResponse>(new SearchCrewRankResponse()
                {
                    RankId = this.RnkIDResponsibility,
                    RankDescription = this.RnkIDResponsibilityDesc,
                }, NavigationContext);
            }


        }
        private void AddValidations()
        {
            // Each rule returns an error message or null for valid. Every rule except the one on
            // RnkIDResponsibility is skipped while IsInChangeResponsibilityMode is on.
            AddPropertyValidation(() => this.VdcTitle, () =>
            {
                if (string.IsNullOrWhiteSpace(VdcTitle) && !IsInChangeResponsibilityMode)
                {
                    return "Title cannot be blank";
                }
                return null;
            });

            // The "Category" message is tied to DclIDGroup, and the "Sub Category" message below
            // is tied to DclIdType.
            AddPropertyValidation(() => this.DclIDGroup, () =>
            {
                if (string.IsNullOrWhiteSpace(DclIDGroup) && !IsInChangeResponsibilityMode)
                {
                    return "Category cannot be blank.";
                }
                return null;
            });

            AddPropertyValidation(() => this.DclIdType, () =>
            {
                if (string.IsNullOrWhiteSpace(DclIdType) && !IsInChangeResponsibilityMode)
                {
                    return "Sub Category cannot be blank.";
                }
                return null;
            });

            // The only rule not waived by IsInChangeResponsibilityMode, so a responsibility change
            // still cannot be saved without a rank.
            AddPropertyValidation(() => this.RnkIDResponsibility, () =>
            {
                if (string.IsNullOrWhiteSpace(RnkIDResponsibility))
                {
                    return "Responsibility is mandatory";
                }
                return null;
            });

            AddPropertyValidation(() => this.PjiIntervalType, () =>
            {
                // Interval type is required only when the category is not Drill, the item is not
                // standing, and the mode is off. For example, a Drill item or a standing item
                // never needs one.
                if (!Equals(this.DclIdCategory, EnumsHelper.GetKeyValue(DrillCampaignCategory.Drill)) && !VdcIsStanding && string.IsNullOrWhiteSpace(PjiIntervalType) && !this.IsInChangeResponsibilityMode)
                {
                    return "Interval type cannot be blank";
                }
                return null;
            });

            AddPropertyValidation(() => this.VdcIntervalValue, () =>
             {
                 // Applies only under the same conditions as the interval type rule. A missing
                 // value fails first, then a zero. Any value above 999 fails next, whichever
                 // interval type is set. For example, 1000 with Day set hits the first limit
                 // branch, and 1000 with no type set reaches the final branch, each giving the
                 // same message.
                 if (!Equals(this.DclIdCategory, EnumsHelper.GetKeyValue(DrillCampaignCategory.Drill)) && !VdcIsStanding && !VdcIntervalValue.HasValue && !this.IsInChangeResponsibilityMode)
                 {
                     return "Interval value cannot be blank";
                 }
                 else if (!Equals(this.DclIdCategory, EnumsHelper.GetKeyValue(DrillCampaignCategory.Drill)) && !VdcIsStanding && VdcIntervalValue.HasValue && !this.IsInChangeResponsibilityMode)
                 {
                     if (VdcIntervalValue.Value == 0)
                     {
                         return "Interval value cannot be zero";
                     }
                     else if (!string.IsNullOrWhiteSpace(PjiIntervalType) && Equals(PjiIntervalType, EnumsHelper.GetKeyValue(JobIntervalType.Day)) && VdcIntervalValue.Value > 999)
                     {
                         return $"Interval value cannot be greater than {999}";
                     }
                     else if (!string.IsNullOrWhiteSpace(PjiIntervalType) && Equals(PjiIntervalType, EnumsHelper.GetKeyValue(JobIntervalType.Hours)) && VdcIntervalValue.Value > 999)
                     {
                         return $"Interval value cannot be greater than {999}";
                     }
                     else if (VdcIntervalValue.Value > 999)
                     {
                         return $"Interval value cannot be greater than {999}";
                     }
                 }
                 return null;
             });
            // The due date is required for every category, including standing items, unless the
            // mode is on.
            AddPropertyValidation(() => this.VdcDueDate, () =>
            {
                if (!VdcDueDate.HasValue && !IsInChangeResponsibilityMode)
                {
                    return "Due date cannot be blank";
                }
                return null;
            });

            AddPropertyValidation(() => this.VdcDescription, () =>
            {
                // Uses IsDescriptionBlank rather than a plain string test, so formatted markup
                // without any visible text still fails.
                if (IsDescriptionBlank() && !IsInChangeResponsibilityMode)
                {
                    return "Description cannot be blank";
                }
                return null;
            });

            AddPropertyValidation(() => this.Purpose, () =>
            {
                if (string.IsNullOrWhiteSpace(Purpose) && !IsInChangeResponsibilityMode)
                {
                    return "Purpose cannot be blank.";
                }

                return null;
            });
        }

        /// <summary>
        /// Returns true for null or whitespace input. Otherwise it treats the description as HTML,
        /// converts it to plain text, and returns true when that text is blank.
        /// </summary>
        private bool IsDescriptionBlank()
        {
            if (string.IsNullOrWhiteSpace(this.VdcDescription))
            {
                return true;
            }

            // A plain-text provider is paired with an HTML provider so the markup can be stripped
            // through a Telerik document.
            ITextBasedDocumentFormatProvider documentFormatProvider = new Telerik.Windows.Documents.FormatProviders.Txt.TxtFormatProvider();
            Telerik.Windows.Documents.FormatProviders.Html.HtmlFormatProvider formatProvider = new Telerik.Windows.Documents.FormatProviders.Html.HtmlFormatProvider();
            // The HTML is imported into a document and exported as text. For example, a
            // description holding only empty paragraph tags yields whitespace and counts as blank.
            var descriptionText = documentFormatProvider.Export(formatProvider.Import(this.VdcDescription));
            if (string.IsNullOrWhiteSpace(descriptionText))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Detaches every handler of each public event and then the rank lookup, so a discarded
        /// wrapper keeps no outside objects alive. base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (VdcIntervalValueChanged != null)
            {
                // GetInvocationList returns an array copy, so removing handlers inside the loop
                // does not disturb the iteration.
                foreach (EventHandler del in VdcIntervalValueChanged.GetInvocationList())
                {
                    VdcIntervalValueChanged -= del;
                }
                VdcIntervalValueChanged = null;
            }

            if (PjiIntervalTypeChanged != null)
            {
                foreach (EventHandler del in PjiIntervalTypeChanged.GetInvocationList())
                {
                    PjiIntervalTypeChanged -= del;
                }
                PjiIntervalTypeChanged = null;
            }

            if (CategoryChanged != null)
            {
                foreach (EventHandler del in CategoryChanged.GetInvocationList())
                {
                    CategoryChanged -= del;
                }
                CategoryChanged = null;
            }

            // The Func-typed event is emptied the same way as the EventHandler events.
            if (GroupLabelRequested != null)
            {
                foreach (Func<string, string> del in GroupLabelRequested.GetInvocationList())
                {
                    GroupLabelRequested -= del;
                }
                GroupLabelRequested = null;
            }

            // The lookup is cleaned up before the reference is dropped. The RankLookup setter
            // raises PropertyChanged with the new null value.
            if (this.RankLookup != null)
            {
                this.RankLookup.Cleanup();
                this.RankLookup = null;
            }

            base.Cleanup();
        }

        #region Properties
        /// <summary>
        /// Every data property below follows the same pattern. The getter returns null or the
        /// default when no entity is wrapped, and the setter does nothing at all without an entity.
        /// </summary>
        public string VdcId
        {
            get
            {
                return this.Entity?.VdcId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.VdcId, value))
                    {
                        this.Entity.VdcId = value;
                        // Only a real change marks the wrapper dirty. PropertyChanged on the next
                        // lines is raised even when the same value is assigned again.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VdcId);
                }
            }
        }

        public string DcdId
        {
            get
            {
                return this.Entity?.DcdId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.DcdId, value))
                    {
                        this.Entity.DcdId = value;
                        AddConditionalIsDirty();
                        // ReferenceNumber depends on DcdId, so a real change re-notifies it.
                        OnDcdIdChanged();
                    }
                    RaisePropertyChanged(() => this.DcdId);
                }
            }
        }

        public string VesId
        {
            get
            {
                return this.Entity?.VesId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.VesId, value))
                    {
                        this.Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesId);
                }
            }
        }

        public string DclIdCategory
        {
            get
            {
                return this.Entity?.DclIdCategory;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.DclIdCategory, value))
                    {
                        this.Entity.DclIdCategory = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DclIdCategory);
                }
            }
        }

        public int? VdcRefNo
        {
            get
            {
                return this.Entity?.VdcRefNo;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.VdcRefNo, value))
                    {
                        this.Entity.VdcRefNo = value;
                        AddConditionalIsDirty();
                        // ReferenceNumber is built from VdcRefNo, so a real change re-notifies it.
                        OnVdcRefNoChanged();
                    }
                    RaisePropertyChanged(() => this.VdcRefNo);
                }
            }
        }

        public string DclIDGroup
        {
            get
            {
                return this.Entity?.DclIDGroup;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.DclIDGroup, value))
                    {
                        this.Entity.DclIDGroup = value;
                        AddConditionalIsDirty();
                        // A real group change raises CategoryChanged for the owner.
                        OnDclIDGroupChanged();
                    }
                    RaisePropertyChanged(() => this.DclIDGroup);
                }
            }
        }

        public string VdcTitle
        {
            get
            {
                return this.Entity?.VdcTitle;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.VdcTitle, value))
                    {
                        this.Entity.VdcTitle = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VdcTitle);
                }
            }
        }

        public string VdcDescription
        {
            get
            {
                return this.Entity?.VdcDescription;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.VdcDescription, value))
                    {
                        this.Entity.VdcDescription = value;
                        // The stored text is read as HTML by IsDescriptionBlank.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VdcDescription);
                }
            }
        }

        public int? VdcIntervalValue
        {
            get
            {
                return this.Entity?.VdcIntervalValue;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.VdcIntervalValue, value))
                    {
                        this.Entity.VdcIntervalValue = value;
                        AddConditionalIsDirty();
                        // The event fires after the entity holds the new value, so handlers
                        // reading VdcIntervalValue see the update.
                        OnVdcIntervalValueChanged();
                    }
                    RaisePropertyChanged(() => this.VdcIntervalValue);
                }
            }
        }

        public string PjiIntervalType
        {
            get
            {
                return this.Entity?.PjiIntervalType;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.PjiIntervalType, value))
                    {
                        this.Entity.PjiIntervalType = value;
                        AddConditionalIsDirty();
                        // Also re-notifies VdcIntervalValue, whose validation depends on the
                        // interval type.
                        OnPjiIntervalTypeChanged();
                    }
                    RaisePropertyChanged(() => this.PjiIntervalType);
                }
            }
        }

        public DateTime? VdcDueDate
        {
            get
            {
                return this.Entity?.VdcDueDate;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.VdcDueDate, value))
                    {
                        this.Entity.VdcDueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VdcDueDate);
                }
            }
        }

        public string RnkIDResponsibility
        {
            get
            {
                return this.Entity?.RnkIDResponsibility;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.RnkIDResponsibility, value))
                    {
                        this.Entity.RnkIDResponsibility = value;
                        // Written together with RnkIDResponsibilityDesc by OnSelectedRankChanged,
                        // so one lookup pick can mark the wrapper dirty twice.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RnkIDResponsibility);
                }
            }
        }

        public string RnkIDResponsibilityDesc
        {
            get
            {
                return this.Entity?.RnkIDResponsibilityDesc;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.RnkIDResponsibilityDesc, value))
                    {
                        this.Entity.RnkIDResponsibilityDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RnkIDResponsibilityDesc);
                }
            }
        }

        public string DclStatus
        {
            get
            {
                return this.Entity?.DclStatus;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.DclStatus, value))
                    {
                        this.Entity.DclStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DclStatus);
                }
            }
        }

        public bool VdcIsActive
        {
            get
            {
                // Boolean properties read as false when no entity is wrapped.
                return this.Entity?.VdcIsActive ?? false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.VdcIsActive, value))
                    {
                        this.Entity.VdcIsActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VdcIsActive);
                }
            }
        }

        public bool VdcIsCritical
        {
            get
            {
                return this.Entity?.VdcIsCritical ?? false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.VdcIsCritical, value))
                    {
                        this.Entity.VdcIsCritical = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VdcIsCritical);
                }
            }
        }

        public bool VdcIsStanding
        {
            get
            {
                return this.Entity?.VdcIsStanding ?? false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.VdcIsStanding, value))
                    {
                        this.Entity.VdcIsStanding = value;
                        AddConditionalIsDirty();
                        // Runs after the new flag is stored, so OnVdcIsStandingChanged reads the
                        // updated value.
                        OnVdcIsStandingChanged();
                    }
                    RaisePropertyChanged(() => this.VdcIsStanding);
                }
            }
        }

        public bool VdcIsDeleted
        {
            get
            {
                return this.Entity?.VdcIsDeleted ?? false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.VdcIsDeleted, value))
                    {
                        this.Entity.VdcIsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VdcIsDeleted);
                }
            }
        }

        public string IntervalType
        {
            get
            {
                return this.Entity?.IntervalType;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.IntervalType, value))
                    {
                        this.Entity.IntervalType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IntervalType);
                }
            }
        }

        public string VdcCampaignRefNo
        {
            get
            {
                return this.Entity?.VdcCampaignRefNo;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.VdcCampaignRefNo, value))
                    {
                        this.Entity.VdcCampaignRefNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VdcCampaignRefNo);
                }
            }
        }

        public string GroupName
        {
            get
            {
                return this.Entity?.GroupName;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.GroupName, value))
                    {
                        this.Entity.GroupName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.GroupName);
                }
            }
        }

        public string DclIdType
        {
            get
            {
                return this.Entity?.DclIdType;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.DclIdType, value))
                    {
                        this.Entity.DclIdType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DclIdType);
                }
            }
        }

        public string CategoryName
        {
            get
            {
                return this.Entity?.CategoryName;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CategoryName, value))
                    {
                        this.Entity.CategoryName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CategoryName);
                }
            }
        }

        public string Purpose
        {
            get
            {
                return this.Entity?.Purpose;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.Purpose, value))
                    {
                        this.Entity.Purpose = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Purpose);
                }
            }
        }

        public string VdhId
        {
            get
            {
                return this.Entity?.VdhId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.VdhId, value))
                    {
                        this.Entity.VdhId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VdhId);
                }
            }
        }

        public string Remark
        {
            get
            {
                return this.Entity?.Remark;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.Remark, value))
                    {
                        this.Entity.Remark = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Remark);
                }
            }
        }

        public DateTime? CompletionDate
        {
            get
            {
                return this.Entity?.CompletionDate;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CompletionDate, value))
                    {
                        this.Entity.CompletionDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CompletionDate);
                }
            }
        }

        public string DclIdResult
        {
            get
            {
                return this.Entity?.DclIdResult;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.DclIdResult, value))
                    {
                        this.Entity.DclIdResult = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DclIdResult);
                }
            }
        }

        public string Result
        {
            get
            {
                return this.Entity?.Result;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.Result, value))
                    {
                        this.Entity.Result = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Result);
                }
            }
        }

        public string DclIdScheduleBasedOn
        {
            get
            {
                return this.Entity?.DclIdScheduleBasedOn;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.DclIdScheduleBasedOn, value))
                    {
                        this.Entity.DclIdScheduleBasedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DclIdScheduleBasedOn);
                }
            }
        }
        #endregion Properties

        #region Event Raisers

        /// <summary>
        /// For new items, makes them active and sets their status to outstanding by writing the
        /// entity directly. This bypasses the setters, so these defaults neither mark the wrapper
        /// dirty nor raise PropertyChanged.
        /// </summary>
        private void OnInitialised()
        {
            if (this.IsNew)
            {
                if (this.Entity != null)
                {

                    this.Entity.VdcIsActive = true;
                    this.Entity.DclStatus = EnumsHelper.GetKeyValue(DrillCampaignStatus.OutStanding);
                }
            }
            // InitLookups reads RnkIDResponsibility from the entity to seed the lookup's
            // selection.
            InitLookups();
            AddValidations();
        }

        private void OnDcdIdChanged()
        {
            // Lets bindings re-read the derived reference after DcdId changes.
            this.RaisePropertyChanged(() => this.ReferenceNumber);
        }

        private void OnVdcRefNoChanged()
        {
            this.RaisePropertyChanged(() => this.ReferenceNumber);
        }

        private void OnDclIDGroupChanged()
        {
            CategoryChanged?.Invoke(this, EventArgs.Empty);
        }

        private void OnVdcIntervalValueChanged()
        {
            VdcIntervalValueChanged?.Invoke(this, EventArgs.Empty);
        }

        private void OnPjiIntervalTypeChanged()
        {
            PjiIntervalTypeChanged?.Invoke(this, EventArgs.Empty);
            // Re-raising VdcIntervalValue lets its rule, which reads PjiIntervalType, be evaluated
            // against the new type.
            this.RaisePropertyChanged(() => this.VdcIntervalValue);
        }

        private void OnVdcIsStandingChanged()
        {
            // Only switching to standing clears the fields, and switching back leaves them empty.
            // Clearing goes through the setters, so any field that held a value marks the wrapper
            // dirty and raises its change event, type first and then value.
            if (this.VdcIsStanding)
            {
                this.PjiIntervalType = null;
                this.VdcIntervalValue = null;
            }
        }
        #endregion Event Raisers

        /// <summary>
        /// The setter raises PropertyChanged on every assignment, including the null set in
        /// Cleanup.
        /// </summary>
        public RankLookupControlViewModel RankLookup
        {
            get { return _rankLookup; }
            set
            {
                _rankLookup = value;
                RaisePropertyChanged(() => RankLookup);
            }
        }

        /// <summary>
        /// Stored on the entity, so toggling it marks the wrapper dirty. It is read by the
        /// validation rules and by GetSuccessSaveMessage.
        /// </summary>
        public bool IsInChangeResponsibilityMode
        {
            // Reads false when no entity is wrapped, which leaves every validation rule active.
            get { return Entity != null ? Entity.IsInChangeResponsibilityMode : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsInChangeResponsibilityMode, value))
                    {
                        Entity.IsInChangeResponsibilityMode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsInChangeResponsibilityMode);
                }
            }
        }
    }
}
