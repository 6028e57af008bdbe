using UnityEngine;

public class PupilsController : MonoBehaviour
{
    //насколько зрачок может отойти от центра глаза
    private const float RADIUS = 0.1f;

    private float _speed = 1f;

    //центр глаза: начальная позиция зрачка
    private Vector3 _startPosition;

    //за чем следит зрачок (null - смотрит прямо)
    private GameObject _target;

    private void Start()
    {
        _startPosition = transform.localPosition;
    }

    private void Update()
    {
        Vector3 position = _startPosition;

        if (_target != null)
        {
            Vector3 direction = _target.transform.position - transform.parent.position;
            // Z is dropped so the pupil moves only in the eye plane and the clamp measures x and y
            // alone.
            direction.z = 0f;
            // A target 5 units away still shifts the pupil only 0.1 from centre.
            position = _startPosition + Vector3.ClampMagnitude(direction, RADIUS);
        }

        transform.localPosition = Vector3.MoveTowards(transform.localPosition, position, Time.deltaTime * _speed);
    }

    public void SetTarget(GameObject target)
    {
        _target = target;
    }
}
