/*
 * Counts down to winter every frame and fills a cold bar that turns red past 80 percent. Snow
 * appears 20 seconds early, then a coroutine snows the world, thaws it after 10 seconds and hides
 * the snow 10 seconds later. Start must run before Update, which divides by the total that Start
 * records.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]
public class Winter
{
    [SerializeField] private Image coldBar;
    private Color coldBarColor;
    [SerializeField] private float timeUntilWinter = 600;
    private float totalTime;
    [SerializeField] private GameObject snow;
    private bool snowFalling;
    
    public void Start()
    {
        totalTime = timeUntilWinter;
        coldBarColor = coldBar.color;
    }

    public void Update() 
    {
        timeUntilWinter -= Time.deltaTime;

        // With a total of 600 and 90 left, the fill is 1 - 0.15 = 0.85, so the bar turns red.
        var value = 1 - (timeUntilWinter/totalTime);
        coldBar.fillAmount = value;
        if(value > 0.8f)
        {
            coldBar.color = Color.red;
        }
        else
        {
            coldBar.color = coldBarColor;
        }

        if(timeUntilWinter <= 20 && !snowFalling)
        {
            snowFalling = true;
            snow.SetActive(true);
        }

        if(timeUntilWinter <= 0)
        {
            GameManager.Instance.StartCoroutine(CreateWinter());
            // The countdown restarts at once, so the next timer runs while this coroutine is still
            // going.
            timeUntilWinter = totalTime;
        }
    }

    private IEnumerator CreateWinter()
    {
        Debug.Log("WINTER!");
        GameManager.Instance.World.Winter();
        yield return new WaitForSeconds(10);
        GameManager.Instance.World.EndWinter();
        yield return new WaitForSeconds(10);
        snowFalling = false;
        snow.SetActive(false);
        yield return null;
    }
}
