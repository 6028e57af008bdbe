/*
 * Builds the lion level's objects in a fixed order. First it builds the common animal scene. Next
 * it fills the open mouth with rubbish, dirt, gum targets, gaps for new teeth, bad teeth and
 * cracks. Last it sets up four tool tables. The local X and Y turn the world coordinates of the
 * summary into offsets from the open mouth's position. Each built target takes an outside index
 * from the lists, matched to it by its loop index. The tool components added here (brush, gel,
 * syringe, clip and others) later find the mouth's parts by their names.
 */
using GameData.Enumerators;
using UnityEngine;
using static Host.SceneKit;

namespace Host
{
    /// <summary>
    /// Lion's treatment scene. The mouth's parts lie in world rows: rubbish and cracks at y 1.4, dirt and
    /// the gum targets at y 0.8, the bad teeth and their gaps at y 0.1 (x -1.8, -0.6, 0.6, 1.8).
    /// Outsides: rubbish 0, 4, 5; dirt 1, 7, 9; bad teeth 3, 6, 8, 10; cracks 2, 11.
    /// </summary>
    public static class LionScene
    {
        /// <summary>
        /// The x positions of the four columns; the gum targets, the new-teeth gaps and the bad
        /// teeth all share them, one per index.
        /// </summary>
        private static readonly float[] Row4 = { -1.8f, -0.6f, 0.6f, 1.8f };

