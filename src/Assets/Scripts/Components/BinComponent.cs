/*
 * Treats each child transform as a holder slot and hands out the first one that is not busy.
 * Clearing frees every slot.
 */
using System.Collections.Generic;
using System.Linq;
using GameCore.Model;
using UnityEngine;

public class BinComponent : MonoBehaviour {
    private List<HolderPoint> _holderPoints;
    
	void Start () {
        _holderPoints = new List<HolderPoint>();
	    for (int i = 0; i < this.transform.childCount; i++)
	    {
	        // A point's index is its child order at Start.
	        _holderPoints.Add(new HolderPoint(transform.GetChild(i), i));
	    }
	}

    public HolderPoint GetFreePoint()
    {
        // Returns the default value when every point is busy.
        return _holderPoints.FirstOrDefault(x => x.IsBusy==false);
    }
    public void ClearBinHolderPositionData()
    {
        // Guards calls made before Start has built the list.
        if (_holderPoints == null)
        {
            return;
        }
        foreach (var holderPoint in _holderPoints)
        {
            holderPoint.IsBusy = false;
        }
    }

    void Update () {
		
	}
}
