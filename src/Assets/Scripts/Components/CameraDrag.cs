/*
 * Scrolls this object horizontally by mouse drag. A press records the pointer's world x. While the
 * button is held, each pointer move turns the offset from that press point into a target x and
 * restarts a coroutine that eases toward it. The coroutine keeps the view's edge markers inside
 * the room's block points. Releasing the button stops the motion. The current page's camera-follow
 * is paused on press and resumed on release, but only while it reports scrolling. IsDragable must
 * be set true from outside, or the coroutine exits at once.
 */
using System.Collections;
using GameApp;
using GameCore.Managers;
using GameData.Enumerators;
using UnityEngine;

public class CameraDrag : MonoBehaviour
{
    /// <summary>
    /// At most one easing coroutine runs; each pointer move replaces it.
    /// </summary>
    private Coroutine _coroutine;
    private Vector3 _endPosition;
    private Vector3 _startDrag;
    /// <summary>
    /// Last pointer world position, used to skip frames where the pointer has not moved.
    /// </summary>
    private Vector3 _cursorPositionCache;
    private Transform _leftCamPoint;
    private Transform _rightCamPoint;
    private Transform _rightBlockPoint;
    private Transform _leftBlockPoint;

    private ICameraFollowFunctionality _cameraFollow;
    public bool IsDragable { get; set; }
    public bool IsDragging { get; set; }
    void Start()
    {
        // Children marking the view's left and right edges, used to measure its width.
        _leftCamPoint = gameObject.transform.Find("LeftCamPoint");
        _rightCamPoint = gameObject.transform.Find("RightCamPoint");
        // GameObject.Find returns null if these paths are absent, and reading .transform then
        // throws.
        _rightBlockPoint = GameObject.Find("Game/BackgroundHolder/Room/RightBlockPoint").transform;
        _leftBlockPoint = GameObject.Find("Game/BackgroundHolder/Room/LeftBlockPoint").transform;
        IsDragable = false;
        IsDragging = false;
        // The cast yields null if the current page does not implement ICameraFollowFunctionality.
        _cameraFollow = Game.Instance.GetManager<IUIManager>().GetCurrentPage() as ICameraFollowFunctionality;
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Vector3 worldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            // Only x comes from the pointer; y and z keep the object's local values.
            _startDrag = new Vector3(worldPos.x, gameObject.transform.localPosition.y,
                gameObject.transform.localPosition.z); 

            IsDragging = true;

            // Turns following off so the drag is not fought by it.
            if (_cameraFollow.IsScrollingNow() && _cameraFollow.IsFollowing())
            {
                _cameraFollow.SwitchFollowPossibility();
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            StopMyCoroutine();
            IsDragging = false;
            // Turns following back on once the drag ends.
            if (_cameraFollow.IsScrollingNow() && !_cameraFollow.IsFollowing())
            {
                _cameraFollow.SwitchFollowPossibility();
            }
        }

        if (Input.GetMouseButton(0))
        {
            Vector3 worldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            if (_cursorPositionCache != worldPos)
            {
                // _startDrag is not updated during the drag, so the offset is measured from the
                // press point. Example: press at 2, pointer now at 1.5 gives 0.5, so the target is
                // the current x plus 0.5, and dragging left moves the object right.
                float x = _startDrag.x - worldPos.x;
                _endPosition = new Vector3(gameObject.transform.localPosition.x + x,
                    gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);

                // The early return also skips the cache update below.
                if (_startDrag.x == _endPosition.x)
                {
                    return;
                }
                StopMyCoroutine();
                _coroutine = StartCoroutine(MoveToPosition());
            }

            _cursorPositionCache = worldPos;
        }
    }

    private IEnumerator MoveToPosition()
    {
        // Uses exact equality, and Lerp rarely lands exactly on the target. The loop usually ends
        // through StopMyCoroutine, a replacement coroutine or IsDragable turning false.
        while (gameObject.transform.localPosition.x != _endPosition.x)
        {
            if (!IsDragable)
            {
                yield break;
            }
            // Past the right limit, the object steps back 0.01 per frame while the target stays
            // unchanged.
            if (_rightCamPoint.position.x + 0.1f > _rightBlockPoint.position.x)
            {
                gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x - 0.01f,
                    gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
                yield return new WaitForEndOfFrame();
            }
            else if (_leftCamPoint.position.x - 0.1f < _leftBlockPoint.position.x)
            {
                // Past the left limit, the object steps right and the target is reset to the new
                // position.
                gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x + 0.01f,
                    gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
                _endPosition = gameObject.transform.localPosition;
                yield return new WaitForEndOfFrame();
            }
            else
            {
                // Half the view width is (right marker − left marker) / 2. If the target would put
                // the left edge past the block, the object eases instead to block + half width +
                // 0.1. Example: block −10 and half width 3 give −6.9.
                if (_endPosition.x -
                    (_rightCamPoint.transform.position.x - _leftCamPoint.transform.position.x) / 2 <=
                    _leftBlockPoint.position.x)
                {
                    gameObject.transform.localPosition = Vector3.Lerp(gameObject.transform.localPosition,
                        new Vector3(_leftBlockPoint.position.x +
                                    (_rightCamPoint.transform.position.x - _leftCamPoint.transform.position.x) /
                                    2 + 0.1f, _endPosition.y, _endPosition.z), Time.deltaTime * 10f);
                }
                else if (_endPosition.x +
                         (_rightCamPoint.transform.position.x - _leftCamPoint.transform.position.x) / 2 >=
                         _rightBlockPoint.position.x)
                {
                    // Mirror case: block − half width − 0.1, so block 10 and half width 3 give
                    // 6.9.
                    gameObject.transform.localPosition = Vector3.Lerp(gameObject.transform.localPosition,
                        new Vector3(_rightBlockPoint.position.x -
                                    (_rightCamPoint.transform.position.x - _leftCamPoint.transform.position.x) /
                                    2 - 0.1f, _endPosition.y, _endPosition.z), Time.deltaTime * 10f);
                }
                else
                {
                    // The easing factor depends on frame time: at 60 fps it is about 0.17 of the
                    // remaining gap per frame.
                    gameObject.transform.localPosition = Vector3.Lerp(gameObject.transform.localPosition,
                        _endPosition, Time.deltaTime * 10f);
                }

                yield return new WaitForEndOfFrame();
            }
        }

        yield break;
    }

    /// <summary>
    /// Clearing the handle lets the next call see that nothing is running.
    /// </summary>
    public void StopMyCoroutine() {
        if (_coroutine != null)
        {
            StopCoroutine(_coroutine);
            _coroutine = null;
        }
    }

    public bool CheckIsDragging()
    {
        return IsDragging;
    }

    /// <summary>
    /// Stops the easing when the object is destroyed.
    /// </summary>
    private void OnDestroy()
    {
        StopMyCoroutine();
    }
}
