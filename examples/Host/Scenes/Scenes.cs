using System;
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The scene builder that the stand-in's SceneManager calls: the engine holds no scene files, so each
    /// scene's objects are built here, by the names and paths the scripts look up.
    /// </summary>
    public static class Scenes
    {
        private static readonly Dictionary<string, Action> _builders = new Dictionary<string, Action>
        {
            { "_0_MAIN_MENU", MainMenuScene.Build },
            { "_1_CHOOSE_LEVEL", ChooseLevelScene.Build },
            { "CROCODILE_SCENE", CrocodileScene.Build },
            { "HIPPO_SCENE", HippoScene.Build },
            { "LION_SCENE", LionScene.Build },
            { "GORILLA_SCENE", GorillaScene.Build }
        };

        public static void Build(string scene)
        {
            if (_builders.TryGetValue(scene, out Action build))
            {
                SceneKit.BeginScene();
                build();
            }
        }

        /// <summary>The prefabs that the scripts load with Resources.Load.</summary>
        public static void RegisterPrefabs()
        {
            var manager = new GameObject("_YManager");
            Resources.Register("_YManager", manager);
            manager.Add<YManager>().Set("m_isRewardCallback", true).Set("m_interstitialPeriodShow", 30); // unread: YSDK.Init answers false
            manager.Add<CyraTo.Platforms.Android.AndroidExtra>();
        }
    }
}
