/*
 * Snowflake that returns to local (0, 6, 10) whenever it is enabled, then falls fallSpeed units
 * per second.
 */
using UnityEngine;

public class Snow : MonoBehaviour
{
	public float fallSpeed = 1;

	void OnEnable()
	{
		transform.localPosition = new Vector3(0, 6, 10);
	}

	private void Update()
	{
		transform.Translate(Vector2.down * Time.deltaTime * fallSpeed);
	}
}
