namespace MetadataGenerator.Models.Base.CustomScenario
{
    /// <summary>
    /// Type of Scenario trigger.
    /// </summary>
    public enum TriggerType
    {
        /// <summary>
        /// Component is not a Trigger
        /// </summary>
        None = 0,

        /// <summary>
        /// Trigger dependent component
        /// </summary>
        Trigger = 1,

        /// <summary>
        /// Deactivation dependent component
        /// </summary>
        Deactivation = 2,

        /// <summary>
        /// Inconclusive, usually when component is not connected to the custom scenario. 
        /// </summary>
        Unknown = 3,
    }
}
