// Stand-in for XInputDotNetPure: the namespace the game imports (no member of it is called).
namespace XInputDotNetPure
{
    public enum PlayerIndex { One, Two, Three, Four }
}
