/*
 * Makes an egg a pickup: hovering always offers "Pickup Egg", and a right click asks the farmer to
 * walk over and run a 0.1-second job. That job's callback adds one Egg to the inventory and
 * destroys this object.
 */
using UnityEngine;

public class Egg : MonoBehaviour, IClickable
{
    private bool hovering;
    
    private SpriteRenderer sprite;

    private void Awake()
    {
        sprite = GetComponent<SpriteRenderer>();
    }

    private bool interactable = true;

    public void AllowInteraction()
    {
        interactable = true;
    }

    public void HoverEnter()
    {
        sprite.color = new Color(0.829f, 0.829f, 0.829f);
        
        hovering = true;
        GameManager.Instance.UserInterface.ShowTileDescription("Egg", "A chicken has been here!");
        GameManager.Instance.Interaction.ShowInteractionText(transform.position, "Pickup Egg");
        
        sprite.color = new Color(0, 153 / 255f, 1f);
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
            
            // Blocks a second pickup request while the first is pending. If the farmer drops the
            // job, the flag stays false until the farmer's ReallowInteraction resets it.
            interactable = false;

            GameManager.Instance.Farmer.AddJob(string.Empty, transform.position, 0.1f, () =>
            {
                interactable = true;
                
                GameManager.Instance.Inventory.Add("Egg", 1);

                // Unity applies Destroy at the end of the frame, after the inventory has been
                // updated.
                Destroy(gameObject);
            });
        }
    }
}
