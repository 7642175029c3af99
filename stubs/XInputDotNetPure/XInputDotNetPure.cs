// Stand-in for XInputDotNetPure: the namespace the game imports (no member of it is called; a namespace exists only through a type, so it holds one).
namespace XInputDotNetPure
{
    public enum PlayerIndex { One, Two, Three, Four }
}
