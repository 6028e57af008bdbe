using UnityEngine;

public class PusComponent : MonoBehaviour
{
    //на сколько уменьшается гной, когда тампон его впитал
    private Vector3 _scaleStep = new Vector3(0.3f, 0.3f, 0f);

    //сколько раз тампоны уже впитали гной (0 - ещё ни разу)
    public int point;

    public void IncreaseValue()
    {
        point++;
        transform.localScale = transform.localScale - _scaleStep;
    }
}
