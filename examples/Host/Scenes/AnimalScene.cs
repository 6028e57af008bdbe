using UnityEngine;
using UnityEngine.UI;
using static Host.SceneKit;

namespace Host
{
    /// <summary>
    /// What every treatment scene holds for BaseGameplayController, BaseProgressManager, the page
    /// (back button, effect, particles), the animal's eyes and pupils, and the outside hints (C_OutSides).
    /// The mouth is open around (0, 0.5); the tables come up to (0, -3.6).
    /// </summary>
    public static class AnimalScene
    {
        /// <summary>Builds the shared parts; returns "Game". The head's animators are named by their paths
        /// under LargeCharacter/Head (e.g. "Brows", "Hair/Border").</summary>
        public static GameObject BuildCommon(string backButton, int outsides, int binPoints, params string[] headAnimators)
        {
            Obj("Canvas/FadePanel").Add<Image>().color = new Color(0f, 0f, 0f, 1f);
            Camera();

            GameObject game = Obj("Game");
            Obj("Background", game).Art(-30);
            Obj("WorkTable", game, 0f, -7f).Art(-25);
            Obj("Victory", game).Art(5);
            Obj("Effect", game).Art(5);

            GameObject bin = Obj("Bin", game);
            bin.Art(-16);
            bin.Box(2f, 2f);
            bin.Add<BinComponent>();
            for (int i = 0; i < binPoints; i++)
            {
                Obj(i == 0 ? "HolderPoint" : "HolderPoint" + i, bin, -0.6f + 0.2f * i, 0.2f);
            }

            GameObject small = Obj("Chair/SmallCharacter", game);
            Obj("HeadSad", small).Art();
            Obj("HeadFun", small).Art().gameObject.SetActive(false);

            GameObject large = Obj("LargeCharacter", game);
            Obj("Body", large, 0f, -2f).Add<Animator>();
            GameObject head = Obj("Head", large, 0f, 1f);
            foreach (string animator in headAnimators)
            {
                Obj(animator, head).Add<Animator>();
            }
            GameObject eyes = Obj("Eyes", head, 0f, 2f);
            eyes.Add<Animator>();
            Obj("Closed", eyes).Art();
            Obj("Opened/LeftEye/Pupil", eyes).Art(1).gameObject.Add<PupilsController>();
            Obj("Opened/LeftEye", eyes, -1f, 0f);
            Obj("Opened/RightEye/Pupil", eyes).Art(1).gameObject.Add<PupilsController>();
            Obj("Opened/RightEye", eyes, 1f, 0f);
            Obj("Mouth", head, 0f, -0.5f);

            GameObject bar = Obj("ProgressBarHolder/ProgressBar", game, -6f, 4.2f);
            GameObject iconBg = Obj("progressIconBg", bar);
            iconBg.Add<Animator>();
            Obj("Icon", iconBg).Art(10);
            GameObject value = Obj("progressBar_value", bar, 1f, 0f);
            value.Art(10);
            value.transform.localScale = new Vector3(0f, 1f, 1f);

            MainMenuScene.Button(Obj("BackButtonHolder/" + backButton, game, -8f, 4.2f).Box().gameObject);
            foreach (string particle in new[] { "Particle", "Particle1", "Particle2" })
            {
                Obj("Sparks", Obj(particle, game)).Art(20);
                game.transform.Find(particle).gameObject.Add<C_Particle>();
            }

            GameObject hints = Obj("OutSides", game);
            var sides = new C_OutSide[outsides];
            for (int i = 0; i < outsides; i++)
            {
                GameObject side = Obj("OutSide" + i, hints);
                sides[i] = side.Add<C_OutSide>().Set("mh_spRen", side.Art(-1, 0f));
            }
            hints.Add<C_OutSides>().Set("mmc_outSides", sides);
            return game;
        }

        /// <summary>A target in the mouth that a tool works on: blank art, a collider and, where the tool
        /// hides a hint, the C_OutSidePart of outside number <paramref name="outside"/> placed on it.</summary>
        public static GameObject Target(string name, GameObject parent, float x, float y, int outside = -1, float size = 0.6f)
        {
            var target = new GameObject(name);
            target.transform.SetParent(parent.transform, false);
            target.transform.localPosition = new Vector3(x, y, 0f);
            target.Art(-5);
            target.Box(size, size);
            if (outside >= 0)
            {
                Transform side = GameObject.Find("Game/OutSides").transform.Find("OutSide" + outside);
                side.position = target.transform.position;
                target.Add<C_OutSidePart>().Set("mc_outSite", side.GetComponent<C_OutSide>());
            }
            return target;
        }

        /// <summary>A tool on a table that the player drags: blank art, a collider to take it by, the drag
        /// component. Put its working point (the child that touches the targets) at its centre.</summary>
        public static GameObject Tool<TDrag>(string name, GameObject table, float x) where TDrag : DragHandler
        {
            GameObject tool = Obj(name, table, x, 0f);
            tool.Art(-12);
            tool.Box(0.8f, 0.8f);
            tool.Add<TDrag>();
            return tool;
        }

        /// <summary>A tool's working point at its centre: a small collider and the component that touches the targets.</summary>
        public static T Point<T>(string name, GameObject tool, float size = 0.2f) where T : Component
        {
            GameObject point = Obj(name, tool);
            point.Box(size, size);
            return point.Add<T>();
        }
    }
}
