// Stand-in for UnityEngine.SocialPlatforms: the social platform interface.
namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform
    {
    }
}
