/*
 * Logs five fixed analytics events on Init: login, progress, post score, join group, and level up
 * with three parameters. All values are constants, not game state.
 */
using Firebase.Analytics;
using UnityEngine;

public class YFirebase
{
	public static void Init() {
		FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventLogin);
		FirebaseAnalytics.LogEvent("progress", "percent", 0.4f);
		FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventPostScore,FirebaseAnalytics.ParameterScore, 42);
		FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventJoinGroup, FirebaseAnalytics.ParameterGroupId, "spoon_welders");
		// 5L passes the level as a long parameter.
		Parameter[] LevelUpParameters = {new Parameter(FirebaseAnalytics.ParameterLevel, 5L),new Parameter(FirebaseAnalytics.ParameterCharacter, "mrspoon"),new Parameter("hit_accuracy", 3.14f)
		};
		FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventLevelUp, LevelUpParameters);
	}
}
