/// <summary>
/// Ground kinds a tile can have, kept apart from any item placed on it.
/// </summary>
[System.Serializable]
public enum Floor
{
    Nothing = 0,
    Grass = 1,
    TilledSoil = 2,
    Lake = 3,
    Snow = 4,
    TilledSnow = 5
}
