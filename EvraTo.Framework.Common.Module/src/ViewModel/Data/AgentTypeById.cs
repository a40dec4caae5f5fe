namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public partial class AgentTypeById
    {
        /// <summary>
        /// The agent's position among the port call's agents, starting at 1.
        /// </summary>
        public int AgentIndex { get; }

        public string AgentId { get; }

        public string AgentType { get; }

        /// <summary>
        /// Stores the three values unchanged; nothing here checks them for null or range.
        /// </summary>
        public AgentTypeById(int agentIndex, string agentId, string agentType)
        {
            AgentIndex = agentIndex;
            AgentId = agentId;
            AgentType = agentType;
        }
    }
}
