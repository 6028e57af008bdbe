using System.Collections.Generic;
using System.Linq;
using GameApp;
using GameCore.Managers;
using GameData.Enumerators;
using Host;
using UnityEngine;
using Xunit;

namespace Dentist.Tests
{
    public class LionTests
    {
        private const string Table1 = "Game/Table_First/", Table2 = "Game/Table_Second/", Table3 = "Game/Table_Third/", Table4 = "Game/Table_Fourth/";
        private const string Open = "Game/LargeCharacter/Head/Mouth/Open/";

        /// <summary>The active children of that name under the parent, in order.</summary>
        private static List<GameObject> Children(string parent, string name)
        {
            Transform holder = GameObject.Find(parent).transform;
            return Enumerable.Range(0, holder.childCount).Select(holder.GetChild)
                .Where(x => x.name == name && x.gameObject.activeSelf).Select(x => x.gameObject).ToList();
        }

        private static void MoveTo(GameHost host, GameObject target)
        {
            host.MoveTo(target.transform.position.x, target.transform.position.y);
        }

        /// <summary>Drags a tool onto an object given itself (the mouth's parts share their names).</summary>
        private static void DragTo(GameHost host, string tool, GameObject target, float seconds)
        {
            Assert.True(host.Press(tool));
            MoveTo(host, target);
            host.Wait(seconds);
            host.Release();
        }

        private static bool Active(string path)
        {
            return GameObject.Find(path) != null;
        }

        /// <summary>The tweezers take each rubbish to the bin, the brush cleans the three dirt spots.</summary>
        private static GameHost FirstPart()
        {
            GameHost host = Play.ToTreatment(AnimalTypes.LION, GameScene.LION_SCENE);
            Assert.Equal(GamePhases.PINCET, Play.Phase());
            for (int i = 0; i < 3; i++)
            {
                DragTo(host, Table1 + "Pincet", Children(Open, "Rabbish")[0], 1f);
                host.Wait(1f);
                Assert.Equal(2 - i, Children(Open, "Rabbish").Count);
                Assert.True(Active(Table1 + "Pincet/Closed/HolderPoint/Rabbish"));
                Assert.True(host.Drag(Table1 + "Pincet", "Game/Bin", 1.5f));
                host.Wait(1f);
            }
            Assert.Equal(GamePhases.TOOTH_BRUSH, Play.Phase());
            host.Wait(1.5f);

            Assert.True(host.Press(Table1 + "Toothbrush_Lion"));
            for (int i = 0; i < 3; i++)
            {
                MoveTo(host, Children(Open, "Dirt")[0]);
                host.Wait(2.6f);
            }
            Assert.Empty(Children(Open, "Dirt"));
            host.Release();
            host.Wait(4f);
            Assert.False(Active("Game/Table_First"));
            Assert.True(Active(Table2 + "Syringe"));
            Assert.Equal(4, Children(Open + "Targets", "Target").Count);
            Assert.Equal(GamePhases.INJECTION, Play.Phase());
            return host;
        }

        private static void Inject(GameHost host)
        {
            for (int i = 0; i < 4; i++)
            {
                DragTo(host, Table2 + "Syringe", Children(Open + "Targets", "Target")[0], 1.5f);
                host.Wait(0.5f);
                Assert.Equal(3 - i, Children(Open + "Targets", "Target").Count);
                if (i < 3)
                {
                    Assert.True(host.Drag(Table2 + "Syringe", Table2 + "Refiller", 1f));
                    host.Wait(0.5f);
                }
            }
            Assert.Equal(GamePhases.DENT_CLIP, Play.Phase());
            host.Wait(2f);
        }

        private static void PullBadTeeth(GameHost host)
        {
            for (int i = 0; i < 4; i++)
            {
                Assert.True(host.Drag(Table2 + "DentClip", Open + "BadTeeth/Tooth" + i, 1.2f));
                host.Wait(0.3f);
                Assert.True(Active(Table2 + "DentClip/HolderPoint/Tooth" + i));
                Assert.True(host.Drag(Table2 + "DentClip", "Game/Bin", 1.5f));
                host.Wait(1f);
            }
            Assert.Equal(0, GameObject.Find(Open + "BadTeeth").transform.childCount);
            host.Wait(4f);
            Assert.False(Active("Game/Table_Second"));
            Assert.True(Active(Table3 + "NewTooth"));
            Assert.Equal(GamePhases.SETTING_TOOTH, Play.Phase());
        }

