using UnityEngine;
using static Host.SceneKit;

namespace Host
{
    /// <summary>
    /// Gorilla's treatment scene: tweezers and toothbrush (first table), ultraviolet and stone tools (second
    /// table), twelve brackets (third table). In the mouth (world): rubbish at y 1.6, whitening spots at 1.1,
    /// stones at 0.6, dirt at 0.1, each at x -1.5, 0, 1.5; the teeth and their bracket holders
    /// Open/Teeth/Up/Tooth{i}, Holder{i} at (-2.5 + i, 1.2) and Open/Teeth/Down/Tooth{i}, Holder{i} at (-2.5 + i, 0).
    /// </summary>
    public static class GorillaScene
    {
        public static void Build()
        {
            GameObject game = AnimalScene.BuildCommon("BackButton", 11, 3, "Ears", "Brows", "Hair/Border", "Hair/Bow", "Hair/Center");

            // рот: открытый рот с зубами и грязью, дуги брекетов
            GameObject mouth = game.transform.Find("LargeCharacter/Head/Mouth").gameObject;
            GameObject open = Obj("Open", mouth);
            Obj("Teeth", open).Art(-8);
            for (int i = 0; i < 3; i++)
            {
                float x = -1.5f + 1.5f * i;
                AnimalScene.Target("Rabbish", open, x, 1.1f, -1, 0.4f);
                AnimalScene.Target("DirtForWhite", open, x, 0.6f, new[] { 4, 6, 10 }[i], 0.4f);
                AnimalScene.Target("Stone", open, x, 0.1f, new[] { 2, 7, 9 }[i], 0.4f);
                AnimalScene.Target("Dirt", open, x, -0.4f, new[] { 1, 3, 8 }[i], 0.4f);
            }
            Jaw(open, "Up", 0.7f, true, 12f);
            Jaw(open, "Down", -0.5f, false, -12f);
            Arches(Obj("Brackets/Top", mouth), 0.7f);
            Arches(Obj("Brackets/Bottom", mouth), -0.5f);

            // первый стол: пинцет и щётка
            GameObject first = Obj("Table_First", game, 0f, -9f);
            first.Art(-20);
            GameObject pincet = AnimalScene.Tool<PincetDragComponent>("Pincet", first, -2f);
            pincet.Add<PincetComponent>();
            Obj("Open", pincet).Art(-11);
            Obj("Closed", pincet).Art(-11);
            Obj("Closed/HolderPoint", pincet);
            GameObject brush = AnimalScene.Tool<DragHandler>("Toothbrush_Gorilla", first, 2f);
            AnimalScene.Point<BrushComponent>("ToothbrashPointer", brush);

            // второй стол: ультрафиолет и камни
            GameObject second = Obj("Table_Second", game, 0f, -9f);
            second.Art(-20);
            GameObject ultraviolet = AnimalScene.Tool<UltravioletDragComponent>("Ultraviolettool", second, -2f);
            AnimalScene.Point<UltravioletComponent>("UltravioletPoint", ultraviolet);
            Obj("UltravioletBeen", ultraviolet).Art(-11);
            GameObject stone = AnimalScene.Tool<DragHandler>("StoneTool", second, 2f);
            AnimalScene.Point<StoneCleanerComponent>("StonePointer", stone);
            Obj("StoneEffect", stone).Art(-11);

            // третий стол: двенадцать брекетов (одно имя на всех, как их ищет DragHandler)
            GameObject third = Obj("Table_Third", game, 0f, -9f);
            third.Art(-20);
            for (int i = 0; i < 12; i++)
            {
                var brecket = new GameObject("Breckets");
                brecket.transform.SetParent(third.transform, false);
                brecket.transform.localPosition = new Vector3(-5.5f + i, 0f, 0f);
                brecket.Art(-12);
                brecket.Box(0.4f, 0.4f);
                brecket.Add<DragHandler>();
                brecket.Add<BrecketComponent>();
            }
        }

        /// <summary>Teeth 0..5 (tilted by ±<paramref name="tilt"/>), then their bracket holders 6..11.</summary>
        private static void Jaw(GameObject open, string name, float y, bool isTop, float tilt)
        {
            GameObject jaw = Obj("Teeth/" + name, open);
            for (int i = 0; i < 6; i++)
            {
                GameObject tooth = Obj("Tooth" + i, jaw, -2.5f + i, y);
                tooth.Art(-7);
                tooth.transform.localEulerAngles = new Vector3(0f, 0f, i % 2 == 0 ? tilt : -tilt);
            }
            for (int i = 0; i < 6; i++)
            {
                GameObject holder = Obj("Holder" + i, jaw, -2.5f + i, y);
                holder.Box(0.3f, 0.3f);
                ToothTypeComponent type = holder.Add<ToothTypeComponent>();
                type.numberOfTooth = i;
                type.isTop = isTop;
            }
        }

        /// <summary>Five arch pieces between neighbouring teeth, each with its "Line" not yet grown.</summary>
        private static void Arches(GameObject jaw, float y)
        {
            for (int i = 0; i < 5; i++)
            {
                GameObject line = Obj("Arch" + i + "/Line", jaw);
                line.Art(-6);
                line.transform.localScale = new Vector3(0f, 1f, 1f);
                jaw.transform.Find("Arch" + i).localPosition = new Vector3(-2f + i, y, 0f);
            }
        }
    }
}