        public static void Build()
        {
            GameObject game = AnimalScene.BuildCommon("BackButton", 12, 7, "Ears", "Hair/Border", "Hair/Sides", "Hair/Center");
            GameObject open = Obj("LargeCharacter/Head/Mouth/Open", game);
            // Taken once, before any child is placed; if the mouth sits at x 0.5, X(-1.8f) gives
            // -2.3.
            Vector3 origin = open.transform.position;
            float X(float x) => x - origin.x;
            float Y(float y) => y - origin.y;

            // Each row pairs its loop index with the same slot of its list: rubbish 1 gets outside
            // 4, and bad tooth 3 gets outside 10.
            int[] rubbishSides = { 0, 4, 5 }, dirtSides = { 1, 7, 9 }, badSides = { 3, 6, 8, 10 }, crackSides = { 2, 11 };
            // Rubbish goes to x -1.8, 0, 1.8 and dirt to x -1.5, 0, 1.5; the name Dirt is what
            // BrushComponent matches.
            for (int i = 0; i < 3; i++)
            {
                AnimalScene.Target("Rabbish", open, X(-1.8f + 1.8f * i), Y(1.4f), rubbishSides[i], 0.5f);
                AnimalScene.Target("Dirt", open, X(-1.5f + 1.5f * i), Y(0.8f), dirtSides[i], 0.5f);
            }

            GameObject targets = Obj("Targets", open);
            GameObject dotted = Obj("Dotted", open);
            GameObject badTeeth = Obj("BadTeeth", open);
            for (int i = 0; i < 4; i++)
            {
                // The four gum targets sit above the bad teeth in the same columns and carry
                // TargetHP.
                AnimalScene.Target("Target", targets, X(Row4[i]), Y(0.8f), -1, 0.5f).Add<TargetHP>();

                // The index in the name keeps the four gaps apart while they are built; afterwards
                // all four share the name NewTeeth.
                GameObject gap = Obj("NewTeeth" + i, dotted, X(Row4[i]), Y(0.1f));
                gap.name = "NewTeeth";
                gap.Box(0.5f, 0.5f);
                // The gap's type is its index cast to TypeOfTooth; the new teeth on the third
                // table get the same cast, so NewTooth i matches gap i.
                gap.Add<ToothTypeComponent>().Set("typeOfTooth", (TypeOfTooth)i);
                Obj("Dots", gap).Art(-4);
                // The tooth inside the gap starts hidden.
                Obj("Tooth", gap).Art(-4).gameObject.SetActive(false);

                GameObject bad = Obj("Tooth" + i, badTeeth, X(Row4[i]), Y(0.1f));
                bad.Art(-5);
                // The outside for this bad tooth is moved onto the tooth, and the tooth's
                // C_OutSidePart is given that outside's C_OutSide.
                Transform side = GameObject.Find("Game/OutSides").transform.Find("OutSide" + badSides[i]);
                side.position = bad.transform.position;
                bad.Add<C_OutSidePart>().Set("mc_outSite", side.GetComponent<C_OutSide>());
                // A square 0.5 wide centred on the tooth.
                bad.Add<PolygonCollider2D>().points = new[] { new Vector2(-0.25f, -0.25f), new Vector2(0.25f, -0.25f), new Vector2(0.25f, 0.25f), new Vector2(-0.25f, 0.25f) };
                bad.Add<Animator>();
                GameObject shake = Obj("Shake", bad);
                shake.Circle(0.2f);
                shake.Add<BadTeethShakeComponent>();
            }

            GameObject cracks = Obj("CrackPack", open);
            for (int i = 0; i < 2; i++)
            {
                // The cracks sit at x -0.9 and 0.9, between the rubbish columns. GelTubeComponent
                // matches the name Crack and reads the child Cream.
                GameObject crack = AnimalScene.Target("Crack", cracks, X(-0.9f + 1.8f * i), Y(1.4f), crackSides[i], 0.5f);
                Obj("Cream", crack).Art(-4, 0f);
                Obj("YellowTooth", crack).Art(-6);
            }

            // All four tables are placed at (0, -9) under the game object. The tools on each table
            // are spread along x.
            GameObject first = Obj("Table_First", game, 0f, -9f);
            first.Art(-14);
            GameObject pincet = AnimalScene.Tool<PincetDragComponent>("Pincet", first, -3f);
            Obj("Open", pincet).Art(-11);
            Obj("Closed", pincet).Art(-11);
            Obj("Closed/HolderPoint", pincet);
            pincet.Add<PincetComponent>();
            GameObject brush = AnimalScene.Tool<DragHandler>("Toothbrush_Lion", first, 3f);
            // BrushComponent sits on the pointer, so its Start records the name and local position
            // of Toothbrush_Lion, the pointer's parent.
            Obj("ToothbrashPointer", brush).Box(0.4f, 0.4f).gameObject.Add<BrushComponent>();

            GameObject second = Obj("Table_Second", game, 0f, -9f);
            second.Art(-14);
            GameObject syringe = AnimalScene.Tool<SyringeDragComponent>("Syringe", second, -4f);
            syringe.Add<Animator>();
            Obj("Medicine", syringe).Art(-14);
            Obj("Stylus", syringe, 0f, -2.5f).Art(-13);
            Obj("SyringePointer", syringe).Box(0.4f, 0.4f).gameObject.Add<SyringeComponent>();
            // The refiller stands between the syringe at -4 and the clip at 2.5.
            GameObject refiller = Obj("Refiller", second, -1.5f, 0f);
            refiller.Art(-12);
            refiller.Box(0.8f, 0.8f);
            refiller.Add<RefillerComponent>();
            GameObject clip = AnimalScene.Tool<DentClipDragComponent>("DentClip", second, 2.5f);
            Obj("Structure/FrontPart1", clip).Art(-11);
            Obj("Structure/FrontPart2", clip).Art(-12);
            Obj("HolderPoint", clip);
            Obj("CollisionObject", clip).Box(0.4f, 0.4f).gameObject.Add<DentClipComponent>();

            GameObject third = Obj("Table_Third", game, 0f, -9f);
            third.Art(-14);
            for (int i = 0; i < 4; i++)
            {
                // The four new teeth lie at x -4.5, -1.5, 1.5 and 4.5.
                GameObject tooth = AnimalScene.Tool<DragHandler>("NewTooth" + i, third, -4.5f + 3f * i);
                tooth.name = "NewTooth";
                Obj("SetObj", tooth).Box(0.4f, 0.4f).gameObject.Add<TeethComponent>().Set("typeOfTooth", (TypeOfTooth)i);
            }

            GameObject fourth = Obj("Table_Fourth", game, 0f, -9f);
            fourth.Art(-14);
            GameObject gel = AnimalScene.Tool<DragHandler>("GelBottle", fourth, -3f);
            // GelTubeComponent's Start records the local position of its parent, GelBottle.
            Obj("ContactPoint", gel).Box(0.4f, 0.4f).gameObject.Add<GelTubeComponent>();
            GameObject polisher = AnimalScene.Tool<DragHandler>("PolishingMachine", fourth, 3f);
            GameObject rotator = Obj("Rotator", polisher);
            rotator.Box(0.4f, 0.4f);
            rotator.Add<Animator>();
            rotator.Add<PolishingToolComponent>();
            Obj("BubblePoint", polisher).Art(-11);
        }
    }
}
