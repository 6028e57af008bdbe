/*
 * A scene-wide registry of highlights. On Start it publishes itself through the static mc_this and
 * hides every entry; callers then pass a list of array indices to f_Show to pulse only those. Null
 * array slots are skipped when hiding and when showing.
 */
using System.Collections.Generic;
using UnityEngine;

public class C_OutSides : MonoBehaviour 
{
	public static C_OutSides mc_this;
	//
	[SerializeField]
    private C_OutSide[] mmc_outSides;
    //========================================================================================================================================================================
    void Start () 
	{
		f_Init ();
	}
    //========================================================================================================================================================================
    public void f_Init()
	{
		// mc_this is only assigned here, so it is null for any code that runs before this object's
		// Start.
		mc_this = this;
		//
		f_HideAll ();
	}
    //========================================================================================================================================================================
    public void f_HideAll()
	{
		for (int a = 0; a < mmc_outSides.Length; a++) 
		{
			if (mmc_outSides [a] != null) 
			{
				mmc_outSides [a].f_Hide ();
			}
		}
	}
    //========================================================================================================================================================================
    public void f_Show(List<int> _listIndexShow)
	{
		// Indices are positions in the serialized array and must lie within it; listing one twice
		// starts a second pulse on the same highlight.
		for (int a = 0; a < _listIndexShow.Count; a++) 
		{
			if (mmc_outSides [_listIndexShow [a]] != null) 
			{
				mmc_outSides [_listIndexShow [a]].f_Show ();
			}
		}
	}
}
