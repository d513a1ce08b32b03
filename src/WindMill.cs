/*
 * A windmill that spins its blades every frame and lets the farmer turn carried wheat into bread.
 * Hovering tints the sprite and shows its tile text; when baking is possible it turns blue and
 * shows a "Bake Bread" prompt. A left click walks the farmer over, and a right click queues a
 * baking job. The interactable flag blocks a second job until the first one's callback runs.
 */
using UnityEngine;
public class WindMill : MonoBehaviour, IClickable
{
    private bool hovering;
    private SpriteRenderer sprite;
    [SerializeField] private Transform blades;
    private bool interactable = true;
    [SerializeField] private float spinSpeed = 1;

    private void Awake() {
        sprite = GetComponent<SpriteRenderer>();    
    }

    void Update() {
        // Spins about the z axis at spinSpeed degrees per second.
        blades.transform.Rotate(Vector3.forward * Time.deltaTime * spinSpeed);
    }

    public void AllowInteraction()
    {
        interactable = true;
    }

    public void HoverEnter()
    {
        sprite.color = new Color(0.829f, 0.829f, 0.829f);
        hovering = true;
        GameManager.Instance.UserInterface.ShowTileDescription("Windmill", "Used to turn wheat into bread.");
        if(interactable && GameManager.Instance.Inventory.Has("Wheat"))
        {
            GameManager.Instance.Interaction.ShowInteractionText(transform.position, "Bake Bread");
            sprite.color = new Color(0f, 0.6f, 1f);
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
        if(interactable && GameManager.Instance.Inventory.Has("Wheat"))
        {
            GameManager.Instance.Interaction.HideInteractionText();
            interactable = false;
            // Job length scales with the wheat count: 4 wheat gives 1.5 × 4 = 6. Baking and
            // re-enabling happen only in the completion callback.
            GameManager.Instance.Farmer.AddJob(string.Empty, transform.position, 1.5f * GameManager.Instance.Inventory.NumberOf("Wheat"),
            () => {
                interactable = true;
                GameManager.Instance.Inventory.CookBread();
            });
        }
    }
}
