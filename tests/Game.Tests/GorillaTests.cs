/*
 * Plays the gorilla's treatment through the host. ToBrackets clears the rubbish, then brushes,
 * whitens and removes stones row by row, using the coordinates given in the class summary. The
 * tests then drop brackets on the tooth holders. Line reads an arch's line transform and Tilt
 * reads how far a tooth leans. Together they check that an arch grows and straightens its teeth
 * only between two braced neighbours of one jaw, that a misplaced bracket goes back to the table,
 * and that the whole treatment ends in the level choice.
 */
using System.Linq;
using GameApp;
using GameCore.Managers;
using GameData.Enumerators;
using Host;
using UnityEngine;
using Xunit;

namespace Dentist.Tests
{
    /// <summary>
    /// The gorilla's treatment (GorillaScene's layout, world units): rubbish at y 1.6, whitening spots at 1.1,
    /// stones at 0.6, dirt at 0.1, each at x -1.5, 0, 1.5; bracket holders of tooth i at x -2.5 + i,
    /// y 1.2 (upper jaw) and 0 (lower jaw).
    /// </summary>
    public class GorillaTests
    {
        private const string Mouth = "Game/LargeCharacter/Head/Mouth/";
        private static readonly float[] Columns = { -1.5f, 0f, 1.5f };

        /// <summary>Holds the tool over each target of a row in turn, then lets it go.</summary>
        private static void Scrub(GameHost host, string tool, float y)
        {
            // One press covers the whole row: 2.5 s over each of the three columns, from left to
            // right.
            Assert.True(host.Press(tool));
            foreach (float x in Columns)
            {
                host.MoveTo(x, y);
                host.Wait(2.5f);
            }
            host.Release();
        }

        /// <summary>Drops the first bracket left on the third table at a point (or on a tooth's holder).</summary>
        private static void Brecket(GameHost host, float x, float y)
        {
            // A bracket that is placed moves to a holder, so the next call's press on this path
            // finds another bracket.
            Assert.True(host.Press("Game/Table_Third/Breckets"));
            host.MoveTo(x, y);
            host.Wait(0.6f);
            host.Release();
            host.Wait(0.8f);
        }

        /// <summary>
        /// For example, tooth 2 on the upper jaw gives (-0.5, 1.2), and tooth 5 on the lower jaw
        /// gives (2.5, 0).
        /// </summary>
        private static void Brecket(GameHost host, int tooth, bool top) => Brecket(host, -2.5f + tooth, top ? 1.2f : 0f);

        /// <summary>
        /// Arches sit under "Brackets" by jaw "Top" or "Bottom", while teeth sit under Open/Teeth
        /// as "Up" or "Down".
        /// </summary>
        private static Transform Line(string jaw, int arch) => GameObject.Find(Mouth + "Brackets").transform.Find(jaw + "/Arch" + arch + "/Line");

        private static float Tilt(string jaw, int tooth)
        {
            float z = GameObject.Find(Mouth + "Open/Teeth/" + jaw + "/Tooth" + tooth).transform.localEulerAngles.z;
            // Folds the angle into its distance from upright on either side: 348 gives 12, and 12
            // stays 12.
            return z > 180f ? 360f - z : z;
        }

        /// <summary>From the scene load through the cleaning (tweezers, brush, ultraviolet, stones) to the brackets.</summary>
        private static GameHost ToBrackets()
        {
            GameHost host = Play.ToTreatment("Gorilla", GameScene.GORILLA_SCENE);
            Assert.Equal(GamePhases.PINCET, Play.Phase());
            foreach (float x in Columns)
            {
                // Each rubbish is taken at y 1.6 and carried to (-7, -1) for 1.5 s before the
                // release. Afterwards the bin, found through Game's transform, holds a piece under
                // each of its first three children.
                Assert.True(host.Press("Game/Table_First/Pincet"));
                host.MoveTo(x, 1.6f);
                host.Wait(0.5f);
                host.MoveTo(-7f, -1f);
                host.Wait(1.5f);
                host.Release();
                host.Wait(1.5f);
            }
            Transform bin = GameObject.Find("Game").transform.Find("Bin");
            Assert.All(Enumerable.Range(0, 3), i => Assert.Equal("Rabbish", bin.GetChild(i).GetChild(0).name));
            Assert.Equal(GamePhases.TOOTH_BRUSH, Play.Phase());

            // Each later phase is one row: the brush on the dirt (y 0.1), the ultraviolet tool on
            // the whitening spots (1.1) and the stone tool on the stones (0.6). The waits let the
            // first and second tables leave before they are checked.
            Scrub(host, "Game/Table_First/Toothbrush_Gorilla", 0.1f);
            Assert.Equal(GamePhases.MAKE_TEETH_WHITE, Play.Phase());
            host.Wait(4f);
            Assert.Null(GameObject.Find("Game/Table_First"));

            Scrub(host, "Game/Table_Second/Ultraviolettool", 1.1f);
            Assert.Equal(GamePhases.CLEANING_STONES, Play.Phase());
            host.Wait(2f);
            Scrub(host, "Game/Table_Second/StoneTool", 0.6f);
            Assert.Equal(GamePhases.BRECKETS_SET, Play.Phase());
            host.Wait(4f);
            Assert.Null(GameObject.Find("Game/Table_Second"));
            Assert.NotNull(GameObject.Find("Game/Table_Third"));
            return host;
        }

