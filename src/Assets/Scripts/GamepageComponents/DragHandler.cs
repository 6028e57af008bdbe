/*
 * Base drag behaviour for gameplay tools: a press or drag start pulls the object toward the
 * pointer and poses it, drag events keep it following, and release sends it home, where arrival
 * reports a phase end to the gameplay page. Subclasses hook in through Init, StartDrugAction,
 * DrugingAction and EndDrugAction. Two coroutine handles are shared: _moveCoroutine follows the
 * pointer and _coroutine runs the return, and each handler stops the one it supersedes. _canDrag
 * blocks the three drag handlers while a return runs, and many poses and destinations are picked
 * by the GameObject's name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using GameCore.Managers;
using GameApp;
using AudioManager;

/// <summary>
/// Класс перемещения критических инструментов
/// </summary>
public class DragHandler : MonoBehaviour,
	IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerDownHandler, IPointerUpHandler
{
	#region PROTECTED_FIELDS
	//Два вектора определяющие начальную позицию, девиацией которой есть смещение гаждета
	protected Vector3 _screenPoint;
	/// <summary>
	/// _screenPoint keeps the object's screen depth from drag start so pointer positions convert to
	/// world points at that depth; _offset is added to each converted point and OnBeginDrag resets
	/// it to zero, so the pivot goes straight under the pointer.
	/// </summary>
	protected Vector3 _offset;
	//Угол на который поворачивается гаджет под пальцем
	protected Vector3 _angelForToolInUse = new Vector3(0f, 0f, 20f);
	//Ссылка на страницу геймплея
	protected IGamepageFunctionality _gameplay;
	//Слой гаджета в обычном состоянии
	protected int _baseLayer;
	//Слой гаджета в моммент использования
	protected int _drugLayer = -10;
	//Coroutine в целом
	protected Coroutine _coroutine;
	//Coroutine перемещения из начального положения в точку, в которой находится палец
	protected Coroutine _moveCoroutine;
	//Спрайт, используемый для определения слоя
	protected SpriteRenderer _sprite;
	//Начальный угол гаджета
	protected Vector3 _startPositionAngle = new Vector3(0, 0, 0);
	//Сслыка на менеджер таймера
	protected ITimerManager _timer;
	#endregion

	#region PRIVATE_FIELDS
	//Скорость возвращения на начальное положение
	private float _backSpeedMotion = 5f;
	//Скорость следования за пальцем
	private float _speed = 15f;
	//Можно ли перемещать объект, пока он в состоянии покоя
	private bool _canDrag = true;
	//ИМЯ точки, в которой расположены болшинство инструментов
	private string TOOTHBRUSH_POINT = "ToothbrashPointer";
	#endregion

	#region PUBLIC_FIELDS
	//Можно ли использовать инструмент
	public bool isDragActive = true;
	#endregion

	#region MONO_METHODS
	/// <summary>
	/// The page and timer are resolved before the virtual Init runs, so overrides can use
	/// _gameplay; an override that skips base Init must set _sprite and _baseLayer itself if the
	/// base StartDrugAction, EndDrugAction or the XrayScreen case will touch them.
	/// </summary>
	private void Start()
	{
		_gameplay = Game.Instance.GetManager<IUIManager>().GetCurrentPage() as IGamepageFunctionality;
		_timer = Game.Instance.GetManager<ITimerManager>();
		Init();
	}
	#endregion

	/// <summary>
	/// Coroutine перемещения в начальную позицию
	/// </summary>
	/// <param name="startPosition">Начальная позиция</param>
	/// <returns></returns>
	protected IEnumerator MoveToStartPosition(Vector3 startPosition)
	{
		// Loops until local x and y are each within 0.001 of the target; z is not compared.
		// Example: 5.5 units away at 60 fps, each step is 5 * 5.5 / 60, about 0.46, so roughly 12
		// frames.
		while (gameObject.transform.localPosition.x > startPosition.x + 0.001f ||
				gameObject.transform.localPosition.x < startPosition.x - 0.001f ||
				gameObject.transform.localPosition.y > startPosition.y + 0.001f ||
				gameObject.transform.localPosition.y < startPosition.y - 0.001f)
		{
			// The flag turns false only when a move is needed, so an object already at home never
			// blocks input. StartCoroutine runs this body up to the first yield at once, so the
			// flag is already false when the starting call returns.
			_canDrag = false;
			// Vector2.MoveTowards works on x and y only, so each written position has z of 0 until
			// the final snap.
			gameObject.transform.localPosition =
				Vector2.MoveTowards(gameObject.transform.localPosition, startPosition, _backSpeedMotion * Time.deltaTime * 5.5f);
			yield return new WaitForEndOfFrame();
		}
		// The exact snap restores the target's z as well.
		gameObject.transform.localPosition = startPosition;
		_canDrag = true;
		C_Audio.f_PlayOneShot(SamplesName.Sound_Drop);
		// StoneTool reports phase 2 in the gorilla scene and 1 elsewhere; any name not listed
		// reports nothing.
		switch (gameObject.name)
		{
			case "Zond": case "Toothbrush_Lion": case "Toothbrush_Gippo": case "Toothbrush_Gorilla":
				_gameplay.PhaseEnded(1); break;
			case "StoneTool":
				if (Game.Instance.GetManager<ISceneManager>().GetCurrentScene() == GameData.Enumerators.GameScene.GORILLA_SCENE)
				{
					_gameplay.PhaseEnded(2);
				}
				else
				{
					_gameplay.PhaseEnded(1);
				}
				break;
			case "DentClip": _gameplay.PhaseEnded(2); break;
			case "LaserTool": _gameplay.PhaseEnded(3); break;
			case "PolishingMachine": case "Knife": _gameplay.PhaseEnded(4); break;
			case "Spray": _gameplay.PhaseEnded(5); break;
		}
		yield break;
	}
	/// <summary>
	/// Метод, запускаемый при начале перемещения
	/// </summary>
	/// <param name="eventData"></param>
	public void OnBeginDrag(PointerEventData eventData)
	{

		if (!_canDrag)
			return;

		// The override runs before any coroutine is stopped or started.
		StartDrugAction();

		// Both a pending return and an earlier follow are cancelled, so only the new follow moves
		// the object.
		if (_coroutine != null)
		{
			StopCoroutine(_coroutine);
			_coroutine = null;
		}
		if (_moveCoroutine != null)
		{
			StopCoroutine(_moveCoroutine);
			_moveCoroutine = null;
		}

		_screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
		_offset = Vector3.zero;
		// The pupils track this object until OnEndDrag clears the target.
		_gameplay.SetPupilsTarget(gameObject);
		// Reads Input.mousePosition instead of eventData because OnPointerDown passes null here.
		Vector3 newPosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, _screenPoint.z);
		Vector3 worldPosition = Camera.main.ScreenToWorldPoint(newPosition) + _offset;
		// Easing toward the pointer starts right away, before any movement.
		_moveCoroutine = StartCoroutine(MoveToPoint(worldPosition));
		// This switch runs after StartDrugAction, so for a listed name its rotation and scale
		// replace whatever the override set.
		switch (gameObject.name)
		{
			case "Toothbrush": case "Toothbrush_Gippo": case "Toothbrush_Gorilla": case "Toothbrush_Lion":
				// Flags the brush as held on its ToothbrashPointer child; OnEndDrag clears it.
				transform.Find(TOOTHBRUSH_POINT).GetComponent<BrushComponent>().isInHand = true;
				gameObject.transform.eulerAngles = _angelForToolInUse;
				gameObject.transform.localScale = Vector3.one;
				break;
			case "NewTooth":
				gameObject.transform.localScale = new Vector2(1.1f, 1.1f);
				break;
			case "Breckets":
				GetComponent<BrecketComponent>().isInHand = true;
				gameObject.transform.localScale = new Vector2(1.4f, 1.4f);
				break;
			case "XrayScreen":
				gameObject.transform.eulerAngles = _angelForToolInUse;
				gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
				// These cases also turn isDragActive back on, which OnDrag needs before it moves
				// anything.
				isDragActive = true;
				// Because this is set after StartDrugAction, -6 replaces the held sorting order
				// for this object.
				_sprite.sortingOrder = -6;
				break;
			case "Spray":
				gameObject.transform.eulerAngles = _angelForToolInUse;
				gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
				isDragActive = true;
				break;
			case "PlombaTool":
				gameObject.transform.eulerAngles = new Vector3(0, 0, 143);
				gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
				isDragActive = true;
				break;
			case "Syringe":
				gameObject.transform.eulerAngles = new Vector3(0f, 0f, 165f);
				gameObject.transform.localScale = new Vector3(1, 1, 1);
				break;
			case "StoneTool": case "Ultraviolettool":
				gameObject.transform.eulerAngles = _angelForToolInUse;
				gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
				break;
			default:
				gameObject.transform.eulerAngles = _angelForToolInUse;
				gameObject.transform.localScale = Vector3.one;
				break;
		}
	}

	//Метод, запускаемый при перемещении
	public void OnDrag(PointerEventData eventData)
	{

		if (!_canDrag)
			return;

		if (_coroutine != null)
		{
			StopCoroutine(_coroutine);
			_coroutine = null;
		}
		// With isDragActive false the object stays put and DrugingAction is not called.
		if (isDragActive)
		{
			var newPosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, _screenPoint.z);
			Vector3 worldPosition = Camera.main.ScreenToWorldPoint(newPosition) + _offset;
			if (_moveCoroutine != null)
			{
				StopCoroutine(_moveCoroutine);
			}
			// AirToolDragger is placed on the pointer at once instead of eased, so the clamp in
			// DrugingAction acts on its real position; every other object restarts the eased
			// follow toward the newest point.
			if(gameObject.name=="AirToolDragger")
			{
				gameObject.transform.position = worldPosition;
			}
			else
			{
				_moveCoroutine = StartCoroutine(MoveToPoint(worldPosition));
			}
			DrugingAction();
		}
	}

	/// <summary>
	/// Coroutine перемещения в точку, а которой расположен палец
	/// </summary>
	/// <param name="targetPosition">Точка, в которой расположен палец</param>
	/// <returns></returns>
	protected IEnumerator MoveToPoint(Vector3 targetPosition)
	{
		// Unity's Vector3 inequality has a small tolerance, so the loop ends once the object is
		// close enough. Each frame covers deltaTime * 15 of the gap; at 60 fps that is 0.25,
		// leaving three quarters.
		while (transform.position != targetPosition)
		{
			// StopAllCoroutines halts every coroutine on this component, this loop included, so a
			// set return handle ends following as well.
			if (_coroutine != null)
			{
				StopAllCoroutines();
				_coroutine = null;
			}

			transform.position = Vector3.Lerp(
				transform.position,
				targetPosition,
				Time.deltaTime * _speed);

			yield return new WaitForEndOfFrame();
		}
		yield break;
	}

	/// <summary>
	/// Метод, запускаемый при окончании перемещения
	/// </summary>
	/// <param name="eventData"></param>
	public void OnEndDrag(PointerEventData eventData)
	{

		// This also makes a second end call return early once the first has started a return.
		if (!_canDrag)
			return;

		// Стопаем перремещение
		if (_moveCoroutine != null)
		{
			// Stopping the follow leaves the object at its last eased point.
			StopCoroutine(_moveCoroutine);
			_moveCoroutine = null;
		}
		// EndDrugAction runs before the switch, so where they overlap, such as the DentClip and
		// PlombaTool angles, the per-name values below win.
		EndDrugAction();
		_gameplay.SetPupilsTarget(null);

		// The return starts first and the resting scale is applied at once, not animated.
		// NewTooth, Tampon and Breckets head to a startPosition held on their own components, and
		// the rest head to the position stored under the object name.
		switch (gameObject.name)
		{
			case "Toothbrush": case "Toothbrush_Gippo": case "Toothbrush_Gorilla":case "Toothbrush_Lion":
				transform.Find(TOOTHBRUSH_POINT).GetComponent<BrushComponent>().isInHand = false;
				_coroutine = StartCoroutine(MoveToStartPosition(GameData.PositionHolder.GetPositionByName(gameObject.name)));
				gameObject.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
				break;
			case "NewTooth":
				_coroutine = StartCoroutine(MoveToStartPosition(gameObject.transform.Find("SetObj").GetComponent<TeethComponent>().startPosition));
				gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
				break;
			case "Tampon":
				_coroutine = StartCoroutine(MoveToStartPosition(gameObject.GetComponent<TamponComponent>().startPosition));
				gameObject.transform.localScale = new Vector3(0.9f, 0.9f, 1f);
				break;
			case "Breckets":
				GetComponent<BrecketComponent>().isInHand = false;
				_coroutine = StartCoroutine(MoveToStartPosition(gameObject.GetComponent<BrecketComponent>().startPosition));
				gameObject.transform.localScale = new Vector3(1.2f, 1.2f, 1f);
				break;
			case "DentClip":
				DentClipComponent dentClip = transform.Find("CollisionObject").GetComponent<DentClipComponent>();
				// A clip that cannot return stays where it was dropped, tilted to the in-use
				// angle.
				if (dentClip.canReturn)
				{
					_coroutine = StartCoroutine(MoveToStartPosition(GameData.PositionHolder.GetPositionByName(gameObject.name)));
					gameObject.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
				}
				else
				{
					gameObject.transform.eulerAngles = _angelForToolInUse;
				}
				break;
			case "XrayScreen":
			// These names stay where dropped; no return starts here, so any return has to come
			// from an EndDrugAction override.
			case "AirToolDragger":
			case "WaterAndAirTool":
				break;
			case "PlombaTool":
				PlombaToolComponent plombaToolComponent = transform.Find("Spoon/Gel").GetComponent<PlombaToolComponent>();
				// The filling tool goes home only when its gel component does not ask to ignore
				// this drag end.
				if (!plombaToolComponent.IsIgnoreEndOfDrag)
				{
					_coroutine = StartCoroutine(MoveToStartPosition(GameData.PositionHolder.GetPositionByName(gameObject.name)));
					gameObject.transform.eulerAngles = new Vector3(0, 0, 143);
					gameObject.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
				}
				break;
			case "StoneTool":
			case "Ultraviolettool":
				_coroutine = StartCoroutine(MoveToStartPosition(GameData.PositionHolder.GetPositionByName(gameObject.name)));
				gameObject.transform.localScale = new Vector3(0.6f, 0.6f, 1f);
				break;
			default:
				_coroutine = StartCoroutine(MoveToStartPosition(GameData.PositionHolder.GetPositionByName(gameObject.name)));
				gameObject.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
				break;

		}
	}

	/// <summary>
	/// Метод, запускаемый при инициализации 
	/// </summary>
	public virtual void Init()
	{
		// The default setup reads the renderer on this same object and records its order as the
		// base layer.
		_sprite = GetComponent<SpriteRenderer>();
		_baseLayer = _sprite.sortingOrder;
		_gameplay = Game.Instance.GetManager<IUIManager>().GetCurrentPage() as IGamepageFunctionality;
	}

	/// <summary>
	/// Метод, запускаемый при начале использования гаджета
	/// </summary>
	public virtual void StartDrugAction()
	{
		_sprite.sortingOrder = _drugLayer;
	}

	/// <summary>
	/// Метод, запускаемый при окончании использования гаджета
	/// </summary>
	public virtual void EndDrugAction()
	{
		// Rotation goes back to the zero vector along with the base sorting order.
		gameObject.transform.eulerAngles = _startPositionAngle;
		_sprite.sortingOrder = _baseLayer;
	}
	/// <summary>
	/// Метод, запускаемый при перемещении
	/// </summary>
	public virtual void DrugingAction()
	{

	}

	#region PUBLIC_METHODS
	/// <summary>
	/// Метод, запускаемый при нажатии на гаджет
	/// </summary>
	/// <param name="eventData"></param>
	public void OnPointerDown(PointerEventData eventData)
	{
		// A press starts the drag at once, so the tool jumps toward the pointer without waiting
		// for movement; when OnBeginDrag also fires, the start logic runs again and restarts the
		// follow.
		C_Audio.f_PlayOneShot(SamplesName.Sound_Rotate);
		OnBeginDrag(null);
	}

	/// <summary>
	/// Метод, запускаедый при окончании нажатия на гаджет
	/// </summary>
	/// <param name="eventData"></param>
	public void OnPointerUp(PointerEventData eventData)
	{
		// A release ends the drag even without movement; when OnEndDrag also fires, whichever
		// comes second returns early if the first started a return.
		OnEndDrag(null);
	}
	/// <summary>
	/// Останавливает все coroutine
	/// </summary>
	public void StopMyCoroutins()
	{
		// This lets outside callers stop both handles; _canDrag is left as it is.
		if (_coroutine != null)
		{
			StopCoroutine(_coroutine);
			_coroutine = null;
		}
		if (_moveCoroutine != null)
		{
			StopCoroutine(_moveCoroutine);
			_moveCoroutine = null;
		}
	}
	#endregion
}
