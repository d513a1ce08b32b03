/*
 * Holds the square tile grid. BuildFarm fills it with grass, places a lowered flag, an outhouse, a
 * well and a lake, then starts a GameManager coroutine that ticks every tile every tickSpeed
 * seconds. Winter and EndWinter add or remove snow on every tile, and callers can re-enable all
 * tiles or bounds-check coordinates. BuildFarm must run first, since every other grid member reads
 * the array it allocates.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class World
{
    private Tile[,] grid;
    /// <summary>
    /// The fixed placements in BuildFarm reach index 17, so worldSize must be at least 18.
    /// </summary>
    [SerializeField] int worldSize = 20;
    [SerializeField] float tickSpeed = 5;
    private WaitForSeconds tickWait;

    public void BuildFarm()
    {
        grid = new Tile[worldSize,worldSize];
        
        for(int x = 0; x < worldSize; x++)
        {
            for(int y = 0; y < worldSize; y++)
            {
                grid[x,y] = new Tile(new Vector2(x,y), Floor.Grass);
            }
        }

        PlantFlag(16, 5);
        grid[17,5].UpdateItem(Item.Outhouse);
        grid[17,17].UpdateItem(Item.Well);
        grid[1,2].UpdateFloor(Floor.Lake);
        grid[1,3].UpdateFloor(Floor.Lake);
        grid[1,4].UpdateFloor(Floor.Lake);
        grid[2,1].UpdateFloor(Floor.Lake);
        grid[2,2].UpdateFloor(Floor.Lake);
        grid[2,3].UpdateFloor(Floor.Lake);
        grid[2,4].UpdateFloor(Floor.Lake);
        grid[2,5].UpdateFloor(Floor.Lake);
        grid[3,1].UpdateFloor(Floor.Lake);
        grid[3,2].UpdateFloor(Floor.Lake);
        grid[3,3].UpdateFloor(Floor.Lake);
        grid[3,4].UpdateFloor(Floor.Lake);
        grid[3,5].UpdateFloor(Floor.Lake);
        grid[4,3].UpdateFloor(Floor.Lake);
        grid[4,4].UpdateFloor(Floor.Lake);
        grid[4,2].UpdateFloor(Floor.Lake);
        grid[5,3].UpdateFloor(Floor.Lake);
        grid[5,4].UpdateFloor(Floor.Lake);
        grid[5,2].UpdateFloor(Floor.Lake);

        // A single WaitForSeconds is cached and reused for every tick, so changing tickSpeed later
        // has no effect.
        tickWait = new WaitForSeconds(tickSpeed);
        GameManager.Instance.StartCoroutine(RunTick());
    }

    public void MakeAllTilesInteractable()
    {
        for(int x = 0; x < worldSize; x++)
        {
            for(int y = 0; y < worldSize; y++)
            {
                grid[x,y].SetInteractable();
            }
        }
    }

    /// <summary>
    /// Valid indices run from 0 to worldSize - 1 on each axis; with size 20, (19,0) is inside and
    /// (20,0) is outside.
    /// </summary>
    public bool InMap(int x, int y)
    {
        if(x < 0 || y < 0)
        {
            return false;
        }

        if(x >= worldSize)
        {
            return false;
        }

        if(y >= worldSize)
        {
            return false;
        }

        return true;
    }

    private IEnumerator RunTick()
    {
        // Loops for as long as the coroutine lives; nothing in this class stops it.
        while(true)
        {
            yield return tickWait;
            Tick();
        }
    }

    private void Tick()
    {
        for(int x = 0; x < worldSize; x++)
        {
            for(int y = 0; y < worldSize; y++)
            {
                grid[x,y].Tick();
            }
        }
    }

    private void PlantFlag(int x, int y)
    {
        // The flag starts lowered rather than raised.
        grid[x,y].UpdateItem(Item.DemastedFlag);
    }

    public void Winter()
    {
        for(int x = 0; x < worldSize; x++)
        {
            for(int y = 0; y < worldSize; y++)
            {
                grid[x,y].Snow();
            }
        }
    }

    public void EndWinter()
    {
        for(int x = 0; x < worldSize; x++)
        {
            for(int y = 0; y < worldSize; y++)
            {
                grid[x,y].EndSnow();
            }
        }
    }
}
