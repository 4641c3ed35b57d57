namespace Bratenix.PWwrapper
{
    /// <summary>
    /// The logged-in user's name, description and e-mail as the client reports them.
    /// </summary>
    public class UserInfo
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string Email { get; set; }
    }
}
