using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class MenuTests : World
    {
        [Fact]
        public void TitleMenuPassesFirstLaunchToItsAnimatorWhenOpened()
        {
            var go = new GameObject("Title");
            go.SetActive(false);
            var animator = go.AddComponent<Animator>();
            go.AddComponent<TitleMenu>().FirstLaunch = true;

            go.SetActive(true);

            Assert.True(animator.GetBool("FirstLaunch"));
        }
    }
}
