/// <summary>
/// What a tile holds: each crop runs through stages from Seeds to Max, alongside flag, wall,
/// outhouse and well structures, and Nothing marks an empty tile.
/// </summary>
public enum Item
{
    Nothing = 0,
    WheatSeeds = 1,
    WheatMin = 2,
    WheatMid = 3,
    WheatMax = 4,
    Flag = 5,
    DemastedFlag = 6,
    Wall = 7,
    Outhouse = 8,
    Well = 9,
    CarrotSeeds = 10,
    CarrotsMid = 11,
    CarrotsMax = 12,
    PotatoSeeds = 13,
    PotatoMid = 14,
    PotatoMax = 15,
    TomatoSeeds = 16,
    TomatoMid = 17,
    TomatoMax = 18,
    CornSeeds = 19,
    CornMin = 20,
    CornMid = 21,
    CornMax = 22
}
