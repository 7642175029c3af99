using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class UIMenuTests : World
    {
        static GameObject EventSystemObject() => new GameObject("EventSystem", typeof(EventSystem));

        static SelectionCounter Counter(string name, Vector3 position, bool loop, params string[] values)
        {
            var go = new GameObject(name);
            go.SetActive(false);
            go.transform.position = position;
            var arrow = new GameObject("Arrow").AddComponent<Text>();
            var counter = go.AddComponent<SelectionCounter>();
            counter._values = values;
            counter._canLoop = loop;
            counter._leftArrow = counter._rightArrow = arrow;
            counter.OnIndexChanged = new SelectionCounter.SelectionCounterIndex();
            counter.OnLabelChanged = new SelectionCounter.SelectionCounterLabel();
            go.SetActive(true);
            return counter;
        }

        static void Move(MoveDirection dir)
        {
            var data = new AxisEventData(EventSystem.current) { moveDir = dir };
            ExecuteEvents.Execute(EventSystem.current.currentSelectedGameObject, data, ExecuteEvents.moveHandler);
        }

        [Fact]
        public void SelectionCounterPicksValuesSidewaysAndNavigatesUpAndDown()
        {
            EventSystemObject();
            var quality = Counter("Quality", Vector3.zero, true, "Low", "Medium", "High");
            var vsync = Counter("VSync", new Vector3(0f, -50f, 0f), false, "Off", "On");
            var labels = new List<string>();
            quality.OnLabelChanged.AddListener(labels.Add);
            EventSystem.current.SetSelectedGameObject(quality.gameObject);

            Move(MoveDirection.Left);
            Move(MoveDirection.Right);
            Assert.Equal(new[] { "High", "Low" }, labels);

            Move(MoveDirection.Down);
            Assert.Same(vsync.gameObject, EventSystem.current.currentSelectedGameObject);
            Move(MoveDirection.Right);
            Move(MoveDirection.Right);
            Assert.Equal("On", vsync.CurrentLabel);
        }

        [Fact]
        public void PlayerLifeBarSpreadsItsValueOverTenBlocks()
        {
            var bar = new GameObject("LifeBar");
            bar.SetActive(false);
            var material = new Material(Shader.Find("UI/LifeBar"));
            var blocks = new List<UILifeBlock>();
            for (int i = 0; i < 10; i++)
            {
                var go = new GameObject("Block" + i);
                go.transform.SetParent(bar.transform);
                var block = go.AddComponent<UILifeBlock>();
                block.lifeBarMaterial = material;
                block.instantBarImage = new GameObject("Instant").AddComponent<Image>();
                blocks.Add(block);
            }
            var player = bar.AddComponent<UILifeBarPlayer>();
            bar.SetActive(true);

            player.instantBarValue = 0.37f;
            Engine.Run(2);

            float Progress(int i) => blocks[i].instantBarImage.material.GetFloat("_Progress");
            Assert.Equal(1f, Progress(2));
            Assert.Equal(0.7f, Progress(3), 3);
            Assert.Equal(-0.1f, Progress(4));
            Assert.Equal(0f, material.GetFloat("_Progress"));
        }
    }
}
