/*
 * Reward contract: show an ad and report the result to a GameObject method.
 */
using UnityEngine;

namespace CyraTo.Common
{
	public interface IAdUnitReward: IAdUnit
	{
		void RewardShow (GameObject _parentObj, string _methodCallback, string _rewardKey, string _rewardValue);
	}
}
