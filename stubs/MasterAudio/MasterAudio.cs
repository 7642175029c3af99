// Stand-in for MasterAudio (DarkTonic): the namespace the boss phases import (none of its members is called).
namespace DarkTonic.MasterAudio
{
    public static class MasterAudio { }
}