        [Fact]
        public void TheWholeTreatmentHealsTheGorillaAndReturnsToTheRoom()
        {
            GameHost host = ToBrackets();

            // brackets out of order: a bracket between two braced teeth starts two arches at once
            foreach (int tooth in new[] { 0, 2, 4, 1, 3, 5 })
            {
                Brecket(host, tooth, true);
            }
            foreach (int tooth in new[] { 5, 4, 3, 2, 1, 0 })
            {
                Brecket(host, tooth, false);
            }
            Assert.Equal(GamePhases.BRECKETS_SET, Play.Phase());
            foreach (string jaw in new[] { "Top", "Bottom" })
            {
                Assert.All(Enumerable.Range(0, 5), i => Assert.True(Line(jaw, i).localScale.x >= 1.4f, jaw + " arch " + i));
            }
            foreach (string jaw in new[] { "Up", "Down" })
            {
                Assert.All(Enumerable.Range(0, 6), i => Assert.True(Tilt(jaw, i) <= 3f, jaw + " tooth " + i + " tilted " + Tilt(jaw, i)));
            }

            // Seven seconds later the third table and the large character are gone and GORILLA is
            // the last animal recorded; ten more seconds bring the level choice.
            host.Wait(7f);
            Assert.Null(GameObject.Find("Game/Table_Third"));
            Assert.Null(GameObject.Find("Game/LargeCharacter"));
            Assert.NotNull(GameObject.Find("Game/Chair/SmallCharacter/HeadFun"));
            Assert.Equal(AnimalTypes.GORILLA, Game.Instance.GetManager<PlayerManager>().GetAnimals().Last());

            host.Wait(10f);
            Assert.Equal(GameScene._1_CHOOSE_LEVEL, Game.Instance.GetManager<ISceneManager>().GetCurrentScene());
            Assert.DoesNotContain(host.Lines, l => l.StartsWith("error"));
        }

        [Fact]
        public void AnArchGrowsOnlyBetweenTwoBracedNeighboursOfOneJaw()
        {
            GameHost host = ToBrackets();

            // Upper tooth 0 and lower tooth 1 are not neighbours in one jaw, so no arch starts.
            // Upper tooth 1 then closes top arch 0 only: it straightens upper teeth 0 and 1, while
            // lower tooth 1 keeps its 12 degree tilt.
            Brecket(host, 0, true);
            Brecket(host, 1, false);
            Assert.Equal(0f, Line("Top", 0).localScale.x);
            Assert.Equal(0f, Line("Bottom", 0).localScale.x);

            Brecket(host, 1, true);
            Assert.True(Line("Top", 0).localScale.x >= 1.4f);
            Assert.True(Tilt("Up", 0) <= 3f && Tilt("Up", 1) <= 3f);
            Assert.Equal(0f, Line("Top", 1).localScale.x);
            Assert.Equal(0f, Line("Bottom", 0).localScale.x);
            Assert.Equal(12f, Tilt("Down", 1));
            Assert.Equal(GamePhases.BRECKETS_SET, Play.Phase());
        }

        [Fact]
        public void ABracketDroppedOffAHolderGoesBackToItsPlace()
        {
            GameHost host = ToBrackets();
            Transform brecket = GameObject.Find("Game/Table_Third/Breckets").transform;
            Vector3 start = brecket.localPosition;

            // The point (0.5, 0.6) lies between the rows at y 1.2 and y 0 and matches no holder's
            // x of -2.5 + i. The bracket therefore returns to the table at its start position, and
            // no tooth gets a BrecketComponent.
            Brecket(host, 0.5f, 0.6f);
            host.Wait(1f);
            Assert.Equal("Table_Third", brecket.parent.name);
            Assert.Equal(start, brecket.localPosition);
            Assert.Empty(GameObject.Find(Mouth + "Open/Teeth").GetComponentsInChildren<BrecketComponent>());

            Brecket(host, 2, true);
            Assert.Equal("Holder2", brecket.parent.name);
        }
    }
}
