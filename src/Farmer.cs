/*
 * Drives the farmer through jobs, each a walk to a location followed by a timed progress bar and a
 * callback. It also handles plain walking that cancels pending jobs, a hunger meter that drains
 * and slows walking when empty, blinking, and the equipped-item display. StartJob chains WalkTo
 * into PerformJob into FinishJob. The end of each job and every plain walk re-enable interaction
 * on tiles, sheep, shop objects, windmills, vats and eggs through ReallowInteraction. Walk is
 * refused while performingJob marks the timed phase.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class Farmer : MonoBehaviour, IClickable
{
    [SerializeField] private SpriteRenderer sprite;
    [SerializeField] private Image jobBar;
    [SerializeField] private Image jobBarFill;
    [SerializeField] private SpriteRenderer hands;

    [SerializeField] private Sprite[] blinkSprites;
    [SerializeField] private Image hungerBar;

    [SerializeField] private CameraMovement cam;

    private Animator animator;

    [SerializeField] private PolygonCollider2D collider;

    /// <summary>
    /// Non-null from StartJob until FinishJob or a Walk, so it counts as busy during both the walk
    /// and the timed phase; performingJob covers only the timed phase.
    /// </summary>
    private FarmerJob currentJob;
    private bool performingJob;

    [SerializeField] private float walkSpeed = 1f;

    private Queue<FarmerJob> jobs = new Queue<FarmerJob>();

    public bool PerformingJob => performingJob;

    private bool interactable = true;

    private bool hovering;

    private float hunger = 100;
    private Color normalHungerColor;

    private void Awake()
    {
        animator = GetComponent<Animator>();
    }

    private void Start()
    {
        // Runs on the GameManager rather than this behaviour, so the StopAllCoroutines calls in
        // StartJob and Walk do not stop blinking.
        GameManager.Instance.StartCoroutine(Blink());

        normalHungerColor = hungerBar.color;
    }

    private void Update()
    {
        // Increase hunger gradually
        if (hunger > 0)
        {
            // Drains 0.2 per second, so a full 100 empties in 500 seconds and turns red at 25
            // after 375 seconds. It can dip slightly below zero on the last frame.
            hunger -= Time.deltaTime / 5;
        }

        hungerBar.fillAmount = hunger / 100;

        // Make bar go red at low levels
        if (hunger <= 25)
        {
            hungerBar.color = Color.red;
        }
        else
        {
            hungerBar.color = normalHungerColor;
        }
    }

    public void AddJob(string item, Vector2 location, float time, Action job)
    {
        // If currently busy, ignore the new job
        if (currentJob != null)
        {
            return;
        }
        
        jobs.Enqueue(new FarmerJob(item, location, time, job));

        // If not currently handling a job, start one
        if (currentJob == null)
        {
            NextJob();
        }
    }

    public bool Working()
    {
        return currentJob != null;
    }

    public bool UsingItem()
    {
        if (currentJob == null)
        {
            return false;
        }

        return !string.IsNullOrEmpty(currentJob.item);
    }
    
    private void NextJob()
    {
        if (jobs.Count == 0)
        {
            // All jobs done
            return;
        }

        StartJob(jobs.Dequeue());
    }

    private void StartJob(FarmerJob job)
    {
        currentJob = job;

        // Cancels any walk in progress before heading to the new location; the timed phase starts
        // only from WalkTo's arrival callback.
        StopAllCoroutines();
        
        StartCoroutine(WalkTo(job.location, () => { StartCoroutine(PerformJob(job, () => { FinishJob(job); })); }));
    }

    private void FinishJob(FarmerJob job)
    {
        currentJob = null;
        
        NextJob();
    }

    public void EquipItem(InventoryItem item)
    {
        if (item == null)
        {
            hands.color = new Color(1f, 1f, 1f, 0f);
        }
        else
        {
            hands.sprite = item.sprite;
            hands.color = Color.white;
        }

        // Adujust some item scales to make them fit Jack's hands nicer
        if (item != null && item.name == "Sheep")
        {
            hands.transform.localScale = new Vector2(0.7f, 0.7f);
        }
        else if (item != null && item.name == "Cow")
        {
            hands.transform.localScale = new Vector2(0.7f, 0.7f);
        }
        else if (item != null && item.name == "Chicken")
        {
            hands.transform.localScale = new Vector2(0.3f, 0.3f);
        }
        else if (item != null && item.name == "Cornish Pasty")
        {
            hands.transform.localScale = new Vector2(0.6f, 0.6f);
        }
        else if (item != null && item.name == "Egg")
        {
            hands.transform.localScale = new Vector2(0.6f, 0.6f);
        }
        else if (item != null && item.name == "Chicken Drumstick")
        {
            hands.transform.localScale = new Vector2(0.6f, 0.6f);
        }
        else if (item != null && item.name == "Tomato")
        {
            hands.transform.localScale = new Vector2(0.6f, 0.6f);
        }
        else if (item != null && item.name == "Cheese")
        {
            hands.transform.localScale = new Vector2(0.6f, 0.6f);
        }
        else if (item != null && item.name == "Potato")
        {
            hands.transform.localScale = new Vector2(0.6f, 0.6f);
        }
        else if (item != null && item.name == "Carrot")
        {
            hands.transform.localScale = new Vector2(0.6f, 0.6f);
        }
        else if (item != null && item.name == "Loaf of Bread")
        {
            hands.transform.localScale = new Vector2(0.7f, 0.7f);
        }
        else
        {
            hands.transform.localScale = new Vector2(1f, 1f);
        }
    }

    private void ReallowInteraction()
    {
        interactable = true;
        
        // Allow interaction with some objects once you've finished a job
        GameManager.Instance.World.MakeAllTilesInteractable();

        GameObject[] sheeps = GameObject.FindGameObjectsWithTag("Sheep");

        foreach (var obj in sheeps)
        {
            Sheep sheep = obj.GetComponent<Sheep>();

            if (sheep)
            {
                sheep.MakeInteractable();
            }
        }

        ShopObject[] shopObjects = FindObjectsOfType<ShopObject>();
        foreach (var o in shopObjects)
        {
            o.AllowInteraction();
        }
        foreach (var o in FindObjectsOfType<WindMill>()) o.AllowInteraction();
        foreach (var o in FindObjectsOfType<CheeseVat>()) o.AllowInteraction();
        foreach (var o in FindObjectsOfType<Egg>()) o.AllowInteraction();
    }
    
    public void Walk(Vector2 pos)
    {
        if (performingJob)
        {
            return;
        }

        // A plain walk re-enables interaction everywhere, releasing objects locked by a job
        // request that was cancelled or dropped.
        ReallowInteraction();
        
        StopAllCoroutines();
        // Drops any job still walking to its location, so its callback never runs.
        jobs.Clear();
        currentJob = null;
        
        StartCoroutine(WalkTo(pos, () => { }));
    }

    private IEnumerator WalkTo(Vector2 pos, Action arrived)
    {
        animator.SetBool("running", true);

        cam.UnbreakCamera();

        while (Vector2.Distance(transform.position, pos) > 0.02f)
        {
            // Set sorting layers based off position
            sprite.sortingOrder = 9 + -(int) transform.position.y;
            hands.sortingOrder = sprite.sortingOrder + 1;

            // Assigning a Vector2 sets z to 0 while walking, and z becomes -0.15 only on arrival.
            // At zero hunger, speed drops to 30 percent.
            transform.position = Vector2.MoveTowards(transform.position, pos,
                Time.deltaTime * (walkSpeed * (hunger > 0 ? 1 : 0.3f)));
            yield return null;
        }

        animator.SetBool("running", false);

        sprite.sortingOrder = 9 + -(int) pos.y;
        hands.sortingOrder = sprite.sortingOrder + 1;
        
        transform.position = new Vector3(transform.position.x, transform.position.y, -0.15f);
        
        arrived();
    }

    public void AllowSelfInteraction(bool on)
    {
        collider.enabled = on;
    }

    private IEnumerator PerformJob(FarmerJob job, Action completed)
    {
        performingJob = true;

        jobBar.gameObject.SetActive(true);
        jobBarFill.fillAmount = 0f;

        if (!string.IsNullOrEmpty(job.item))
        {
            animator.SetBool("working", true);
        }

        float t = 0f;
        while (t < 1f)
        {
            // Progress grows by deltaTime over the job time, so a 5-second job fills the bar in
            // about 5 seconds. A time of zero makes t infinite and ends on the first frame.
            t += Time.deltaTime / job.time;
            jobBarFill.fillAmount = t;
            yield return null;
        }

        animator.SetBool("working", false);

        jobBar.gameObject.SetActive(false);
        performingJob = false;

        // The job's own effect runs first. Then FinishJob clears currentJob and starts any queued
        // job, and only after that is interaction re-enabled.
        job.action();
        completed();

        GameManager.Instance.Interaction.ResetTarget();

        ReallowInteraction();
    }

    private IEnumerator Blink()
    {
        while (true)
        {
            // Waits 4 to 10 seconds, then steps through frames 1, 2 and 3 over 0.25 seconds before
            // frame 0. The array needs at least four entries.
            yield return new WaitForSeconds(Random.Range(4f, 10f));

            sprite.sprite = blinkSprites[1];
            yield return new WaitForSeconds(0.1f);
            sprite.sprite = blinkSprites[2];
            yield return new WaitForSeconds(0.05f);
            sprite.sprite = blinkSprites[3];
            yield return new WaitForSeconds(0.1f);
            sprite.sprite = blinkSprites[0];
        }
    }

    public void HoverEnter()
    {
        GameManager.Instance.UserInterface.ShowTileDescription("Farmer Jack", "A blimmin' good farmer I am, been 'ere in Cornwall all me life.");
        sprite.color = new Color(0.829f, 0.829f, 0.829f);

        // While a pasty job is pending, the description and gray tint still show, but no action is
        // offered.
        if (!interactable)
        {
            return;
        }
        
        hovering = true;
        
        if (GameManager.Instance.Inventory.EquippedItem() == "Cornish Pasty")
        {
            sprite.color = new Color(0, 153/255f, 1f);
            GameManager.Instance.Interaction.ShowInteractionText(transform.position, "Eat Pasty");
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
    }

    public void RightClickDown()
    {
        if (GameManager.Instance.Inventory.EquippedItem() == "Cornish Pasty")
        {
            GameManager.Instance.Interaction.HideInteractionText();
            
            interactable = false;
            
            // The non-empty item name turns on the working animation and makes UsingItem true for
            // the five seconds.
            GameManager.Instance.Farmer.AddJob("Cornish Pasty", transform.position, 5f, () =>
            {
                interactable = true;

                GameManager.Instance.Inventory.Remove("Cornish Pasty", 1);

                hunger = 100;

                // Re-runs HoverEnter if the cursor is still over the farmer, so the prompt
                // reflects whether another pasty is equipped.
                if (hovering)
                {
                    HoverEnter();
                }
            });
        }
    }
}
