using UnityEngine;
using GameApp;
using GameCore.Managers;
using GameData;
using GameData.Enumerators;
using AudioManager;

/// <summary>
/// A selectable animal button on the start scene.
/// </summary>
public class ChooseButtonComponent : MonoBehaviour
{
	#region PUBLIC_FIELDS
	//Тип животного, соотвествующего кнопке
	public AnimalTypes type;
	#endregion

	#region PRIVATE_FIELDS
	//Ссылка на основной страницу
	private IChooseGamePage _page;
	//Ссылка на маску выбора животного
	[SerializeField]
	private C_AnimalSelected mc_animalsSelected;
	#endregion

	#region MONO_METHODS
	private void Start()
	{
		_page = Game.Instance.GetManager<IUIManager>().GetCurrentPage() as IChooseGamePage;
	}


	/// <summary>
	/// Needs a collider on this object. The page handler runs before the mask index is set from the
	/// enum value.
	/// </summary>
	private void OnMouseUpAsButton()
	{
		_page.ButtonClickHandler(type, gameObject);
		mc_animalsSelected.f_SetIndexActive((int)type);
	}
	#endregion


	#region PUBLIC_METHODS
	/// <summary>
	/// Метод для показа зверя
	/// </summary>
	public void f_Show()
	{
		gameObject.SetActive(true);
		// The Animator is enabled again each time the animal is shown.
		GetComponent<Animator>().enabled = true;
	}

	/// <summary>
	/// Метод для скрытия зверя
	/// </summary>
	public void f_Hide()
	{
		gameObject.SetActive(false);
	}
	#endregion
}
