namespace PWwrapper.FunctionCalls.Forms
{
    /// <summary>
    /// Underlying values follow declaration order, FREE_TEXT 0 to ACTIVE_ENVIRONMENT_DESC 4.
    /// </summary>
    public enum SystemInputType
    {
        FREE_TEXT,
        METADATA,
        TEXT,
        VALUES_BY_XML,
        ACTIVE_ENVIRONMENT_DESC
    }
}
