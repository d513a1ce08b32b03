/*
 * Looks up floor and item sprites. Each lookup takes the first pack whose key matches and asks it
 * for a sprite, or returns the default sprite if no pack matches.
 */
using System;
using UnityEngine;

[Serializable]
public class SpriteBank
{
	[SerializeField]
	FloorSpritePack[] floorSprites;
	[SerializeField]
	ItemSpritePack[] itemSprites;
	[SerializeField]
	Sprite defaultFloorSprite;
	[SerializeField]
	Sprite defaultItemSprite;

	public Sprite GetSprite(Floor floor)
	{
		for (int x = 0; x < floorSprites.Length; x++)
			if (floorSprites[x].Floor == floor)
				return floorSprites[x].GetSprite();

		return defaultFloorSprite;
	}

	public Sprite GetSprite(Item item)
	{
		for (int x = 0; x < itemSprites.Length; x++)
			if (itemSprites[x].Item == item)
				return itemSprites[x].GetSprite();

		return defaultItemSprite;
	}
}

[Serializable]
public struct FloorSpritePack
{
	[SerializeField]
	string title;
	[SerializeField]
	Floor floor;
	[SerializeField]
	Sprite[] sprites;

	public Floor Floor => floor;

	public Sprite GetSprite()
	{
		// The integer Random.Range excludes its upper bound, so any index from 0 to Length - 1 can
		// be picked.
		return sprites[UnityEngine.Random.Range(0, sprites.Length)];
	}
}

[Serializable]
public struct ItemSpritePack
{
	[SerializeField]
	string title;
	[SerializeField]
	Item item;
	[SerializeField]
	Sprite[] sprites;

	private int index;

	public Item Item => item;

	public Sprite GetSprite()
	{
		// Flag packs alternate sprites instead of picking one at random.
		if (item == Item.Flag)
		{
			// The pack is called directly on its array element, so this toggle persists between
			// calls. The sprites returned are index 1, then 0, then 1, so the pack needs at least
			// two sprites.
			index = index == 0 ? 1 : 0;
			return sprites[index];
		}
		return sprites[UnityEngine.Random.Range(0, sprites.Length)];
	}
}
