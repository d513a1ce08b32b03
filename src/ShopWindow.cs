/*
 * Keeps the interaction menuOpen flag set while this shop window is active and clears it on close.
 */
using UnityEngine;

public class ShopWindow : MonoBehaviour
{
	private void OnEnable()
	{
		GameManager.Instance.Interaction.menuOpen = true;
	}

	public void CloseShop()
	{
		gameObject.SetActive(false);
		GameManager.Instance.Interaction.menuOpen = false;
	}
}
