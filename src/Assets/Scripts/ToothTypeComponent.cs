/*
 * Per-object tooth data: a tooth type, a top flag and a tooth number.
 */
using GameCore.Managers;
using UnityEngine;
using GameData;

public class ToothTypeComponent : MonoBehaviour
{
    public GameData.Enumerators.TypeOfTooth typeOfTooth;
    
    public bool isTop = true;
    
    public int numberOfTooth = 1;

    private void Start()
    {
    }

    private void Update()
    {
    }
}
