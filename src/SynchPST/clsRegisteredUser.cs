namespace SynchPST
{
    /// <summary>
    /// The name and e-mail address a licence was registered with.
    /// </summary>
    public class clsRegisteredUser
    {
        public string UserName { get; set; }
        public string EmailAddress { get; set; }
    }
}
