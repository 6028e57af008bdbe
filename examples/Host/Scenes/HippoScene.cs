/*
 * Builds the hippo treatment scene on top of the parts from AnimalScene.BuildCommon ("but_Back",
 * eleven outside hints, three bin holder points, Ears and Brows animators). It adds a flux on the
 * sad head, three mouth columns of targets, three tool tables, the x-ray with its draggable
 * screen, and the detail tooth. The knife's pointer receives the CutBox built for the detail
 * tooth, so the tooth has to be built before the second table. Targets with an outside number move
 * that hint onto themselves, which only works once BuildCommon has made the OutSides.
 */
using UnityEngine;
using static Host.SceneKit;

namespace Host
{
    /// <summary>
    /// Hippo's treatment scene (GippoGamepage, GippoGameplayController). The mouth holds three columns
    /// (Left, Middle, Right) of a "Dirt", a "DirtForWhite" and a "Stone"; the x-ray scans the XrayCharacter;
    /// the detail tooth holds the InjectTarget, the CutBox with its Cut, the Pus and the Abscess.
    /// </summary>
    public static class HippoScene
    {
        public static void Build()
        {
            GameObject game = AnimalScene.BuildCommon("but_Back", 11, 3, "Ears", "Brows");
            // Find goes by the path BuildCommon created, so this line only works after that call.
            Obj("Flux", GameObject.Find("Game/Chair/SmallCharacter/HeadSad")).Art(1);

            // The mouth: the outsides C_OutSides shows per tool (brush 1,4,7; ultraviolet 0,3,9; stones 2,8,10).
            GameObject mouth = GameObject.Find("Game/LargeCharacter/Head/Mouth");
            string[] columns = { "Left", "Middle", "Right" };
            for (int i = 0; i < 3; i++)
            {
                GameObject column = Obj(columns[i], mouth, -1.5f + 1.5f * i, 0f);
                // The columns sit at mouth-local x -1.5, 0 and 1.5, and the dirt hint is 1 + 3i:
                // 1, 4 and 7 for Left, Middle and Right.
                AnimalScene.Target("Dirt", column, 0f, -0.4f, 1 + 3 * i);
                AnimalScene.Target("DirtForWhite", column, 0f, 0.3f, new[] { 0, 3, 9 }[i]);
                AnimalScene.Target("Stone", column, 0f, 1f, new[] { 2, 8, 10 }[i]);
            }

            GameObject first = Obj("Table_First", game, 0f, -9f);
            first.Art(-20);
            GameObject brush = AnimalScene.Tool<DragHandler>("Toothbrush_Gippo", first, -4f);
            AnimalScene.Point<BrushComponent>("ToothbrashPointer", brush);
            GameObject ultraviolet = AnimalScene.Tool<UltravioletDragComponent>("Ultraviolettool", first, 0f);
            Obj("UltravioletBeen", ultraviolet).Art(-11);
            AnimalScene.Point<UltravioletComponent>("UltravioletPoint", ultraviolet);
            GameObject stones = AnimalScene.Tool<DragHandler>("StoneTool", first, 4f);
            Obj("StoneEffect", stones).Art(-11);
            AnimalScene.Point<StoneCleanerComponent>("StonePointer", stones);

            // The x-ray, its screen and what it shows.
            GameObject xray = Obj("Xray", game, 0f, 9f);
            xray.Art(-4);
            xray.Box(2f, 1f);
            xray.Add<xRayComponent>();
            GameObject screen = Obj("XrayScreen", game, -4.5f, 9f);
            screen.Art(-7);
            screen.Box(2f, 1.5f);
            screen.Add<Rigidbody2D>();
            screen.Add<Animator>();
            screen.Add<DragHandler>();
            Obj("Screen", screen).Box(0.5f, 0.5f).gameObject.Add<XRayScreenComponent>();
            GameObject xrayCharacter = Obj("XrayCharacter", game, 0f, 0.5f);
            xrayCharacter.Art(-3);
            xrayCharacter.Box(1.5f, 1.5f);

            // The detail tooth: the injection on the left, the cut on the right.
            GameObject tooth = Obj("DetailTooth/ToothBackground", game, 0f, 0.5f);
            tooth.Art(-8);
            GameObject inject = Obj("InjectTarget", tooth, -1.5f, 0f);
            inject.Box(0.8f, 0.8f);
            Obj("InjectionTarget", inject).Art(-7);
            Obj("CutLine", tooth, 0.8f, 0f).Art(-7);
            GameObject cutBox = Obj("CutBox", tooth, 0.8f, 0f);
            // The cut box's collider starts disabled, and its Cut child starts with zero y scale
            // (1, 0, 1), so at first the cut neither shows nor can be hit. The same CutBox is
            // handed to the knife pointer's "cutBox" field further down.
            cutBox.Box(1f, 2.4f).enabled = false;
            Obj("Cut", cutBox).Art(-6).transform.localScale = new Vector3(1f, 0f, 1f);
            GameObject pus = Obj("Pus", tooth, 0.8f, 0f);
            pus.Art(-5);
            pus.Box(1f, 1f);
            pus.Add<PusComponent>();
            // The pus starts at a tenth of its size in x and y, on the cut's spot at (0.8, 0) on
            // the tooth.
            pus.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
            Obj("Abscess", tooth, 0.8f, 0f).Art(-6);

            GameObject second = Obj("Table_Second", game, 0f, -9f);
            second.Art(-20);
            GameObject syringe = AnimalScene.Tool<SyringeDragComponent>("Syringe", second, -3f);
            Obj("Medicine", syringe).Art(-13);
            Obj("Stylus", syringe, 0f, -2.5f).Art(-13);
            AnimalScene.Point<SyringeComponent>("SyringePointer", syringe);
            GameObject knife = AnimalScene.Tool<DragHandler>("Knife", second, 3f);
            AnimalScene.Point<KnifeComponent>("KnifePointer", knife).Set("cutBox", cutBox);
            GameObject refiller = Obj("Refiller", second, -6f, 0f);
            refiller.Art(-12);
            refiller.Box(1f, 1f);
            refiller.Add<RefillerComponent>();

            GameObject third = Obj("Table_Third", game, 0f, -9f);
            third.Art(-20);
            GameObject spray = AnimalScene.Tool<SprayDragComponent>("Spray", third, 3f);
            Obj("SprayEffect", spray).Art(-11);
            AnimalScene.Point<SprayComponent>("SprayPointer", spray);
            GameObject basket = Obj("TamponBasket", third, -3f, 0f);
            // All three tampons share the name "Tampon" and sit at basket-local x -1, 0 and 1,
            // each with a "Used" child whose art starts disabled.
            for (int i = 0; i < 3; i++)
            {
                var tampon = new GameObject("Tampon");
                tampon.transform.SetParent(basket.transform, false);
                tampon.transform.localPosition = new Vector3(-1f + i, 0f, 0f);
                tampon.Art(-12);
                tampon.Box(0.6f, 0.6f);
                tampon.Add<TamponComponent>();
                tampon.Add<DragHandler>();
                Obj("Used", tampon).Art(-12).enabled = false;
            }
        }
    }
}
