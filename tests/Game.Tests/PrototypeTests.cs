/*
 * Exercises two prototype pieces built by host benches. The first is a drop container whose items
 * start disabled and are enabled only when picked. The second is a border helper that places its
 * children at the screen edges. Positions are read straight from transforms after host presses,
 * moves and releases.
 */
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Dentist.Tests
{
    /// <summary>The prototype's drop container and the border helper, built by the host's benches.</summary>
    public class PrototypeTests
    {
        [Fact]
        public void ASwipeDownOverAnItemPicksItThenItFollowsTheHeldMouseWithTheScrollOffButOverNothingPicksNone()
        {
            GameHost host = Play.NewGame();
            host.Command("bench drop");
            host.Frame();
            ItemDrag item = GameObject.Find("Drop/Item1").GetComponent<ItemDrag>();
            ScrollRect scroll = GameObject.Find("Drop").GetComponent<ScrollRect>();
            // An ItemDrag's enabled flag serves as the picked state in these checks.
            Assert.False(item.enabled);

            host.Press("Drop/Item1");
            host.MoveTo(0f, -2f);
            // A downward swipe released at y -3 picks nothing and logs no error. The one released
            // at -0.3 picks the item and moves it to that y, within three decimals.
            host.ReleaseAt(0f, -3f);
            Assert.False(item.enabled);
            Assert.DoesNotContain(host.Lines, x => x.StartsWith("error"));
            host.Press("Drop/Item1");
            host.ReleaseAt(0f, -0.3f);
            Assert.True(item.enabled);
            Assert.Equal(-0.3f, item.transform.position.y, 3);

            host.Press("Drop/Item1");
            host.MoveTo(3f, 2f);
            // While the item follows the held mouse, the ScrollRect is off so the container does
            // not scroll as well, and the item tracks the pointer exactly.
            Assert.False(scroll.enabled);
            Assert.Equal(new Vector3(3f, 2f, 0f), item.transform.position);

            host.Release();
            Assert.True(scroll.enabled);
            // Release turns scrolling back on and stops the item, so a later move leaves it where
            // it was dropped.
            Assert.False(item.enabled);
            host.MoveTo(-3f, -2f);
            Assert.Equal(new Vector3(3f, 2f, 0f), item.transform.position);
        }

        [Fact]
        public void BorderAutoPlacesAtTheScreenEdges()
        {
            GameHost host = Play.NewGame();
            host.Command("bench border");
            // 1280 / 720 × 5 comes to about 8.889. Left pieces sit at -x and right pieces at +x,
            // upper pieces at y 5, lower at -5, and middle pieces at y 1.
            float x = 1280f / 720f * 5f;
            Assert.Equal(new Vector3(-x, 5f, 0f), GameObject.Find("Border/UpperLeft").transform.position);
            Assert.Equal(new Vector3(0f, 5f, 0f), GameObject.Find("Border/UpperCenter").transform.position);
            Assert.Equal(new Vector3(x, 1f, 0f), GameObject.Find("Border/MiddleRight").transform.position);
            Assert.Equal(new Vector3(0f, 1f, 0f), GameObject.Find("Border/MiddleCenter").transform.position);
            Assert.Equal(new Vector3(-x, -5f, 0f), GameObject.Find("Border/LowerLeft").transform.position);
            Assert.Equal(new Vector3(x, -5f, 0f), GameObject.Find("Border/LowerRight").transform.position);
        }
    }
}
