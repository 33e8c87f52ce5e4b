/*
 * On press-down, passes this button's item and its buying flag to the shop view as the active
 * item.
 */
using UnityEngine;

public class StoreButton : MonoBehaviour 
{

	public Item item;
	public bool IsBuying;

	public void OnPress(bool IsDown)
	{
		if (IsDown) 
		{
			ShopView view = MonoSingleton<ViewManager> .Instance.AccessView (ViewType.Shop) as ShopView;
			view .SetActiveItem (item,IsBuying);
		}
	
	}

}
