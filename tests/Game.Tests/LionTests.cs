/*
 * Plays the lion's treatment mostly as typed host commands. Each phase is an array of lines such
 * as "drag", "press", "move", "wait" and "release". Run checks that every path in a line resolves,
 * then passes the line to host.Command. FirstPart, Inject and PullBadTeeth chain the early phases
 * and check the phase after each one. The tests then either follow the whole treatment or step
 * single frames to check one rule: a target's HP per injection step, which gap accepts a new
 * tooth, and when the bad tooth shakes.
 */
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
        private const string Table2 = "Game/Table_Second/", Table3 = "Game/Table_Third/";
        private const string Open = "Game/LargeCharacter/Head/Mouth/Open/";

        /// <summary>The active children of that name under the parent, in order.</summary>
        private static List<GameObject> Children(string parent, string name)
        {
            Transform holder = GameObject.Find(parent).transform;
            // Only direct children are read, and only those active themselves, so the counts drop
            // as parts are hidden.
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
            // True when GameObject.Find resolves the path.
            return GameObject.Find(path) != null;
        }

        /// <summary>The typed commands of each part (the mouth's parts that share a name are found in turn,
        /// the first active one; the gaps and the cracks, which stay, by their place).</summary>
        private static readonly string[] Rubbish = Repeat(3,
            "drag Game/Table_First/Pincet " + Open + "Rabbish 1", "wait 1", "drag Game/Table_First/Pincet Game/Bin 1.5", "wait 1");
        /// <summary>
        /// The brush is pressed once, then held 2.6 s on the first active dirt three times, then
        /// released, followed by a 4 s wait.
        /// </summary>
        private static readonly string[] Brushing = new[] { "wait 1.5", "press Game/Table_First/Toothbrush_Lion" }
            .Concat(Repeat(3, "move " + Open + "Dirt", "wait 2.6")).Concat(new[] { "release", "wait 4" }).ToArray();
        /// <summary>
        /// Four rounds of injecting a target for 1.5 s and refilling for 1 s, then a 1.5 s wait.
        /// </summary>
        private static readonly string[] Injections = Repeat(4,
            "drag Game/Table_Second/Syringe " + Open + "Targets/Target 1.5", "wait 0.5",
            "drag Game/Table_Second/Syringe Game/Table_Second/Refiller 1", "wait 0.5").Concat(new[] { "wait 1.5" }).ToArray();
        /// <summary>
        /// Bad teeth 0 to 3 are named one by one. Each is pulled for 1.2 s and dropped in the bin,
        /// and a final 4 s wait ends the phase.
        /// </summary>
        private static readonly string[] Pulling = Enumerable.Range(0, 4).SelectMany(i => new[] {
            "drag Game/Table_Second/DentClip " + Open + "BadTeeth/Tooth" + i + " 1.2", "wait 0.3",
            "drag Game/Table_Second/DentClip Game/Bin 1.5", "wait 1" }).Concat(new[] { "wait 4" }).ToArray();
        /// <summary>
        /// Each x of -1.8, -0.6, 0.6 and 1.8 gets five commands at y 0.1, twenty commands in all.
        /// </summary>
        private static readonly string[] NewTeeth = new[] { "-1.8", "-0.6", "0.6", "1.8" }.SelectMany(x => new[] {
            "press Game/Table_Third/NewTooth", "move " + x + " 0.1", "wait 1.2", "release", "wait 0.5" }).ToArray();
        /// <summary>
        /// The gel is held at -0.9 and then 0.9 on y 1.4; polishing holds the same points for 5.6 s
        /// each.
        /// </summary>
        private static readonly string[] Gel = { "wait 3", "press Game/Table_Fourth/GelBottle", "move -0.9 1.4", "wait 1.6", "move 0.9 1.4", "wait 1.6", "release" };
        private static readonly string[] Polishing = { "wait 2", "press Game/Table_Fourth/PolishingMachine", "move -0.9 1.4", "wait 5.6", "move 0.9 1.4", "wait 5.6", "release" };

        private static string[] Repeat(int times, params string[] lines)
        {
            // Concatenates the lines, in order, the given number of times: Repeat(2, "a", "b")
            // gives a, b, a, b.
            return Enumerable.Repeat(lines, times).SelectMany(x => x).ToArray();
        }

        private static void Run(GameHost host, string[] lines)
        {
            foreach (string line in lines)
            {
                // Only tokens containing a slash are treated as paths, so verbs and numbers are
                // skipped. A path that does not resolve fails with the whole line as the message,
                // before the command runs.
                foreach (string path in line.Split(' ').Where(x => x.Contains('/')))
                {
                    Assert.True(Active(path), line);
                }
                Assert.True(host.Command(line));
            }
        }

        /// <summary>The tweezers take each rubbish to the bin, the brush cleans the three dirt spots.</summary>
        private static GameHost FirstPart()
        {
            GameHost host = Play.ToTreatment("Lion", GameScene.LION_SCENE);
            Assert.Equal(GamePhases.PINCET, Play.Phase());
            Run(host, Rubbish);
            // With the rubbish and dirt gone, the first table leaves and four injection targets
            // become active.
            Assert.Empty(Children(Open, "Rabbish"));
            Assert.Equal(GamePhases.TOOTH_BRUSH, Play.Phase());
            Run(host, Brushing);
            Assert.Empty(Children(Open, "Dirt"));
            Assert.False(Active("Game/Table_First"));
            Assert.Equal(4, Children(Open + "Targets", "Target").Count);
            Assert.Equal(GamePhases.INJECTION, Play.Phase());
            return host;
        }

        private static void Inject(GameHost host)
        {
            Run(host, Injections);
            Assert.Empty(Children(Open + "Targets", "Target"));
            Assert.Equal(GamePhases.DENT_CLIP, Play.Phase());
        }

        private static void PullBadTeeth(GameHost host)
        {
            Run(host, Pulling);
            // Every bad tooth has left BadTeeth, the second table is gone, and a new tooth waits
            // on the third table.
            Assert.Equal(0, GameObject.Find(Open + "BadTeeth").transform.childCount);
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

            // The gaps, and the cracks below, are collected before their commands run, because
            // Children would drop any that become hidden; the same objects are checked afterwards.
            List<GameObject> gaps = Children(Open + "Dotted", "NewTeeth");
            Run(host, NewTeeth);
            Assert.All(gaps, x => Assert.True(x.transform.Find("Tooth").gameObject.activeSelf));
            Assert.Equal(GamePhases.COVERING_CREAM, Play.Phase());

            List<GameObject> cracks = Children(Open + "CrackPack", "Crack");
            Run(host, Gel);
            Assert.False(Active("Game/Table_Third"));
            Assert.All(cracks, x => Assert.True(x.transform.Find("Cream").GetComponent<SpriteRenderer>().color.a >= 1f));
            Assert.Equal(GamePhases.POLISHING, Play.Phase());

            Run(host, Polishing);
            // Polishing hides every crack. Four seconds later the large character is gone, and
            // sixteen more bring the level choice with LION last.
            Assert.All(cracks, x => Assert.False(x.activeSelf));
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
            // Frames are stepped one at a time, at most 120, until the target is hidden, and each
            // change in its HP is recorded once.
            for (int i = 0; i < 120 && target.gameObject.activeSelf; i++)
            {
                host.Frame();
                if (target.GetHP() != seen.Last())
                {
                    seen.Add(target.GetHP());
                }
            }
            // Seventeen values, falling from 400 by 25 each: 400, 375, ..., down to 400 - 25 × 16
            // = 0. The target must be hidden at the end.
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

            // gaps[1] does not accept this tooth: the new tooth stays active, and the gap keeps
            // its dots and shows no tooth.
            DragTo(host, Table3 + "NewTooth", gaps[1], 1.5f);
            host.Wait(0.5f);
            Assert.True(tooth.activeSelf);
            Assert.False(gaps[1].transform.Find("Tooth").gameObject.activeSelf);
            Assert.True(gaps[1].transform.Find("Dots").gameObject.activeSelf);

            // gaps[0] accepts it: the new tooth is hidden, the gap shows its tooth and hides its
            // dots, and the phase stays SETTING_TOOTH while other gaps remain.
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
            // Frames are stepped, at most 120, until the clip takes the tooth out of BadTeeth.
            for (int i = 0; i < 120 && bad.transform.parent.name == "BadTeeth"; i++)
            {
                host.Frame();
            }
            Assert.Contains("StartShake", shake.Triggers);
            // Triggers up to this index come from before the take. The test then requires at least
            // one later trigger, and every later trigger must be "StopShake".
            int taken = shake.Triggers.Count;
            host.Wait(0.5f);
            Assert.Equal("HolderPoint", bad.transform.parent.name);
            Assert.NotEmpty(shake.Triggers.Skip(taken));
            Assert.All(shake.Triggers.Skip(taken), x => Assert.Equal("StopShake", x));
        }
    }
}
