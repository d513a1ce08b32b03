/*
 * Lets the player turn a bucket of milk into cheese at a vat. Hovering tints the sprite, and when
 * milk is held and the vat is free it offers "Make Cheese". A right click hands the farmer a
 * five-second job whose callback swaps the milk for cheese and an empty bucket.
 */
using System.Collections.Generic;
using UnityEngine;

public class CheeseVat : MonoBehaviour, IClickable
{
    private bool hovering;

    private SpriteRenderer sprite;

    private void Awake()
    {
        sprite = GetComponent<SpriteRenderer>();
    }

    /// <summary>
    /// Cleared when a job is requested and set again by the job's callback or by the farmer's
    /// ReallowInteraction, which also runs on every plain walk.
    /// </summary>
    private bool interactable = true;

    public void AllowInteraction()
    {
        interactable = true;
    }

    public void HoverEnter()
    {
        sprite.color = new Color(0.829f, 0.829f, 0.829f);
        
        hovering = true;
        GameManager.Instance.UserInterface.ShowTileDescription("Cheese Vat", "Used to turn milk into cheese.");
        if (interactable && GameManager.Instance.Inventory.Has("Bucket of Milk"))
        {
            GameManager.Instance.Interaction.ShowInteractionText(transform.position, "Make Cheese");
            // 153/255 is 0.6, so the blue highlight (0, 0.6, 1) replaces the gray tint only when
            // the action is available.
            sprite.color = new Color(0, 153 / 255f, 1f);
        }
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
        if (interactable && GameManager.Instance.Inventory.Has("Bucket of Milk"))
        {
            GameManager.Instance.Interaction.HideInteractionText();

            // While the request is pending, this blocks a second conversion from being started at
            // this vat.
            interactable = false;

            // An empty item name means no working animation plays and Farmer.UsingItem reports
            // false during this job.
            GameManager.Instance.Farmer.AddJob(string.Empty, transform.position, 5f, () =>
            {
                interactable = true;

                GameManager.Instance.Inventory.Remove("Bucket of Milk", 1);
                GameManager.Instance.Inventory.Add("Cheese", 1);

                GameManager.Instance.Inventory.Add("Bucket", 1);
            });
        }
    }
}
