/*
 * Drives one farm animal, a sheep unless the cow or chicken flag is set. It idles, wanders and
 * blinks through chained coroutines, and it reacts to the cursor and to right clicks. Wait records
 * the resting spot as origin, pauses 7 to 10 seconds and starts Wander. Wander walks to a nearby
 * tile and starts Wait again, so the loop runs until StopAllCoroutines breaks it. Blink runs
 * alongside, showing frames from whichever set blinkSprites points at. Right clicks queue farmer
 * jobs whose callbacks shear, milk or kill the animal, and Invoke timers regrow wool, refill milk
 * and lay eggs.
 */
using System.Collections;
using UnityEngine;

public class Sheep : MonoBehaviour, IClickable
{
	[SerializeField] private SpriteRenderer sprite;
	[SerializeField] float minGrowTime = 30;
	[SerializeField] float maxGrowTime = 60;
	[SerializeField] bool cow = false;
	[SerializeField] bool chicken = false;

	[SerializeField] Sprite normal;
	[SerializeField] Sprite shawn;

	/// <summary>
	/// Points at either the normal or the shorn frame set. Blink reads it at every frame change, so
	/// swapping it changes the look without a restart. Each set needs at least four frames, and
	/// index 0 is the open-eyed frame.
	/// </summary>
	private Sprite[] blinkSprites;
	[SerializeField] Sprite[] blinkShawnSprites;
	[SerializeField] Sprite[] blinkNormalSprites;

	private Animator animator;
	private bool hovering;

	/// <summary>
	/// False while a farmer job for this animal is queued, so HoverEnter ignores the pointer until
	/// the job's callback runs.
	/// </summary>
	private bool interactable = true;
	private bool naked = false;
	/// <summary>
	/// Starts true, so a cow can be milked at once. Milk clears it and PrepareMilk sets it again
	/// after a random delay.
	/// </summary>
	private bool hasMilk = true;
	[SerializeField] float walkSpeed = .9f;
	/// <summary>
	/// Home point for walks. Wait overwrites it with the current position each time the animal
	/// comes to rest.
	/// </summary>
	private Vector2 origin;

	[SerializeField] GameObject egg;

	private void Awake()
	{
		animator = GetComponent<Animator>();
	}

	void Start()
	{
		blinkSprites = blinkNormalSprites;
		StartCoroutine(Blink());
		origin = transform.position;
		StartCoroutine(Wait());
		// Lower objects draw on top. At y = -3.4 the cast truncates to -3, giving order 8 + 3 =
		// 11.
		sprite.sortingOrder = 8 + (-(int)this.transform.position.y);

		if (chicken)
		{
			// LayEgg schedules itself again, so a chicken keeps laying one egg every minGrowTime
			// to maxGrowTime seconds.
			Invoke("LayEgg", Random.Range(minGrowTime, maxGrowTime));
		}
	}

	public void Shear()
	{
		if (cow == true || chicken == true)
		{
			return;
		}

		// This halts any walk in progress and the blink. Both are restarted below with the shorn
		// frames, and the running flag is cleared because the walk may have ended mid-step.
		StopAllCoroutines();
		sprite.sprite = shawn;
		blinkSprites = blinkShawnSprites;
		Invoke("Grow", Random.Range(minGrowTime, maxGrowTime));
		this.naked = true;
		GameManager.Instance.Inventory.Remove("Shears", 10, false);
		// Integer Random.Range excludes the upper bound, so this adds 1 or 2 wool.
		GameManager.Instance.Inventory.Add("Wool", Random.Range(1, 3));

		StartCoroutine(Blink());

		animator.SetBool("running", false);
		StartCoroutine(Wait());
	}

	public void PrepareMilk()
	{
		hasMilk = true;
	}

	void LayEgg()
	{
		var egg = Instantiate(this.egg, this.transform.position, Quaternion.identity).GetComponent<Transform>();
		// Only z is changed, to -0.2. The egg keeps the animal's x and y.
		egg.position = new Vector3(egg.position.x, egg.position.y, -0.2f);
		Invoke("LayEgg", Random.Range(minGrowTime, maxGrowTime));
	}

	void Milk()
	{
		hasMilk = false;

		// The empty bucket is swapped for a full one, which is then equipped. HoverEnter offers
		// milking again only once a plain bucket is equipped and PrepareMilk has run.
		GameManager.Instance.Inventory.Remove("Bucket", 1, true);
		GameManager.Instance.Inventory.Add("Bucket of Milk", 1);
		GameManager.Instance.Inventory.Equip("Bucket of Milk");

		Invoke("PrepareMilk", Random.Range(minGrowTime, maxGrowTime));
	}
	public void MakeInteractable()
	{
		this.interactable = true;
	}

