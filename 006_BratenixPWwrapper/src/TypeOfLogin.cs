namespace Bratenix.PWwrapper
{
    /// <summary>
    /// Which login attempt of PWSession succeeded.
    /// </summary>
    public enum TypeOfLogin
    {
        UserDialog,
        TemporaryPassword,
        SingleSignOn
    }
}
