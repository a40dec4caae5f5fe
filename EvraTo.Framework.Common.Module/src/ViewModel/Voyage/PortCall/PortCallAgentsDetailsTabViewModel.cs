/*
 * Shows one port-call agent's company details in a tab and can copy them to the clipboard as
 * formatted text. The owner creates each tab with an agent number, used in the title, and an agent
 * type key, which becomes a display description when it matches a VesselAgentType member. Refresh
 * with an agent id replaces the current cancellation token and starts a fetch that fills
 * AgentDetails; a blank id clears the details and the type instead. CopyCommand reads whatever
 * AgentDetails holds at that moment, and Cleanup drops the command and all shown data.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.Common.Module.ViewModel.Voyage.PortCall
{
    public class PortCallAgentsDetailsTabViewModel : TabItemViewModel<string>
    {
        /// <summary>
        /// Set to null at the start of every load and filled only when the fetch completes, so
        /// copying during a load does nothing.
        /// </summary>
        private CompanyEntityDetails _agentDetails;
        public CompanyEntityDetails AgentDetails
        {
            get { return _agentDetails; }
            set { Set(() => AgentDetails, ref _agentDetails, value); }
        }

        /// <summary>
        /// Holds the description text, not the key, and stays null when the key did not resolve;
        /// the copy text puts it in parentheses after the company name.
        /// </summary>
        private string _agentType;
        public string AgentType
        {
            get { return _agentType; }
            set { Set(() => AgentType, ref _agentType, value); }
        }

        private RelayCommand _copyCommand;
        public RelayCommand CopyCommand
        {
            get
            {
                // Created lazily on first read; Cleanup nulls the field, so a later read builds a
                // new command.
                return _copyCommand ?? (_copyCommand = new RelayCommand(CopyAgentDetail));
            }
        }

        public PortCallAgentsDetailsTabViewModel(INavigationContext context, int agentCount, string agentType) : base(context, "AGENT", true, false)
        {
            // An unknown or blank key leaves AgentType null rather than letting GetEnum throw
            // inside Enum.Parse.
            if(!string.IsNullOrWhiteSpace(agentType) && HasValidEnumById<VesselAgentType>(agentType))
            {
                AgentType = GetEnum<VesselAgentType>(agentType).GetDescription();
            }
            // The number comes from the owner's 1-based agent index, so the second agent shown
            // gets the title "AGENT 2".
            Title = string.Format("AGENT {0}", agentCount);
        }

        /// <summary>
        /// Design-time constructor, giving the designer a navigation context without real services.
        /// </summary>
        public PortCallAgentsDetailsTabViewModel() : base(NavigationContext.DesignContext(), "AGENT", false)
        {
        }

        public override void Refresh(string agentId)
        {
            if (!string.IsNullOrWhiteSpace(agentId))
            {
                // The old token is released before a new one is made, and only the new token
                // reaches the fetch.
                base.ReleaseCurrentCancelationToken();
                var token = base.CreateCurrentCancelationToken();
                // The fetch is started but not awaited, so Refresh returns before AgentDetails is
                // filled and bindings update when the property is set.
                var taskAll = this.SetCompanyAsync(agentId, token);
            }
            else
            {
                // A blank id also clears the type that the constructor set.
                AgentDetails = null;
                AgentType = null;
            }
        }

        /// <summary>
        /// Builds one line per filled field and skips empty ones. For example, a name, a town and
        /// an email produce "Name(Type)", then "Town ", then "Email x". If the name is blank, the
        /// text starts with a line break.
        /// </summary>
        private void CopyAgentDetail()
        {
            StringBuilder stringBuilder = new StringBuilder();
            if (AgentDetails != null)
            {
                if (!string.IsNullOrWhiteSpace(AgentDetails.CmpName))
                {
                    // A null AgentType gives empty parentheses, because concatenating null adds
                    // nothing.
                    stringBuilder.Append(AgentDetails.CmpName + "(" + AgentType + ")");
                }
                if (!string.IsNullOrWhiteSpace(AgentDetails.CmpAddr))
                {
                    // Tabs and line breaks are removed without adding spaces, so an address stored
                    // as "1 Quay St" + CRLF + "Dock 4" becomes "1 Quay StDock 4".
                    stringBuilder.Append(Environment.NewLine + Regex.Replace(AgentDetails.CmpAddr, @"\t|\n|\r", ""));
                }
                // A line break is added only if at least one of town, state or postcode is filled,
                // so they share one line with a trailing space after each.
                if (!string.IsNullOrWhiteSpace(AgentDetails.CmpTown) || !string.IsNullOrWhiteSpace(AgentDetails.CmpState) || !string.IsNullOrWhiteSpace(AgentDetails.CmpPostCode))
                {
                    stringBuilder.Append(Environment.NewLine);
                }
                if (!string.IsNullOrWhiteSpace(AgentDetails.CmpTown))
                {
                    stringBuilder.Append(AgentDetails.CmpTown + " ");
                }
                if (!string.IsNullOrWhiteSpace(AgentDetails.CmpState))
                {
                    stringBuilder.Append(AgentDetails.CmpState + " ");
                }
                if (!string.IsNullOrWhiteSpace(AgentDetails.CmpPostCode))
                {
                    stringBuilder.Append(AgentDetails.CmpPostCode + " ");
                }
                if (AgentDetails.Country != null && !string.IsNullOrWhiteSpace(AgentDetails.Country.CntDesc))
                {
                    stringBuilder.Append(Environment.NewLine + AgentDetails.Country.CntDesc);
                }
                if (!string.IsNullOrWhiteSpace(AgentDetails.CmpFax))
                {
                    stringBuilder.Append(Environment.NewLine + "Fax " + AgentDetails.CmpFax);
                }
                if (!string.IsNullOrWhiteSpace(AgentDetails.CmpMobile))
                {
                    stringBuilder.Append(Environment.NewLine + "Mobile " + AgentDetails.CmpMobile);
                }
                if (!string.IsNullOrWhiteSpace(AgentDetails.CmpTelephone))
                {
                    stringBuilder.Append(Environment.NewLine + "Telephone " + AgentDetails.CmpTelephone);
                }
                if (!string.IsNullOrWhiteSpace(AgentDetails.CmpTelex))
                {
                    stringBuilder.Append(Environment.NewLine + "Telex " + AgentDetails.CmpTelex);
                }
                if (!string.IsNullOrWhiteSpace(AgentDetails.CmpEmail))
                {
                    stringBuilder.Append(Environment.NewLine + "Email " + AgentDetails.CmpEmail);
                }
                if (!string.IsNullOrWhiteSpace(AgentDetails.CmpWww))
                {
                    stringBuilder.Append(Environment.NewLine + "Website " + AgentDetails.CmpWww);
                }
                if (!string.IsNullOrWhiteSpace(AgentDetails.CmpNote))
                {
                    stringBuilder.Append(Environment.NewLine + "Notes " + AgentDetails.CmpNote);
                }
                // When every field is blank the text is empty, and the clipboard is left
                // untouched.
                if (!string.IsNullOrWhiteSpace(stringBuilder.ToString()))
                {
                    System.Windows.Forms.Clipboard.SetDataObject(stringBuilder.ToString());
                }
            }
        }

        /// <summary>
        /// Paired with a busy count that is removed in finally, so it is released on success,
        /// cancellation or error. Cancellation is swallowed; any other exception ends up in the
        /// unawaited task.
        /// </summary>
        private async Task SetCompanyAsync(string cmpId, CancellationToken token)
        {
            AgentDetails = null;
            base.AddIsBusy();
            try
            {
                AgentDetails = await base.VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(cmpId, token);
            }
            catch (OperationCanceledException)
            {
                //Do nothing cancellation has been raised
            }
            finally
            {
                base.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Maps the key to a member name through EnumsHelper and parses it. Enum.Parse throws when
        /// that name is missing, so callers check HasValidEnumById first.
        /// </summary>
        public static T GetEnum<T>(string id) where T : struct, IConvertible
        {
            return (T)Enum.Parse(typeof(T), EnumsHelper.GetEnumItemFromKeyValue(typeof(T), id));
        }

        public static Dictionary<string, string> GetDictionaryByEnum<T>() where T : struct, IConvertible
        {
            // Maps each member's key to its description; ToDictionary throws if two members share
            // a key.
            return Enum.GetValues(typeof(T)).OfType<T>().ToDictionary(obj => obj.GetKeyValue(), obj => obj.GetDescription());
        }

        public static bool HasValidEnumById<T>(string id) where T : struct, IConvertible
        {
            // A blank id returns false without consulting EnumsHelper.
            return !string.IsNullOrWhiteSpace(id) && EnumsHelper.GetEnumItemFromKeyValue(typeof(T), id) != null;
        }
        /// <summary>
        /// Clears local state before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            _copyCommand = null;
            AgentDetails = null;
            AgentType = null;
            base.Cleanup();
        }
    }
}
