/*
 * Plays the hippo's treatment through the host with the drags a child would make. The steps are
 * cleaning three columns with three tools, the x-ray, the injection, four knife cuts, two tampons
 * on the pus and the spray on the cut. ToInjection and ToScalpel replay the phases up to a set
 * point, so the shorter tests can start there. Those tests check the syringe's refill rule, what
 * makes a cut count, and where the first tampon stops.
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
    /// <summary>The hippo's treatment (HIPPO_SCENE), played through the host as a child plays it.</summary>
    public class HippoTests
    {
        private const string Mouth = "Game/LargeCharacter/Head/Mouth/";
        /// <summary>
        /// The tooth's parts live under the detail view, not under the mouth.
        /// </summary>
        private const string Tooth = "Game/DetailTooth/ToothBackground/";
        private const string Syringe = "Game/Table_Second/Syringe";
        private const string Tampon = "Game/Table_Third/TamponBasket/Tampon";

        [Fact]
        public void TheWholeTreatmentHealsTheHippoAndReturnsToTheRoom()
        {
            GameHost host = Play.ToTreatment("Gippo", GameScene.HIPPO_SCENE);
            Assert.Equal(GamePhases.TOOTH_BRUSH, Play.Phase());

            Clean(host, "Toothbrush_Gippo", "Dirt");
            Assert.Equal(GamePhases.MAKE_TEETH_WHITE, Play.Phase());
            Clean(host, "Ultraviolettool", "DirtForWhite");
            Assert.Equal(GamePhases.CLEANING_STONES, Play.Phase());
            Clean(host, "StoneTool", "Stone");
            // Each Clean call finishes one phase, so the three cleanings move the phase on to
            // RENTGEN.
            Assert.Equal(GamePhases.RENTGEN, Play.Phase());

            Scan(host);
            Assert.Equal(GamePhases.INJECTION, Play.Phase());
            // Eight seconds pass after the scan before the syringe is used; a 3 s hold over the
            // target empties it and moves the phase to SCALPEL.
            host.Wait(8f);
            Assert.True(host.Drag(Syringe, Tooth + "InjectTarget", 3f));
            Assert.Equal(GamePhases.SCALPEL, Play.Phase());
            host.Wait(2f);

            // The phase stays SCALPEL before each of the four cuts and becomes COTTON after the
            // fourth, with the pus now shown.
            for (int i = 0; i < 4; i++)
            {
                Assert.Equal(GamePhases.SCALPEL, Play.Phase());
                Cut(host);
            }
            Assert.Equal(GamePhases.COTTON, Play.Phase());
            Assert.True(GameObject.Find(Tooth + "Pus") != null);
            host.Wait(5f);

            // One tampon is not enough: the phase moves to SCAR_CURE only after the second soak,
            // once the pus is gone.
            Soak(host);
            Assert.Equal(GamePhases.COTTON, Play.Phase());
            Soak(host);
            Assert.Equal(GamePhases.SCAR_CURE, Play.Phase());
            Assert.Null(GameObject.Find(Tooth + "Pus"));

            // Spraying for 3.5 s removes the cut box; the 30 s wait covers the end of the
            // treatment and the change of scene.
            Assert.True(host.Drag("Game/Table_Third/Spray", Tooth + "CutBox", 3.5f));
            Assert.Null(GameObject.Find(Tooth + "CutBox"));
            host.Wait(30f);

            Assert.Equal(GameScene._1_CHOOSE_LEVEL, Game.Instance.GetManager<ISceneManager>().GetCurrentScene());
            // SceneManager.ProcessLoad writes "scene " plus the scene's name after it loads, so
            // this line shows the level choice was actually loaded.
            Assert.True(host.Said("scene _1_CHOOSE_LEVEL"));
            Assert.Equal(AnimalTypes.GIPPO, Game.Instance.GetManager<PlayerManager>().GetAnimals().Last());
            Assert.DoesNotContain(host.Lines, x => x.StartsWith("error"));
        }

        [Fact]
        public void TheSyringeIsNotRefilledWhilePartlyFullNorOnceTheInjectionIsOver()
        {
            GameHost host = ToInjection();
            var syringe = GameObject.Find(Syringe + "/SyringePointer").GetComponent<SyringeComponent>();
            Transform medicine = GameObject.Find(Syringe + "/Medicine").transform;

            // A 0.9 s injection leaves the medicine's y scale between 0.15 and 0.95, and the
            // refiller must leave that partial amount unchanged.
            Assert.True(host.Drag(Syringe, Tooth + "InjectTarget", 0.9f));
            host.Wait(1f);
            float left = medicine.localScale.y;
            Assert.InRange(left, 0.15f, 0.95f);
            Assert.True(host.Drag(Syringe, "Game/Table_Second/Refiller", 1f));
            host.Wait(1f);
            Assert.Equal(left, medicine.localScale.y);

            // A full 3 s injection empties the syringe and ends the phase; the refiller then no
            // longer fills it, and the medicine stays at scale 0.
            Assert.True(host.Drag(Syringe, Tooth + "InjectTarget", 3f));
            Assert.Equal(GamePhases.SCALPEL, Play.Phase());
            Assert.True(syringe.isEmpty);
            host.Wait(1f);
            Assert.True(host.Drag(Syringe, "Game/Table_Second/Refiller", 1f));
            host.Wait(1f);
            Assert.True(syringe.isEmpty);
            Assert.Equal(0f, medicine.localScale.y);
        }

        [Fact]
        public void ACutCountsOnlyWhenTheKnifeLeavesTheBoxLowerThanItEntered()
        {
            GameHost host = ToScalpel();
            Transform cut = GameObject.Find(Tooth + "CutBox/Cut").transform;

            // The knife enters the box from above (y 3.5 down to 0.5) and leaves upward again. It
            // does not leave lower than it entered, so the cut stays at 0.
            Assert.True(host.Press("Game/Table_Second/Knife"));
            host.MoveTo(0.8f, 3.5f);
            host.Wait(0.6f);
            host.MoveTo(0.8f, 0.5f);
            host.Wait(0.6f);
            host.MoveTo(0.8f, 3.5f);
            host.Wait(0.6f);
            Assert.Equal(0f, cut.localScale.y);

            // Entering from above and leaving below, at y -2.5, does count: the cut grows to 0.25
            // on release, and the phase stays SCALPEL.
            host.MoveTo(0.8f, -2.5f);
            host.Wait(0.6f);
            host.Release();
            Assert.Equal(0.25f, cut.localScale.y);
            Assert.Equal(GamePhases.SCALPEL, Play.Phase());
        }

        [Fact]
        public void TheFirstTamponStopsAtThePusFirstPoint()
        {
            GameHost host = ToScalpel();
            for (int i = 0; i < 4; i++)
            {
                Cut(host);
            }
            // Five seconds after the fourth cut, the tampon is held on the pus for 5 s, longer
            // than Soak's 3.5 s. It still stops at the pus's first point: point 1, alpha 0.7, and
            // its "Used" sprite shown.
            host.Wait(5f);
            GameObject tampon = GameObject.Find(Tampon);

            Assert.True(host.Drag(Tampon, Tooth + "Pus", 5f));

            var pus = GameObject.Find(Tooth + "Pus").GetComponent<PusComponent>();
            Assert.Equal(1, pus.point);
            Assert.Equal(0.7f, pus.GetComponent<SpriteRenderer>().color.a);
            Assert.True(tampon.transform.Find("Used").GetComponent<SpriteRenderer>().enabled);
            Assert.Equal(GamePhases.COTTON, Play.Phase());
        }

        /// <summary>The tool over each column's target of that name, one after the other.</summary>
        private static void Clean(GameHost host, string tool, string target)
        {
            // Columns are visited left, middle, right, and each target is found under the mouth by
            // its column and name.
            foreach (string column in new[] { "Left", "Middle", "Right" })
            {
                Assert.True(host.Drag("Game/Table_First/" + tool, Mouth + column + "/" + target, 2.5f));
                host.Wait(1f);
            }
            host.Wait(2f);
        }

        /// <summary>The x-ray arrives, is clicked aside, and its screen is held over the hippo.</summary>
        private static void Scan(GameHost host)
        {
            host.Wait(4f);
            Assert.True(host.Click("Game/Xray"));
            host.Wait(4f);
            // After the click and 4 s, the x-ray must have moved past x 5.
            Assert.True(GameObject.Find("Game/Xray").transform.localPosition.x > 5f);
            List<string> scans = GameObject.Find("Game/XrayScreen").GetComponent<Animator>().Triggers;
            Assert.True(host.Drag("Game/XrayScreen", "Game/XrayCharacter", 4f));
            // The list must hold exactly one "PlayAnim" trigger.
            Assert.Equal(new[] { "PlayAnim" }, scans);
        }

        /// <summary>Press on the knife, move it above the box, then below it, release.</summary>
        private static void Cut(GameHost host)
        {
            Assert.True(host.Press("Game/Table_Second/Knife"));
            // The knife stays at x 0.8 and goes from y 3.5, above the box, to -2.5, below it, so
            // each call makes one counted cut.
            host.MoveTo(0.8f, 3.5f);
            host.Wait(0.6f);
            host.MoveTo(0.8f, -2.5f);
            host.Wait(0.6f);
            host.Release();
            host.Wait(1.5f);
        }

        /// <summary>The next tampon on the pus, then into the bin.</summary>
        private static void Soak(GameHost host)
        {
            Assert.True(host.Drag(Tampon, Tooth + "Pus", 3.5f));
            host.Wait(2f);
            Assert.True(host.Drag(Tampon, "Game/Bin", 2f));
            host.Wait(3f);
        }

        private static GameHost ToInjection()
        {
            GameHost host = Play.ToTreatment("Gippo", GameScene.HIPPO_SCENE);
            Clean(host, "Toothbrush_Gippo", "Dirt");
            Clean(host, "Ultraviolettool", "DirtForWhite");
            Clean(host, "StoneTool", "Stone");
            Scan(host);
            // ToInjection ends with the same 8 s wait the whole test uses, with the phase at
            // INJECTION.
            host.Wait(8f);
            Assert.Equal(GamePhases.INJECTION, Play.Phase());
            return host;
        }

        private static GameHost ToScalpel()
        {
            GameHost host = ToInjection();
            // A full 3 s injection plus a 2 s wait reaches SCALPEL.
            Assert.True(host.Drag(Syringe, Tooth + "InjectTarget", 3f));
            host.Wait(2f);
            Assert.Equal(GamePhases.SCALPEL, Play.Phase());
            return host;
        }
    }
}
