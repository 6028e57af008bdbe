using CyraTo;
using CyraTo.Core;
using CyraTo.Platforms.Android;
using UnityEngine;
using UnityEngine.UI;
using static Host.SceneKit;

namespace Host
{
    /// <summary>
    /// Typed `bench NAME`: what no scene holds (the ad manager's test object, the prototype and helper scripts,
    /// the platform classes, analytics), built into the current scene or called as the game would.
    /// </summary>
    public static class Bench
    {
        public static bool Run(string name)
        {
            switch (name)
            {
                case "ads": // C_OnGUI creates _YManager in its Start; its GUI button (x 5/6..1, y 1/2..2/3 down) under TryExit
                    GameObject ads = Obj("AdsBench").Add<C_OnGUI>().gameObject;
                    Obj("TryExit", ads, 7.4f, -0.8f);
                    return true;
                case "reward":
                    YManager.RewardShow(GameObject.Find("AdsBench"), "methodCallback", "coins", "10");
                    return true;
                case "more":
                    YManager.MoreGames();
                    return true;
                case "interstitial":
                    YSupport.InterstitialShow();
                    return true;
                case "noads":
                    YSupport.AdsHide(true);
                    return true;
                case "buttons": // C_Buttons raycasts to the 3D colliders tagged "but"
                    GameObject buttons = Obj("Buttons").Add<C_Buttons>().gameObject;
                    string[] names = { "Exit", "Rate", "Site" };
                    for (int i = 0; i < names.Length; i++)
                    {
                        GameObject button = Obj(names[i], buttons, -2f + 2f * i, 2f);
                        button.tag = "but";
                        button.Add<BoxCollider>();
                        button.Add<C_Button>().me_typeBut = (C_Button.TypeBut)i;
                    }
                    return true;
                case "drop": // a scroll list of ItemDrag children: swipe down and release over one to pick it
                    GameObject drop = Obj("Drop");
                    drop.Add<ContainerDrop>().Scroll = drop.Add<ScrollRect>();
                    for (int i = 0; i < 3; i++)
                    {
                        Obj("Item" + i, drop, -2f + 2f * i, 0f).Box(1f, 2f).gameObject.Add<ItemDrag>();
                    }
                    return true;
                case "border": // one object a screen anchor, placed by C_BorderAuto's Awake
                    GameObject border = Obj("Border");
                    foreach (TextAnchor anchor in System.Enum.GetValues(typeof(TextAnchor)))
                    {
                        GameObject placed = Obj(anchor.ToString(), border, 1f, 1f);
                        placed.SetActive(false);
                        placed.Add<C_BorderAuto>().my_position = anchor;
                        placed.SetActive(true);
                    }
                    return true;
                case "firebase":
                    YFirebase.Init();
                    return true;
                case "platforms": // each platform's AdUnitData: "platform TYPE id | site | rate | more"
                    GameObject platforms = Obj("Platforms");
                    platforms.Add<CyraTo.Platforms.iOS.IosExtra>().Set("m_appUidiOS", "1234567890").Set("m_rateUsIOS", "itms-apps://rate/1234567890");
                    platforms.Add<CyraTo.Platforms.Ios.IosExtra>().Set("m_storeIdentifier", "1234567890");
                    platforms.Add<AndroidAdConfig>().Set("m_appUidAndroid", Application.identifier);
                    platforms.Add<AndroidExtra>();
                    platforms.Add<CyraTo.Platforms.Other.OtherExtra>();
                    foreach (CyraTo.Common.AdUnitData data in platforms.GetComponentsInChildren<CyraTo.Common.AdUnitData>())
                    {
                        Output.Write("platform " + data.GetType().FullName + " " + data.GetStoreIdentifier() + " | " + data.GetUrlSite() + " | " + data.GetUrlRate() + " | " + data.GetUrlMoreGames());
                    }
                    return true;
                case "support android":
                case "support ios": // Support over the platform's client: a toast, a dialog's escape, the exit dialog answered 0
                    CyraTo.Common.ISupport client = name == "support ios" ? new CyraTo.Platforms.Ios.SupportExtra() : new SupportExtra();
                    var support = new Support(client);
                    support.ShowToast(2, "hello");
                    client.OnDialogEscape("popup");
                    support.ShowAppTryExit();
                    client.OnAppTryExit(0);
                    return true;
            }
            return false;
        }
    }
}