        [Fact]
        public void TheWholeTreatmentHealsTheLion()
        {
            GameHost host = FirstPart();
            Inject(host);
            PullBadTeeth(host);

            List<GameObject> gaps = Children(Open + "Dotted", "NewTeeth");
            for (int i = 0; i < 4; i++)
            {
                DragTo(host, Table3 + "NewTooth", gaps[i], 1.2f);
                host.Wait(0.5f);
                Assert.True(gaps[i].transform.Find("Tooth").gameObject.activeSelf);
            }
            Assert.Equal(GamePhases.COVERING_CREAM, Play.Phase());
            host.Wait(3f);
            Assert.False(Active("Game/Table_Third"));

            List<GameObject> cracks = Children(Open + "CrackPack", "Crack");
            Assert.True(host.Press(Table4 + "GelBottle"));
            foreach (GameObject crack in cracks)
            {
                MoveTo(host, crack);
                host.Wait(1.6f);
                Assert.True(crack.transform.Find("Cream").GetComponent<SpriteRenderer>().color.a >= 1f);
            }
            host.Release();
            Assert.Equal(GamePhases.POLISHING, Play.Phase());
            host.Wait(2f);

            Assert.True(host.Press(Table4 + "PolishingMachine"));
            foreach (GameObject crack in cracks)
            {
                MoveTo(host, crack);
                host.Wait(5.6f);
                Assert.False(crack.activeSelf);
            }
            host.Release();
            host.Wait(4f);
            Assert.False(Active("Game/LargeCharacter"));
            host.Wait(16f);
            Assert.Equal(GameScene._1_CHOOSE_LEVEL, Game.Instance.GetManager<ISceneManager>().GetCurrentScene());
            Assert.Equal(AnimalTypes.LION, Game.Instance.GetManager<PlayerManager>().GetAnimals().Last());
            Assert.DoesNotContain(host.Lines, x => x.StartsWith("error"));
        }

        [Fact]
        public void ATargetLoses25HpPerInjectionStep()
        {
            GameHost host = FirstPart();
            TargetHP target = Children(Open + "Targets", "Target")[0].GetComponent<TargetHP>();
            Assert.True(host.Press(Table2 + "Syringe"));
            MoveTo(host, target.gameObject);
            var seen = new List<int> { target.GetHP() };
            for (int i = 0; i < 120 && target.gameObject.activeSelf; i++)
            {
                host.Frame();
                if (target.GetHP() != seen.Last())
                {
                    seen.Add(target.GetHP());
                }
            }
            Assert.Equal(Enumerable.Range(0, 17).Select(x => 400 - 25 * x), seen);
            Assert.False(target.gameObject.activeSelf);
        }

        [Fact]
        public void ANewToothSetsOnlyInTheGapOfItsType()
        {
            GameHost host = FirstPart();
            Inject(host);
            PullBadTeeth(host);
            List<GameObject> gaps = Children(Open + "Dotted", "NewTeeth");
            GameObject tooth = GameObject.Find(Table3 + "NewTooth");

            DragTo(host, Table3 + "NewTooth", gaps[1], 1.5f);
            host.Wait(0.5f);
            Assert.True(tooth.activeSelf);
            Assert.False(gaps[1].transform.Find("Tooth").gameObject.activeSelf);
            Assert.True(gaps[1].transform.Find("Dots").gameObject.activeSelf);

            DragTo(host, Table3 + "NewTooth", gaps[0], 1.5f);
            host.Wait(0.5f);
            Assert.False(tooth.activeSelf);
            Assert.True(gaps[0].transform.Find("Tooth").gameObject.activeSelf);
            Assert.False(gaps[0].transform.Find("Dots").gameObject.activeSelf);
            Assert.Equal(GamePhases.SETTING_TOOTH, Play.Phase());
        }

        [Fact]
        public void ABadToothStopsShakingOnceTheClipHoldsIt()
        {
            GameHost host = FirstPart();
            Inject(host);
            GameObject bad = GameObject.Find(Open + "BadTeeth/Tooth0");
            Animator shake = bad.GetComponent<Animator>();
            Assert.True(host.Press(Table2 + "DentClip"));
            MoveTo(host, bad);
            for (int i = 0; i < 120 && bad.transform.parent.name == "BadTeeth"; i++)
            {
                host.Frame();
            }
            Assert.Contains("StartShake", shake.Triggers);
            int taken = shake.Triggers.Count;
            host.Wait(0.5f);
            Assert.Equal("HolderPoint", bad.transform.parent.name);
            Assert.NotEmpty(shake.Triggers.Skip(taken));
            Assert.All(shake.Triggers.Skip(taken), x => Assert.Equal("StopShake", x));
        }
    }
}
