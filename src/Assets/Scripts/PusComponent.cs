using UnityEngine;

public class PusComponent : MonoBehaviour
{
    //сколько раз тампоны уже впитали гной (0 - ещё ни разу)
    public int point;

    public void IncreaseValue()
    {
        point++;
    }
}
