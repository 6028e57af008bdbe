using UnityEngine;
using static Host.SceneKit;

namespace Host
{
    /// <summary>
    /// Crocodile's treatment scene: the first table (toothbrush, tweezers, probe), the water and air tool,
    /// the second table (drill, filling spoon and its bottle, laser) and the targets in the open mouth.
    /// In world units the mouth's rows are: dirt at y 1.6, rubbish at y 0.95, the caries at y 0.3 (the four
    /// parts of each caries on one spot, as the outside hints 2, 6, 9 are shared by the four tools);
    /// the air tool's target and the water point at the mouth's right corner, where those tools reach.
    /// </summary>
    public static class CrocodileScene
    {
        public static void Build()
        {
            GameObject game = AnimalScene.BuildCommon("but_Back", 10, 3, "Brows");
            GameObject mouth = game.transform.Find("LargeCharacter/Head/Mouth").gameObject;

            // the mouth is at (0, 0.5): the targets' local y is their world y - 0.5
            float[] spots = { -1.6f, 0f, 1.6f };
            int[] dirtHints = { 1, 3, 8 };
            int[] cariesHints = { 2, 6, 9 };
            for (int i = 0; i < 3; i++)
            {
                AnimalScene.Target("Dirt", mouth, spots[i], 1.1f, dirtHints[i], 0.5f);
                AnimalScene.Target("Rabbish", mouth, spots[i] - 0.8f, 0.45f, -1, 0.5f);
                for (int part = 1; part <= 4; part++)
                {
                    AnimalScene.Target("CariesPart" + part, mouth, spots[i], -0.2f, cariesHints[i], 0.5f);
                }
            }
            AnimalScene.Target("AirPoint", mouth, 5.7f, -0.4f, -1, 0.5f);
            AnimalScene.Target("WaterPoint", mouth, 5.7f, -1.7f, -1, 0.5f);

            GameObject first = Obj("Table_First", game, 0f, -9f);
            first.Art(-20);
            AnimalScene.Point<BrushComponent>("ToothbrashPointer", AnimalScene.Tool<DragHandler>("Toothbrush", first, -4f), 0.3f);
            GameObject pincet = AnimalScene.Tool<PincetDragComponent>("Pincet", first, -1.5f);
            pincet.Add<PincetComponent>();
            Obj("Open", pincet).Art(-12);
            Obj("Closed/HolderPoint", pincet);
            pincet.transform.Find("Closed").gameObject.Art(-12);
            GameObject zond = AnimalScene.Tool<DragHandler>("Zond", first, 1.5f);
            AnimalScene.Point<ZondComponent>("ZondPointer", zond, 0.3f);
            Obj("ZondEffect", zond).Art(-11);

            GameObject second = Obj("Table_Second", game, 0f, -9f);
            second.Art(-20);
            AnimalScene.Point<BorMachineComponent>("BorRotation", AnimalScene.Tool<BormachineDragComponent>("Bormachine", second, -4.5f), 0.3f).gameObject
                .Art(-13);
            GameObject plomba = AnimalScene.Tool<PlombaToolDragComponent>("PlombaTool", second, -2f);
            GameObject spoon = Obj("Spoon", plomba);
            spoon.Art(-12);
            spoon.Add<Animator>();
            AnimalScene.Point<PlombaToolComponent>("Gel", spoon, 0.3f).gameObject.Art(-11);
            AnimalScene.Target("PlombaBottle", second, 0.5f, 0f);
            GameObject laser = AnimalScene.Tool<LaserToolDragger>("LaserTool", second, 3f);
            AnimalScene.Point<LaserComponent>("LaserPoint", laser, 0.3f);
            Obj("LaserBeen", laser).Art(-11);

            // the water and air tool hangs on the right: the air tool's dragger goes no higher than its
            // holder and no further left than 1 unit, the water tool no higher than 1.5 units below it
            GameObject waterAndAir = Obj("WaterAndAirTool", game, 12f, 0f);
            GameObject dragger = Obj("AirToolDragger", waterAndAir, 1.5f, -1f);
            dragger.Add<AirToolDragComponent>().enabled = false;
            GameObject air = Obj("AirTool", dragger);
            air.Art(-14);
            air.Box(0.8f, 0.8f);
            air.Add<AirToolComponent>();
            Obj("Wire", air).Art(-15);
            GameObject water = Obj("WaterTool", waterAndAir, 2.5f, -3f);
            water.Art(-14);
            water.Box(0.8f, 0.8f);
            water.Add<WaterDrag>();
            water.Add<DragHandler>();
            AnimalScene.Point<WaterToolComponent>("Nozzle", water, 0.3f);
            Obj("WaterEffect", water.transform.Find("Nozzle").gameObject).Art(-13);
        }
    }
}
