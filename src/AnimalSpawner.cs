/*
 * Spawns sheep, cow or chicken prefabs at a given 2D point with no rotation, then moves each new
 * instance to z = -1.
 */
using UnityEngine;

[System.Serializable]
public class AnimalSpawner
{
    [SerializeField] private GameObject sheep;
    [SerializeField] private GameObject cow;
    [SerializeField] private GameObject chicken;

    public void SpawnSheep(Vector2 loc)
    {
        var spawnedSheep = Object.Instantiate(sheep, loc, Quaternion.identity);
        // Instantiate places the clone at z = 0 because the Vector2 converts to a Vector3 with
        // zero z, so this shifts it one unit toward the camera.
        spawnedSheep.transform.position += new Vector3(0, 0, -1);
    }

    public void SpawnCow(Vector2 loc)
    {
        var spawnedCow = Object.Instantiate(cow, loc, Quaternion.identity);
        spawnedCow.transform.position += new Vector3(0, 0, -1);
    }

    public void SpawnChicken(Vector2 loc)
    {
        var spawnedChicken = Object.Instantiate(chicken, loc, Quaternion.identity);
        spawnedChicken.transform.position += new Vector3(0, 0, -1);
    }
}
