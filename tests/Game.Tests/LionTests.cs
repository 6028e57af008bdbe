using System.Linq;
using GameApp;
using GameCore.Managers;
using GameData.Enumerators;
using Host;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

namespace Dentist.Tests
{
    public class LionTests
    {
        private const string Table1 = "Game/Table_First/", Table2 = "Game/Table_Second/", Table3 = "Game/Table_Third/", Table4 = "Game/Table_Fourth/";
        private const string Open = "Game/LargeCharacter/Head/Mouth/Open/";
        private readonly ITestOutputHelper _out;

        public LionTests(ITestOutputHelper output)
        {
            _out = output;
        }

        private static GameObject Child(string parent, string name, int index)
        {
            Transform holder = GameObject.Find(parent).transform;
            return Enumerable.Range(0, holder.childCount).Select(holder.GetChild).Where(x => x.name == name && x.gameObject.activeSelf).ElementAt(index).gameObject;
        }

        /// <summary>Drags a tool onto an object given itself (for the objects that share a name).</summary>
        private static void DragTo(GameHost host, string tool, GameObject target, float seconds)
        {
            Assert.True(host.Press(tool));
            host.MoveTo(target.transform.position.x, target.transform.position.y);
            host.Wait(seconds);
            host.Release();
        }

        private void Log(GameHost host, string what)
        {
            _out.WriteLine(what + ": " + Play.Phase() + " t=" + Time.time);
        }

        [Fact]
        public void TheWholeTreatmentHealsTheLion()
        {
            GameHost host = Play.ToTreatment(AnimalTypes.LION, GameScene.LION_SCENE);
            Assert.Equal(GamePhases.PINCET, Play.Phase());
            Log(host, "start");

            for (int i = 0; i < 3; i++)
            {
                DragTo(host, Table1 + "Pincet", Child(Open, "Rabbish", 0), 1f);
                host.Wait(1f);
                Assert.True(host.Drag(Table1 + "Pincet", "Game/Bin", 1.5f));
                host.Wait(1f);
                Log(host, "rubbish " + i);
            }
            Assert.Equal(GamePhases.TOOTH_BRUSH, Play.Phase());
            host.Wait(1.5f);

            Assert.True(host.Press(Table1 + "Toothbrush_Lion"));
            for (int i = 0; i < 3; i++)
            {
                GameObject dirt = Child(Open, "Dirt", 0);
                host.MoveTo(dirt.transform.position.x, dirt.transform.position.y);
                host.Wait(2.6f);
                Log(host, "dirt " + i);
            }
            host.Release();
            host.Wait(4f);
            Assert.Equal(GamePhases.INJECTION, Play.Phase());
            Assert.DoesNotContain(host.Lines, x => x.StartsWith("error"));
        }
    }
}
