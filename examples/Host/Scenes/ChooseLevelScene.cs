/*
 * Builds the choose-level scene from SceneKit's path-named objects. It makes a canvas page with a
 * fade panel and a back button, a room with the door, two block points and each animal's walking
 * and standing figures, a camera that can be dragged between two child points, and a queue of
 * animal buttons. The buttons and C_AnimalSelected are linked both ways: each button gets the
 * selector, and the selector gets the array. Index i also becomes the button's AnimalTypes value,
 * so the order of the animals array has to follow that enum.
 */
using GameData.Enumerators;
using UnityEngine;
using UnityEngine.UI;
using static Host.SceneKit;

namespace Host
{
    /// <summary>_1_CHOOSE_LEVEL: the room, its door and queue, the animal buttons and the dragged camera.</summary>
    public static class ChooseLevelScene
    {
        public static void Build()
        {
            GameObject page = Obj("Canvas/ChooseLevelMenu");
            Obj("FadePanel", page).Add<Image>().color = new Color(0f, 0f, 0f, 1f);
            MainMenuScene.Button(Obj("BackButton", page, -7.5f, 4f).Box().gameObject);

            GameObject room = Obj("Game/BackgroundHolder/Room");
            Obj("Door", room, 10f, 0f).Add<Animator>();
            Obj("LeftBlockPoint", room, -10f, 0f);
            Obj("RightBlockPoint", room, 25f, 0f);
            // These names set the figure and button names, and i sets their x as -6 + 3i, giving
            // -6, -3, 0 and 3.
            string[] animals = { "Crocodile", "Lion", "Gippo", "Gorilla" };
            for (int i = 0; i < animals.Length; i++)
            {
                Obj("Characters/" + animals[i] + "Walk", room, -6f + 3f * i, -1f).Add<Animator>();
                Obj("Characters/" + animals[i], room, -6f + 3f * i, -1f).Art();
            }

            GameObject camera = Camera();
            camera.Add<CameraDrag>();
            camera.Add<CameraMotionHelper>().curve = new AnimationCurve(new Keyframe(0f, 0.3f), new Keyframe(1f, 1f));
            Obj("LeftCamPoint", camera, -8.8f, 0f);
            Obj("RightCamPoint", camera, 8.8f, 0f);

            // очередь: кнопки зверей в порядке AnimalTypes
            GameObject queue = Obj("Queue", room);
            queue.tag = "qw";
            C_AnimalSelected selected = queue.Add<C_AnimalSelected>();
            var buttons = new ChooseButtonComponent[animals.Length];
            for (int i = 0; i < animals.Length; i++)
            {
                GameObject button = Obj(animals[i] + "Button", queue, -6f + 3f * i, -1f);
                button.Art(1);
                button.Box(2f, 2f);
                button.Add<Animator>();
                buttons[i] = button.Add<ChooseButtonComponent>().Set("mc_animalsSelected", selected);
                buttons[i].type = (AnimalTypes)i;
            }
            selected.Set("mmh_animals", buttons);
        }
    }
}
