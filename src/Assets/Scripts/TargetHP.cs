/*
 * Holds a hit-point count starting at 400. DecreaseHP subtracts the damage and returns true once
 * the count is zero or below.
 */
using GameCore.Managers;
using UnityEngine;

public class TargetHP : MonoBehaviour
{
    private int _hp = 400;

    public bool DecreaseHP(int damage)
    {
        _hp -= damage;
        if(_hp <= 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public int GetHP()
    {
        return _hp;
    }
}
