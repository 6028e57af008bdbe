/*
 * Java class and interface names for the Unity player, the ad plugin and the support module, kept
 * as string constants so they can be looked up by name.
 */
using UnityEngine;


namespace CyraTo.Common
{
	internal class Utils
	{
		public const string unityPlayer = "com.unity3d.player.UnityPlayer";
		
		public const string dradetecPluginClassName = "com.yovoads.yovoplugin.DradetecSDK";
		public const string IAdUnitOnMethod = "com.yovoads.yovoplugin.IAdNotifier";

		public const string Support = "com.yovostudio.support.Support";
		public const string IPopups = "com.yovostudio.support.IPopups";
	}
}
