/*
 * Builds the main menu. It creates the application object with its starting scene and an audio
 * object with one AudioSource child per name. It then adds the camera, the background buttons and
 * an opaque black fade panel.
 */
using GameData.Enumerators;
using Main;
using UnityEngine;
using UnityEngine.UI;
using static Host.SceneKit;

namespace Host
{
    /// <summary>_0_MAIN_MENU: the start (Application), the sound, the menu and its fade panel.</summary>
    public static class MainMenuScene
    {
        public static readonly string[] AudioSources =
        {
            "au_music", "au_sound", "au_sound2", "au_sound3", "au_soundLoop", "au_soundLoopVolume", "au_soundPeriod"
        };

        public static void Build()
        {
            Obj("Application").Add<GameApplication>().startedScene = GameScene._0_MAIN_MENU;

            GameObject audio = Obj("C_Audio");
            foreach (string source in AudioSources)
            {
                // All seven sources exist as children before C_Audio is added below.
                Obj(source, audio).Add<AudioSource>();
            }
            audio.Add<C_Audio>();

            Camera();

            GameObject background = Obj("Game/Background");
            Button(Obj("DantistButton", background, 0f, -1f).Box(3f, 2f).gameObject);
            // The sound button gets a box only: no Art and no ButtonHandlerComponent.
            Obj("UI/SoundButton", background, 4f, 4f).Box();
            // The three small buttons step 1.2 to the right of the sound button at x 4, giving
            // 5.2, 6.4 and 7.6.
            Button(Obj("UI/SiteButton", background, 5.2f, 4f).Box().gameObject);
            Button(Obj("UI/MarketButton", background, 6.4f, 4f).Box().gameObject);
            Button(Obj("UI/ExitButton", background, 7.6f, 4f).Box().gameObject);

            // Alpha 1, so the panel starts fully black.
            Obj("Canvas/MainMenuPage/FadePanel").Add<Image>().color = new Color(0f, 0f, 0f, 1f);
        }

        /// <summary>A button that the page handles on release (ButtonHandlerComponent).</summary>
        public static void Button(GameObject button)
        {
            button.Art();
            button.Add<ButtonHandlerComponent>();
        }
    }
}
