// Stand-in for the Xbox One platform plugin's Users namespace: a console user holding its sign-in state and name.
namespace Users
{
    public class User
    {
        public bool IsSignedIn { get; set; }
        public string GameDisplayName { get; set; }
    }
}