	void Grow()
	{
		if (cow == true || chicken == true)
		{
			return;
		}

		// The same restart as in Shear, this time with the woolly frames.
		StopAllCoroutines();


		naked = false;
		sprite.sprite = normal;
		blinkSprites = blinkNormalSprites;
		StartCoroutine(Blink());
		animator.SetBool("running", false);
		StartCoroutine(Wait());
	}

	IEnumerator Blink()
	{
		while (true)
		{
			yield return new WaitForSeconds(Random.Range(4f, 10f));

			// One blink takes 0.5 seconds: frames 1, 2 and 3, then back to frame 0.
			sprite.sprite = blinkSprites[1];
			yield return new WaitForSeconds(.2f);

			sprite.sprite = blinkSprites[2];
			yield return new WaitForSeconds(.1f);

			sprite.sprite = blinkSprites[3];
			yield return new WaitForSeconds(.2f);

			sprite.sprite = blinkSprites[0];
		}
	}

	public void HoverEnter()
	{
		// Hovering is ignored while a job is pending, so the highlight and prompt can't reappear
		// mid-job.
		if (!interactable)
		{
			return;
		}
		hovering = true;

		if (chicken)
		{
			GameManager.Instance.UserInterface.ShowTileDescription("Chicken", "Lays eggs and tastes good.");
			if (GameManager.Instance.Inventory.EquippedItem() == "Butcher's Knife")
			{
				// The blue tint marks that a right click will act. Each such branch returns early,
				// so the grey tint at the end applies only when no action fits the equipped item.
				sprite.color = new Color(0, .6f, 1);
				GameManager.Instance.Interaction.ShowInteractionText(this.transform.position, "Kill Chicken");
				return;
			}
		}
		else if (cow)
		{
			if (!hasMilk)
				GameManager.Instance.UserInterface.ShowTileDescription("Cow", "Currently constructing milk in its udders.");
			else
				GameManager.Instance.UserInterface.ShowTileDescription("Cow", "Ready to be milked (requires a bucket)!");

			if (hasMilk && GameManager.Instance.Inventory.EquippedItem() == "Bucket")
			{
				sprite.color = new Color(0, .6f, 1);
				GameManager.Instance.Interaction.ShowInteractionText(this.transform.position, "Milk Cow");
				return;
			}
			else if (GameManager.Instance.Inventory.EquippedItem() == "Butcher's Knife")
			{
				sprite.color = new Color(0, .6f, 1);
				GameManager.Instance.Interaction.ShowInteractionText(this.transform.position, "Kill Cow");
				return;
			}
		}
		else
		{
			if (!naked)
				GameManager.Instance.UserInterface.ShowTileDescription("Sheep", "Can be havested with shears to get wool, or killed for meat.");
			else
				GameManager.Instance.UserInterface.ShowTileDescription("Sheep", "Working hard to grow some wool.");

			if (!naked && GameManager.Instance.Inventory.EquippedItem() == "Shears")
			{
				sprite.color = new Color(0, .6f, 1);
				GameManager.Instance.Interaction.ShowInteractionText(this.transform.position, "Shear Sheep");
				return;
			}
			else if (GameManager.Instance.Inventory.EquippedItem() == "Butcher's Knife")
			{
				sprite.color = new Color(0, .6f, 1);
				GameManager.Instance.Interaction.ShowInteractionText(this.transform.position, "Kill Sheep");
				return;
			}
		}

		// Reached when no action fits, including for a chicken while anything other than the knife
		// is equipped.
		sprite.color = new Color(.829f, .829f, .829f);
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

	/// <summary>
	/// Each action hides the prompt, blocks hovering and queues a farmer job with the equipped
	/// tool. The callback does the actual work when that job completes.
	/// </summary>
	public void RightClickDown()
	{
		if (chicken)
		{
			if (GameManager.Instance.Inventory.EquippedItem() == "Butcher's Knife")
			{
				GameManager.Instance.Interaction.HideInteractionText();
				interactable = false;
				GameManager.Instance.Farmer.AddJob("Butcher's Knife", this.transform.position, 2, () =>
				{
					// Random.Range(1, 4) gives 1 to 3 pieces. The animal is then destroyed, so
					// interactable is never set back to true.
					GameManager.Instance.Inventory.Add("Chicken Drumstick", Random.Range(1, 4));
					Destroy(gameObject);
				});
			}
		}
		else if (cow)
		{
			if (hasMilk && GameManager.Instance.Inventory.EquippedItem() == "Bucket")
			{
				GameManager.Instance.Interaction.HideInteractionText();
				interactable = false;
				GameManager.Instance.Farmer.AddJob("Bucket", this.transform.position, 5, () =>
				{
					// Re-enabling first and then calling HoverEnter lets a pointer that is still
					// over the cow see the updated description and tint at once.
					this.interactable = true;
					Milk();
					if (hovering)
					{
						HoverEnter();
					}
				});
			}
			else if (GameManager.Instance.Inventory.EquippedItem() == "Butcher's Knife")
			{
				GameManager.Instance.Interaction.HideInteractionText();
				interactable = false;
				GameManager.Instance.Farmer.AddJob("Butcher's Knife", this.transform.position, 2, () =>
				{
					GameManager.Instance.Inventory.Add("Beef", Random.Range(1, 4));
					Destroy(gameObject);
				});
			}
		}
		else
		{
			if (!naked && GameManager.Instance.Inventory.EquippedItem() == "Shears")
			{
				GameManager.Instance.Interaction.HideInteractionText();
				interactable = false;
				GameManager.Instance.Farmer.AddJob("Shears", this.transform.position, 5, () =>
				{
					this.interactable = true;
					// As with milking, a pointer still over the sheep sees its shorn state at
					// once.
					Shear();
					if (hovering)
					{
						HoverEnter();
					}
				});
			}
			else if (GameManager.Instance.Inventory.EquippedItem() == "Butcher's Knife")
			{
				GameManager.Instance.Interaction.HideInteractionText();
				interactable = false;
				GameManager.Instance.Farmer.AddJob("Butcher's Knife", this.transform.position, 2, () =>
				{
					GameManager.Instance.Inventory.Add("Lamb Chop", Random.Range(1, 4));
					Destroy(gameObject);
				});
			}
		}
	}

	private void OnTriggerEnter2D(Collider2D collision)
	{
		if (collision != null)
		{
			var worldTile = collision.GetComponent<WorldTile>();

			if (worldTile)
			{
				// Every world tile the animal enters is trampled, whether or not it turns back.
				worldTile.Trample();

				if (worldTile.tile.Item == Item.Wall)
				{
					// This stops the current walk, so the animal turns straight for home, and
					// restarts the blink from the open-eyed frame.
					StopAllCoroutines();
					sprite.sprite = blinkSprites[0];
					StartCoroutine(Blink());
					StartCoroutine(Wander(true));
				}
			}
		}
	}

	IEnumerator Wander(bool home = false)
	{
		// Integer Random.Range excludes 3, so each offset is a whole number from -3 to 2.
		var x = Random.Range(-3, 3);
		var y = Random.Range(-3, 3);

		var dest = (Vector2)transform.position + new Vector2(x, y);
		if (home)
		{
			dest = origin;
		}

		var intX = Mathf.RoundToInt(dest.x);
		// The map counts rows with y flipped. A destination at (2.4, -5.6) checks tile (2, 6).
		var intY = -Mathf.RoundToInt(dest.y);


		// An off-map destination skips the walk, and the animal just waits again.
		if (!GameManager.Instance.World.InMap(intX, intY))
		{
			StartCoroutine(Wait());
			yield break;
		}



		if (dest.x > transform.position.x)
		{
			sprite.flipX = true;
		}
		else
		{
			sprite.flipX = false;
		}

		// About one walk in 25 shows the sprite upside down. The end of the walk and Wait both
		// reset it.
		if (Random.Range(0, 25) == 0)
			sprite.flipY = true;

		animator.SetBool("running", true);

		while (Vector2.Distance(transform.position, dest) > 0.02f)
		{
			// One above the resting order, so a walking animal draws over a resting one at the
			// same height.
			sprite.sortingOrder = 9 + (-(int)this.transform.position.y);
			transform.position = Vector2.MoveTowards(transform.position, dest, Time.deltaTime * walkSpeed);
			yield return null;
		}

		// The loop stops short by up to 0.02, so the animal is set on the destination: otherwise
		// each walk home ends nearer the wall, until it rests inside the wall's trigger.
		transform.position = dest;
		sprite.sortingOrder = 8 + (-(int)dest.y);
		sprite.flipY = false;
		animator.SetBool("running", false);
		StartCoroutine(Wait());

	}

	IEnumerator Wait()
	{
		// Recording origin here means a wall bump sends the animal back to where it last rested.
		origin = transform.position;
		sprite.flipY = false;
		yield return new WaitForSeconds(Random.Range(7f, 10f));
		StartCoroutine(Wander());
	}
}
