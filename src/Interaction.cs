/*
 * Finds the IClickable under the mouse each frame, sends it hover enter and exit events as the
 * target changes, and forwards left or right clicks to it. While the pointer is over UI, a menu is
 * open or nothing is hit, the current target gets a hover exit and is cleared. Other code also
 * shows and hides a floating text label.
 */
using UnityEngine;
using UnityEngine.UI;

public class Interaction : MonoBehaviour
{
    [SerializeField] private GameObject interactionUi;
    private Text interactionUiText;
    private Camera cam;
    private RaycastHit2D hit;
    private IClickable target;
    private bool overUi;
    public bool menuOpen;

    private void Awake()
    {
        cam = Camera.main;
        // Needs a Text component on the first child of interactionUi; otherwise interactionUiText
        // stays null.
        interactionUiText = interactionUi.transform.GetChild(0).GetComponent<Text>();
        interactionUiText.text = string.Empty;
    }

    public void ShowInteractionText(Vector2 pos, string text)
    {
        interactionUi.transform.position = pos;
        interactionUiText.text = text;
    }

    public void HideInteractionText()
    {
        // Clears only the text; the label keeps its last position.
        interactionUiText.text = string.Empty;
    }

    public void OverUi(bool over)
    {
        overUi = over;
    }

    /// <summary>
    /// Sends HoverExit and then HoverEnter to the current target so it can redraw its hover state
    /// after an item change.
    /// </summary>
    public void ItemUpdated()
    {
        if (target != null)
        {
            target.HoverExit();
            target.HoverEnter();
        }
    }

    public void ResetTarget()
    {
        if (target != null) target.HoverExit();
        target = null;
    }

    // Update is called once per frame
    void Update()
    {
        // With a zero direction, the raycast only tests colliders at the mouse's world point.
        hit = Physics2D.Raycast(cam.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

        if (!overUi && !menuOpen && hit.collider)
        {
            var clickable = hit.collider.gameObject.GetComponent<IClickable>();
            // This check is also true when the hit collider has no IClickable; the old target then
            // gets HoverExit and target becomes null.
            if (clickable != target)
            {
                target?.HoverExit();
                target = clickable;
                target?.HoverEnter();
            }

            // Only one click is handled per frame, and the left button wins if both go down
            // together.
            if (Input.GetMouseButtonDown(0) && target != null)
            {
                target.LeftClickDown();
            }
            else if (Input.GetMouseButtonDown(1) && target != null)
            {
                target.RightClickDown();
            }
            return;
        }

        target?.HoverExit();
        target = null;
    }
}
