/*
 * Plays the crocodile's treatment through a GameHost that presses, moves, drags and waits, then
 * checks the scene's objects by path and the lines the host has written. Each test starts from
 * Play.ToTreatment and drives the tools in the order of the game's phases. The helpers Use, Brush
 * and Tweeze wrap the drag-and-wait steps. Icon, Hint and Pupil read back the progress icon, the
 * hint outsides and the eye pupils. One test plays every phase through to the return to the level
 * choice; the others check the idle hint and the back button, tools used outside their phase, and
 * the bin's holder points.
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
    public class CrocodileTests
    {
        /// <summary>
        /// Each path ends in a slash so that a child's name can be appended to it, e.g. Mouth +
        /// "Rabbish" gives "Game/LargeCharacter/Head/Mouth/Rabbish".
        /// </summary>
        private const string Mouth = "Game/LargeCharacter/Head/Mouth/";
        private const string First = "Game/Table_First/";
        private const string Second = "Game/Table_Second/";

        [Fact]
        public void TheWholeTreatmentHealsTheCrocodileAndReturnsToTheRoom()
        {
            GameHost host = Play.ToTreatment("Crocodile", GameScene.CROCODILE_SCENE);
            Assert.Equal(GamePhases.TOOTH_BRUSH, Play.Phase());
            Assert.Equal("Toothbrush", Icon());

            Brush(host);
            Assert.Equal(GamePhases.PINCET, Play.Phase());
            Assert.True(host.Said("sound 12_ToothBrush"));
            // After brushing, outsides 1, 3 and 8 must all have alpha zero.
            Assert.All(new[] { 1, 3, 8 }, x => Assert.Equal(0f, Hint(x)));
            Assert.Equal("Pincet", Icon());

            // The same path is used for all three pieces, because each piece that is taken leaves
            // the mouth and Find then resolves the next one.
            for (int i = 0; i < 3; i++)
            {
                Tweeze(host, Mouth + "Rabbish");
            }
            Assert.Equal(GamePhases.ZOND, Play.Phase());
            // Once the three pieces are in, the bin is no longer found.
            Assert.Null(GameObject.Find("Game/Bin"));

            // Nine 0.3 s strokes of the probe clear the first caries: its object is gone and the
            // phase becomes AIR.
            for (int i = 0; i < 9; i++)
            {
                Use(host, First + "Zond", Mouth + "CariesPart1", 0.3f);
            }
            Assert.Equal(GamePhases.AIR, Play.Phase());
            Assert.Null(GameObject.Find(Mouth + "CariesPart1"));
            host.Wait(3f);
            // Three seconds later the first table is gone and the icon shows the air tool.
            Assert.Null(GameObject.Find("Game/Table_First"));
            Assert.Equal("AirToolDragger", Icon());

            // the water tool is held at the edge of its box (WaterDrag), then stays on the water point with its water effect
            Drawn water = GameObject.Find("Game/WaterAndAirTool/WaterTool").AddComponent<Drawn>();
            // The point (20, 5) lies far outside the box, yet after 1 s the drawn local position
            // is (3.5, -1.5, 0).
            Assert.True(host.Press("Game/WaterAndAirTool/WaterTool"));
            host.MoveTo(20f, 5f);
            host.Wait(1f);
            Assert.Equal(new Vector3(3.5f, -1.5f, 0f), water.at);
            host.Release();
            host.Wait(2f);
            // The water step alone leaves the phase at AIR, until the air tool reaches the air
            // point.
            Use(host, "Game/WaterAndAirTool/WaterTool", Mouth + "WaterPoint", 1f);
            Assert.NotNull(GameObject.Find(Mouth + "WaterPoint/Nozzle/WaterEffect"));
            Assert.Equal(GamePhases.AIR, Play.Phase());

            Use(host, "Game/WaterAndAirTool/AirToolDragger", Mouth + "AirPoint", 1f);
            Assert.Equal(GamePhases.BORMACHINE, Play.Phase());
            Assert.NotNull(GameObject.Find(Mouth + "AirPoint/AirTool"));
            host.Wait(3f);
            Assert.Equal("Bormachine", Icon());

            for (int i = 0; i < 3; i++)
            {
                Use(host, Second + "Bormachine", Mouth + "CariesPart2", 2.5f);
            }
            Assert.Equal(GamePhases.GEL, Play.Phase());
            Assert.True(host.Said("sound 3_Bormachine"));
            host.Wait(2f);

            // Each round loads the filling tool from the bottle for 0.3 s, then holds it on the
            // third caries for 1.5 s; nine rounds end the phase in LASER.
            for (int i = 0; i < 9; i++)
            {
                Use(host, Second + "PlombaTool", Second + "PlombaBottle", 0.3f);
                Use(host, Second + "PlombaTool", Mouth + "CariesPart3", 1.5f);
            }
            Assert.Equal(GamePhases.LASER, Play.Phase());
            Assert.Null(GameObject.Find(Mouth + "CariesPart3"));
            // Once filling ends, the spoon's sorting order must read -12.
            Assert.Equal(-12, GameObject.Find(Second + "PlombaTool/Spoon").GetComponent<SpriteRenderer>().sortingOrder);
            host.Wait(2f);

            for (int i = 0; i < 3; i++)
            {
                Use(host, Second + "LaserTool", Mouth + "CariesPart4", 2.5f);
            }
            Assert.Null(GameObject.Find(Mouth + "CariesPart4"));
            Assert.True(host.Said("sound 4_Laser"));

            // Eight seconds after the laser, the small character shows its happy head and both
            // finish sounds have been written. Twelve more seconds bring back the level choice,
            // with the crocodile's queue button gone and two buttons left in the queue.
            host.Wait(8f);
            Assert.NotNull(GameObject.Find("Game/Chair/SmallCharacter/HeadFun"));
            Assert.Null(GameObject.Find("Game/Chair/SmallCharacter/HeadSad"));
            Assert.True(host.Said("sound 7_Kaif") && host.Said("sound 13_EffectFinish"));

            host.Wait(12f);
            Assert.Equal(GameScene._1_CHOOSE_LEVEL, Game.Instance.GetManager<ISceneManager>().GetCurrentScene());
            Assert.Null(GameObject.Find(Play.QueueButton("Crocodile")));
            Assert.Equal(2, GameObject.Find("Game/BackgroundHolder/Room/Queue").GetComponentsInChildren<ChooseButtonComponent>().Length);
            // Any written line starting with "error" fails the test.
            Assert.DoesNotContain(host.Lines, x => x.StartsWith("error"));
        }

        [Fact]
        public void TheBackButtonTheIdleHintAndThePupils()
        {
            GameHost host = Play.ToTreatment("Crocodile", GameScene.CROCODILE_SCENE);
            // The same Triggers list is read again later, so the counts below rely on it
            // collecting every trigger set after this point. Each hint played so far was
            // "PlayAnim".
            List<string> hints = GameObject.Find("Game/ProgressBarHolder/ProgressBar/progressIconBg").GetComponent<Animator>().Triggers;
            int played = hints.Count;
            Assert.True(played > 0 && hints.All(x => x == "PlayAnim"));

            // the right tool in hand: the pupils follow it, no hint
            Assert.True(host.Press(First + "Toothbrush"));
            host.MoveTo(-4f, -1f);
            // The right tool is held for 9 s, longer than the 8 s idle limit, and still no hint
            // plays. At (-4, -1) both pupils move below -0.04 in x and in y, and they return to
            // zero one second after the release.
            host.Wait(9f);
            Assert.Equal(played, hints.Count);
            Vector3 left = Pupil("Left"), right = Pupil("Right");
            Assert.True(left.x < -0.04f && left.y < -0.04f && right.x < -0.04f && right.y < -0.04f);
            host.Release();
            host.Wait(1f);
            Assert.True(Pupil("Left") == Vector3.zero && Pupil("Right") == Vector3.zero);

            // no tool for 8 s since the release: the icon plays its hint with the helper's sound
            int sounds = host.Lines.Count(x => x == "sound 7_Helper");
            // One second has already passed since the release. After 6.5 s more (7.5 s in all) no
            // hint has played; after 1 s more (8.5 s) exactly one hint and one helper sound have.
            host.Wait(6.5f);
            Assert.Equal(played, hints.Count);
            host.Wait(1f);
            Assert.Equal(played + 1, hints.Count);
            Assert.Equal(sounds + 1, host.Lines.Count(x => x == "sound 7_Helper"));

            // the wrong tool for 8 s: the hint again
            Assert.True(host.Press(First + "Pincet"));
            host.MoveTo(-4f, -1f);
            host.Wait(8.5f);
            Assert.Equal(played + 2, hints.Count);
            host.Release();
            host.Wait(1f);

            // The back button writes its sound line and returns to the level choice within a
            // second.
            Assert.True(host.Click("Game/BackButtonHolder/but_Back"));
            host.Wait(1f);
            Assert.True(host.Said("sound 11_ButBack"));
            Assert.Equal(GameScene._1_CHOOSE_LEVEL, Game.Instance.GetManager<ISceneManager>().GetCurrentScene());
            Assert.DoesNotContain(host.Lines, x => x.StartsWith("error"));
        }

        [Fact]
        public void AToolOutOfItsPhaseDoesNothing()
        {
            // During TOOTH_BRUSH the probe and the tweezers are used on their targets, and nothing
            // may change: the first caries keeps alpha 1, all three rubbish stay in the mouth, no
            // bin appears and the progress bar's x scale stays zero.
            GameHost host = Play.ToTreatment("Crocodile", GameScene.CROCODILE_SCENE);

            Use(host, First + "Zond", Mouth + "CariesPart1", 0.5f);
            Use(host, First + "Pincet", Mouth + "Rabbish", 0.5f);

            Assert.Equal(1f, GameObject.Find(Mouth + "CariesPart1").GetComponent<SpriteRenderer>().color.a);
            Assert.Equal(3, GameObject.Find("Game/LargeCharacter/Head/Mouth").GetComponentsInChildren<Transform>().Count(x => x.name == "Rabbish"));
            Assert.Null(GameObject.Find("Game/Bin"));
            Assert.Equal(0f, GameObject.Find("Game/ProgressBarHolder/ProgressBar/progressBar_value").transform.localScale.x);
            Assert.Equal(GamePhases.TOOTH_BRUSH, Play.Phase());
        }

        [Fact]
        public void TheBinsHolderPointsFillInOrderAndEachRubbishLandsThoughTheNextIsTakenInItsFlight()
        {
            GameHost host = Play.ToTreatment("Crocodile", GameScene.CROCODILE_SCENE);
            Brush(host);
            // The pieces are collected once, before any is taken, so the same transforms can be
            // followed to the tweezers and into the bin.
            Transform[] rubbish = GameObject.Find("Game/LargeCharacter/Head/Mouth").GetComponentsInChildren<Transform>()
                .Where(x => x.name == "Rabbish").ToArray();

            // each next rubbish, from the bin's side, is taken while the ones before still fly to the bin
            Assert.True(host.Press(First + "Pincet"));
            // A single press holds the tweezers for every piece. The first piece needs 1.5 s to be
            // taken and the later ones 0.5 s; taken means its grandparent is named "Closed". Half
            // a second over the bin moves it under "Bin", and the next piece is taken while it
            // still flies.
            for (int i = 0; i < rubbish.Length; i++)
            {
                host.MoveTo(rubbish[i].position.x, rubbish[i].position.y);
                host.Wait(i == 0 ? 1.5f : 0.5f);
                Assert.Equal("Closed", rubbish[i].parent.parent.name);
                Assert.True(host.Move("Game/Bin"));
                host.Wait(0.5f);
                Assert.Equal("Bin", rubbish[i].parent.parent.name);
            }
            host.Release();
            host.Wait(3f);

            // Piece i lands in the i-th holder point ("HolderPoint", "HolderPoint1",
            // "HolderPoint2"), scaled to 0.8 and within 0.1 of that point.
            for (int i = 0; i < rubbish.Length; i++)
            {
                Assert.Equal(i == 0 ? "HolderPoint" : "HolderPoint" + i, rubbish[i].parent.name);
                Assert.Equal(new Vector3(0.8f, 0.8f, 1f), rubbish[i].localScale);
                Assert.True(Vector2.Distance(rubbish[i].parent.position, rubbish[i].position) < 0.1f);
            }
            Assert.Equal(GamePhases.ZOND, Play.Phase());
        }

        private static void Brush(GameHost host)
        {
            // Three 3 s brush strokes over the dirt, then 2 s more before the next tool is used.
            for (int i = 0; i < 3; i++)
            {
                Use(host, First + "Toothbrush", Mouth + "Dirt", 3f);
            }
            host.Wait(2f);
        }

        /// <summary>The tweezers take a rubbish and drop it in the bin that slides in for it.</summary>
        private static void Tweeze(GameHost host, string rubbish)
        {
            Use(host, First + "Pincet", rubbish, 0.5f);
            Use(host, First + "Pincet", "Game/Bin", 2f);
            host.Wait(1f);
        }

        /// <summary>Drags the tool onto the target, holds it there, then waits for it to go back.</summary>
        private static void Use(GameHost host, string tool, string target, float seconds)
        {
            // The assert message names the tool and the target, so a failed drag shows which step
            // failed.
            Assert.True(host.Drag(tool, target, seconds), tool + " onto " + target);
            host.Wait(0.5f);
        }

        /// <summary>Where its object stands when the frame is drawn: after the scripts' Update, before the
        /// coroutines that wait for the end of the frame.</summary>
        private class Drawn : MonoBehaviour
        {
            public Vector3 at;

            private void OnGUI()
            {
                at = transform.localPosition;
            }
        }

        private static string Icon()
        {
            return GameObject.Find("Game/ProgressBarHolder/ProgressBar/progressIconBg/Icon").GetComponent<SpriteRenderer>().sprite.name;
        }

        private static float Hint(int outside)
        {
            // Reads the alpha of the numbered outside, e.g. 3 reads "Game/OutSides/OutSide3".
            return GameObject.Find("Game/OutSides/OutSide" + outside).GetComponent<SpriteRenderer>().color.a;
        }

        private static Vector3 Pupil(string eye)
        {
            return GameObject.Find("Game/LargeCharacter/Head/Eyes/Opened/" + eye + "Eye/Pupil").transform.localPosition;
        }
    }
}
