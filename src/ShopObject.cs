/*
 * Clickable world object for a shop. Hovering always shows its title and description, but shows
 * the "Enter Shop" prompt and blue tint only while interaction is allowed. A right click queues a
 * farmer job at the object, and the job's callback opens the shop identified by shopId.
 */
using UnityEngine;

public class ShopObject : MonoBehaviour, IClickable
{
	private bool hovering;
	private bool interactable = true;
	private SpriteRenderer sprite;

	[SerializeField]
	private int shopId;
	[SerializeField]
	private string title = "Tools Shop";
	[SerializeField]
	private string desc = "Top of the line tools and hardware, now open 24/7! (Except Sundays.)";

	private void Awake()
	{
		sprite = GetComponent<SpriteRenderer>();
	}

	public void AllowInteraction()
	{
		interactable = true;
	}

	public void HoverEnter()
	{
		sprite.color = new Color(0.829f, 0.829f, 0.829f);
		hovering = true;
		GameManager.Instance.UserInterface.ShowTileDescription(title, desc);

		// The grey tint set above remains when interaction is blocked.
		if (!interactable) return;

		GameManager.Instance.Interaction.ShowInteractionText(transform.position, "Enter Shop");
		sprite.color = new Color(0, 0.6f, 1);
	}

	public void HoverExit()
	{
		hovering = false;
		sprite.color = Color.white;
		GameManager.Instance.Interaction.HideInteractionText();
	}

	public void LeftClickDown()
	{
		GameManager.Instance.Farmer.Walk(transform.position);
	}

	public void RightClickDown()
	{
		if (interactable)
		{
			GameManager.Instance.Interaction.HideInteractionText();
			// Interaction stays off until the job's callback runs, so repeated right clicks cannot
			// queue several jobs.
			interactable = false;
			GameManager.Instance.Farmer.AddJob(string.Empty, transform.position, .2f, () => {
				interactable = true;
				GameManager.Instance.Shop.OpenShop(shopId);
			});
		}
	}
}
