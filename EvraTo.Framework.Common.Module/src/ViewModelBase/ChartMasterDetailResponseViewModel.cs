/*
 * Wraps a chart-of-accounts detail response entity for binding. Each stored property reads from
 * and writes to the wrapped Entity, and the read-only properties derive display values from those
 * stored ones. The nullable DoesNotExistInChart flag drives four parallel status properties, each
 * mapping the same three states (null, true, false) to a colour, a letter, a visibility flag or a
 * message. Account kind comes from CmdLevel and Posting: level 0 marks a root, and a non-root
 * whose Posting matches the summary-account key counts as a summary account.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class ChartMasterDetailResponseViewModel : BaseEntityWrapper<ChartMasterDetailResponse>, IDragData
    {
        public bool _isEditable;

        public Boolean IsSummaryAccount
        {
            get
            {
                // A root account is never a summary account, even if its Posting matches. A blank
                // or whitespace Posting also gives false, which keeps Equals from being called on
                // null. The match is an ordinal, case-sensitive comparison with the key string of
                // AccountType.SummaryAccount.
                return !IsRootAccount && !string.IsNullOrWhiteSpace(Posting) && Posting.Equals(EnumsHelper.GetKeyValue(AccountType.SummaryAccount));
            }
        }

        public Boolean IsRootAccount
        {
            // False when CmdLevel is null, including when no Entity is wrapped; only an explicit
            // level of 0 marks a root.
            get { return CmdLevel.HasValue && CmdLevel.Value == 0; }
        }

        public string SelectedValue
        {
            get
            {
                // Builds the label for selection lists: code 1000 with description Cash gives
                // "1000 - Cash". A blank code gives an empty string even when Description is set,
                // and a null Description leaves the text ending in " - ".
                return !string.IsNullOrWhiteSpace(AccountCode) ? AccountCode + " - " + Description : "";
            }
        }

        public KPI StatusColor
        {
            get
            {
                // Null (also the case with no Entity) gives Unknown, true gives Red and false
                // gives Green. Status, ShowStatus and StatusDescription follow the same three-way
                // split, so a change to one branch usually needs matching changes in the other
                // three.
                if (!DoesNotExistInChart.HasValue)
                {
                    return KPI.Unknown;
                }
                else if (DoesNotExistInChart.HasValue && DoesNotExistInChart.Value)
                {
                    return KPI.Red;
                }
                else
                return KPI.Green;
            }
        }

        public char Status
        {
            get
            {
                if (!DoesNotExistInChart.HasValue)
                {
                    return 'P';
                }
                else if (DoesNotExistInChart.HasValue && DoesNotExistInChart.Value)
                {
                    return 'I';
                }
                else
                    return 'A';
            }
        }

        public bool ShowStatus
        {
            get
            {
                // Status is shown for the null and true states and hidden only when
                // DoesNotExistInChart is false.
                if (!DoesNotExistInChart.HasValue)
                {
                    return true;
                }
                else if (DoesNotExistInChart.HasValue && DoesNotExistInChart.Value)
                {
                    return true;
                }
                else
                    return false;
            }
        }

        public string StatusDescription
        {
            get
            {
                if (!DoesNotExistInChart.HasValue)
                {
                    // Both messages are format strings filled with ChartDescription as their
                    // single argument, and a null ChartDescription formats as empty text.
                    return string.Format(Messages.AccountNotYetAddedInChart, ChartDescription);
                }
                else if (DoesNotExistInChart.HasValue && DoesNotExistInChart.Value)
                {
                    return string.Format(Messages.InactiveAccountInChart, ChartDescription);
                }
                else
                    return string.Empty;
            }
        }
        
        public string CmhId
        {
            get { return Entity != null ? Entity.CmhId : null; }
            set
            {
                // Every stored property follows this pattern. With no Entity the setter does
                // nothing, not even a change notification. Otherwise the value is written and
                // AddConditionalIsDirty runs only when object.Equals reports a real change, while
                // RaisePropertyChanged fires on every assignment, unchanged ones included.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CmhId, value))
                    {
                        Entity.CmhId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CmhId);
                }
            }
        }

        public string ChartMasterDetailId
        {
            get { return Entity != null ? Entity.ChartMasterDetailId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChartMasterDetailId, value))
                    {
                        Entity.ChartMasterDetailId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChartMasterDetailId);
                }
            }
        }

        public string AccountCode
        {
            get { return Entity != null ? Entity.AccountCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountCode, value))
                    {
                        Entity.AccountCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountCode);
                }
            }
        }

        public string Description
        {
            get { return Entity != null ? Entity.Description : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }

        public string CmdParent
        {
            get { return Entity != null ? Entity.CmdParent : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CmdParent, value))
                    {
                        Entity.CmdParent = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CmdParent);
                }
            }
        }

        public int? CmdLevel
        {
            get { return Entity != null ? Entity.CmdLevel : default(int?); }
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares the boxed nullable values, so null against null
                    // counts as unchanged and 0 against null as changed.
                    if (!object.Equals(Entity.CmdLevel, value))
                    {
                        Entity.CmdLevel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CmdLevel);
                }
            }
        }

        public string Posting
        {
            get { return Entity != null ? Entity.Posting : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Posting, value))
                    {
                        Entity.Posting = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Posting);
                }
            }
        }

        public string ChartDescription
        {
            get { return Entity != null ? Entity.ChartDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChartDescription, value))
                    {
                        Entity.ChartDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChartDescription);
                }
            }
        }

        public bool? DoesNotExistInChart
        {
            // Returns null when no Entity is wrapped, which the status properties treat as the
            // not-yet-added state.
            get { return Entity != null ? Entity.DoesNotExistInChart : default(bool?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DoesNotExistInChart, value))
                    {
                        Entity.DoesNotExistInChart = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DoesNotExistInChart);
                }
            }
        }
    }
}
