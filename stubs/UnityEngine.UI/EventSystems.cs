// Stand-in for UnityEngine.EventSystems: the event system's handler interfaces.
namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
}
