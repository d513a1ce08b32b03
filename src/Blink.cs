/*
 * Plays a blink sprite sequence on a SpriteRenderer, repeating at random intervals for as long as
 * the coroutine runs.
 */
using System.Collections;
using UnityEngine;

public class Blink : MonoBehaviour
{
    /// <summary>
    /// Needs at least four sprites: indices 1 to 3 are the blink frames and index 0 is the resting
    /// frame.
    /// </summary>
    [SerializeField] private Sprite[] blinkSprites;
    [SerializeField] private SpriteRenderer sprite;

    private void Start()
    {
        StartCoroutine(DoBlink());
    }

    private IEnumerator DoBlink()
    {
        while (true)
        {
            // Waits 4 to 10 seconds between blinks, and each blink then lasts 0.4 seconds in
            // total.
            yield return new WaitForSeconds(Random.Range(4f, 10f));
            sprite.sprite = blinkSprites[1];
            yield return new WaitForSeconds(0.1f);
            sprite.sprite = blinkSprites[2];
            yield return new WaitForSeconds(0.2f);
            sprite.sprite = blinkSprites[3];
            yield return new WaitForSeconds(0.1f);
            sprite.sprite = blinkSprites[0];
        }
    }
}
